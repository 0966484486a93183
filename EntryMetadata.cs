/*
 * Holds a filesystem entry's times, size, owner IDs, Unix-style mode bits and extended attributes,
 * and keeps a copy of each value given at construction so the Is...Changed methods can compare it
 * with the current value. SetMode splits a mode word into type, special and permission flags, and
 * GetMode ORs them back. ToBytes writes a 32-bit flag word followed only by the groups that
 * changed. ReadFrom reads that layout back and passes the values it read in as the new originals.
 * Empty has every field at its default, so nothing in it reports a change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

internal sealed class EntryMetadata
{
	/// <summary>
	/// Set when all four type bits 0xF000 are on; GetMode ORs them back as one unit.
	/// </summary>
	private bool hasAllTypeBits;

	private bool isSetUserId;

	private bool isSetGroupId;

	private bool isSticky;

	private readonly DateTime originalModifiedTime;

	private readonly DateTime originalAccessTime;

	private readonly long originalSize;

	private readonly int originalUserId;

	private readonly int originalGroupId;

	private readonly uint originalMode;

	private readonly IDictionary<string, string> originalExtendedAttributes;

	private DateTime modifiedTime;

	private DateTime accessTime;

	private long size;

	private int userId;

	private int groupId;

	private bool isSocket;

	private bool isSymlink;

	private bool isRegularFile;

	private bool isBlockDevice;

	private bool isDirectory;

	private bool isCharacterDevice;

	private bool isFifo;

	private bool ownerRead;

	private bool ownerWrite;

	private bool ownerExecute;

	private bool groupRead;

	private bool groupWrite;

	private bool groupExecute;

	private bool otherRead;

	private bool otherWrite;

	private bool otherExecute;

	private IDictionary<string, string> extendedAttributes;

	private EntryMetadata()
	{
	}

	/// <summary>
	/// Each value is stored both as the original and, through its setter, as the current value, so
	/// a fresh instance reports no change.
	/// </summary>
	internal EntryMetadata(DateTime modifiedTime, DateTime accessTime, long size, int userId, int groupId, uint mode, IDictionary<string, string> extendedAttributes)
	{
		SetModifiedTime(originalModifiedTime = modifiedTime);
		SetAccessTime(originalAccessTime = accessTime);
		SetSize(originalSize = size);
		SetUserId(originalUserId = userId);
		SetGroupId(originalGroupId = groupId);
		SetMode(originalMode = mode);
		SetExtendedAttributes(originalExtendedAttributes = extendedAttributes);
	}

	internal static readonly EntryMetadata Empty = new EntryMetadata();

	internal bool IsModifiedTimeChanged()
	{
		return originalModifiedTime != GetModifiedTime();
	}

	internal bool IsAccessTimeChanged()
	{
		return originalAccessTime != GetAccessTime();
	}

	internal bool IsSizeChanged()
	{
		return !(originalSize == GetSize());
	}

	internal bool IsUserIdChanged()
	{
		return !(originalUserId == GetUserId());
	}

	internal bool IsGroupIdChanged()
	{
		return !(originalGroupId == GetGroupId());
	}

	internal bool IsModeChanged()
	{
		return !(originalMode == GetMode());
	}

	internal bool IsExtendedAttributesChanged()
	{
		// A null dictionary on either side counts as unchanged; otherwise pairs are compared in
		// enumeration order, so the same entries in another order count as a change.
		if (originalExtendedAttributes != null && GetExtendedAttributes() != null)
		{
			return !originalExtendedAttributes.SequenceEqual(GetExtendedAttributes());
		}
		return false;
	}

	public DateTime GetModifiedTime()
	{
		return modifiedTime;
	}

	public void SetModifiedTime(DateTime value)
	{
		modifiedTime = value;
	}

	public DateTime GetAccessTime()
	{
		return accessTime;
	}

	public void SetAccessTime(DateTime value)
	{
		accessTime = value;
	}

	public long GetSize()
	{
		return size;
	}

	public void SetSize(long value)
	{
		size = value;
	}

	public int GetUserId()
	{
		return userId;
	}

	public void SetUserId(int value)
	{
		userId = value;
	}

	public int GetGroupId()
	{
		return groupId;
	}

	public void SetGroupId(int value)
	{
		groupId = value;
	}

	public bool IsSocket()
	{
		return isSocket;
	}

	private void SetSocket(bool value)
	{
		isSocket = value;
	}

	public bool IsSymlink()
	{
		return isSymlink;
	}

	private void SetSymlink(bool value)
	{
		isSymlink = value;
	}

	public bool IsRegularFile()
	{
		return isRegularFile;
	}

	private void SetRegularFile(bool value)
	{
		isRegularFile = value;
	}

	public bool IsBlockDevice()
	{
		return isBlockDevice;
	}

	private void SetBlockDevice(bool value)
	{
		isBlockDevice = value;
	}

	public bool IsDirectory()
	{
		return isDirectory;
	}

	private void SetDirectory(bool value)
	{
		isDirectory = value;
	}

	public bool IsCharacterDevice()
	{
		return isCharacterDevice;
	}

	private void SetCharacterDevice(bool value)
	{
		isCharacterDevice = value;
	}

	public bool IsFifo()
	{
		return isFifo;
	}

	private void SetFifo(bool value)
	{
		isFifo = value;
	}

	public bool IsOwnerRead()
	{
		return ownerRead;
	}

	public void SetOwnerRead(bool value)
	{
		ownerRead = value;
	}

	public bool IsOwnerWrite()
	{
		return ownerWrite;
	}

	public void SetOwnerWrite(bool value)
	{
		ownerWrite = value;
	}

	public bool IsOwnerExecute()
	{
		return ownerExecute;
	}

	public void SetOwnerExecute(bool value)
	{
		ownerExecute = value;
	}

	public bool IsGroupRead()
	{
		return groupRead;
	}

	public void SetGroupRead(bool value)
	{
		groupRead = value;
	}

	public bool IsGroupWrite()
	{
		return groupWrite;
	}

	public void SetGroupWrite(bool value)
	{
		groupWrite = value;
	}

	public bool IsGroupExecute()
	{
		return groupExecute;
	}

	public void SetGroupExecute(bool value)
	{
		groupExecute = value;
	}

	public bool IsOtherRead()
	{
		return otherRead;
	}

	public void SetOtherRead(bool value)
	{
		otherRead = value;
	}

	public bool IsOtherWrite()
	{
		return otherWrite;
	}

	public void SetOtherWrite(bool value)
	{
		otherWrite = value;
	}

	public bool IsOtherExecute()
	{
		return otherExecute;
	}

	public void SetOtherExecute(bool value)
	{
		otherExecute = value;
	}

	public IDictionary<string, string> GetExtendedAttributes()
	{
		return extendedAttributes;
	}

	private void SetExtendedAttributes(IDictionary<string, string> value)
	{
		extendedAttributes = value;
	}

	internal uint GetMode()
	{
		// Type flags are ORed in independently, so the several flags SetMode raises for one type
		// value rebuild that same value.
		uint mode = 0u;
		if (hasAllTypeBits)
		{
			mode |= 61440u;
		}
		if (IsSocket())
		{
			mode |= 49152u;
		}
		if (IsSymlink())
		{
			mode |= 40960u;
		}
		if (IsRegularFile())
		{
			mode |= 32768u;
		}
		if (IsBlockDevice())
		{
			mode |= 24576u;
		}
		if (IsDirectory())
		{
			mode |= 16384u;
		}
		if (IsCharacterDevice())
		{
			mode |= 8192u;
		}
		if (IsFifo())
		{
			mode |= 4096u;
		}
		if (isSetUserId)
		{
			mode |= 2048u;
		}
		if (isSetGroupId)
		{
			mode |= 1024u;
		}
		if (isSticky)
		{
			mode |= 512u;
		}
		if (IsOwnerRead())
		{
			mode |= 256u;
		}
		if (IsOwnerWrite())
		{
			mode |= 128u;
		}
		if (IsOwnerExecute())
		{
			mode |= 64u;
		}
		if (IsGroupRead())
		{
			mode |= 32u;
		}
		if (IsGroupWrite())
		{
			mode |= 16u;
		}
		if (IsGroupExecute())
		{
			mode |= 8u;
		}
		if (IsOtherRead())
		{
			mode |= 4u;
		}
		if (IsOtherWrite())
		{
			mode |= 2u;
		}
		if (IsOtherExecute())
		{
			mode |= 1u;
		}
		return mode;
	}

	private void SetMode(uint mode)
	{
		// Each type test only needs all of that type's bits present, so one mode can set several
		// type flags: 0xA000 sets the symlink, regular-file and character-device flags, and
		// GetMode ORs them back to 0xA000.
		hasAllTypeBits = (mode & 0xF000u) == 61440;
		SetSocket((mode & 0xC000u) == 49152);
		SetSymlink((mode & 0xA000u) == 40960);
		SetRegularFile((mode & 0x8000u) == 32768);
		SetBlockDevice((mode & 0x6000u) == 24576);
		SetDirectory((mode & 0x4000u) == 16384);
		SetCharacterDevice((mode & 0x2000u) == 8192);
		SetFifo((mode & 0x1000u) == 4096);
		isSetUserId = (mode & 0x800u) == 2048;
		isSetGroupId = (mode & 0x400u) == 1024;
		isSticky = (mode & 0x200u) == 512;
		SetOwnerRead((mode & 0x100u) == 256);
		SetOwnerWrite((mode & 0x80u) == 128);
		SetOwnerExecute((mode & 0x40u) == 64);
		SetGroupRead((mode & 0x20u) == 32);
		SetGroupWrite((mode & 0x10u) == 16);
		SetGroupExecute((mode & 8u) == 8);
		SetOtherRead((mode & 4u) == 4);
		SetOtherWrite((mode & 2u) == 2);
		SetOtherExecute((mode & 1u) == 1);
	}

	public void SetModeFromOctal(short value)
	{
		// Only 0 to 999 is accepted, and shorter values are padded with leading zeros to three
		// digits.
		if (value < 0 || value > 999)
		{
			throw new ArgumentOutOfRangeException(ResourceStrings.GetString(23515196));
		}
		char[] digits = value.ToString(CultureInfo.InvariantCulture).PadLeft(3, '0').ToCharArray();
		// Each digit char masked with 0xF gives its numeric value, weighted 64, 8 and 1: 755 gives
		// 7*64+5*8+5 = 493 = 0x1ED, which is owner rwx and group and other r-x. Type and special
		// bits are left as they were.
		int mode = ((digits[0] & 0xF) * 8 * 8) + ((digits[1] & 0xF) * 8) + (digits[2] & 0xF);
		SetOwnerRead((mode & 0x100L) == 256L);
		SetOwnerWrite((mode & 0x80L) == 128L);
		SetOwnerExecute((mode & 0x40L) == 64L);
		SetGroupRead((mode & 0x20L) == 32L);
		SetGroupWrite((mode & 0x10L) == 16L);
		SetGroupExecute((mode & 8L) == 8L);
		SetOtherRead((mode & 4L) == 4L);
		SetOtherWrite((mode & 2L) == 2L);
		SetOtherExecute((mode & 1L) == 1L);
	}

	public byte[] ToBytes()
	{
		BinaryBuffer buffer = new BinaryBuffer(4);
		uint flags = 0u;
		// Bit 1 marks size, 2 owner IDs, 4 mode, 8 times and the top bit extended attributes; size
		// is only sent for regular files.
		if (IsSizeChanged() && IsRegularFile())
		{
			flags |= 1u;
		}
		if (IsUserIdChanged() || IsGroupIdChanged())
		{
			flags |= 2u;
		}
		if (IsModeChanged())
		{
			flags |= 4u;
		}
		if (IsModifiedTimeChanged() || IsAccessTimeChanged())
		{
			flags |= 8u;
		}
		if (IsExtendedAttributesChanged())
		{
			flags |= 2147483648u;
		}
		buffer.WriteUInt32(flags);
		// The payload groups follow in the same order as the flag bits, under the same conditions,
		// which ReadFrom depends on.
		if (IsSizeChanged() && IsRegularFile())
		{
			buffer.WriteUInt64((ulong)GetSize());
		}
		if (IsUserIdChanged() || IsGroupIdChanged())
		{
			buffer.WriteUInt32((uint)GetUserId());
			buffer.WriteUInt32((uint)GetGroupId());
		}
		if (IsModeChanged())
		{
			buffer.WriteUInt32(GetMode());
		}
		if (IsModifiedTimeChanged() || IsAccessTimeChanged())
		{
			// ToFileTime gives 100-nanosecond ticks in UTC; dividing by 10,000,000 makes seconds,
			// and subtracting 11644473600 moves the count from the file-time epoch to the Unix
			// epoch before it is cut to 32 bits.
			uint seconds = (uint)(GetModifiedTime().ToFileTime() / 10000000 - 11644473600L);
			buffer.WriteUInt32(seconds);
			seconds = (uint)(GetAccessTime().ToFileTime() / 10000000 - 11644473600L);
			buffer.WriteUInt32(seconds);
		}
		if (IsExtendedAttributesChanged())
		{
			// Attributes go out as a count followed by key and value strings in enumeration order.
			buffer.WriteUInt32((uint)GetExtendedAttributes().Count);
			foreach (KeyValuePair<string, string> item in GetExtendedAttributes())
			{
				buffer.WriteString(item.Key, BinaryCodec.Ascii);
				buffer.WriteString(item.Value, BinaryCodec.Ascii);
			}
		}
		return buffer.ToArray();
	}

	internal static EntryMetadata ReadFrom(BinaryBuffer buffer)
	{
		uint flags = buffer.ReadUInt32();
		// Groups absent from the flags keep these defaults: -1 for size and IDs, mode 0 with every
		// flag clear, DateTime.MinValue for both times, and null attributes.
		long size = -1L;
		int userId = -1;
		int groupId = -1;
		uint mode = 0u;
		DateTime modifiedTime;
		DateTime accessTime = (modifiedTime = DateTime.MinValue);
		Dictionary<string, string> extendedAttributes = null;
		if ((flags & 1) == 1)
		{
			size = (long)buffer.ReadUInt64();
		}
		if ((flags & 2) == 2)
		{
			userId = (int)buffer.ReadUInt32();
			groupId = (int)buffer.ReadUInt32();
		}
		if ((flags & 4) == 4)
		{
			mode = buffer.ReadUInt32();
		}
		if ((flags & 8) == 8)
		{
			// Reverses ToBytes: the unsigned seconds plus the epoch offset are turned back into
			// ticks, and FromFileTime returns local time.
			modifiedTime = DateTime.FromFileTime((buffer.ReadUInt32() + 11644473600L) * 10000000);
			accessTime = DateTime.FromFileTime((buffer.ReadUInt32() + 11644473600L) * 10000000);
		}
		if ((flags & 0x80000000u) == 2147483648u)
		{
			uint count = buffer.ReadUInt32();
			extendedAttributes = new Dictionary<string, string>();
			for (uint i = 0; i < count; i++)
			{
				string key = buffer.ReadString(BinaryCodec.Utf8);
				string value = buffer.ReadString(BinaryCodec.Utf8);
				// Dictionary.Add throws on a repeated key, so a duplicate attribute name fails the
				// whole read.
				extendedAttributes.Add(key, value);
			}
		}
		// The values read become the new originals, so the result reports no changes until a
		// setter is called.
		return new EntryMetadata(modifiedTime, accessTime, size, userId, groupId, mode, extendedAttributes);
	}

	internal static EntryMetadata FromBytes(byte[] data)
	{
		// The buffer is disposed in finally even when ReadFrom throws on short or malformed input.
		BinaryBuffer buffer = new BinaryBuffer(data);
		try
		{
			return ReadFrom(buffer);
		}
		finally
		{
			((IDisposable)buffer).Dispose();
		}
	}
}
