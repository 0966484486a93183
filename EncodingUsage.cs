/// <summary>
/// Which text encoding an archive uses for names and comments: the IBM PC code page (the default
/// encoding) or UTF-8 (the alternate one).
/// </summary>
internal enum EncodingUsage
{
	IBMPC = 1,
	UTF8 = 2,
}
