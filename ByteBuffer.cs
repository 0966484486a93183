using System;
using System.Numerics;

/// <summary>
/// A big integer kept as the big-endian two's complement bytes it travels in (SSH mpint, BER
/// INTEGER).
/// </summary>
internal sealed class ByteBuffer
{
    private readonly BigInteger value;

    public ByteBuffer(byte[] data)
    {
        byte[] littleEndian = (byte[])data.Clone();
        Array.Reverse(littleEndian);
        value = new BigInteger(littleEndian);
    }

    public ByteBuffer(int number)
    {
        value = number;
    }

    private ByteBuffer(BigInteger number)
    {
        value = number;
    }

    public static ByteBuffer GetEmpty()
    {
        return new ByteBuffer(BigInteger.Zero);
    }

    /// <summary>
    /// Big-endian, shortest form: zero gives an empty array, 128 gives 00 80.
    /// </summary>
    public byte[] ToByteArray()
    {
        if (value.IsZero)
        {
            return new byte[0];
        }
        byte[] data = value.ToByteArray();
        Array.Reverse(data);
        return data;
    }

    /// <summary>
    /// Bits needed for the value without its sign: 255 gives 8, 256 gives 9.
    /// </summary>
    public int GetBitLength()
    {
        BigInteger magnitude = BigInteger.Abs(value);
        int bits = 0;
        while (!magnitude.IsZero)
        {
            magnitude >>= 1;
            bits++;
        }
        return bits;
    }

    public static ByteBuffer ModPow(ByteBuffer value, ByteBuffer exponent, ByteBuffer modulus)
    {
        return new ByteBuffer(BigInteger.ModPow(value.value, exponent.value, modulus.value));
    }

    public static ByteBuffer operator -(ByteBuffer left, ByteBuffer right)
    {
        return new ByteBuffer(left.value - right.value);
    }

    public static ByteBuffer operator %(ByteBuffer left, ByteBuffer right)
    {
        return new ByteBuffer(left.value % right.value);
    }
}
