/// <summary>
/// Sizes and symbols of the bzip2 format that BZip2Stream decodes.
/// </summary>
internal static class BZip2Constants
{
	/// <summary>
	/// Longest Huffman code is 20 bits; the decode tables are cleared up to this bound.
	/// </summary>
	internal static readonly int MaxDistanceCodes = 23;

	/// <summary>
	/// Bytes per unit of the block size digit in the stream header ('1' to '9').
	/// </summary>
	internal static readonly int MaxBlockSize = 100000;

	/// <summary>
	/// Symbols coded with one Huffman table before the next selector applies.
	/// </summary>
	internal static readonly int SearchDepth = 50;

	/// <summary>
	/// RUNA and RUNB, the two symbols that spell a run length of the front byte in base 2.
	/// </summary>
	internal static readonly int NullChar = 0;

	internal static readonly int StartChar = 1;

	internal static readonly int GroupCount = 6;

	internal static readonly int MaxAlphaSize = 258;

	internal static readonly int MaxSelectors = 2 + (900000 / 50);
}
