using System.Collections.Generic;

/// <summary>
/// The buffers and counters of one deflate stream, shared by the encoder side (Deflate) and by an
/// Inflater. The encoder writes deflate's stored blocks: valid deflate data that any inflater
/// reads, without compression; the level is not applied.
/// </summary>
internal sealed class DeflateEncoder
{
	/// <summary>
	/// Input buffer.
	/// </summary>
	internal byte[] InputBuffer;

	/// <summary>
	/// Index of the next input byte.
	/// </summary>
	internal int NextIn;

	/// <summary>
	/// Input bytes left from NextIn.
	/// </summary>
	internal int AvailableBytesIn;

	/// <summary>
	/// Input bytes consumed in all.
	/// </summary>
	internal long TotalBytesIn;

	public byte[] OutputBuffer;

	public int NextOut;

	public int AvailableBytesOut;

	/// <summary>
	/// Output bytes produced in all.
	/// </summary>
	internal long TotalBytesOut;

	/// <summary>
	/// Text of the last error, or null.
	/// </summary>
	internal string Message;

	/// <summary>
	/// Adler-32 of the data: the one a zlib header asks for while a dictionary is awaited, else
	/// the running checksum.
	/// </summary>
	internal uint Checksum;

	private bool wantHeader;

	private bool headerWritten;

	private bool finished;

	private readonly List<byte> pending = new List<byte>();

	/// <summary>
	/// With wantRfc1950Header the output gets the two zlib header bytes first and the Adler-32 of
	/// the input last.
	/// </summary>
	internal int InitializeDeflate(CompressionLevel level, bool wantRfc1950Header)
	{
		wantHeader = wantRfc1950Header;
		return ResetDeflate();
	}

	internal int ResetDeflate()
	{
		TotalBytesIn = TotalBytesOut = 0L;
		Message = null;
		Checksum = Adler32.UpdateChecksum(0u, null, 0, 0);
		headerWritten = false;
		finished = false;
		pending.Clear();
		return 0;
	}

	internal int EndDeflate()
	{
		pending.Clear();
		return 0;
	}

	/// <summary>
	/// Takes all the input as stored blocks of up to 65535 bytes, adds an empty stored block on
	/// Sync and a final empty one (plus the zlib trailer) on Finish, then moves as much as fits
	/// into the output. Returns 1 once the stream is finished and fully moved out, else 0.
	/// </summary>
	internal int Deflate(DeflateStrategy flush)
	{
		if (wantHeader && !headerWritten)
		{
			pending.Add(0x78);
			pending.Add(0x01);
			headerWritten = true;
		}
		while (AvailableBytesIn > 0 && !finished)
		{
			int length = AvailableBytesIn < 65535 ? AvailableBytesIn : 65535;
			AddStoredBlock(false, length);
			Checksum = Adler32.UpdateChecksum(Checksum, InputBuffer, NextIn, length);
			for (int i = 0; i < length; i++)
			{
				pending.Add(InputBuffer[NextIn + i]);
			}
			NextIn += length;
			AvailableBytesIn -= length;
			TotalBytesIn += length;
		}
		if (flush == DeflateStrategy.Sync && !finished)
		{
			AddStoredBlock(false, 0);
		}
		if (flush == DeflateStrategy.Finish && !finished)
		{
			AddStoredBlock(true, 0);
			if (wantHeader)
			{
				pending.Add((byte)(Checksum >> 24));
				pending.Add((byte)(Checksum >> 16));
				pending.Add((byte)(Checksum >> 8));
				pending.Add((byte)Checksum);
			}
			finished = true;
		}
		int count = pending.Count < AvailableBytesOut ? pending.Count : AvailableBytesOut;
		pending.CopyTo(0, OutputBuffer, NextOut, count);
		pending.RemoveRange(0, count);
		NextOut += count;
		AvailableBytesOut -= count;
		TotalBytesOut += count;
		return finished && pending.Count == 0 ? 1 : 0;
	}

	/// <summary>
	/// A stored block starts with its final bit and type 00 padded to a byte, then LEN and its
	/// complement, both little-endian.
	/// </summary>
	private void AddStoredBlock(bool last, int length)
	{
		pending.Add((byte)(last ? 1 : 0));
		pending.Add((byte)length);
		pending.Add((byte)(length >> 8));
		pending.Add((byte)~length);
		pending.Add((byte)(~length >> 8));
	}
}
