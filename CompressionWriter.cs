/// <summary>
/// Compressing writer that feeds a StreamSink at a compression level. Only OutputBuffer builds
/// one and nothing writes through it, so only its shape is here.
/// </summary>
internal sealed class CompressionWriter
{
	private readonly StreamSink sink;

	private readonly int level;

	public CompressionWriter(StreamSink sink, int level)
	{
		this.sink = sink;
		this.level = level;
	}
}
