/// <summary>
/// Compression level given to a deflate encoder.
/// </summary>
internal enum CompressionLevel
{
	Default = 6,
}
