/// <summary>
/// RSA over the elements of a key: the modulus first, then the public and the private exponent.
/// Signing applies the private exponent, recovering a signature the public one.
/// </summary>
internal sealed class HashingStream
{
    private readonly CurveElementSet key;

    public HashingStream(CurveElementSet key)
    {
        this.key = key;
    }

    /// <summary>
    /// Pads data as block type 1 (01, FF bytes, 00, data) to one byte less than the modulus, then
    /// applies the private exponent.
    /// </summary>
    public byte[] Sign(byte[] data)
    {
        int length = (key.GetKeySize() + 7) / 8 - 1;
        byte[] block = new byte[length];
        block[0] = 0x01;
        for (int i = 1; i < length - data.Length - 1; i++)
        {
            block[i] = 0xFF;
        }
        System.Buffer.BlockCopy(data, 0, block, length - data.Length, data.Length);
        return Transform(block, key.GetThirdElement());
    }

    /// <summary>
    /// Applies the public exponent, then drops the block type 1 or 2 padding up to and including its 00 byte.
    /// </summary>
    public byte[] Recover(byte[] data)
    {
        byte[] block = ArgumentGuard.TrimLeadingZeros(Transform(data, key.GetSecondElement()));
        if (block.Length == 0 || (block[0] != 1 && block[0] != 2))
        {
            throw new System.NotSupportedException();
        }
        int position = 1;
        while (position < block.Length && block[position] != 0)
        {
            position++;
        }
        position++;
        byte[] result = new byte[System.Math.Max(0, block.Length - position)];
        System.Buffer.BlockCopy(block, System.Math.Min(position, block.Length), result, 0, result.Length);
        return result;
    }

    private byte[] Transform(byte[] data, ByteBuffer exponent)
    {
        byte[] unsigned = new byte[data.Length + 1];
        System.Buffer.BlockCopy(data, 0, unsigned, 1, data.Length);
        return ByteBuffer.ModPow(new ByteBuffer(unsigned), exponent, key.GetFirstElement()).ToByteArray();
    }
}
