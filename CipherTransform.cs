/// <summary>
/// Abstract base for block-wise transforms; subclasses implement both Process methods, and
/// Initialize must run first to set the engine and block size.
/// </summary>
internal abstract class CipherTransform {
    protected PaddedBlockTransform engine;
    protected byte[] workingBuffer;
    protected int blockSize;
    public abstract int ProcessBlock(byte[] p0, int p1, int p2, byte[] p3, int p4);
    public abstract int ProcessFinalBlock(byte[] p0, int p1, int p2, byte[] p3, int p4);
    protected CipherTransform(byte[] key) {
        workingBuffer = key;
    }
    internal void Initialize(PaddedBlockTransform encoder) {
        engine = encoder;
        blockSize = encoder.ReadBlockSize();
        // Replaces the buffer given to the constructor with EnsureLength's result for that block
        // size.
        workingBuffer = ArgumentGuard.EnsureLength(workingBuffer, blockSize);
    }
}
