#nullable enable


internal sealed class Adler32
{
    public Adler32()
    {
    }

    private static readonly uint Modulus = 65521U;
    /// <summary>
    /// Up to 5552 bytes can be summed before sum2 would overflow a uint, so the modulo runs once
    /// per block.
    /// </summary>
    private static readonly int BlockSize = 5552;

    /// <summary>
    /// A null buffer returns 1. A count of zero or less returns adler unchanged. For example, adler
    /// 1 over the bytes {1, 2} gives 0x00060004.
    /// </summary>
    public static uint UpdateChecksum(uint adler, byte[] buffer, int offset, int count)
    {
        if (buffer == null)
            return 1U;
        uint sum1 = adler & 0xFFFFU;
        uint sum2 = adler >> 16 & 0xFFFFU;
        while (count > 0)
        {
            int blockLength = count < Adler32.BlockSize ? count : Adler32.BlockSize;
            count -= blockLength;
            while (blockLength >= 16)
            {
                for (int step = 0; step < 16; ++step)
                {
                    sum1 += buffer[offset++];
                    sum2 += sum1;
                }
                blockLength -= 16;
            }
            while (blockLength > 0)
            {
                sum1 += buffer[offset++];
                sum2 += sum1;
                --blockLength;
            }
            sum1 %= Adler32.Modulus;
            sum2 %= Adler32.Modulus;
        }
        return sum2 << 16 | sum1;
    }
}
