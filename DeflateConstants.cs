/// <summary>
/// Holds the Deflate coding limits: code lengths of at most 15 bits, 19 code-length codes, 30
/// distance codes, and 286 literal/length codes (256 + 1 + 29). Code-length codes use 7 bits, and
/// symbols 16–18 are the repeat codes.
/// </summary>
internal static class DeflateConstants
{
	internal static readonly int MaxCodeBits = 15;

	internal static readonly int MaxCodeLengthCodes = 19;

	internal static readonly int DistanceCodeCount = 30;

	internal static readonly int LiteralCount = 256;

	internal static readonly int LengthCodeCount = 29;

	internal static readonly int LiteralLengthCodeCount = LiteralCount + 1 + LengthCodeCount;

	internal static readonly int MaxBitLengthBits = 7;

	internal static readonly int RepeatPreviousCode = 16;

	internal static readonly int RepeatZeroShort = 17;

	internal static readonly int RepeatZeroLong = 18;
}
