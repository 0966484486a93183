/// <summary>
/// Reads eleven consecutive unsigned 64-bit values from the buffer, in argument order, into a
/// FileSystemStatistics exposed by Header, which stays null until ReadFields runs.
/// </summary>
internal sealed class HeaderReader : ReaderBase
{
    private FileSystemStatistics header;

    public HeaderReader()
    {
    }

    public FileSystemStatistics Header()
    {
        return header;
    }

    private void SetHeader(FileSystemStatistics value)
    {
        header = value;
    }

    public override void ReadFields(BinaryBuffer buffer)
    {
        SetHeader(new FileSystemStatistics(buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64(),
            buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64(), buffer.ReadUInt64()));
    }
}
