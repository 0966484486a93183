/// <summary>
/// Abstract base for byte transforms that report an algorithm id; the whole-array Transform
/// overload forwards to the offset/count overload.
/// </summary>
internal abstract class ByteTransform
{
    public abstract byte GetAlgorithmId();
    public byte[] Transform(byte[] data)
    {
        return this.Transform(data, 0, data.Length);
    }
    public abstract byte[] Transform(byte[] data, int offset, int count);
    public abstract byte[] Encode(byte[] data);
    public abstract byte[] Encode(byte[] data, int offset, int count);
    protected ByteTransform()
    {
    }
}
