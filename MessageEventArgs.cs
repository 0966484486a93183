/*
 * Carries a message string and its sequence number to event handlers; both values are set once in
 * the constructor and only read afterwards, since the setters are private.
 */
using System;

internal sealed class MessageEventArgs : EventArgs
{
	private string message;

	private uint sequenceNumber;

	/// <summary>
	/// Being internal, this constructor can be called only from code in the same assembly.
	/// </summary>
	internal MessageEventArgs(string message, uint sequenceNumber)
	{
		// message must not be null. sequenceNumber passes through CheckRange before either field is set.
		if (message == null)
		{
			throw new ArgumentNullException(ResourceStrings.GetString(2078466203));
		}
		ByteUtilities.CheckRange(sequenceNumber, ResourceStrings.GetString(2078466192));
		SetMessage(message);
		SetSequenceNumber(sequenceNumber);
	}

	public string GetMessage()
	{
		return message;
	}

	private void SetMessage(string value)
	{
		message = value;
	}

	public uint GetSequenceNumber()
	{
		return sequenceNumber;
	}

	private void SetSequenceNumber(uint value)
	{
		sequenceNumber = value;
	}
}
