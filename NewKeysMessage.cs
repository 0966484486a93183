/// <summary>
/// SSH message signaling that the newly negotiated keys are in use.
/// </summary>
[MessageType("SSH_MSG_NEWKEYS", 21)]
internal sealed class NewKeysMessage : SshMessageBase, IDisconnectMessage
{
	public NewKeysMessage()
	{
	}

	/// <summary>
	/// Message 21 carries no fields, so nothing is read or written.
	/// </summary>
	protected override void ReadFields()
	{
	}

	protected override void WriteFields()
	{
	}

	internal override void Accept(IMessageVisitor visitor)
	{
		visitor.Visit(this);
	}
}
