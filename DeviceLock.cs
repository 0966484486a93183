using System;

/// <summary>
/// The sweep being received. ReadLoop configures it from each sweep header and hands it the
/// frame while only part of it has arrived; readers take a copy under its lock.
/// </summary>
public sealed class DeviceLock : Sample
{
	/// <summary>
	/// Points of the current sweep received so far
	/// </summary>
	private ushort receivedCount;

	/// <summary>
	/// Number of updates not yet taken by Dequeue
	/// </summary>
	private int count;

	public DeviceLock()
		: base(0.0, 0.0, 0)
	{
	}

	/// <summary>
	/// Starts a new sweep layout with no point received
	/// </summary>
	public void Configure(double startFrequencyMhz, double stepFrequencyMhz, ushort pointCount)
	{
		startFrequency = startFrequencyMhz;
		stepFrequency = stepFrequencyMhz;
		SetCapacity(pointCount);
	}

	/// <summary>
	/// Resizes the sweep to the point count given, every point at the lowest level
	/// </summary>
	public void SetCapacity(ushort pointCount)
	{
		SampleCount = pointCount;
		Samples = new float[pointCount];
		ResetSamples(pointCount);
		receivedCount = 0;
	}

	public ushort GetReceivedCount()
	{
		return receivedCount;
	}

	/// <summary>
	/// Sets how many points count as received; 0 starts the sweep over
	/// </summary>
	public void Reset(ushort received)
	{
		receivedCount = received;
	}

	public int GetCount()
	{
		return count;
	}

	public void SetCount(int value)
	{
		count = value;
	}

	/// <summary>
	/// Reads the part of a sweep frame received so far, in the layout Sample.Parse reads, and
	/// marks one update to be taken.
	/// </summary>
	public void ProcessData(string message, int levelOffset, out string log)
	{
		log = string.Empty;
		string prefix = ResourceStrings.GetString(23423847);
		if (string.IsNullOrEmpty(message) || !message.StartsWith(prefix, StringComparison.Ordinal))
		{
			return;
		}
		string data = message.Substring(prefix.Length);
		ushort points = (ushort)Math.Min(data.Length, SampleCount);
		for (ushort i = 0; i < points; i++)
		{
			Samples[i] = (float)(Convert.ToByte(data[i]) / -2.0) + levelOffset;
		}
		SetOffsetDb(levelOffset);
		SetTimestamp(DateTime.Now);
		receivedCount = points;
		count = 1;
	}

	/// <summary>
	/// Takes a copy of the points received so far; the update count goes back to 0.
	/// </summary>
	public DeviceLock Dequeue()
	{
		DeviceLock copy = new DeviceLock();
		copy.Configure(startFrequency, stepFrequency, receivedCount);
		Array.Copy(Samples, copy.Samples, receivedCount);
		copy.receivedCount = receivedCount;
		copy.SetOffsetDb(GetOffsetDb());
		copy.SetTimestamp(GetTimestamp());
		count = 0;
		return copy;
	}
}
