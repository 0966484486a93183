/// <summary>
/// Fills the last partial block of a buffer for PaddedBlockTransform. Both overloads return a new
/// buffer that starts at index 0.
/// </summary>
internal abstract class BlockPadder
{
    /// <summary>
    /// Returns the length bytes at offset followed by paddingLength bytes of padding.
    /// </summary>
    public abstract byte[] Pad(byte[] data, int offset, int length, int paddingLength);

    /// <summary>
    /// Returns the length bytes at offset padded to a whole number of blockSize blocks.
    /// </summary>
    public abstract byte[] Pad(int blockSize, byte[] data, int offset, int length);
}
