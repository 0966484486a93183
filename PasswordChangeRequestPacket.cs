/// <summary>
/// Represents the SSH_MSG_USERAUTH_PASSWD_CHANGEREQ packet.
/// </summary>
[MessageType("SSH_MSG_USERAUTH_PASSWD_CHANGEREQ", (byte) 60)]
internal sealed class PasswordChangeRequestPacket : SshMessageBase
{
	public PasswordChangeRequestPacket()
	{
	}

	public byte[] GetPrompt()
	{
		return _Prompt;
	}
	private void SetPrompt(byte[] value)
	{
		_Prompt = value;
	}
	private byte[] _Prompt;

	public byte[] GetLanguage()
	{
		return _Language;
	}
	private void SetLanguage(byte[] value)
	{
		_Language = value;
	}
	private byte[] _Language;

	#region SshMessageBase implementation
	/// <summary>
	/// Adds to the base size a 4-byte length prefix plus the bytes of each blob, so a 10-byte
	/// prompt and a 2-byte language add 4+10+4+2 = 20. Both fields must be set, and only ReadFields
	/// sets them.
	/// </summary>
	protected override int GetInitialCapacity()
	{
		int Length = base.GetInitialCapacity();

		Length += 4;
		Length += GetPrompt().Length;

		Length += 4;
		Length += GetLanguage().Length;

		return Length;
	}

	/// <summary>
	/// The prompt comes before the language on the wire, and WriteFields keeps that order.
	/// </summary>
	protected override void ReadFields()
	{
		SetPrompt(ReadBuffer());
		SetLanguage(ReadBuffer());
	}

	protected override void WriteFields()
	{
		WriteBlob(GetPrompt());
		WriteBlob(GetLanguage());
	}

	internal override void Accept(IMessageVisitor visitor)
	{
		visitor.VisitPasswordChangeRequest(this);
	}
	#endregion
}
