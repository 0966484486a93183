/// <summary>
/// Base for signature schemes: subclasses create salt, sign and verify, while this class keeps only
/// the name passed to its constructor.
/// </summary>
internal abstract class SignatureAlgorithm
{
    private string algorithmName;

    public abstract byte[] CreateSalt();

    public abstract byte[] Sign(byte[] data);

    public abstract bool Verify(byte[] data, byte[] signature);

    protected SignatureAlgorithm(string name)
    {
        SetAlgorithmName(name);
    }

    public string AlgorithmName()
    {
        return algorithmName;
    }

    private void SetAlgorithmName(string value)
    {
        algorithmName = value;
    }
}
