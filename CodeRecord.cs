using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One decoded remote-control capture: when and over which band it was taken, its channels and
/// the code values found, with marked points. RecordStore and DeviceStore keep these.
/// </summary>
public sealed class CodeRecord
{
	/// <summary>
	/// Encoder family the code was decoded with
	/// </summary>
	public enum CodeType
	{
		NONE,
		PT2264,
		HT12,
		EXTERNAL
	}

	/// <summary>
	/// Status codes stored among the decoded values: a complete code word, or a word that did not
	/// decode
	/// </summary>
	public enum DecodeStatus
	{
		OK = 254,
		FAIL = 255
	}

	/// <summary>
	/// A marked point: position, level and its text
	/// </summary>
	public sealed class Marker
	{
		private readonly float x;
		private readonly float y;
		private readonly string label;

		public Marker(float x, float y, string label)
		{
			this.x = x;
			this.y = y;
			this.label = label;
		}

		public float GetX()
		{
			return x;
		}

		public float GetY()
		{
			return y;
		}

		public string GetLabel()
		{
			return label;
		}
	}

	/// <summary>
	/// Store the records belong to, set before any record is added
	/// </summary>
	private static object owner;

	public DateTime Timestamp;
	public byte[] ChannelsControl0;
	public ushort[] Connected;
	public byte[] ChannelsControl1;
	public byte[] ChannelsControl2;
	public uint[] FixedMaskValues;
	public string[] BitStrings;
	public uint[] Addresses;
	public List<Marker> Points = new List<Marker>();

	private readonly double startFrequencyMhz;
	private readonly double stepFrequencyMhz;
	private readonly ushort channelCount;
	private readonly uint endFrequencyKhz;
	private readonly float amplitudeOffsetDb;
	private CodeType codeType = CodeType.NONE;
	private string description;

	public CodeRecord(double startFrequencyMhz, double stepFrequencyMhz, ushort channelCount, uint endFrequencyKhz, float amplitudeOffsetDb)
	{
		this.startFrequencyMhz = startFrequencyMhz;
		this.stepFrequencyMhz = stepFrequencyMhz;
		this.channelCount = channelCount;
		this.endFrequencyKhz = endFrequencyKhz;
		this.amplitudeOffsetDb = amplitudeOffsetDb;
		Timestamp = DateTime.Now;
	}

	public static void Initialize(object store)
	{
		owner = store;
	}

	public DateTime GetTimestamp()
	{
		return Timestamp;
	}

	public double GetStartFrequencyMHz()
	{
		return startFrequencyMhz;
	}

	public double GetStepFrequencyMHz()
	{
		return stepFrequencyMhz;
	}

	public uint GetSampleRate()
	{
		return endFrequencyKhz;
	}

	public float GetAmplitudeOffsetDB()
	{
		return amplitudeOffsetDb;
	}

	public ushort GetChannelCount()
	{
		return channelCount;
	}

	/// <summary>
	/// Value of channel index in ChannelsControl0
	/// </summary>
	public byte GetChannel(ushort index)
	{
		return ChannelsControl0[index];
	}

	public CodeType GetCodeType()
	{
		return codeType;
	}

	public void SetCodeType(CodeType value)
	{
		codeType = value;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}

	public int GetPointCount()
	{
		return Points.Count;
	}

	public void AddPoint(float x, float y, string label)
	{
		Points.Add(new Marker(x, y, label));
	}
	/// <summary>
	/// The store the records belong to, whose log carries their messages
	/// </summary>
	public static RecordStore GetLog()
	{
		return owner as RecordStore;
	}

	/// <summary>
	/// Bits are the sliced signal: Connected holds where each level ends, ChannelsControl1 the level
	/// </summary>
	public bool HasBitData()
	{
		return Connected != null && Connected.Length > 0 && ChannelsControl1 != null;
	}

	public ushort GetBitCount()
	{
		return HasBitData() ? (ushort)Connected.Length : (ushort)0;
	}

	public void GetBit(ushort index, out ushort position, out byte level)
	{
		position = Connected[index];
		level = ChannelsControl1[index];
	}

	/// <summary>
	/// Decoded values are ChannelsControl2, starting at the samples in FixedMaskValues
	/// </summary>
	public ushort GetValueCount()
	{
		return ChannelsControl2 == null ? (ushort)0 : (ushort)ChannelsControl2.Length;
	}

	/// <summary>
	/// -1 past the last value
	/// </summary>
	public int GetValuePosition(ushort index)
	{
		if (FixedMaskValues == null || index >= FixedMaskValues.Length)
			return -1;
		return (int)FixedMaskValues[index];
	}

	/// <summary>
	/// Past the last value this reads as FAIL, the code of no value
	/// </summary>
	public byte GetValue(ushort index)
	{
		if (index >= GetValueCount())
			return (byte)DecodeStatus.FAIL;
		return ChannelsControl2[index];
	}

	/// <summary>
	/// Symbols (one per code word) are BitStrings, starting at the samples in Addresses
	/// </summary>
	public int GetSymbolCount()
	{
		return BitStrings == null ? 0 : BitStrings.Length;
	}

	/// <summary>
	/// -1 past the last symbol
	/// </summary>
	public int GetSymbolPosition(int index)
	{
		if (Addresses == null || index >= Addresses.Length)
			return -1;
		return (int)Addresses[index];
	}

	public string GetSymbolText(int index)
	{
		return BitStrings[index];
	}

	/// <summary>
	/// PT2264: a code bit is two pulses, each a high and a low; a pulse with the high shorter than
	/// the low is short. Short-short is 0, long-long 1, short-long F (2); long-short is no bit.
	/// Twelve code bits make a word, ended by the sync pulse (a low over eight times its high).
	/// </summary>
	public bool DecodePT2264()
	{
		return Decode(2, 12);
	}

	/// <summary>
	/// HT12: after the pilot (a low over eight times the high that follows), each of twelve bits is
	/// one pulse, 1 when its high is longer than its low, else 0.
	/// </summary>
	public void DecodeHT12()
	{
		Decode(1, 12);
	}

	/// <summary>
	/// Splits the bits into pulses (a high and the low after it) and words at each sync pulse,
	/// then stores per code bit its value and per word its status value (OK or FAIL) and its
	/// symbol, the digits of the word. True when at least one word decoded and none failed.
	/// </summary>
	private bool Decode(int pulsesPerBit, int bitsPerWord)
	{
		List<byte> values = new List<byte>();
		List<uint> valuePositions = new List<uint>();
		List<string> symbols = new List<string>();
		List<uint> symbolPositions = new List<uint>();
		List<int> pulses = new List<int>();
		List<uint> pulseStarts = new List<uint>();
		bool failed = false;
		ushort count = GetBitCount();
		for (int i = 1; i + 1 < count; i++)
		{
			if (ChannelsControl1[i] == 0 || ChannelsControl1[i + 1] != 0)
				continue;
			uint start = Connected[i - 1];
			int high = Connected[i] - Connected[i - 1];
			int low = Connected[i + 1] - Connected[i];
			if (low > 8 * high)
			{
				// A sync ends the word of a PT2264 and starts the word of an HT12.
				if (pulsesPerBit == 1)
					pulses.Clear();
				else
					failed |= !EndWord(pulses, pulseStarts, pulsesPerBit, bitsPerWord, start, values, valuePositions, symbols, symbolPositions);
				pulseStarts.Clear();
				continue;
			}
			pulses.Add(high < low ? 0 : 1);
			pulseStarts.Add(start);
			if (pulsesPerBit == 1 && pulses.Count == bitsPerWord)
				failed |= !EndWord(pulses, pulseStarts, pulsesPerBit, bitsPerWord, Connected[i + 1], values, valuePositions, symbols, symbolPositions);
		}
		ChannelsControl2 = values.ToArray();
		FixedMaskValues = valuePositions.ToArray();
		BitStrings = symbols.ToArray();
		Addresses = symbolPositions.ToArray();
		return symbols.Count > 0 && !failed;
	}

	private static bool EndWord(List<int> pulses, List<uint> pulseStarts, int pulsesPerBit, int bitsPerWord, uint end, List<byte> values, List<uint> valuePositions, List<string> symbols, List<uint> symbolPositions)
	{
		if (pulses.Count == 0)
			return true;
		bool ok = pulses.Count == pulsesPerBit * bitsPerWord;
		string word = string.Empty;
		symbolPositions.Add(pulseStarts[0]);
		for (int i = 0; ok && i < pulses.Count; i += pulsesPerBit)
		{
			int value = pulses[i];
			if (pulsesPerBit == 2)
			{
				// 00 is 0, 11 is 1, 01 is F; 10 is no code bit.
				if (pulses[i] == 1 && pulses[i + 1] == 0)
				{
					ok = false;
					break;
				}
				value = pulses[i] == pulses[i + 1] ? pulses[i] : 2;
			}
			values.Add((byte)value);
			valuePositions.Add(pulseStarts[i]);
			word += value.ToString();
		}
		values.Add((byte)(ok ? DecodeStatus.OK : DecodeStatus.FAIL));
		valuePositions.Add(end);
		symbols.Add(word);
		pulses.Clear();
		return ok;
	}

	/// <summary>
	/// The samples written one a line to a file for an external decoder
	/// </summary>
	public string GetFileName()
	{
		string fileName = Path.GetTempFileName();
		using (StreamWriter writer = new StreamWriter(fileName, false))
		{
			for (ushort i = 0; i < GetChannelCount(); i++)
				writer.WriteLine(GetChannel(i));
		}
		return fileName;
	}

	/// <summary>
	/// Reads an external decoder's output: one decoded value a line, as its sample position, value
	/// and symbol text separated by ';'. False when the file can't be read or a line doesn't parse.
	/// </summary>
	public bool LoadDecoded(string fileName)
	{
		List<byte> values = new List<byte>();
		List<uint> positions = new List<uint>();
		List<string> symbols = new List<string>();
		try
		{
			foreach (string line in File.ReadAllLines(fileName))
			{
				string[] parts = line.Split(';');
				positions.Add(uint.Parse(parts[0]));
				values.Add(byte.Parse(parts[1]));
				symbols.Add(parts.Length > 2 ? parts[2] : string.Empty);
			}
		}
		catch (Exception)
		{
			return false;
		}
		ChannelsControl2 = values.ToArray();
		FixedMaskValues = positions.ToArray();
		BitStrings = symbols.ToArray();
		Addresses = positions.ToArray();
		return true;
	}
}
