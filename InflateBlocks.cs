using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The deflate blocks of one stream, decoded for an Inflater. Input is taken from the codec a
/// whole block at a time: a block that runs out of input is decoded again from its start once
/// more input comes, and the bytes after the final block stay in the codec (for the zlib
/// trailer). Decoded bytes wait here until the codec's output has room.
/// </summary>
internal sealed class InflateBlocks
{
	private static readonly int[] LengthBase = { 3, 4, 5, 6, 7, 8, 9, 10, 11, 13, 15, 17, 19, 23, 27, 31, 35, 43, 51, 59, 67, 83, 99, 115, 131, 163, 195, 227, 258 };

	private static readonly int[] LengthExtra = { 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5, 0 };

	private static readonly int[] DistanceBase = { 1, 2, 3, 4, 5, 7, 9, 13, 17, 25, 33, 49, 65, 97, 129, 193, 257, 385, 513, 769, 1025, 1537, 2049, 3073, 4097, 6145, 8193, 12289, 16385, 24577 };

	private static readonly int[] DistanceExtra = { 0, 0, 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13 };

	/// <summary>
	/// Order in which a dynamic block sends the code lengths of the code-length alphabet.
	/// </summary>
	private static readonly int[] CodeLengthOrder = { 16, 17, 18, 0, 8, 7, 9, 6, 10, 5, 11, 4, 12, 3, 13, 2, 14, 1, 15 };

	private readonly DeflateEncoder codec;

	/// <summary>
	/// Non-null for a wrapped (zlib) stream, whose output is summed with Adler-32.
	/// </summary>
	private readonly object checkfn;

	private readonly byte[] window;

	private int windowEnd;

	private long windowFilled;

	private uint check;

	private byte[] carry = new byte[0];

	private int carryBit;

	private bool lastBlock;

	private bool atSyncPoint;

	private readonly List<byte> block = new List<byte>();

	private readonly List<byte> pendingOut = new List<byte>();

	private byte[] data;

	private long bitPosition;

	private long dataBits;

	internal InflateBlocks(DeflateEncoder codec, object checkfn, int windowSize)
	{
		this.codec = codec;
		this.checkfn = checkfn;
		window = new byte[windowSize];
		Reset();
	}

	/// <summary>
	/// Starts over at a block boundary and returns the Adler-32 of the output so far.
	/// </summary>
	internal uint Reset()
	{
		uint oldCheck = check;
		carry = new byte[0];
		carryBit = 0;
		lastBlock = false;
		atSyncPoint = false;
		windowEnd = 0;
		windowFilled = 0;
		pendingOut.Clear();
		check = Adler32.UpdateChecksum(0u, null, 0, 0);
		if (checkfn != null)
		{
			codec.Checksum = check;
		}
		return oldCheck;
	}

	/// <summary>
	/// Decodes what the input holds and moves output. Returns 1 when the final block is decoded
	/// and all of it is out, -3 on bad data (with Message set), 0 after progress, otherwise r.
	/// </summary>
	internal int Process(int r)
	{
		int moved = MoveOutput();
		if (lastBlock)
		{
			return pendingOut.Count == 0 ? 1 : (moved > 0 ? 0 : r);
		}
		data = new byte[carry.Length + codec.AvailableBytesIn];
		Buffer.BlockCopy(carry, 0, data, 0, carry.Length);
		Buffer.BlockCopy(codec.InputBuffer, codec.NextIn, data, carry.Length, codec.AvailableBytesIn);
		dataBits = data.LongLength * 8;
		bitPosition = carryBit;
		long blockStart = bitPosition;
		try
		{
			while (!lastBlock)
			{
				block.Clear();
				DecodeBlock();
				CommitBlock();
				blockStart = bitPosition;
			}
		}
		catch (EndOfStreamException)
		{
			bitPosition = blockStart;
		}
		catch (InvalidDataException e)
		{
			codec.Message = e.Message;
			return -3;
		}
		// After the final block only its last partial byte is taken; otherwise all the input is.
		int used = lastBlock ? (int)((bitPosition + 7) / 8) - carry.Length : codec.AvailableBytesIn;
		int keepFrom = (int)(bitPosition / 8);
		if (!lastBlock)
		{
			carry = new byte[data.Length - keepFrom];
			Buffer.BlockCopy(data, keepFrom, carry, 0, carry.Length);
			carryBit = (int)(bitPosition % 8);
		}
		codec.NextIn += used;
		codec.AvailableBytesIn -= used;
		codec.TotalBytesIn += used;
		moved += MoveOutput();
		if (lastBlock && pendingOut.Count == 0)
		{
			return 1;
		}
		return used > 0 || moved > 0 ? 0 : r;
	}

	internal void Free()
	{
		pendingOut.Clear();
		block.Clear();
	}

	/// <summary>
	/// Puts a preset dictionary into the window, as if it had been output before the stream.
	/// </summary>
	internal void SetDictionary(byte[] dictionary, int start, int n)
	{
		for (int i = 0; i < n; i++)
		{
			AddToWindow(dictionary[start + i]);
		}
	}

	/// <summary>
	/// 1 when the last block decoded was the empty stored block of a sync flush.
	/// </summary>
	internal int SyncPoint()
	{
		return atSyncPoint ? 1 : 0;
	}

	private void CommitBlock()
	{
		foreach (byte value in block)
		{
			AddToWindow(value);
		}
		pendingOut.AddRange(block);
	}

	private void AddToWindow(byte value)
	{
		window[windowEnd] = value;
		windowEnd = (windowEnd + 1) % window.Length;
		windowFilled++;
	}

	private int MoveOutput()
	{
		int count = Math.Min(pendingOut.Count, codec.AvailableBytesOut);
		pendingOut.CopyTo(0, codec.OutputBuffer, codec.NextOut, count);
		pendingOut.RemoveRange(0, count);
		if (checkfn != null)
		{
			check = Adler32.UpdateChecksum(check, codec.OutputBuffer, codec.NextOut, count);
			codec.Checksum = check;
		}
		codec.NextOut += count;
		codec.AvailableBytesOut -= count;
		codec.TotalBytesOut += count;
		return count;
	}

	private int ReadBits(int count)
	{
		if (bitPosition + count > dataBits)
		{
			throw new EndOfStreamException();
		}
		int value = 0;
		for (int i = 0; i < count; i++, bitPosition++)
		{
			value |= ((data[bitPosition >> 3] >> (int)(bitPosition & 7)) & 1) << i;
		}
		return value;
	}

	private void DecodeBlock()
	{
		bool last = ReadBits(1) == 1;
		int type = ReadBits(2);
		bool empty = false;
		if (type == 0)
		{
			bitPosition = (bitPosition + 7) & ~7L;
			int length = ReadBits(16);
			if ((ReadBits(16) ^ 0xFFFF) != length)
			{
				throw new InvalidDataException("invalid stored block lengths");
			}
			for (int i = 0; i < length; i++)
			{
				block.Add((byte)ReadBits(8));
			}
			empty = length == 0;
		}
		else if (type == 1)
		{
			int[] lengths = new int[288 + 30];
			for (int i = 0; i < 288; i++)
			{
				lengths[i] = i < 144 ? 8 : i < 256 ? 9 : i < 280 ? 7 : 8;
			}
			for (int i = 288; i < lengths.Length; i++)
			{
				lengths[i] = 5;
			}
			DecodeData(new HuffmanCode(lengths, 0, 288), new HuffmanCode(lengths, 288, 30));
		}
		else if (type == 2)
		{
			ReadDynamicCodes();
		}
		else
		{
			throw new InvalidDataException("invalid block type");
		}
		lastBlock = last;
		atSyncPoint = type == 0 && empty;
	}

	private void ReadDynamicCodes()
	{
		int literalCount = ReadBits(5) + 257;
		int distanceCount = ReadBits(5) + 1;
		int codeLengthCount = ReadBits(4) + 4;
		int[] codeLengthLengths = new int[19];
		for (int i = 0; i < codeLengthCount; i++)
		{
			codeLengthLengths[CodeLengthOrder[i]] = ReadBits(3);
		}
		HuffmanCode codeLengthCode = new HuffmanCode(codeLengthLengths, 0, 19);
		int[] lengths = new int[literalCount + distanceCount];
		for (int index = 0; index < lengths.Length;)
		{
			int symbol = codeLengthCode.Decode(this);
			if (symbol < 16)
			{
				lengths[index++] = symbol;
				continue;
			}
			int repeat;
			int value = 0;
			if (symbol == 16)
			{
				if (index == 0)
				{
					throw new InvalidDataException("invalid bit length repeat");
				}
				value = lengths[index - 1];
				repeat = 3 + ReadBits(2);
			}
			else if (symbol == 17)
			{
				repeat = 3 + ReadBits(3);
			}
			else
			{
				repeat = 11 + ReadBits(7);
			}
			if (index + repeat > lengths.Length)
			{
				throw new InvalidDataException("invalid bit length repeat");
			}
			while (repeat-- > 0)
			{
				lengths[index++] = value;
			}
		}
		DecodeData(new HuffmanCode(lengths, 0, literalCount), new HuffmanCode(lengths, literalCount, distanceCount));
	}

	private void DecodeData(HuffmanCode literals, HuffmanCode distances)
	{
		while (true)
		{
			int symbol = literals.Decode(this);
			if (symbol < 256)
			{
				block.Add((byte)symbol);
				continue;
			}
			if (symbol == 256)
			{
				return;
			}
			symbol -= 257;
			if (symbol >= 29)
			{
				throw new InvalidDataException("invalid literal/length code");
			}
			int length = LengthBase[symbol] + ReadBits(LengthExtra[symbol]);
			int distanceSymbol = distances.Decode(this);
			if (distanceSymbol >= 30)
			{
				throw new InvalidDataException("invalid distance code");
			}
			int distance = DistanceBase[distanceSymbol] + ReadBits(DistanceExtra[distanceSymbol]);
			if (distance > block.Count + Math.Min(windowFilled, window.Length))
			{
				throw new InvalidDataException("invalid distance too far back");
			}
			for (int i = 0; i < length; i++)
			{
				int back = distance - block.Count;
				block.Add(back <= 0 ? block[-back] : window[(windowEnd - back + window.Length) % window.Length]);
			}
		}
	}

	/// <summary>
	/// A canonical Huffman code from its code lengths, decoded one bit at a time.
	/// </summary>
	private sealed class HuffmanCode
	{
		private readonly int[] counts = new int[16];

		private readonly int[] symbols;

		internal HuffmanCode(int[] lengths, int start, int count)
		{
			symbols = new int[count];
			for (int i = 0; i < count; i++)
			{
				counts[lengths[start + i]]++;
			}
			counts[0] = 0;
			int[] offsets = new int[16];
			for (int len = 1; len < 16; len++)
			{
				offsets[len] = offsets[len - 1] + counts[len - 1];
			}
			for (int i = 0; i < count; i++)
			{
				if (lengths[start + i] != 0)
				{
					symbols[offsets[lengths[start + i]]++] = i;
				}
			}
		}

		internal int Decode(InflateBlocks source)
		{
			int code = 0;
			int first = 0;
			int index = 0;
			for (int len = 1; len < 16; len++)
			{
				code |= source.ReadBits(1);
				int count = counts[len];
				if (code - count < first)
				{
					return symbols[index + (code - first)];
				}
				index += count;
				first = (first + count) << 1;
				code <<= 1;
			}
			throw new InvalidDataException("invalid Huffman code");
		}
	}
}
