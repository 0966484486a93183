internal sealed class ServerStatusMessage : ProtocolMessage
{
	private StatusCode code;

	private string language;

	private string description;

	public ServerStatusMessage(uint protocolVersion) : base(protocolVersion)
	{
	}

	public override SftpPacketType MessageType
	{
		get
		{
			return SftpPacketType.Status;
		}
	}

	public StatusCode GetCode()
	{
		return code;
	}

	private void SetCode(StatusCode value)
	{
		code = value;
	}

	public string GetLanguage()
	{
		return language;
	}

	private void SetLanguage(string value)
	{
		language = value;
	}

	public string GetDescription()
	{
		return description;
	}

	private void SetDescription(string value)
	{
		description = value;
	}

	protected override void ReadFromBuffer()
	{
		base.ReadFromBuffer();
		SetCode((StatusCode)ReadUInt32());
		// Versions below 3 carry only the code. Language and description are read only from
		// version 3 on, and only when IsAtEnd() is false; otherwise they stay null.
		if (GetProtocolVersion() < 3u)
		{
			return;
		}
		if (!IsAtEnd())
		{
			SetDescription(ReadString(ResourceKeys.Utf8));
			SetLanguage(ReadString(ResourceKeys.Ascii));
		}
	}
}
