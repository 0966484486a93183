/// <summary>
/// How much a Deflate call flushes: nothing extra, up to a byte boundary marked by an empty
/// stored block (00 00 FF FF), or to the end of the stream.
/// </summary>
internal enum DeflateStrategy
{
	None = 0,
	Sync = 2,
	Finish = 4,
}
