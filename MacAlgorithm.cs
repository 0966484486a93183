/// <summary>
/// A signature scheme: signs data, and checks a signature against data.
/// </summary>
internal abstract class MacAlgorithm
{
    public abstract byte[] Sign(byte[] data);

    public abstract bool Verify(byte[] data, byte[] signature);
}
