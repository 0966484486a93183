/// <summary>
/// SFTP attributes reply: the request id, then the entry's metadata.
/// </summary>
internal sealed class FileStatMessage : Message
{
    private EntryMetadata metadata;

    public FileStatMessage(uint protocolVersion)
        : base(protocolVersion)
    {
    }

    public override SftpPacketType GetKind()
    {
        return SftpPacketType.Attrs;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        metadata = ReadItem();
    }
}
