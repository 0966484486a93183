using System;

internal sealed class Crc16Calculator
{
    ushort initialValue;

    ushort[] table = new ushort[256];

    /// <summary>
    /// Builds an MSB-first table for polynomial 0x1021. For example, table[1] works out to 0x1021.
    /// </summary>
    public Crc16Calculator(Crc16Seed initial)
    {
        initialValue = (ushort)initial;
        for (int i = 0; i < table.Length; i++)
        {
            ushort crc = 0;
            ushort current = (ushort)(i << 8);
            for (int bit = 0; bit < 8; bit++)
            {
                if (((crc ^ current) & 0x8000) != 0)
                {
                    crc = (ushort)((crc << 1) ^ 0x1021);
                }
                else
                {
                    crc <<= 1;
                }
                current <<= 1;
            }
            table[i] = crc;
        }
    }

    /// <summary>
    /// An empty array returns the initial value unchanged.
    /// </summary>
    public ushort ComputeChecksum(byte[] bytes)
    {
        ushort crc = initialValue;
        for (int i = 0; i < bytes.Length; i++)
        {
            crc = (ushort)((crc << 8) ^ table[(crc >> 8) ^ (0xff & bytes[i])]);
        }
        return crc;
    }

    public byte[] ComputeChecksumBytes(byte[] bytes)
    {
        // BitConverter writes the two bytes in the machine's byte order.
        return BitConverter.GetBytes(ComputeChecksum(bytes));
    }
}
