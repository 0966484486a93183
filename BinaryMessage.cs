/// <summary>
/// Abstract Payload subtype whose constructor hands its byte array to Payload.
/// </summary>
internal abstract class BinaryMessage : Payload
{
	protected BinaryMessage(byte[] data) : base(data)
	{
	}
}
