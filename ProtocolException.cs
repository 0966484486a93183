/*
 * Exception type with no members beyond DataFormatException. Its four constructors forward to the
 * base, and the protected one rebuilds the exception from serialization data.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

[Serializable]
[Guid("ebc25cf6-9120-4283-b972-0e5520d0000B")]
internal sealed class ProtocolException: DataFormatException
{
	public ProtocolException()
	{
	}

	public ProtocolException(string message)
		: base(message)
	{
	}

	public ProtocolException(string message, Exception innerException)
		: base(message, innerException)
	{
	}

	protected ProtocolException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
