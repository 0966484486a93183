/*
 * Provides a ZedGraph ordinal scale whose axis values are 1-based point positions in the pane's
 * first curve, while tick labels show that point's X or Y value formatted as a date. When the
 * format is automatic, ApplyAutoFormat picks a date format from the span between the first and
 * last point, or the zoomed span, and Draw runs it between two base draws before
 * LinearScale.ApplyAutoScale. Serialization writes a fixed schema number that the deserializing
 * constructor reads and discards.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;

[Serializable]
internal sealed class DateAsOrdinalScale : ZedGraph.Scale, ISerializable
{
	public DateAsOrdinalScale(Axis owner)
		: base(owner)
	{
	}

	public DateAsOrdinalScale(ZedGraph.Scale source, Axis owner)
		: base(source, owner)
	{
	}

	protected DateAsOrdinalScale(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		// Reads the schema number that GetObjectData stores under the same key; the value is not
		// kept.
		info.GetInt32(ResourceStrings.GetString(23525902));
	}

	public override ZedGraph.Scale CloneForOwner(Axis owner)
	{
		return new DateAsOrdinalScale(this, owner);
	}

	public override ZedGraph.AxisType GetScaleKind()
	{
		return ZedGraph.AxisType.DateAsOrdinal;
	}

	public override double GetMinValue()
	{
		return _min;
	}

	public override void SetMinValue(double value)
	{
		// Clearing _minAuto marks the minimum as set by hand; SetMaxValue does the same for the
		// maximum.
		_min = ScaleUtil.Normalize(value);
		_minAuto = false;
	}

	public override double GetMaxValue()
	{
		return _max;
	}

	public override void SetMaxValue(double value)
	{
		_max = ScaleUtil.Normalize(value);
		_maxAuto = false;
	}

	public override void Draw(GraphPane context, System.Drawing.Graphics graphics, float scaleFactor)
	{
		base.Draw(context, graphics, scaleFactor);
		ApplyAutoFormat(context);
		base.Draw(context, graphics, scaleFactor);
		LinearScale.ApplyAutoScale(context, graphics, scaleFactor, this);
	}

	internal void ApplyAutoFormat(GraphPane context)
	{
		if (_formatAuto)
		{
			// Fallback span used when the first curve has fewer than two points or its end values
			// are unusable, so the threshold chain still picks a format.
			double range = 10.0;
			if (context.GetCurveList().Count > 0 && context.GetCurveList()[0].GetPoints().Count > 1)
			{
				double first;
				double last;
				ZedGraph.PointPair firstPoint = context.GetCurveList()[0].GetPoints()[0];
				ZedGraph.PointPair lastPoint = context.GetCurveList()[0].GetPoints()[context.GetCurveList()[0].GetPoints().Count - 1];
				int firstIndex = 1;
				int lastIndex = context.GetCurveList()[0].GetPoints().Count;
				// When zoomed, the axis min and max are floored and ceiled to 1-based positions
				// and clamped to 1..Count: scale 2.3 to 7.8 with 10 points gives points[1] and
				// points[7]. If the last position is not above the first, the curve's own ends
				// stay in use.
				if (context.IsZoomed())
				{
					firstIndex = (int)Math.Floor(_ownerAxis.GetScale().GetMinValue());
					lastIndex = (int)Math.Ceiling(_ownerAxis.GetScale().GetMaxValue());
					firstIndex = Math.Min(Math.Max(firstIndex, 1), context.GetCurveList()[0].GetPoints().Count);
					lastIndex = Math.Min(Math.Max(lastIndex, 1), context.GetCurveList()[0].GetPoints().Count);
					if (lastIndex > firstIndex)
					{
						firstPoint = context.GetCurveList()[0].GetPoints()[firstIndex - 1];
						lastPoint = context.GetCurveList()[0].GetPoints()[lastIndex - 1];
					}
				}
				// X and X2 axes measure the span on point X values, and every other axis uses Y
				// values.
				if (_ownerAxis is ZedGraph.XAxis || _ownerAxis is ZedGraph.X2Axis)
				{
					first = firstPoint.X;
					last = lastPoint.X;
				}
				else
				{
					first = firstPoint.Y;
					last = lastPoint.Y;
				}
				// The span is kept only if both ends are finite, not double.MaxValue and more than
				// 1E-10 apart; otherwise the fallback of 10.0 stays.
				if (first != double.MaxValue && last != double.MaxValue && !double.IsNaN(first) && !double.IsNaN(last) && !double.IsInfinity(first) && !double.IsInfinity(last) && Math.Abs(last - first) > 1E-10)
				{
					range = Math.Abs(last - first);
				}
			}
			// Thresholds are tested from widest to narrowest, so the first one the span exceeds
			// chooses the format, and a span at or below RangeSecondSecond gets the millisecond
			// format.
			if (range > ZedGraph.Scale.Default.RangeYearYear)
			{
				_format = ZedGraph.Scale.Default.FormatYearYear;
			}
			else if (range > ZedGraph.Scale.Default.RangeYearMonth)
			{
				_format = ZedGraph.Scale.Default.FormatYearMonth;
			}
			else if (range > ZedGraph.Scale.Default.RangeMonthMonth)
			{
				_format = ZedGraph.Scale.Default.FormatMonthMonth;
			}
			else if (range > ZedGraph.Scale.Default.RangeDayDay)
			{
				_format = ZedGraph.Scale.Default.FormatDayDay;
			}
			else if (range > ZedGraph.Scale.Default.RangeDayHour)
			{
				_format = ZedGraph.Scale.Default.FormatDayHour;
			}
			else if (range > ZedGraph.Scale.Default.RangeHourHour)
			{
				_format = ZedGraph.Scale.Default.FormatHourHour;
			}
			else if (range > ZedGraph.Scale.Default.RangeHourMinute)
			{
				_format = ZedGraph.Scale.Default.FormatHourMinute;
			}
			else if (range > ZedGraph.Scale.Default.RangeMinuteMinute)
			{
				_format = ZedGraph.Scale.Default.FormatMinuteMinute;
			}
			else if (range > ZedGraph.Scale.Default.RangeMinuteSecond)
			{
				_format = ZedGraph.Scale.Default.FormatMinuteSecond;
			}
			else if (range > ZedGraph.Scale.Default.RangeSecondSecond)
			{
				_format = ZedGraph.Scale.Default.FormatSecondSecond;
			}
			else
			{
				_format = ZedGraph.Scale.Default.FormatMillisecond;
			}
		}
	}

	internal override string GetLabel(GraphPane context, int index, double value)
	{
		if (_format == null)
		{
			_format = ZedGraph.Scale.Default.Format;
		}
		// Axis values are 1-based positions, so a tick at 3.0 labels the third point of the first
		// curve; the cast truncates, so 3.7 also maps to the third point.
		int pointIndex = (int)value - 1;
		if (pointIndex >= 0 && context.GetCurveList().Count > 0 && context.GetCurveList()[0].GetPoints().Count > pointIndex)
		{
			double pointValue;
			if (_ownerAxis is ZedGraph.XAxis || _ownerAxis is ZedGraph.X2Axis)
			{
				pointValue = context.GetCurveList()[0].GetPoints()[pointIndex].X;
			}
			else
			{
				pointValue = context.GetCurveList()[0].GetPoints()[pointIndex].Y;
			}
			return ScaleUtil.FormatValue(pointValue, _format);
		}
		// Returns an empty label when there is no curve or the index is outside the points.
		return string.Empty;
	}

	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
		info.AddValue(ResourceStrings.GetString(23525902), 10);
	}
}
