/// <summary>
/// Where BZip2Stream stands in decoding a block: the random or plain part it is in, or the end.
/// </summary>
internal enum ReadState
{
    Eof,
    StartBlock,
    RandPartA,
    RandPartB,
    RandPartC,
    NoRandPartA,
    NoRandPartB,
    NoRandPartC,
}
