/// <summary>
/// Big-endian conversions: the first byte is the most significant.
/// </summary>
internal static class ByteOrderConverter
{
    /// <summary>
    /// Each reader starts at index 0 and needs at least 2, 4 or 8 bytes; a shorter array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static ushort ReadUInt16BigEndian(byte[] data)
    {
        return (ushort)((data[0] << 8) | data[1]);
    }

    public static uint ReadUInt32BigEndian(byte[] data)
    {
        // Each byte is cast to uint before shifting so a top byte of 128 or more never passes
        // through a negative int.
        return ((uint)data[0] << 24) | ((uint)data[1] << 16) | ((uint)data[2] << 8) | data[3];
    }

    public static ulong ReadUInt64BigEndian(byte[] data)
    {
        ulong value = 0;
        for (int i = 0; i < 8; i++)
        {
            value = (value << 8) | data[i];
        }
        return value;
    }

    public static byte[] GetBytesUInt32BigEndian(uint value)
    {
        // Example: 0x01020304 gives { 1, 2, 3, 4 }.
        return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
    }
}
