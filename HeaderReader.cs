internal sealed class HeaderReader : ReaderBase
{
    private HeaderInfo2 header;

    public HeaderReader()
    {
    }

    public HeaderInfo2 Header()
    {
        return header;
    }

    private void SetHeader(HeaderInfo2 value)
    {
        header = value;
    }

    public override void ReadFields(BinaryBuffer buffer)
    {
        SetHeader(new HeaderInfo2(buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64(),
            buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64()));
    }
}
