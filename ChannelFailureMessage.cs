/// <summary>
/// Represents the SSH channel-failure message (type 100) for one channel and dispatches it to a
/// visitor through Accept.
/// </summary>
[MessageType("SSH_MSG_CHANNEL_FAILURE", 100)]
internal sealed class ChannelFailureMessage : ChannelMessage
{
	public ChannelFailureMessage()
	{
	}

	public ChannelFailureMessage(uint localChannelNumber)
		: base(localChannelNumber)
	{
	}

	internal override void Accept(IMessageVisitor visitor)
	{
		visitor.VisitChannelFailure(this);
	}
}
