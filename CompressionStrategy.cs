/// <summary>
/// Match-finding strategy given to a deflate encoder.
/// </summary>
internal enum CompressionStrategy
{
	Default = 0,
}
