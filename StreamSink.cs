using System.IO;

/// <summary>
/// The stream that a CompressionWriter's output goes to.
/// </summary>
internal sealed class StreamSink
{
	private readonly Stream output;

	public StreamSink(Stream output)
	{
		this.output = output;
	}
}
