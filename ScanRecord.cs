using System;
using System.Globalization;
using System.Diagnostics;

/// <summary>
/// This class stores full scan information structure
/// </summary>
public class ScanRecord
{
	/// <summary>
	/// Offset level applied on top of the samples
	/// </summary>
	private float offsetDb;

	/// <summary>
	/// Raw buffer received from the device
	/// </summary>
	private Byte[] payload;

	/// <summary>
	/// String with all sample bytes, without any headers, markers or end of frame
	/// </summary>
	private String label = String.Empty;
	
	/// <summary>
	/// Number of samples
	/// </summary>
	protected UInt16 SampleCount;

	/// <summary>
	/// Amplitudes for sweep points
	/// </summary>
	protected Single[] Samples;
	
	/// <summary>
	/// Timestamp when this sample was received
	/// </summary>
	private System.DateTime timestamp;

	/// <summary>
	/// Default constructor
	/// </summary>
	public ScanRecord()
	{
		
	}

	/// <summary>
	/// Constructor, creates a set of amplitude points all set to the lowest level
	/// </summary>
	public ScanRecord( Double tiniFreqMHzA, Double tendFreqMHzA, UInt16 a )
	{
		// Stamped with local time at construction.
		timestamp = System.DateTime.Now;

		//We create full size array for all amplitudes
		SampleCount = a;
		// -240 lies below the starting floors of both peak searches, so a fresh point is never
		// preferred over a real reading.
		Samples = new Single[SampleCount];
		for (int i = 0; i < SampleCount; i++)  
			Samples[i] = (System.Single) (-240.0);  
	}

	public ScanRecord( Double a, Double b, ref Single[] g, DateTime r )
	{
		timestamp = r;
		// The count is cast to UInt16, so g must hold at most 65535 points. The points are copied
		// into a new array.
		SampleCount = (UInt16)g.Length;
		Samples = new Single[SampleCount];
		Array.Copy(g, Samples, SampleCount);
	}

	/// <summary>
	/// Returns byte array with all bytes received from the device
	/// </summary>
	/// <returns>Byte array with all bytes, including headers, markers and end of frame</returns>
	public Byte[] GetPayload()
	{
		return payload;
	}

	/// <summary>
	/// Set the raw format bytes received from the device
	/// </summary>
	/// <param name="a">Raw bytes, including headers, markers and end of frame</param>
	public void SetPayload(Byte[] a)
	{
		payload = a;
	}

	/// <summary>
	/// Get the string with all amplitude bytes
	/// </summary>
	/// <returns>Clean string with all amplitudes, without any headers, markers or end of frame</returns>
	public String GetLabel()
	{
		return label;
	}

	/// <summary>
	/// Set the string with all amplitude bytes
	/// </summary>
	public void SetLabel(String a)
	{
		label = a;
	}

	/// <summary>
	/// Offset level of this record
	/// </summary>
	/// <returns>Offset in dBm as a single precision value</returns>
	public Single GetOffsetDb()
	{
		return offsetDb;
	}

	/// <summary>
	/// Set offset level of this record
	/// </summary>
	/// <param name="a">Offset in dBm</param>
	public void SetOffsetDb(Single a)
	{
		offsetDb = a;
	}

	/// <summary>
	/// Get the index of the last sample
	/// </summary>
	/// <returns>Last sample index</returns>
	public UInt16 GetLastIndex()
	{
		// With zero samples this wraps to 65535.
		return (UInt16)(SampleCount - 1);
	}

	/// <summary>
	/// Get the number of amplitude samples in this record
	/// </summary>
	/// <returns>Total number of sweeps points</returns>
	public UInt16 GetPointCount()
	{
		return SampleCount;
	}

	/// <summary>
	/// Get the timing sample was received
	/// </summary>
	/// <returns>Timing sample was received</returns>
	public System.DateTime GetTimestamp()
	{
		return timestamp;
	}

	/// <summary>
	/// Set timing sample was received
	/// </summary>
	public void SetTimestamp(System.DateTime a)
	{
		timestamp = a;
	}

	/// <summary>
	/// Get the time the sample was received
	/// </summary>
	/// <returns>Time the sample was received</returns>
	public String GetTimestampText()
	{
		return timestamp.ToString(ResourceStrings.GetString(23384004));
	}
	
	/// <summary>
	/// Increase all amplitude readings by x dbm
	/// </summary>
	/// <param name="a">Dbm value to increase</param>
	public void ShiftSamples(Int32 a)
	{
		for (int i = 0; i < Samples.Length; i++)
			Samples[i] += a;

		// The offset is accumulated so the peak search floors, which add offsetDb, move with the
		// shifted samples.
		offsetDb += Convert.ToSingle(a, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Copy raw payload to user array
	/// </summary>
	/// <param name="a">Byte array where the copy will be put</param>
	public bool TryCopyPayload(ref Byte[] a)
	{
		if (payload == null || payload.Length == 0)
			return false;

		try
		{
			// The destination is sized by the payload, which is longer than the sample count.
			a = new Byte[payload.Length];
			payload.CopyTo(a, 0);
		}
		catch (Exception exc)
		{
			Trace.WriteLine(exc.ToString());
			return false;
		}

		return true;
	}

	/// <summary>
	/// Get a clean string of amplitude values
	/// </summary>
	/// <param name="a">True if we need the string constructed from the array of sweep points, false if string already exist and can be returned</param>
	/// <returns>String with amplitude values</returns>
	public String BuildLabelFromSamples(bool a)
	{
		// Built only once. Later sample changes are not reflected until the label is emptied
		// again.
		if (String.IsNullOrEmpty(label) == true && a == true)
		{
			label = String.Empty;

			foreach (Double f in Samples)
			{
				try
				{
					// One char per sample from -2 × dBm, with default rounding to even: -60.25
					// gives 120.5, which rounds to 120. Results outside 0..255, such as -240 or
					// any positive level, overflow and take the 0xF0 marker.
					Byte k = Convert.ToByte(Math.Round(f * -2.0));
					label += Convert.ToChar(k).ToString();
				}
				catch
				{
					label += Convert.ToChar(0xF0).ToString();
				}
			}
		}
		return label;
	}

	/// <summary>
	/// Set the amplitude value for a particular sweep index
	/// </summary>
	/// <param name="a">Index of the sweep, starting from 0</param>
	/// <param name="b">Sweep point amplitude value</param>
	public void SetAmplitude(UInt16 a, Single b)
	{
		// An out-of-range index is ignored without error.
		if (a < SampleCount)
			Samples[a] = b;
	}

	/// <summary>
	/// Get the minimum peak
	/// </summary>
	/// <returns>Return the min peak detected</returns>
	public UInt16 FindMinIndex()
	{
		UInt16 a = 0;
		// Only samples below 50 + offsetDb count. If none is lower, index 0 is returned, and on
		// ties the first index wins.
		Single b = (Single)50.0 + offsetDb;

		for (UInt16 c = 0; c < SampleCount; c++)
		{
			if (b > Samples[c])
			{
				b = Samples[c];
				a = c;
			}
		}

		return a;
	}

	/// <summary>
	/// Get the maximum peak
	/// </summary>
	/// <returns>Return the max peak detected</returns>
	public UInt16 FindMaxIndex()
	{
		UInt16 a = 0;
		// Only samples strictly above -140 + offsetDb count; otherwise index 0 is returned.
		Single b = (Single)(-140.0) + offsetDb;

		for (UInt16 c = 0; c < SampleCount; c++)
		{
			if (b < Samples[c])
			{
				b = Samples[c];
				a = c;
			}
		}

		return a;
	}

	/// <summary>
	/// Get the average level found in all sweep points
	/// </summary>
	/// <returns>Average level for all readings</returns>
	public Single GetAverage()
	{
		Single a = 0;

		for (UInt16 b = 0; b < SampleCount; b++)
			a += Samples[b];

		// With no samples this is 0/0, which gives NaN.
		return (Single)(a / SampleCount);
	}

	/// <summary>
	/// Get the maximum peak found in this sweep reading
	/// </summary>
	/// <returns>Value of maximum peak found in this set of sweep points</returns>
	public Single GetMaxSample()
	{
		return Samples[FindMaxIndex()];
	}

	/// <summary>
	/// Get the minimum peak found in this sweep reading
	/// </summary>
	/// <returns>Value of minimum peak found in this set of sweep points</returns>
	public Single GetMinSample()
	{
		return Samples[FindMinIndex()];
	}

	/// <summary>
	/// Calculate the total power of all sweep points
	/// </summary>
	/// <returns>Total power of all sweep points in dBm</returns>
	public Double ComputePowerLevel()
	{
		// This floor is returned when the linear sum is not positive, for example with no samples.
		Double a = -140f + offsetDb;
		Double c = 0;

		for (UInt16 b = 0; b < SampleCount; b++)
			c += DeviceController.DecibelsToLinear((Double)Samples[b]);

		if (c > 0)
			a = DeviceController.LinearToDecibels(c);
		return a;
	}

	public void Annotate(String a, char b, CurveData g)
	{
	}

	/// <summary>
	/// Clear out all amplitude points and set to worst noise possible
	/// </summary>
	/// <param name="a">Number of sweep points to clear out</param>
	public void ResetSamples(UInt16 a)
	{
		// a must not exceed the sample array length; only the first a points are cleared.
		for (int i = 0; i < a; i++)
			Samples[i] = (System.Single)(-240.0);
	}

}
