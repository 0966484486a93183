/// <summary>
/// Content of a message that is a raw byte array, kept as given.
/// </summary>
internal abstract class Payload
{
	private readonly byte[] data;

	protected Payload(byte[] data)
	{
		this.data = data;
	}
}
