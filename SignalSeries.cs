using System;

/// <summary>
/// A series of levels taken at a fixed interval, the record RecordLog keeps and saves.
/// </summary>
internal sealed class SignalSeries : ScanRecord
{
	/// <summary>
	/// Time between two samples, as stored in the file
	/// </summary>
	private readonly ushort sampleInterval;

	/// <summary>
	/// Creates a series of the given length with every sample at the lowest level
	/// </summary>
	public SignalSeries(ushort sampleCount, ushort sampleInterval)
		: base(0.0, 0.0, sampleCount)
	{
		this.sampleInterval = sampleInterval;
	}

	/// <summary>
	/// Start time field of the file; a series keeps none, so it is written as 0
	/// </summary>
	public uint GetStartTime()
	{
		return 0u;
	}

	public ushort GetSampleInterval()
	{
		return sampleInterval;
	}

	/// <summary>
	/// Same number of samples at the same interval
	/// </summary>
	public bool HasSameShape(SignalSeries other)
	{
		return other != null && other.GetPointCount() == SampleCount && other.GetSampleInterval() == sampleInterval;
	}

	/// <summary>
	/// Level of a sample, corrected by the curve point of the same index when apply is set
	/// </summary>
	public float GetValueAt(ushort index, CurveData curve, bool apply)
	{
		float value = Samples[index];
		if (apply && curve != null)
		{
			value += curve.GetPrimary(index);
		}
		return value;
	}

	/// <summary>
	/// The series' peak level when latestMax is set, otherwise its average level
	/// </summary>
	public float FindEdgeTime(bool latestMax)
	{
		return latestMax ? GetMaxSample() : GetAverage();
	}
}
