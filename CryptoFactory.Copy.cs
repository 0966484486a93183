/*
 * Provides cryptographic primitives: random bytes from one shared generator, plain hash
 * algorithms, and keyed HMACs. Each HMAC overload that also takes a hashSize returns a Truncated
 * subclass instead of the standard type. Every factory method builds a new instance on each call,
 * and the caller owns what it gets back. Only the random generator is created once, at type
 * initialization, and GenerateRandomBytes and FillRandomBytes both reuse it.
 */
using System.Security.Cryptography;

internal static class CryptoFactory
{
	/// <summary>
	/// A single instance is shared by both random-fill methods for as long as the process runs.
	/// </summary>
	private static readonly RandomNumberGenerator randomGenerator = CreateRandomNumberGenerator();

	public static byte[] GenerateRandomBytes(int length)
	{
		// A length of zero gives an empty array, and a negative length throws OverflowException
		// from the array allocation.
		byte[] bytes = new byte[length];
		FillRandomBytes(bytes);
		return bytes;
	}

	public static void FillRandomBytes(byte[] data)
	{
		randomGenerator.GetBytes(data);
	}

	public static RandomNumberGenerator CreateRandomNumberGenerator()
	{
		return RandomNumberGenerator.Create();
	}

	public static MD5 CreateMd5()
	{
		return MD5.Create();
	}

	public static SHA1 CreateSha1()
	{
		return SHA1.Create();
	}

	public static SHA256 CreateSha256()
	{
		return SHA256.Create();
	}

	public static SHA384 CreateSha384()
	{
		return SHA384.Create();
	}

	public static SHA512 CreateSha512()
	{
		return SHA512.Create();
	}

	public static RIPEMD160 CreateRipemd160()
	{
		return RIPEMD160.Create();
	}

	public static HMACMD5 CreateHmacMd5(byte[] key)
	{
		return new HMACMD5(key);
	}

	public static TruncatedHmacMd5 CreateHmacMd5(byte[] key, int hashSize)
	{
		return new TruncatedHmacMd5(key, hashSize);
	}

	public static HMACSHA1 CreateHmacSha1(byte[] key)
	{
		return new HMACSHA1(key);
	}

	/// <summary>
	/// The hashSize overloads take the size in bits, and TruncatedHmacSha1.HashFinal passes
	/// hashSize / 8 to EnsureLength, so 96 becomes 12 bytes.
	/// </summary>
	public static TruncatedHmacSha1 CreateHmacSha1(byte[] key, int hashSize)
	{
		return new TruncatedHmacSha1(key, hashSize);
	}

	public static HMACSHA256 CreateHmacSha256(byte[] key)
	{
		return new HMACSHA256(key);
	}

	public static TruncatedHmacSha256 CreateHmacSha256(byte[] key, int hashSize)
	{
		return new TruncatedHmacSha256(key, hashSize);
	}

	public static HMACSHA384 CreateHmacSha384(byte[] key)
	{
		return new HMACSHA384(key);
	}

	public static TruncatedHmacSha384 CreateHmacSha384(byte[] key, int hashSize)
	{
		return new TruncatedHmacSha384(key, hashSize);
	}

	public static HMACSHA512 CreateHmacSha512(byte[] key)
	{
		return new HMACSHA512(key);
	}

	public static TruncatedHmacSha512 CreateHmacSha512(byte[] key, int hashSize)
	{
		return new TruncatedHmacSha512(key, hashSize);
	}

	public static HMACRIPEMD160 CreateHmacRipemd160(byte[] key)
	{
		return new HMACRIPEMD160(key);
	}
}
