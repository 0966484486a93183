using System;
using System.Globalization;

/// <summary>
/// One sweep: the amplitude of every point, with the start frequency and step of its layout.
/// </summary>
public class Sample : ScanRecord
{
	/// <summary>
	/// Frequency of the first point in MHz
	/// </summary>
	protected double startFrequency;

	/// <summary>
	/// Distance between two points in MHz
	/// </summary>
	protected double stepFrequency;

	private string deviceModel = string.Empty;

	private string deviceSettings = string.Empty;

	/// <summary>
	/// Set when echo is on and the sweep frame came without its trailer
	/// </summary>
	private bool trailerMissing;

	/// <summary>
	/// Trailer characters that followed the levels, null when there were none
	/// </summary>
	private string trailer;

	/// <summary>
	/// Creates a sweep of the given layout with every point at the lowest level
	/// </summary>
	public Sample(double startFrequencyMhz, double stepFrequencyMhz, ushort pointCount)
		: base(startFrequencyMhz, stepFrequencyMhz, pointCount)
	{
		startFrequency = startFrequencyMhz;
		stepFrequency = stepFrequencyMhz;
	}

	/// <summary>
	/// Creates a sweep from a copy of the amplitudes given, stamped with the time given
	/// </summary>
	public Sample(double startFrequencyMhz, double stepFrequencyMhz, ref float[] amplitudes, DateTime time)
		: base(startFrequencyMhz, stepFrequencyMhz, ref amplitudes, time)
	{
		startFrequency = startFrequencyMhz;
		stepFrequency = stepFrequencyMhz;
	}

	/// <summary>
	/// Copy of this sweep with its own points
	/// </summary>
	public Sample Clone()
	{
		Sample copy = (Sample)MemberwiseClone();
		copy.Samples = (float[])Samples.Clone();
		return copy;
	}

	public double GetStartFrequency()
	{
		return startFrequency;
	}

	public double GetStepFrequency()
	{
		return stepFrequency;
	}

	/// <summary>
	/// The step is replaced by the range distance of the generator that produced a tracking sweep
	/// </summary>
	public void SetRangeDistance(double stepFrequencyMhz)
	{
		stepFrequency = stepFrequencyMhz;
	}

	/// <summary>
	/// Frequency span from the first to the last point: 101 points of 0.5 MHz span 50 MHz
	/// </summary>
	public double GetSpan()
	{
		return stepFrequency * (SampleCount - 1);
	}

	public double GetFrequencyMhz(ushort index)
	{
		return startFrequency + stepFrequency * index;
	}

	/// <summary>
	/// Point nearest to the frequency given. Frequencies below the start give 0 and above the last
	/// point give the last index.
	/// </summary>
	public ushort GetIndexOfFrequency(double frequencyMhz)
	{
		if (stepFrequency <= 0.0 || frequencyMhz <= startFrequency)
		{
			return 0;
		}
		double index = Math.Round((frequencyMhz - startFrequency) / stepFrequency);
		if (index > GetLastIndex())
		{
			return GetLastIndex();
		}
		return (ushort)index;
	}

	/// <summary>
	/// Amplitude of a point in dBm; an index outside the sweep reads as the lowest level
	/// </summary>
	public float GetAmplitude(ushort index)
	{
		if (index < SampleCount)
		{
			return Samples[index];
		}
		return -240f;
	}

	/// <summary>
	/// Amplitude of a point in dBm, corrected by the calibration curve when apply is set. The
	/// curve is indexed by whole MHz (0 to 6100).
	/// </summary>
	public float GetAmplitude(ushort index, CurveData curve, bool apply)
	{
		float amplitude = GetAmplitude(index);
		if (apply && curve != null)
		{
			amplitude += curve.GetPrimary((int)Math.Round(GetFrequencyMhz(index)));
		}
		return amplitude;
	}

	/// <summary>
	/// Same start, step and point count
	/// </summary>
	public bool IsSameConfiguration(Sample other)
	{
		return other != null && other.GetStartFrequency() == startFrequency && other.GetStepFrequency() == stepFrequency && other.GetPointCount() == SampleCount;
	}

	/// <summary>
	/// Keeps the higher amplitude of every point the partial sweep has received
	/// </summary>
	public void Merge(DeviceLock partial)
	{
		for (ushort i = 0; i < partial.GetReceivedCount() && i < SampleCount; i++)
		{
			float amplitude = partial.GetAmplitude(i);
			if (amplitude > Samples[i])
			{
				Samples[i] = amplitude;
			}
		}
		SetTimestamp(partial.GetTimestamp());
	}

	public string GetDeviceModel()
	{
		return deviceModel;
	}

	public void SetDeviceModel(string value)
	{
		deviceModel = value;
	}

	public string GetDeviceSettings()
	{
		return deviceSettings;
	}

	public void SetDeviceSettings(string value)
	{
		deviceSettings = value;
	}

	public void SetTrailerMissing(bool value)
	{
		trailerMissing = value;
	}

	/// <summary>
	/// Reads a sweep frame: the sweep data text, then one character per point whose code is
	/// -2 x dBm (90 gives -45), shifted by the level offset. Characters past the points form the
	/// trailer. False when the frame holds fewer characters than points. The raw characters are
	/// kept as payload and the level characters as label.
	/// </summary>
	public bool Parse(string message, int levelOffset, out string log, bool autoStart, bool isConnected)
	{
		log = string.Empty;
		string prefix = ResourceStrings.GetString(23423847);
		if (string.IsNullOrEmpty(message) || !message.StartsWith(prefix, StringComparison.Ordinal))
		{
			return false;
		}
		string data = message.Substring(prefix.Length);
		if (data.Length < SampleCount)
		{
			return false;
		}
		for (ushort i = 0; i < SampleCount; i++)
		{
			Samples[i] = (float)(Convert.ToByte(data[i]) / -2.0) + levelOffset;
		}
		SetOffsetDb(levelOffset);
		trailer = (data.Length > SampleCount && !trailerMissing) ? data.Substring(SampleCount) : null;
		byte[] raw = new byte[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			raw[i] = Convert.ToByte(data[i]);
		}
		SetPayload(raw);
		SetLabel(data.Substring(0, SampleCount));
		return true;
	}

	/// <summary>
	/// True when a point lies above the device floor of -120 dBm plus the level offset
	/// </summary>
	public bool HasLevels()
	{
		for (ushort i = 0; i < SampleCount; i++)
		{
			if (Samples[i] > -120f + GetOffsetDb())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the frame carried a trailer after its levels
	/// </summary>
	public bool HasMarkers()
	{
		return !string.IsNullOrEmpty(trailer);
	}

	/// <summary>
	/// The time and every amplitude, separated by the field separator
	/// </summary>
	public string Dump()
	{
		string separator = ResourceStrings.GetString(23366184);
		string text = GetTimestampText();
		for (ushort i = 0; i < SampleCount; i++)
		{
			text += separator + Samples[i].ToString(CultureInfo.InvariantCulture);
		}
		return text;
	}
}
