using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A zip archive: its entries and the file-level checks that the COM bridge exposes. The zip
/// engine is not in this program, so the archive has only the shape its callers need and answers
/// no call.
/// </summary>
internal sealed class ArchiveEntries : IEnumerable<ArchiveEntry>
{
	/// <summary>
	/// Whether the file is a zip archive.
	/// </summary>
	internal static bool IsZipFile(string path)
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// Whether the file is a zip archive whose entries can also be extracted.
	/// </summary>
	internal static bool IsZipFile(string path, bool testExtract)
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// Whether the archive's central directory agrees with its entries.
	/// </summary>
	internal static bool CheckZip(string path)
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// Whether the password opens every entry of the archive.
	/// </summary>
	internal static bool CheckZipPassword(string path, string password)
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// Rewrites the archive's central directory from its entries.
	/// </summary>
	internal static void FixZipDirectory(string path)
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// Version of the zip library.
	/// </summary>
	internal static Version GetLibraryVersion()
	{
		throw new NotSupportedException();
	}

	public IEnumerator<ArchiveEntry> GetEnumerator()
	{
		throw new NotSupportedException();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
