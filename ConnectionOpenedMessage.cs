/// <summary>
/// Confirms an opened channel: after the recipient channel come the sender's channel, its initial
/// window size and its maximum packet size.
/// </summary>
[MessageType("SSH_MSG_CHANNEL_OPEN_CONFIRMATION", 91)]
internal sealed class ConnectionOpenedMessage : ChannelMessage
{
    private uint senderChannel;
    private uint windowSize;
    private uint packetSize;

    public ConnectionOpenedMessage()
    {
    }

    public ConnectionOpenedMessage(uint recipientChannel, uint senderChannel, uint windowSize, uint packetSize)
        : base(recipientChannel)
    {
        this.senderChannel = senderChannel;
        this.windowSize = windowSize;
        this.packetSize = packetSize;
    }

    protected override int GetInitialCapacity()
    {
        // Three more uints.
        return base.GetInitialCapacity() + 4 + 4 + 4;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        senderChannel = ReadUInt32();
        windowSize = ReadUInt32();
        packetSize = ReadUInt32();
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        Write(senderChannel);
        Write(windowSize);
        Write(packetSize);
    }

    internal override void Accept(IMessageVisitor visitor)
    {
        visitor.Visit(this);
    }
}
