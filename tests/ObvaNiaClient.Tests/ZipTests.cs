using System;
using System.IO;
using System.IO.Compression;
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
		// The unchecked cast is needed because 0xCBF43926 exceeds int.MaxValue.
		Assert.Equal(unchecked((int)0xCBF43926), crc.GetCrc());
	}

	[Fact]
	public void Adler32OfTheCheckStringIsTheStandardValue()
	{
		// Adler-32 starts from 1, not 0.
		Assert.Equal(0x091E01DEu, Adler32.UpdateChecksum(1u, Check, 0, Check.Length));
	}

	[Fact]
	public void Crc16OfTheCheckStringIsTheStandardValueForEachPolynomial()
	{
		Assert.Equal(0xBB3D, new Crc16().ComputeChecksum(Check));
		Assert.Equal(0x2189, new Crc16(CrcPolynomial.CRC_16_KERMIT).ComputeChecksum(Check));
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

	[Fact]
	public void ParallelCompressWriteStreamKeepsBlockOrderAndCombinesTheCrc()
	{
		byte[] data = new byte[300000];
		new Random(3).NextBytes(data);
		MemoryStream packed = new MemoryStream();
		ParallelCompressWriteStream writer = new ParallelCompressWriteStream(packed, true);
		// A 4096-byte buffer splits 300000 bytes across about 74 buffers, so the output depends on
		// block order and on combining the CRC.
		writer.SetBufferSize(4096);
		writer.Write(data, 0, data.Length);
		writer.Close();

		MemoryStream unpacked = new MemoryStream();
		using (DeflateStream reader = new DeflateStream(new MemoryStream(packed.ToArray()), CompressionMode.Decompress))
		{
			reader.CopyTo(unpacked);
		}
		Assert.Equal(data, unpacked.ToArray());
		Crc32 crc = new Crc32();
		crc.Update(data, 0, data.Length);
		Assert.Equal(crc.GetCrc(), writer.GetChecksum());
	}

	static byte[] Inflate(byte[] packed, bool wrapped)
	{
		DeflateEncoder codec = new DeflateEncoder();
		Inflater inflater = new Inflater(wrapped);
		inflater.InitializeInflate(codec, 15);
		codec.InputBuffer = packed;
		codec.AvailableBytesIn = packed.Length;
		MemoryStream result = new MemoryStream();
		byte[] chunk = new byte[1000];
		int rc;
		do
		{
			codec.OutputBuffer = chunk;
			codec.NextOut = 0;
			codec.AvailableBytesOut = chunk.Length;
			rc = inflater.Inflate(DeflateStrategy.None);
			result.Write(chunk, 0, codec.NextOut);
		} while (rc == 0);
		Assert.Equal(1, rc);
		return result.ToArray();
	}

	static byte[] Text()
	{
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < 3000; i++)
		{
			// Only 37 distinct tokens repeat, so the deflate output holds back-references.
			text.Append("sweep ").Append(i % 37).Append(' ');
		}
		return Encoding.ASCII.GetBytes(text.ToString());
	}

	static byte[] Deflate(byte[] data)
	{
		MemoryStream packed = new MemoryStream();
		using (DeflateStream writer = new DeflateStream(packed, CompressionMode.Compress, true))
		{
			writer.Write(data, 0, data.Length);
		}
		return packed.ToArray();
	}

	[Fact]
	public void InflaterReadsWhatDeflateStreamWrote()
	{
		byte[] data = Text();
		Assert.Equal(data, Inflate(Deflate(data), false));
	}

	[Fact]
	public void InflaterChecksTheZlibTrailer()
	{
		byte[] data = Text();
		byte[] raw = Deflate(data);
		uint adler = Adler32.UpdateChecksum(1u, data, 0, data.Length);
		// The extra 6 bytes are the 2-byte header and the 4-byte Adler-32 trailer.
		byte[] zlib = new byte[raw.Length + 6];
		// 0x78 0x9C is a zlib header for deflate with a 32 KiB window; 0x789C = 30876 = 31 × 996,
		// which meets the header check rule.
		zlib[0] = 0x78;
		zlib[1] = 0x9C;
		raw.CopyTo(zlib, 2);
		for (int i = 0; i < 4; i++)
		{
			// The zlib trailer stores Adler-32 big-endian, so i = 0 puts the lowest byte in the
			// last position.
			zlib[zlib.Length - 1 - i] = (byte)(adler >> (8 * i));
		}
		Assert.Equal(data, Inflate(zlib, true));

		zlib[zlib.Length - 1] ^= 1;
		Assert.Throws<CacheException>(() => Inflate(zlib, true));
	}
}
