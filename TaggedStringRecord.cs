/*
 * Stores a title, an enabled flag, a value and a description as encoded bytes for the TaskBase
 * serializer, with ASCII for the title and UTF-8 for the other two.
 */
using System.Text;

internal sealed class TaggedStringRecord : TaskBase
{
	private byte[] title;

	private byte[] value;

	private byte[] description;

	private bool enabled;

	public TaggedStringRecord()
	{
		SetCompleted(false);
	}

	public TaggedStringRecord(string title, bool enabled, string value, string description)
		: this()
	{
		SetTitle(title);
		SetEnabled(enabled);
		SetValue(value);
		SetDescription(description);
	}

	public override string DescribeState()
	{
		return ResourceStrings.GetString(23506519);
	}

	public string GetTitle()
	{
		return BinaryCodec.Ascii.GetString(title, 0, title.Length);
	}

	private void SetTitle(string text)
	{
		title = BinaryCodec.Ascii.GetBytes(text);
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	private void SetEnabled(bool flag)
	{
		enabled = flag;
	}

	public string GetValue()
	{
		return BinaryCodec.Utf8.GetString(value, 0, value.Length);
	}

	private void SetValue(string text)
	{
		value = BinaryCodec.Utf8.GetBytes(text);
	}

	public string GetDescription()
	{
		return BinaryCodec.Utf8.GetString(description, 0, description.Length);
	}

	private void SetDescription(string text)
	{
		description = BinaryCodec.Utf8.GetBytes(text);
	}

	protected override int GetInitialCapacity()
	{
		// Adds a 4-byte length before each string plus 1 byte for the flag: title "ab", value "é"
		// and an empty description add 4+2+1+4+2+4+0 = 17 bytes.
		return base.GetInitialCapacity() + 4 + title.Length + 1 + 4 + value.Length + 4 + description.Length;
	}

	protected override void ReadFields()
	{
		// Fields are read in the order WriteFields writes them, after the base fields.
		base.ReadFields();
		title = ReadBuffer();
		SetEnabled(ReadBool());
		value = ReadBuffer();
		description = ReadBuffer();
	}

	protected override void WriteFields()
	{
		base.WriteFields();
		WriteBlob(title);
		Write(IsEnabled());
		Write(value);
		Write(description);
	}
}
