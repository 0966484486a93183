/*
 * Carries an arbitrary byte blob in the message registered as SSH_MSG_IGNORE with number 2. The
 * data is written as a length-prefixed blob and read back the same way, and GetInitialCapacity
 * reserves 4 bytes for that length plus the data itself.
 */
using System;
using System.Globalization;

[MessageType("SSH_MSG_IGNORE", 2)]
internal sealed class IgnoreMessage : SshMessageBase
{
	private byte[] data;

	public IgnoreMessage()
	{
		SetData(EmptyArray<byte>.Empty);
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

	protected override int GetInitialCapacity()
	{
		return base.GetInitialCapacity() + 4 + GetData().Length;
	}

	protected override void ReadFields()
	{
		uint length = ReadUInt32();
		// Lengths above int.MaxValue are refused because the value is cast to int for ReadBytes
		// below.
		if (length > 2147483647u)
		{
			throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(2078466950), new object[]
			{
				int.MaxValue
			}));
		}
		// A length longer than the bytes left in the buffer yields empty data instead of a failed
		// read; for example, length 100 with 40 bytes left gives an empty array.
		if (length > this.GetBuffer().Length - this.GetBuffer().Position)
		{
			SetData(EmptyArray<byte>.Empty);
			return;
		}
		SetData(this.ReadBytes((int)length));
	}

	protected override void WriteFields()
	{
		WriteBlob(GetData());
	}

	internal override void Accept(IMessageVisitor visitor)
	{
		visitor.VisitIgnore(this);
	}
}
