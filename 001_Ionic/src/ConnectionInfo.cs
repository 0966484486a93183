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

	public override PacketKind __na5a4aac86f72f0e5ec383809()
	{
		return PacketKind.Status;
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
	/// rfp() is at least 3 and bytes remain. The name is UTF-8 and the address is ASCII.
	/// </summary>
	protected override void __n49cdac221b9b3c469129af1e()
	{
		base.__n49cdac221b9b3c469129af1e();
		SetState((ConnectionState)ReadUInt32());
		if (rfp() < 3)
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
