/// <summary>
/// One buffer of ParallelCompressWriteStream: the input it fills, the deflated bytes, and the
/// encoder that turns one into the other.
/// </summary>
internal sealed class WorkItem
{
	public byte[] buffer;

	public byte[] compressed;

	public int crc;

	public int index;

	public int ordinal;

	public int inputBytesAvailable;

	public int compressedBytesAvailable;

	public DeflateEncoder compressor;

	/// <summary>
	/// The output buffer has room for the input plus ten bytes of block headers per 32 KB, the
	/// most deflate can add to data it cannot shrink.
	/// </summary>
	public WorkItem(int size, CompressionLevel level, CompressionStrategy strategy, int index)
	{
		this.buffer = new byte[size];
		this.compressed = new byte[size + ((size / 32768) + 1) * 5 * 2];
		this.compressor = new DeflateEncoder();
		this.compressor.InitializeDeflate(level, false);
		this.compressor.InputBuffer = this.buffer;
		this.compressor.OutputBuffer = this.compressed;
		this.index = index;
	}
}
