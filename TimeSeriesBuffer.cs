using System;
using System.Collections.Generic;

/// <summary>
/// The sweeps a SurfaceView draws as its waterfall: at most the view's surface size of rows,
/// newest first, each row holding a sweep's amplitudes as percent of the view's amplitude range
/// (the range bottom is 0 and the top is 100). Added sweeps wait in a pending set and replace the
/// shown rows together on CommitPending, so a repaint never draws half a load.
/// </summary>
internal sealed class TimeSeriesBuffer
{
	private readonly SurfaceView _View;
	private List<float[]> _Rows = new List<float[]>();
	private List<DateTime> _Times = new List<DateTime>();
	private List<float[]> _PendingRows = new List<float[]>();
	private List<DateTime> _PendingTimes = new List<DateTime>();

	public TimeSeriesBuffer(SurfaceView view)
	{
		_View = view;
	}

	/// <summary>
	/// Adds the sweep as the next (older) pending row, scaled to the view's current range. With
	/// useCorrection the analyzer's calibration is applied, as for the main chart. Sweeps beyond
	/// the surface size are not kept.
	/// </summary>
	public void AddSample(Sample sample, bool useCorrection)
	{
		if (_PendingRows.Count >= _View.GetSurfaceSize())
		{
			return;
		}
		double bottom = _View.GetRangeStart();
		double range = _View.GetRangeEnd() - bottom;
		ushort pointCount = sample.GetPointCount();
		float[] row = new float[pointCount];
		for (ushort point = 0; point < pointCount; point++)
		{
			double amplitude = sample.GetAmplitude(point, _View.GetSession().GetCalibration2(), useCorrection);
			row[point] = (float)((amplitude - bottom) * 100.0 / range);
		}
		_PendingRows.Add(row);
		_PendingTimes.Add(sample.GetTimestamp());
	}

	/// <summary>
	/// The pending sweeps become the shown rows, and the pending set starts empty again.
	/// </summary>
	public void CommitPending()
	{
		_Rows = _PendingRows;
		_Times = _PendingTimes;
		_PendingRows = new List<float[]>();
		_PendingTimes = new List<DateTime>();
	}

	/// <summary>
	/// Percent of the range at the point of the row; 0 (the floor) where the row or point holds
	/// no sweep.
	/// </summary>
	public float GetValue(int column, int row)
	{
		if (row >= _Rows.Count || column >= _Rows[row].Length)
		{
			return 0f;
		}
		return _Rows[row][column];
	}

	/// <summary>
	/// Points per row: those of the newest shown sweep, 0 when none is shown.
	/// </summary>
	public ushort GetRowWidth()
	{
		return _Rows.Count == 0 ? (ushort)0 : (ushort)_Rows[0].Length;
	}

	/// <summary>
	/// The time the row's sweep was taken, empty where the row holds no sweep.
	/// </summary>
	public string GetTimestampText(int row)
	{
		if (row >= _Times.Count)
		{
			return string.Empty;
		}
		return _Times[row].ToLongTimeString();
	}

	public void Clear()
	{
		_Rows = new List<float[]>();
		_Times = new List<DateTime>();
		_PendingRows = new List<float[]>();
		_PendingTimes = new List<DateTime>();
	}
}
