using System.Runtime.CompilerServices;

internal sealed class ConnectionInfo: Message
{
	private ConnectionState state;

	private string serverName;

	private string serverAddress;

	public ConnectionInfo(uint id)
		: base(id)
	{
	}

	public override SftpPacketType GetKind()
	{
		return SftpPacketType.Status;
	}

	public ConnectionState GetState()
	{
		return state;
	}

	private void SetState(ConnectionState value)
	{
		state = value;
	}

	public string GetServerName()
	{
		return serverName;
	}

	private void SetServerName(string value)
	{
		serverName = value;
	}

	public string GetServerAddress()
	{
		return serverAddress;
	}

	private void SetServerAddress(string value)
	{
		serverAddress = value;
	}

	/// <summary>
	/// Base fields are read first, then the state as a uint. Name and address follow only when
	/// GetProtocolVersion() is at least 3 and bytes remain. The name is UTF-8 and the address is ASCII.
	/// </summary>
	protected override void ReadFields()
	{
		base.ReadFields();
		SetState((ConnectionState)ReadUInt32());
		if (GetProtocolVersion() < 3)
		{
			return;
		}
		if (!IsAtEnd())
		{
			SetServerName(ReadString(BinaryCodec.Utf8));
			SetServerAddress(ReadString(BinaryCodec.Ascii));
		}
	}
}
