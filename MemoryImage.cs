using System;

/// <summary>
/// Copy of one 4096-byte block of device memory, at the device address it was read from.
/// </summary>
public sealed class MemoryImage
{
	private readonly byte[] data = new byte[4096];

	private uint address;

	public byte[] GetData()
	{
		return data;
	}

	public uint GetAddress()
	{
		return address;
	}

	public void SetAddress(uint value)
	{
		address = value;
	}
}
