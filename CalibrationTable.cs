using System;
using System.Collections.Generic;

/// <summary>
/// Output level of the generator by frequency, for each power setting: high or low power and an
/// attenuation code 0 to 3. Levels between two listed frequencies are interpolated linearly.
/// </summary>
public sealed class CalibrationTable
{
	/// <summary>
	/// Frequency in MHz, ascending, and its eight levels: low power codes 0 to 3, then high power
	/// codes 0 to 3
	/// </summary>
	private readonly SortedList<double, double[]> levels = new SortedList<double, double[]>();

	public void Clear()
	{
		levels.Clear();
	}

	/// <summary>
	/// Level in dBm at the frequency given. Frequencies outside the table take the nearest end;
	/// an empty table gives 0.
	/// </summary>
	public double Interpolate(double frequencyMhz, bool highPower, byte code)
	{
		if (levels.Count == 0)
		{
			return 0.0;
		}
		int column = (highPower ? 4 : 0) + (code & 3);
		IList<double> keys = levels.Keys;
		if (frequencyMhz <= keys[0])
		{
			return levels.Values[0][column];
		}
		for (int i = 1; i < keys.Count; i++)
		{
			if (frequencyMhz <= keys[i])
			{
				double low = levels.Values[i - 1][column];
				double high = levels.Values[i][column];
				return low + (high - low) * (frequencyMhz - keys[i - 1]) / (keys[i] - keys[i - 1]);
			}
		}
		return levels.Values[keys.Count - 1][column];
	}

	/// <summary>
	/// Number of frequencies listed
	/// </summary>
	public int GetEntryCount()
	{
		return levels.Count;
	}

	/// <summary>
	/// The eight levels at the frequency given, in the order of the table: low power codes 0 to
	/// 3, then high power codes 0 to 3. An empty table gives null.
	/// </summary>
	public double[] GetStepValues(double frequencyMhz)
	{
		if (levels.Count == 0)
		{
			return null;
		}
		double[] values = new double[8];
		for (int i = 0; i < 8; i++)
		{
			values[i] = Interpolate(frequencyMhz, i >= 4, (byte)(i & 3));
		}
		return values;
	}
}
