/*
 * Builds a Link message with two strings and a flag after the base fields. Strings are held as
 * bytes in ResourceKeys.Encoding and decoded on each get. GetSize, ReadFields and WriteFields must
 * keep one field order: first text, second text, flag.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class TextMessage : MessageBase
{
	private byte[] firstText;

	private byte[] secondText;

	private bool enabled;

	[SpecialName]
	public override SftpPacketType MessageKind()
	{
		return SftpPacketType.Link;
	}

	public string GetFirstText()
	{
		return ResourceKeys.Encoding.GetString(this.firstText, 0, this.firstText.Length);
	}

	private void SetFirstText(string value)
	{
		this.firstText = ResourceKeys.Encoding.GetBytes(value);
	}

	public string GetSecondText()
	{
		return ResourceKeys.Encoding.GetString(this.secondText, 0, this.secondText.Length);
	}

	private void SetSecondText(string value)
	{
		this.secondText = ResourceKeys.Encoding.GetBytes(value);
	}

	public bool IsEnabled()
	{
		return this.enabled;
	}

	private void SetEnabled(bool value)
	{
		this.enabled = value;
	}

	public TextMessage(uint localId, uint remoteId, string firstText, string secondText, bool isEnabled, Action<ServerStatusMessage> callback) : base(localId, remoteId, callback)
	{
		this.SetFirstText(firstText);
		this.SetSecondText(secondText);
		this.SetEnabled(isEnabled);
	}

	[SpecialName]
	protected override int GetSize()
	{
		// Each byte string adds 4 bytes plus its length, and the flag adds 1; e.g. "ab" and "xyz"
		// give base + 4+2 + 4+3 + 1 = base + 14.
		return base.GetSize() + 4 + this.firstText.Length + 4 + this.secondText.Length + 1;
	}

	protected override void ReadFields()
	{
		base.ReadFields();
		// Read bytes are stored as they are, with no encoding round trip.
		this.firstText = this.ReadBinary();
		this.secondText = this.ReadBinary();
		this.SetEnabled(this.ReadBoolean());
	}

	protected override void WriteFields()
	{
		base.WriteFields();
		this.WriteBinary(this.firstText);
		this.WriteBinary(this.secondText);
		this.WriteBoolean(this.IsEnabled());
	}
}
