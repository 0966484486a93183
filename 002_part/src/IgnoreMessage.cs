using System;
using System.Globalization;

[vs("SSH_MSG_IGNORE", 2)]
internal sealed class IgnoreMessage : SshData
{
	private byte[] data;

	public IgnoreMessage()
	{
		SetData(EmptyArray<byte>.ejd);
	}

	public IgnoreMessage(byte[] data)
	{
		if (data == null)
		{
			throw new ArgumentNullException(ResourceStrings.GetString(2078468702));
		}
		SetData(data);
	}

	public byte[] GetData()
	{
		return data;
	}

	private void SetData(byte[] value)
	{
		data = value;
	}

	protected override int BufferCapacity
	{
		get
		{
			// Adds a 4-byte length prefix plus the data bytes.
			return base.BufferCapacity + 4 + GetData().Length;
		}
	}

	protected override void ReadFromBuffer()
	{
		uint length = dkm();
		// The read below takes an int count, so larger lengths are refused.
		if (length > 2147483647u)
		{
			throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(2078466950), new object[]
			{
				int.MaxValue
			}));
		}
		// A length larger than the bytes remaining yields empty data instead of an exception.
		if (length > this.dkc().Length - this.dkc().Position)
		{
			SetData(EmptyArray<byte>.ejd);
			return;
		}
		SetData(this.dki((int)length));
	}

	protected override void WriteToBuffer()
	{
		dkt(GetData());
	}

	internal override void Accept(MessageVisitor visitor)
	{
		visitor.frq(this);
	}
}
