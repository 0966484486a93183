/// <summary>
/// SFTP extended reply: the request id, then data whose layout depends on the extended request.
/// </summary>
internal sealed class ExtendedReplyMessage : Message
{
    public ExtendedReplyMessage(uint protocolVersion)
        : base(protocolVersion)
    {
    }

    public override SftpPacketType GetKind()
    {
        return SftpPacketType.ExtendedReply;
    }
}
