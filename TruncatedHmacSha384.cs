using System.Security.Cryptography;

/// <summary>
/// HMAC whose result is cut to the given number of bits, like TruncatedHmacSha1.
/// </summary>
internal sealed class TruncatedHmacSha384 : HMACSHA384
{
	private readonly int hashSize;
	public TruncatedHmacSha384(byte[] key, int hashSize) : base(key)
	{
		this.hashSize = hashSize;
	}
	public override int HashSize
	{
		get
		{
			return hashSize;
		}
	}
	protected override byte[] HashFinal()
	{
		// HashSize is in bits and EnsureLength receives bytes. For example, 96 bits gives 12.
		return ArgumentGuard.EnsureLength(base.HashFinal(), HashSize / 8);
	}
}
