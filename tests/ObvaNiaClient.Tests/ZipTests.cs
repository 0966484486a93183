using System;
using System.IO;
using System.Text;
using Xunit;

public class ZipTests
{
	static readonly byte[] Check = Encoding.ASCII.GetBytes("123456789");

	[Fact]
	public void Crc32OfTheCheckStringIsTheStandardValue()
	{
		Crc32 crc = new Crc32();
		crc.Update(Check, 0, Check.Length);
		Assert.Equal(unchecked((int)0xCBF43926), crc.GetCrc());
	}

	[Fact]
	public void Adler32OfTheCheckStringIsTheStandardValue()
	{
		Assert.Equal(0x091E01DEu, Adler32.UpdateChecksum(1u, Check, 0, Check.Length));
	}

	[Fact]
	public void BZip2StreamReadsWhatBzip2Wrote()
	{
		byte[] packed = Convert.FromBase64String("QlpoOTFBWSZTWZx8a/IAAAbZgAAQYAQQABJkwBAgACEpNGIzUIBoAfdtGsnwU7KwQCXxdyRThQkJx8a/IA==");
		using (StreamReader reader = new StreamReader(new BZip2Stream(new MemoryStream(packed)), Encoding.ASCII))
		{
			Assert.Equal("hello hello hello hello, bzip2!\n", reader.ReadToEnd());
		}
	}

	[Fact]
	public void BZip2StreamRejectsADamagedBlock()
	{
		byte[] packed = Convert.FromBase64String("QlpoOTFBWSZTWZx8a/IAAAbZgAAQYAQQABJkwBAgACEpNGIzUIBoAfdtGsnwU7KwQCXxdyRThQkJx8a/IA==");
		packed[10] ^= 1;
		Assert.Throws<IOException>(() => new StreamReader(new BZip2Stream(new MemoryStream(packed))).ReadToEnd());
	}
}
