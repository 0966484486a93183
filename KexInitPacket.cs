/*
 * Holds the fields of an SSH key exchange initialization message and converts them to and from the
 * wire. A new instance starts with 16 random cookie bytes and null name lists, so a sender fills
 * the lists through the public setters before WriteFields runs. On receipt, ReadFields overwrites
 * every field, the cookie included, in the same order that WriteFields emits them. Accept hands
 * the packet to the visitor's VisitKexInit. The getters return the stored arrays themselves, so a
 * caller's changes to them show up in the packet.
 */
using System;

/// <summary>
/// Represents the SSH_MSG_KEXINIT packet.
/// </summary>
/// <remarks>
/// http://www.ietf.org/rfc/rfc4253.txt
/// </remarks>
[MessageType("SSH_MSG_KEXINIT", (byte) 20)]
internal sealed class KexInitPacket : SshMessageBase, IDisconnectMessage
{
	public KexInitPacket()
	{
		// The cookie is filled here rather than at send time, so repeated calls to WriteFields on
		// one instance emit the same cookie.
		byte[] Cookie = new byte[16];
		CryptoFactory.FillRandomBytes(Cookie);
		_Cookie = Cookie;
	}

	/// <remarks>
	/// Random bytes.
	/// </remarks>
	public byte[] GetCookie()
	{
		return _Cookie;
	}
	/// <summary>
	/// Private, so only the constructor and ReadFields assign the cookie and callers cannot replace
	/// it.
	/// </summary>
	private void SetCookie(byte[] value)
	{
		_Cookie = value;
	}
	private byte[] _Cookie;

	/// <summary>
	/// Each is a comma separated list of names.
	/// </summary>
	public string[] GetKeyExchangeAlgorithms()
	{
		return _KeyExchangeAlgorithms;
	}
	public void SetKeyExchangeAlgorithms(string[] value)
	{
		_KeyExchangeAlgorithms = value;
	}
	private string[] _KeyExchangeAlgorithms;

	public string[] GetServerHostKeyAlgorithms()
	{
		return _ServerHostKeyAlgorithms;
	}
	public void SetServerHostKeyAlgorithms(string[] value)
	{
		_ServerHostKeyAlgorithms = value;
	}
	private string[] _ServerHostKeyAlgorithms;

	public string[] GetEncryptionClientToServer()
	{
		return _EncryptionAlgorithmsClientToServer;
	}
	public void SetEncryptionClientToServer(string[] value)
	{
		_EncryptionAlgorithmsClientToServer = value;
	}
	private string[] _EncryptionAlgorithmsClientToServer;

	public string[] GetEncryptionServerToClient()
	{
		return _EncryptionAlgorithmsServerToClient;
	}
	public void SetEncryptionServerToClient(string[] value)
	{
		_EncryptionAlgorithmsServerToClient = value;
	}
	private string[] _EncryptionAlgorithmsServerToClient;

	public string[] GetMacClientToServer()
	{
		return _MACAlgorithmsClientToServer;
	}
	public void SetMacClientToServer(string[] value)
	{
		_MACAlgorithmsClientToServer = value;
	}
	private string[] _MACAlgorithmsClientToServer;

	public string[] GetMacServerToClient()
	{
		return _MACAlgorithmsServerToClient;
	}
	public void SetMacServerToClient(string[] value)
	{
		_MACAlgorithmsServerToClient = value;
	}
	private string[] _MACAlgorithmsServerToClient;

	public string[] GetCompressionClientToServer()
	{
		return _CompressionAlgorithmsClientToServer;
	}
	public void SetCompressionClientToServer(string[] value)
	{
		_CompressionAlgorithmsClientToServer = value;
	}
	private string[] _CompressionAlgorithmsClientToServer;

	public string[] GetCompressionServerToClient()
	{
		return _CompressionAlgorithmsServerToClient;
	}
	public void SetCompressionServerToClient(string[] value)
	{
		_CompressionAlgorithmsServerToClient = value;
	}
	private string[] _CompressionAlgorithmsServerToClient;

	public string[] GetLanguagesClientToServer()
	{
		return _LanguagesClientToServer;
	}
	public void SetLanguagesClientToServer(string[] value)
	{
		_LanguagesClientToServer = value;
	}
	private string[] _LanguagesClientToServer;

	public string[] GetLanguagesServerToClient()
	{
		return _LanguagesServerToClient;
	}
	public void SetLanguagesServerToClient(string[] value)
	{
		_LanguagesServerToClient = value;
	}
	private string[] _LanguagesServerToClient;

	/// <remarks>
	/// Indicates whether a guessed key exchange packet follows.
	/// </remarks>
	public bool GetFirstKexPacketFollows()
	{
		return _FirstKeyExchangePacketFollows;
	}
	public void SetFirstKexPacketFollows(bool value)
	{
		_FirstKeyExchangePacketFollows = value;
	}
	private bool _FirstKeyExchangePacketFollows;

	/// <remarks>
	/// Reserved for future extension.
	/// </remarks>
	public uint GetReserved()
	{
		return _Reserved;
	}
	public void SetReserved(uint value)
	{
		_Reserved = value;
	}
	private uint _Reserved;

	#region SshMessageBase implementation
	/// <summary>
	/// Returns -1 instead of summing field sizes the way PasswordChangeRequestPacket does; how -1
	/// is handled is left to the base class.
	/// </summary>
	protected override int GetInitialCapacity()
	{
		return -1;
	}

	/// <summary>
	/// Reads strictly in wire order: 16 cookie bytes, ten name lists, the follows flag, then the
	/// reserved uint. Moving any call here or in WriteFields would misalign every later field.
	/// </summary>
	protected override void ReadFields()
	{
		SetCookie(ReadBytes(16));
		SetKeyExchangeAlgorithms(ReadStringArray());
		SetServerHostKeyAlgorithms(ReadStringArray());
		SetEncryptionClientToServer(ReadStringArray());
		SetEncryptionServerToClient(ReadStringArray());
		SetMacClientToServer(ReadStringArray());
		SetMacServerToClient(ReadStringArray());
		SetCompressionClientToServer(ReadStringArray());
		SetCompressionServerToClient(ReadStringArray());
		SetLanguagesClientToServer(ReadStringArray());
		SetLanguagesServerToClient(ReadStringArray());
		SetFirstKexPacketFollows(ReadBool());
		SetReserved(ReadUInt32());
	}

	/// <summary>
	/// Mirrors ReadFields call for call, so a packet written here and read back yields the same
	/// field values.
	/// </summary>
	protected override void WriteFields()
	{
		Write(GetCookie());
		Write(GetKeyExchangeAlgorithms());
		Write(GetServerHostKeyAlgorithms());
		Write(GetEncryptionClientToServer());
		Write(GetEncryptionServerToClient());
		Write(GetMacClientToServer());
		Write(GetMacServerToClient());
		Write(GetCompressionClientToServer());
		Write(GetCompressionServerToClient());
		Write(GetLanguagesClientToServer());
		Write(GetLanguagesServerToClient());
		Write(GetFirstKexPacketFollows());
		Write(GetReserved());
	}

	/// <summary>
	/// Double dispatch: the visitor receives the concrete packet type without a cast.
	/// </summary>
	internal override void Accept(IMessageVisitor visitor)
	{
		visitor.VisitKexInit(this);
	}
	#endregion
}
