/// <summary>
/// Bundles a MemoryStream, the StreamSink wrapping it and a CompressionWriter at the given level
/// writing into that sink, so compressed bytes accumulate in output.
/// </summary>
internal sealed class OutputBuffer
{
  public int Version;
  private CompressionWriter writer;
  public System.IO.MemoryStream output;
  public int Flags;
  public StreamSink sink;

  public OutputBuffer(int version, int level)
  {
    this.output = new System.IO.MemoryStream();
    this.sink = new StreamSink(this.output);
    this.SetWriter(new CompressionWriter(this.sink, level));
    this.Version = version;
  }

  public CompressionWriter GetWriter() => this.writer;

  private void SetWriter(CompressionWriter value) => this.writer = value;
}
