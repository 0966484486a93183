using System;
using System.Collections.Generic;
using System.IO;

internal static class ZipArchiveWriter {

	/// <summary>
	/// Writes the central directory, then the Zip64 end record and locator when needed, then the
	/// classic end record. Returns true when the Zip64 records were written; throws
	/// DataFormatException when they are needed but the mode is Never.
	/// </summary>
	public static bool WriteArchive(Stream output, ICollection<ArchiveEntry> entries, uint segmentCount, Zip64Mode zip64, string comment, EntryReader options) {
		int position;
		SegmentedStream segmentedStream = output as SegmentedStream;
		if (segmentedStream != null) {
			segmentedStream.SetContiguousWrite(true);
		}

		long directorySize = 0L;
		MemoryStream buffer;
		// The directory is built in memory first so its exact byte size is known before the
		// trailer records are built.
		buffer = new MemoryStream();
		try {
			foreach (ArchiveEntry entry in entries) {
				if (entry.IsIncluded()) {
					entry.WriteCentralDirectoryEntry(buffer);
				}
			}
			byte[] directory = buffer.ToArray();
			output.Write(directory, 0, directory.Length);
			directorySize = directory.LongLength;
		}
		finally {
			buffer.Dispose();
		}

		CountingStream countingStream = output as CountingStream;
		// A counting stream reports its own position; any other stream must support Position here.
		long endOfDirectory = countingStream != null ? countingStream.GetComputedPosition() : output.Position;
		// The directory was just written, so it starts at the current end minus its size.
		long startOfDirectory = endOfDirectory - directorySize;
		UInt32 segment = (UInt32)(segmentedStream != null ? (int)segmentedStream.GetCurrentSegment() : 0);
		long sizeOfDirectory = endOfDirectory - startOfDirectory;
		int entryCount = CountEntries(entries);

		// 0xFFFF is the classic record's overflow marker, so a count of exactly 65535 already
		// needs Zip64.
		bool needsZip64 = zip64 == Zip64Mode.Zip64 || entryCount >= 65535 || sizeOfDirectory > UInt32.MaxValue || startOfDirectory > UInt32.MaxValue;

		byte[] endRecord = null;
		int offset;

		if (needsZip64) {
			if (zip64 == Zip64Mode.Never) {
				// The message depends on the declaring type of the direct caller, so calling this
				// through another method changes which message is thrown.
				if (new System.Diagnostics.StackFrame(1).GetMethod().DeclaringType == typeof(ArchiveEntries))
					throw new DataFormatException(ResourceStrings.GetString(23387753));
				else
					throw new DataFormatException(ResourceStrings.GetString(23388153));
			}

			byte[] zip64Record = BuildZip64EndOfDirectory(startOfDirectory, endOfDirectory, entryCount, segmentCount);
			endRecord = BuildEndOfDirectoryRecord(startOfDirectory, endOfDirectory, zip64, entryCount, comment, options);

			// For segmented output the disk fields are patched after building, using the segment
			// that ComputeSegment reports for the combined record length.
			if (segment != 0) {
				uint diskNumber = segmentedStream.ComputeSegment(zip64Record.Length + endRecord.Length);

				// disk numbers in the Zip64 end of central directory record
				position = 16;
				// Signature 4 bytes, size 8, two version shorts: this disk is at 16 and the
				// directory's start disk at 20.
				Array.Copy(BitConverter.GetBytes(diskNumber), 0, zip64Record, position, 4);

				position += 4;
				Array.Copy(BitConverter.GetBytes(diskNumber), 0, zip64Record, position, 4);

				// disk number in the Zip64 end of central directory locator
				position = 60;
				// The locator starts at 56, right after the 56-byte record; its 4-byte signature
				// puts the disk field at 60.
				Array.Copy(BitConverter.GetBytes(diskNumber), 0, zip64Record, position, 4);

				// total number of disks in the locator
				position += 4;
				// Skips the 8-byte record offset, so total disks is at 72.
				position += 8;
				Array.Copy(BitConverter.GetBytes(diskNumber), 0, zip64Record, position, 4);
			}

			// The Zip64 record and locator must come before the classic end record, which readers
			// find by scanning back from the end of the file.
			output.Write(zip64Record, 0, zip64Record.Length);
		}
		else {
			endRecord = BuildEndOfDirectoryRecord(startOfDirectory, endOfDirectory, zip64, entryCount, comment, options);
		}

		if (segment != 0) {
			// disk numbers in the end of central directory record
			ushort diskNumber = (ushort)segmentedStream.ComputeSegment(endRecord.Length);
			// This disk and the directory's start disk are 2-byte fields at 4 and 6; the segment
			// number is cut to 16 bits.
			offset = 4;
			Array.Copy(BitConverter.GetBytes(diskNumber), 0, endRecord, offset, 2);

			offset += 2;
			Array.Copy(BitConverter.GetBytes(diskNumber), 0, endRecord, offset, 2);
			offset += 2;
		}

		output.Write(endRecord, 0, endRecord.Length);
		if (segmentedStream != null) {
			segmentedStream.SetContiguousWrite(false);
		}
		return needsZip64;
	}

	/// <summary>
	/// IBMPC and UTF8 usage fix the encoding. Otherwise the default is kept for a null comment or
	/// one it round-trips, and the alternate is used for anything else.
	/// </summary>
	private static global::System.Text.Encoding SelectEncoding(EntryReader options, string comment) {
		switch (options.GetEncodingUsage()) {
			case EncodingUsage.IBMPC:
				return options.GetDefaultEncoding();
			case EncodingUsage.UTF8:
				return options.GetAlternateEncoding();
			default:
				break;
		}

		global::System.Text.Encoding encoding = options.GetDefaultEncoding();

		// if there's no comment specified then use the default code page
		if (comment == null) {
			return encoding;
		}

		// test for encodability
		byte[] encoded = encoding.GetBytes(comment);
		// Characters the default encoding cannot represent come back changed, so the strings
		// differ.
		if (encoding.GetString(encoded, 0, encoded.Length).Equals(comment)) {
			return encoding;
		}

		// otherwise use the alternate encoding
		return options.GetAlternateEncoding();
	}

	/// <summary>
	/// Builds the 22-byte classic end record plus the comment. Both disk fields are written as
	/// zero; the caller patches them for segmented output.
	/// </summary>
	private static byte[] BuildEndOfDirectoryRecord(long startOfDirectory, long endOfDirectory, Zip64Mode zip64, int entryCount, string comment, EntryReader options) {
		int position;
		byte[] record;
		int index;
		short commentLength;
		long directorySize;
		byte[] commentBytes;
		global::System.Text.Encoding encoding = SelectEncoding(options, comment);
		index = 0;
		int fixedLength = 22;
		commentBytes = null;
		commentLength = 0;

		if (comment != null && comment.Length != 0) {
			commentBytes = encoding.GetBytes(comment);
			commentLength = (short)commentBytes.Length;
		}

		record = new byte[fixedLength + commentLength];

		// write out the end of header signature
		position = 0;
		Array.Copy(BitConverter.GetBytes(0x06054b50U), 0, record, position, 4); // 0-3
		position += 4;

		// write out the disk number (2 bytes)
		record[position++] = 0;
		record[position++] = 0;

		// write out the disk that the directory starts in (2 bytes)
		record[position++] = 0;
		record[position++] = 0;

		// write out the number of directory entries on this disk and in total (2 bytes each)
		if (entryCount >= 65535 || zip64 == Zip64Mode.Zip64) {
			for (index = 0; index < 4; index++) {
				record[position++] = 0xff;
			}
		}
		else {
			// Little-endian, low byte first: 300 entries (0x12C) writes 0x2C, 0x01 for each count.
			record[position++] = (byte)entryCount;
			record[position++] = (byte)((entryCount & 0xff00) >> 8);
			record[position++] = (byte)entryCount;
			record[position++] = (byte)((entryCount & 0xff00) >> 8);
		}

		// write the size of the central directory record
		// write the offset to the start of the first entry
		// we will write 0xff bytes if any of the values are too big
		directorySize = endOfDirectory - startOfDirectory;
		// Size and offset are replaced together: if either reaches 0xFFFFFFFF, all 8 bytes become
		// 0xFF.
		if (directorySize >= 0xffffffffL || startOfDirectory >= 0xffffffffL) {
			for (index = 0; index < 8; index++) {
				record[position++] = 0xff;
			}
		}
		else {
			record[position++] = (byte)directorySize;
			record[position++] = (byte)((directorySize & 0xff00L) >> 8);
			record[position++] = (byte)((directorySize & 0xff0000L) >> 16);
			record[position++] = (byte)((directorySize & 0xff000000L) >> 24);
			record[position++] = (byte)startOfDirectory;
			record[position++] = (byte)((startOfDirectory & 0xff00L) >> 8);
			record[position++] = (byte)((startOfDirectory & 0xff0000L) >> 16);
			record[position++] = (byte)((startOfDirectory & 0xff000000L) >> 24);
		}

		// write in the comment
		if (comment == null || comment.Length == 0) {
			record[position++] = 0;
			record[position++] = 0;
		}
		else {
			if (commentLength + position + 2 > record.Length) {
				commentLength = (short)(record.Length - position - 2);
			}

			// write out the comment length
			record[position++] = (byte)commentLength;
			record[position++] = (byte)((commentLength & 0xff00) >> 8);

			if (commentLength != 0) {
				for (index = 0; index < commentLength && position + index < record.Length; index++) {
					record[position + index] = commentBytes[index];
				}

				position += index;
			}
		}

		return record;
	}

	private static byte[] BuildZip64EndOfDirectory(long startOfDirectory, long endOfDirectory, int entryCount, uint segmentCount) {
		// 76 bytes: the 56-byte Zip64 end record followed by the 20-byte locator.
		byte[] record = new byte[76];
		int position = 0;

		long entries = entryCount;
		// write the header signature
		Array.Copy(BitConverter.GetBytes(0x06064b50U), 0, record, position, 4);
		position += 4;

		// write the size of "end of central dir record"; excludes the signature & this value
		Array.Copy(BitConverter.GetBytes((Int64)(56 - 12)), 0, record, position, 8);
		position += 8;

		// write version made by
		record[position++] = 45;
		record[position++] = 0;

		// write version needed to extract
		record[position++] = 45;
		record[position++] = 0;

		// write the disk numbers
		for (int index = 0; index < 8; index++) {
			record[position++] = 0;
		}

		// write the number of entries on this disk
		Array.Copy(BitConverter.GetBytes(entries), 0, record, position, 8);
		position += 8;

		// write the total number of entries in the central dir
		Array.Copy(BitConverter.GetBytes(entries), 0, record, position, 8);
		position += 8;

		// write the size of the central directory record
		Array.Copy(BitConverter.GetBytes(endOfDirectory - startOfDirectory), 0, record, position, 8);
		position += 8;

		// now write the offset to the start of the central directory
		Array.Copy(BitConverter.GetBytes(startOfDirectory), 0, record, position, 8);
		position += 8;

		// Now write the Zip64 End of central directory locator

		// write the header signature
		Array.Copy(BitConverter.GetBytes(0x07064b50U), 0, record, position, 4);
		position += 4;

		// write the disk number of the Zip64 end of directory record
		Array.Copy(BitConverter.GetBytes(segmentCount == 0 ? 0u : (segmentCount - 1)), 0, record, position, 4);
		position += 4;

		// write the offset of the Zip64 end of directory record
		Array.Copy(BitConverter.GetBytes(endOfDirectory), 0, record, position, 8);
		position += 8;

		// write the total number of disks
		Array.Copy(BitConverter.GetBytes(segmentCount), 0, record, position, 4);
		position += 4;

		return record;
	}

	/// <summary>
	/// Counts only included entries, matching what the directory loop writes.
	/// </summary>
	private static int CountEntries(ICollection<ArchiveEntry> entries) {
		int count = 0;
		foreach (ArchiveEntry entry in entries) {
			if (entry.IsIncluded()) {
				++count;
			}
		}
		return count;
	}
}
