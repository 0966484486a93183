using System;
using System.Globalization;

/// <summary>
/// The sweep configuration header the analyzer sends before its sweeps. After the header text
/// come its fields, split by the command field separator: start frequency in kHz, step in Hz,
/// top and bottom amplitude in dBm, the index of the last point and, when present, the level
/// offset in dB.
/// </summary>
public sealed class ParsedSentence
{
	/// <summary>
	/// Header texts ReadLoop recognises as a sweep configuration
	/// </summary>
	private static readonly int[] HeaderKeys = new int[] { 23425717, 23425720, 23425669, 23425707, 23425680 };

	/// <summary>
	/// Start frequency in MHz
	/// </summary>
	public double StartValue;

	/// <summary>
	/// Step between points in MHz
	/// </summary>
	public double StepSize;

	public double TopAmplitude;

	public double BottomAmplitude;

	public int LevelOffset;

	private ushort lastIndex;

	public ParsedSentence()
	{
	}

	public ParsedSentence(ParsedSentence source)
	{
		StartValue = source.StartValue;
		StepSize = source.StepSize;
		TopAmplitude = source.TopAmplitude;
		BottomAmplitude = source.BottomAmplitude;
		LevelOffset = source.LevelOffset;
		lastIndex = source.lastIndex;
	}

	public ushort GetLastIndex()
	{
		return lastIndex;
	}

	/// <summary>
	/// False when the line starts with no configuration header or a field is missing or not a
	/// number; the values are then left unchanged.
	/// </summary>
	public bool Parse(string line)
	{
		string header = null;
		foreach (int key in HeaderKeys)
		{
			string text = ResourceStrings.GetString(key);
			if (line != null && line.StartsWith(text, StringComparison.Ordinal))
			{
				header = text;
				break;
			}
		}
		if (header == null)
		{
			return false;
		}
		string[] fields = line.Substring(header.Length).Split(new string[] { ResourceStrings.GetString(23381728) }, StringSplitOptions.None);
		try
		{
			double start = double.Parse(fields[0], CultureInfo.InvariantCulture) / 1000.0;
			double step = double.Parse(fields[1], CultureInfo.InvariantCulture) / 1000000.0;
			double top = double.Parse(fields[2], CultureInfo.InvariantCulture);
			double bottom = double.Parse(fields[3], CultureInfo.InvariantCulture);
			ushort last = ushort.Parse(fields[4], CultureInfo.InvariantCulture);
			int offset = fields.Length > 5 ? int.Parse(fields[5], CultureInfo.InvariantCulture) : 0;
			StartValue = start;
			StepSize = step;
			TopAmplitude = top;
			BottomAmplitude = bottom;
			lastIndex = last;
			LevelOffset = offset;
		}
		catch (Exception)
		{
			return false;
		}
		return true;
	}
}
