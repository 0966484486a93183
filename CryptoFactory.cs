/*
 * Creates the hashing, HMAC and random-number objects used elsewhere. Random bytes come from one
 * generator that is created when the class is first used and shared by all callers. Every Create
 * method returns a new instance, which the caller owns and must dispose. The truncated HMAC
 * methods pass the key and the length straight to their own types.
 */
using System.Security.Cryptography;

internal static class CryptoFactory
{
	/// <summary>
	/// Created once by the static initializer, and reused by FillRandomBytes for every request.
	/// </summary>
	private static readonly RandomNumberGenerator randomGenerator = CreateRandomGenerator();

	public static byte[] GenerateRandomBytes(int length)
	{
		// A length of 0 returns an empty array, and a negative length throws when the array is
		// allocated.
		byte[] buffer = new byte[length];
		FillRandomBytes(buffer);
		return buffer;
	}

	public static void FillRandomBytes(byte[] buffer)
	{
		// Overwrites every byte of the caller's buffer in place.
		randomGenerator.GetBytes(buffer);
	}

	public static RandomNumberGenerator CreateRandomGenerator()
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

	public static TruncatedHmacMd5 CreateTruncatedHmacMd5(byte[] key, int truncatedLength)
	{
		return new TruncatedHmacMd5(key, truncatedLength);
	}

	public static HMACSHA1 CreateHmacSha1(byte[] key)
	{
		return new HMACSHA1(key);
	}

	public static TruncatedHmacSha1 CreateTruncatedHmacSha1(byte[] key, int truncatedLength)
	{
		return new TruncatedHmacSha1(key, truncatedLength);
	}

	public static HMACSHA256 CreateHmacSha256(byte[] key)
	{
		return new HMACSHA256(key);
	}

	public static TruncatedHmacSha256 CreateTruncatedHmacSha256(byte[] key, int truncatedLength)
	{
		return new TruncatedHmacSha256(key, truncatedLength);
	}

	public static HMACSHA384 CreateHmacSha384(byte[] key)
	{
		return new HMACSHA384(key);
	}

	public static TruncatedHmacSha384 CreateTruncatedHmacSha384(byte[] key, int truncatedLength)
	{
		return new TruncatedHmacSha384(key, truncatedLength);
	}

	public static HMACSHA512 CreateHmacSha512(byte[] key)
	{
		return new HMACSHA512(key);
	}

	public static TruncatedHmacSha512 CreateTruncatedHmacSha512(byte[] key, int truncatedLength)
	{
		return new TruncatedHmacSha512(key, truncatedLength);
	}

	public static HMACRIPEMD160 CreateHmacRipemd160(byte[] key)
	{
		return new HMACRIPEMD160(key);
	}
}
