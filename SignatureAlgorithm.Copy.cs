/// <summary>
/// Abstract signing scheme: subclasses supply the public key, signing and verification, while the
/// base only stores the key name given at construction.
/// </summary>
internal abstract class SignatureAlgorithm
{
	private string keyName;

	public string GetKeyName()
	{
		return this.keyName;
	}

	private void SetKeyName(string value)
	{
		this.keyName = value;
	}

	public abstract byte[] GetPublicKey();

	public abstract byte[] Sign(byte[] data);

	public abstract bool Verify(byte[] data, byte[] signature);

	protected SignatureAlgorithm(string name)
	{
		this.SetKeyName(name);
	}
}
