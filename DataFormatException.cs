using System;

/// <summary>
/// Serializable together with the protected SerializationInfo constructor, so the runtime formatter
/// can rebuild instances. The fixed Guid keeps the type identity stable.
/// </summary>
[System.Runtime.InteropServices.Guid("ebc25cf6-9120-4283-b972-0e5520d00006")]
[System.Serializable]
internal class DataFormatException : System.Exception
{
	/// <summary>
	/// Default constructor
	/// </summary>
	public DataFormatException() : base()
	{ 
	}

	/// <summary>
	/// Constructor with exception message
	/// </summary>
	/// <param name="message">Exception message</param>
	public DataFormatException(String message) : base(message)
	{
	}

	/// <summary>
	/// Constructor with exception message and a inner exception
	/// </summary>
	/// <param name="message">Exception message</param>
	/// <param name="inner">Inner exception</param>
	public DataFormatException(String message, System.Exception inner) : base(message, inner)
	{
	}

	/// <summary>
	/// Constructor with serialization interfaces
	/// </summary>
	/// <param name="info"></param>
	/// <param name="context"></param>
	protected DataFormatException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
	{
	}
}
