/// <summary>
/// Whether a FrameWriter compresses or decompresses what is written to it.
/// </summary>
internal enum StreamMode
{
    Encode,
    Decode
}
