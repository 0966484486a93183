/// <summary>
/// A global request named by the ASCII bytes of "password", with true passed to the base, that
/// carries UTF-8 text and a uint identifier. After the base fields it writes the text as a
/// length-prefixed blob, then the identifier. The capacity adds 4 + byte count + 4, so "é" counts
/// as 2 bytes.
/// </summary>
internal sealed class TextPacket : GlobalRequestMessage
{
	public TextPacket(string text, uint identifier)
		: base(BinaryCodec.Ascii.GetBytes("password"), true)
	{
		SetText(text);
		SetIdentifier(identifier);
	}

	public string GetText()
	{
		return BinaryCodec.Utf8.GetString(_Text);
	}
	private void SetText(string value)
	{
		_Text = BinaryCodec.Utf8.GetBytes(value);
	}
	private byte[] _Text;

	public uint GetIdentifier()
	{
		return _Identifier;
	}
	private void SetIdentifier(uint value)
	{
		_Identifier = value;
	}
	private uint _Identifier;

	#region GlobalRequestMessage implementation
	protected override int GetInitialCapacity()
	{
		int Length = base.GetInitialCapacity();

		Length += 4;
		Length += _Text.Length;

		Length += 4;

		return Length;
	}

	protected override void WriteFields()
	{
		base.WriteFields();

		WriteBlob(_Text);
		Write(GetIdentifier());
	}
	#endregion
}
