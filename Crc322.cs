using System;

/// <summary>
/// Table-driven CRC-32 using the reflected polynomial, with initial value 0xFFFFFFFF and final
/// inversion.
/// </summary>
internal sealed class Crc322
{
    private uint[] table;

    public Crc322()
    {
        // 3988292384 is 0xEDB88320, the bit-reversed form of the CRC-32 polynomial.
        uint polynomial = 3988292384u;
        table = new uint[256];
        for (uint i = 0u; i < table.Length; i++)
        {
            uint crc = i;
            for (int bit = 8; bit > 0; bit--)
            {
                if ((crc & 1) == 1)
                {
                    crc = (crc >> 1) ^ polynomial;
                }
                else
                {
                    crc >>= 1;
                }
            }
            table[i] = crc;
        }
    }

    public uint Compute(byte[] data)
    {
        // Empty input returns ~0xFFFFFFFF = 0. Null input throws.
        uint crc = uint.MaxValue;
        for (int i = 0; i < data.Length; i++)
        {
            byte index = (byte)((crc & 0xFFu) ^ data[i]);
            crc = (crc >> 8) ^ table[index];
        }
        return ~crc;
    }

    public byte[] ComputeBytes(byte[] data)
    {
        // The byte order follows BitConverter, which is the machine's order (little-endian on
        // x86/x64).
        return BitConverter.GetBytes(Compute(data));
    }
}
