using System;

/// <summary>
/// Start of a data block of a stored sweep record in device memory: its position in the memory
/// page and the row size byte that follows the block marker.
/// </summary>
public sealed class ChannelOffset
{
	private readonly uint offset;
	private readonly byte rowBlocks;

	public ChannelOffset(ref byte[] data, uint offset)
	{
		this.offset = offset;
		rowBlocks = data[offset + 1];
	}

	public override string ToString()
	{
		return offset.ToString() + ResourceStrings.GetString(23366184) + (rowBlocks * 16).ToString();
	}
}
