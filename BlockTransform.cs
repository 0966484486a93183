/// <summary>
/// Base for block transforms: subclasses implement EncryptBlock and DecryptBlock, and Attach binds
/// a PaddedBlockTransform, takes its block size and sizes blockBuffer through
/// ArgumentGuard.EnsureLength.
/// </summary>
internal abstract class BlockTransform
{
    protected PaddedBlockTransform cipherState;
    protected byte[] blockBuffer;
    protected int blockSize;

    public abstract int EncryptBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset);

    public abstract int DecryptBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset);

    protected BlockTransform(byte[] buffer)
    {
        blockBuffer = buffer;
    }

    internal void Attach(PaddedBlockTransform state)
    {
        cipherState = state;
        blockSize = state.ReadBlockSize();
        blockBuffer = ArgumentGuard.EnsureLength(blockBuffer, blockSize);
    }
}
