/*
 * Channel close message that carries only the base channel number and hands itself to a visitor's
 * channel-close handler.
 */
#pragma warning disable 436

[MessageType("SSH_MSG_CHANNEL_CLOSE", 97)]
sealed class ChannelCloseMessage
    : ChannelMessage
{
    public ChannelCloseMessage()
    { }

    public ChannelCloseMessage(uint channelNumber)
        : base(channelNumber)
    {
    }

    internal override void Accept(IMessageVisitor visitor)
    {
        visitor.VisitChannelClose(this);
    }
}
