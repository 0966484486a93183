using System;
using System.Linq;
using System.Security.Cryptography;
using Xunit;

public class SshTests
{
	static readonly byte[] Key = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
	static readonly byte[] Iv = Enumerable.Range(100, 16).Select(i => (byte)i).ToArray();
	static readonly byte[] Plain = Enumerable.Range(0, 48).Select(i => (byte)(i * 7)).ToArray();

	/// <summary>The framework's AES, one block at a time, as the engine the cipher modes drive.</summary>
	sealed class AesEngine : PaddedBlockTransform
	{
		readonly ICryptoTransform ecb;

		public AesEngine(BlockTransform mode) : base(Key, 16, mode, null)
		{
			ecb = Framework(CipherMode.ECB).CreateEncryptor();
		}

		public override int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset)
			=> ecb.TransformBlock(input, inputOffset, inputCount, output, outputOffset);

		public override int TransformFinalBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset)
			=> throw new NotSupportedException();
	}

	static SymmetricAlgorithm Framework(CipherMode mode)
	{
		var aes = new RijndaelManaged { Key = Key, IV = Iv, Mode = mode, Padding = PaddingMode.None, FeedbackSize = 128 };
		return aes;
	}

	static byte[] Xor(byte[] a, byte[] b) => a.Select((x, i) => (byte)(x ^ b[i])).ToArray();

	[Fact]
	public void CounterModeXorsTheEncryptedCounterAndCountsBigEndian()
	{
		// Counter ending in FF so the carry into the next byte is exercised.
		byte[] counter = (byte[])Iv.Clone();
		counter[15] = 0xFF;
		byte[] blocks = new byte[48];
		for (int i = 0; i < 3; i++)
		{
			Buffer.BlockCopy(counter, 0, blocks, i * 16, 16);
			for (int p = 15; p >= 0 && ++counter[p] == 0; p--) { }
		}
		byte[] keyStream = Framework(CipherMode.ECB).CreateEncryptor().TransformFinalBlock(blocks, 0, 48);
		byte[] start = (byte[])Iv.Clone();
		start[15] = 0xFF;

		byte[] encrypted = new AesEngine(new CounterModeEncryptor(start)).Transform(Plain);

		Assert.Equal(Xor(Plain, keyStream), encrypted);
		Assert.Equal(Plain, new AesEngine(new CounterModeEncryptor(blocks.Take(16).ToArray())).Encode(encrypted));
	}

	[Fact]
	public void OutputFeedbackTransformFeedsBackTheCiphertextLikeFrameworkCfb()
	{
		byte[] expected = Framework(CipherMode.CFB).CreateEncryptor().TransformFinalBlock(Plain, 0, 48);

		byte[] encrypted = new AesEngine(new OutputFeedbackTransform((byte[])Iv.Clone())).Transform(Plain);

		Assert.Equal(expected, encrypted);
		Assert.Equal(Plain, new AesEngine(new OutputFeedbackTransform((byte[])Iv.Clone())).Encode(encrypted));
	}

	[Fact]
	public void DisconnectMessageReadsBackWhatItWrites()
	{
		var back = new DisconnectMessage();
		byte[] data = new DisconnectMessage(DisconnectReason.MacError, "h\u00e9").Serialize();
		back.Deserialize(data, 1, data.Length - 1);

		Assert.Equal(1, data[0]);

		Assert.Equal(DisconnectReason.MacError, back.GetReasonCode());
		Assert.Equal("h\u00e9", back.GetDescription());
	}

	[Fact]
	public void BuiltPacketIsPaddedToWholeBlocksWithAtLeastOneBlockOfPadding()
	{
		byte[] packet = new DisconnectMessage(DisconnectReason.MacError, "bye").BuildPacket(16, null);
		uint length = ByteOrderConverter.ReadUInt32BigEndian(packet.Skip(4).Take(4).ToArray());

		Assert.Equal(packet.Length - 8, (int)length);
		Assert.Equal(0u, (length + 4) % 16);
		Assert.InRange(packet[8], 16, 31);
	}

	[Fact]
	public void RsaSha1SignatureMatchesTheFrameworkBothWays()
	{
		using (var rsa = new RSACryptoServiceProvider(1024))
		{
			RSAParameters p = rsa.ExportParameters(true);
			ByteBuffer Positive(byte[] b) => new ByteBuffer(new byte[] { 0 }.Concat(b).ToArray());
			var key = new CurveElementSet(Positive(p.Modulus), Positive(p.Exponent), Positive(p.D), Positive(p.P), Positive(p.Q), Positive(p.InverseQ));
			byte[] data = Plain;

			byte[] signature = key.Encrypt(data);
			byte[] full = new byte[128 - signature.Length].Concat(signature).ToArray();

			Assert.True(rsa.VerifyData(data, "SHA1", full));
			Assert.True(key.Verify(data, rsa.SignData(data, "SHA1")));
			Assert.False(key.Verify(Key, rsa.SignData(data, "SHA1")));
		}
	}

	[Fact]
	public void EntryMetadataSendsOnlyTheChangedAttributes()
	{
		var time = new DateTime(2020, 1, 2, 3, 4, 5);
		var entry = new EntryMetadata(time, time, 10, 1, 2, 0x81A4, null);
		entry.SetSize(99);
		entry.SetUserId(5);

		EntryMetadata back = EntryMetadata.FromBytes(entry.ToBytes());

		Assert.Equal(99, back.GetSize());
		Assert.Equal(5, back.GetUserId());
		Assert.Equal(2, back.GetGroupId());
		Assert.False(back.IsRegularFile());
		Assert.Equal(DateTime.MinValue, back.GetModifiedTime());
	}
}
