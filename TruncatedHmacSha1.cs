/*
 * HMAC-SHA1 whose reported HashSize and final output length can be set below the standard 160
 * bits.
 */
using System.Security.Cryptography;

internal sealed class TruncatedHmacSha1 : HMACSHA1
{
	private readonly int hashSize;
	public TruncatedHmacSha1(byte[] key) : base(key)
	{
		// Without a size argument, the full base size is kept.
		hashSize = base.HashSize;
	}
	public TruncatedHmacSha1(byte[] key, int hashSize) : base(key)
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
		// HashSize is in bits, so a size of 96 asks EnsureLength for 12 bytes.
		return ArgumentGuard.EnsureLength(base.HashFinal(), HashSize / 8);
	}
}
