using System;
using System.Text;

/// <summary>
/// Header of a sweep record stored in device memory (not a zip entry). Fields are little endian:
/// kind (1 byte), group (1), sweep count (2), points per sweep (2), row size (2), sweeps per
/// second (1), start frequency in kHz (4), step in Hz (4), header size (2), then a 12-byte name.
/// A sweep count of 65535 marks an erased record.
/// </summary>
public sealed class ZipEntryHeader
{
	private readonly DeviceController.EntryKind kind;
	private readonly byte group;
	private readonly ushort flags;
	private readonly ushort index;
	private readonly ushort pageSize;
	private byte tag;
	private readonly uint length;
	private readonly uint address;
	private readonly ushort size;
	private readonly string label;

	public ZipEntryHeader(ref byte[] data, uint offset, DeviceController.EntryKind kind)
	{
		int position = (int)offset;
		this.kind = kind;
		group = data[position + 1];
		flags = BitConverter.ToUInt16(data, position + 2);
		index = BitConverter.ToUInt16(data, position + 4);
		pageSize = BitConverter.ToUInt16(data, position + 6);
		tag = data[position + 8];
		length = BitConverter.ToUInt32(data, position + 9);
		address = BitConverter.ToUInt32(data, position + 13);
		size = BitConverter.ToUInt16(data, position + 17);
		label = Encoding.ASCII.GetString(data, position + 19, 12).TrimEnd('\0', ' ');
	}

	public DeviceController.EntryKind GetKind()
	{
		return kind;
	}

	public byte GetGroup()
	{
		return group;
	}

	/// <summary>
	/// Number of sweeps in the record
	/// </summary>
	public ushort GetFlags()
	{
		return flags;
	}

	/// <summary>
	/// Points of each sweep
	/// </summary>
	public ushort GetIndex()
	{
		return index;
	}

	/// <summary>
	/// Bytes of each stored sweep row
	/// </summary>
	public ushort GetPageSize()
	{
		return pageSize;
	}

	/// <summary>
	/// Sweeps per second
	/// </summary>
	public byte GetTag()
	{
		return tag;
	}

	public void SetTag(byte value)
	{
		tag = value;
	}

	/// <summary>
	/// Start frequency in kHz
	/// </summary>
	public uint GetLength()
	{
		return length;
	}

	/// <summary>
	/// Step frequency in Hz
	/// </summary>
	public uint GetAddress()
	{
		return address;
	}

	/// <summary>
	/// Bytes of the header before the first sweep row
	/// </summary>
	public ushort GetSize()
	{
		return size;
	}

	public string GetLabel()
	{
		return label;
	}

	public override string ToString()
	{
		string separator = ResourceStrings.GetString(23366184);
		return group.ToString() + separator + label + separator + flags.ToString() + separator + index.ToString();
	}
}
