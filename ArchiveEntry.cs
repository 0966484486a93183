using System;
using System.IO;

/// <summary>
/// An entry of a zip archive, as the selectors and the directory writer see it. The zip engine
/// that reads and writes entries is not in this program, so the entry has only the shape its
/// callers need and answers no call.
/// </summary>
internal sealed class ArchiveEntry
{
	/// <summary>
	/// Name of the entry within the archive.
	/// </summary>
	internal string GetFileName()
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// Whether the entry is a directory.
	/// </summary>
	internal bool IsDirectory()
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// The file attributes stored with the entry.
	/// </summary>
	internal FileAttributes GetAttributes()
	{
		throw new NotSupportedException();
	}

	internal long GetUncompressedSize()
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// Whether the entry goes into the archive's central directory.
	/// </summary>
	internal bool IsIncluded()
	{
		throw new NotSupportedException();
	}

	internal void WriteCentralDirectoryEntry(Stream output)
	{
		throw new NotSupportedException();
	}

	internal DateTime GetModifiedTime()
	{
		throw new NotSupportedException();
	}

	internal DateTime GetAccessedTime()
	{
		throw new NotSupportedException();
	}

	internal DateTime GetCreationTime()
	{
		throw new NotSupportedException();
	}
}
