/// <summary>
/// Event arguments that add an unsigned offset and length to the processed-byte count passed to the
/// base; all three are set in the constructor and only read afterwards.
/// </summary>
internal sealed class SegmentRecord : BytesProcessedEventArgs
{
    private uint offset;
    private uint length;

    public SegmentRecord(uint bytesProcessed, uint offset, uint length) : base(bytesProcessed)
    {
        SetOffset(offset);
        SetLength(length);
    }

    public uint Offset()
    {
        return offset;
    }

    private void SetOffset(uint value)
    {
        offset = value;
    }

    public uint Length()
    {
        return length;
    }

    private void SetLength(uint value)
    {
        length = value;
    }
}
