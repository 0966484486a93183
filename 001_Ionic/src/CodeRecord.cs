using System;
using System.Collections.Generic;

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

	public uint GetEndFrequencyKHz()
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
}
