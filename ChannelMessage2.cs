/// <summary>
/// SFTP extended reply: the request id, then data whose layout depends on the extended request.
/// </summary>
internal sealed class ChannelMessage2 : Message
{
    public ChannelMessage2(uint protocolVersion)
        : base(protocolVersion)
    {
    }

    public override PacketKind GetKind()
    {
        return PacketKind.ExtendedReply;
    }
}
