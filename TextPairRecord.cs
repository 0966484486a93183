/*
 * Holds two UTF-8 texts, each paired with a 32-bit code, and reads and writes them through
 * TaskBase after the base fields in the order text, code, text, code.
 */
using System.Text;

internal sealed class TextPairRecord : TaskBase
{
	private byte[] firstText;

	private byte[] secondText;

	private uint firstCode;

	private uint secondCode;

	public TextPairRecord(byte[] data)
	{
		// Builds the record from serialized bytes through the base class's Deserialize.
		Deserialize(data);
	}

	public TextPairRecord(string firstText, uint firstCode, string secondText, uint secondCode)
	{
		SetFirstText(firstText);
		SetFirstCode(firstCode);
		SetSecondText(secondText);
		SetSecondCode(secondCode);
	}

	public override string DescribeState()
	{
		return ResourceStrings.GetString(23505418);
	}

	public string GetFirstText()
	{
		return BinaryCodec.Utf8.GetString(firstText, 0, firstText.Length);
	}

	private void SetFirstText(string value)
	{
		firstText = BinaryCodec.Utf8.GetBytes(value);
	}

	public uint GetFirstCode()
	{
		return firstCode;
	}

	private void SetFirstCode(uint value)
	{
		firstCode = value;
	}

	public string GetSecondText()
	{
		return BinaryCodec.Utf8.GetString(secondText, 0, secondText.Length);
	}

	private void SetSecondText(string value)
	{
		secondText = BinaryCodec.Utf8.GetBytes(value);
	}

	public uint GetSecondCode()
	{
		return secondCode;
	}

	private void SetSecondCode(uint value)
	{
		secondCode = value;
	}

	protected override int GetInitialCapacity()
	{
		// Each text adds a 4-byte length plus its bytes, and each code adds 4 bytes: "hi" and
		// "abc" add 4+2+4+4+3+4 = 21.
		return base.GetInitialCapacity() + 4 + firstText.Length + 4 + 4 + secondText.Length + 4;
	}

	protected override void ReadFields()
	{
		// Read order must match WriteFields exactly, since each field is taken from the stream in
		// sequence.
		base.ReadFields();
		firstText = ReadBuffer();
		SetFirstCode(ReadUInt32());
		secondText = ReadBuffer();
		SetSecondCode(ReadUInt32());
	}

	protected override void WriteFields()
	{
		base.WriteFields();
		WriteBlob(firstText);
		Write(GetFirstCode());
		WriteBlob(secondText);
		Write(GetSecondCode());
	}
}
