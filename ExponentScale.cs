/*
 * A ZedGraph scale whose linear form raises each value to _exponent. ToLinear applies
 * Scale.SafeExp, and FromLinear and FormatLabel take the 1/_exponent root. UpdateLinearRange swaps
 * the linear ends for a negative exponent, because a negative power reverses the order of positive
 * values. ApplyAutoScale widens a near-empty range, pulls ends toward zero and picks step sizes by
 * axis direction. It also rounds the auto ends to the major step and chooses the magnitude and
 * format that FormatLabel uses.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;

[Serializable]
internal sealed class ExponentScale : Scale, ISerializable
{
	public ExponentScale(Axis owner)
		: base(owner)
	{
	}

	public ExponentScale(Scale rhs, Axis owner)
		: base(rhs, owner)
	{
	}

	private ExponentScale(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		info.GetInt32(ResourceStrings.GetString(23525902));
	}

	public override Scale CloneForOwner(Axis owner)
	{
		return new ExponentScale(this, owner);
	}

	public override ZedGraph.AxisType GetScaleType()
	{
		return ZedGraph.AxisType.Exponent;
	}

	public override void UpdateLinearRange(GraphPane context, Axis axis)
	{
		base.UpdateLinearRange(context, axis);
		// With an exponent of 0 neither branch runs, and the base class values stay.
		if (_exponent > 0.0)
		{
			_minLinTemp = ToLinear(_min);
			_maxLinTemp = ToLinear(_max);
		}
		else if (_exponent < 0.0)
		{
			_minLinTemp = ToLinear(_max);
			_maxLinTemp = ToLinear(_min);
		}
	}

	public override double ToLinear(double value)
	{
		return Scale.SafeExp(value, _exponent);
	}

	public override double FromLinear(double value)
	{
		return Math.Pow(value, 1.0 / _exponent);
	}

	internal override double OffsetByMajorStep(double value, double steps)
	{
		if (_exponent > 0.0)
		{
			return Math.Pow(Math.Pow(value, 1.0 / _exponent) + _majorStep * steps, _exponent);
		}
		if (_exponent < 0.0)
		{
			return Math.Pow(Math.Pow(value, 1.0 / _exponent) + _majorStep * steps, _exponent);
		}
		return 1.0;
	}

	internal override double GetTickValue(double baseValue, int tic)
	{
		return baseValue + Math.Pow(_majorStep * tic, _exponent);
	}

	internal override int CalcMinorStart(double baseValue)
	{
		return (int)((Math.Pow(_min, _exponent) - baseValue) / Math.Pow(_minorStep, _exponent));
	}

	public override void ApplyAutoScale(GraphPane context, Graphics g, float scaleFactor)
	{
		base.ApplyAutoScale(context, g, scaleFactor);
		// A range under 1E-35 is opened by 20% of each auto end's size, or by 0.2 when that end is
		// 0. For example, min=max=5 becomes 4 to 6.
		if (_max - _min < 1E-35)
		{
			if (_maxAuto)
			{
				_max += 0.2 * ((_max == 0.0) ? 1.0 : Math.Abs(_max));
			}
			if (_minAuto)
			{
				_min -= 0.2 * ((_min == 0.0) ? 1.0 : Math.Abs(_min));
			}
		}
		// An auto end close to zero relative to the span, as measured against
		// Scale.Default.ZeroLever, is moved to zero.
		if (_minAuto && _min > 0.0 && _min / (_max - _min) < Scale.Default.ZeroLever)
		{
			_min = 0.0;
		}
		if (_maxAuto && _max < 0.0 && Math.Abs(_max / (_max - _min)) < Scale.Default.ZeroLever)
		{
			_max = 0.0;
		}
		if (_majorStepAuto)
		{
			// X and X2 axes use the target X step count, and all other axes use the Y count.
			double num = ((!(_ownerAxis is XAxis) && !(_ownerAxis is X2Axis)) ? Scale.Default.TargetYSteps : Scale.Default.TargetXSteps);
			_majorStep = Scale.CalcStepSize(_max - _min, num);
			if (_isPreventLabelOverlap)
			{
				double maxLabels = CalcMaxLabels(g, context, scaleFactor);
				// When more labels would be needed than fit, the step is recomputed from the
				// number that fit.
				if (maxLabels < (_max - _min) / _majorStep)
				{
					_majorStep = CalcBoundedStepSize(_max - _min, maxLabels);
				}
			}
		}
		if (_minorStepAuto)
		{
			_minorStep = Scale.CalcStepSize(_majorStep, ((_ownerAxis is XAxis) || (_ownerAxis is X2Axis)) ? Scale.Default.TargetMinorXSteps : Scale.Default.TargetMinorYSteps);
		}
		if (_minAuto)
		{
			_min -= MyMod(_min, _majorStep);
		}
		if (_maxAuto)
		{
			_max = ((MyMod(_max, _majorStep) == 0.0) ? _max : (_max + _majorStep - MyMod(_max, _majorStep)));
		}
		if (_magAuto)
		{
			double num3 = 0.0;
			double num4 = 0.0;
			if (Math.Abs(_min) > 1E-10)
			{
				num3 = Math.Floor(Math.Log10(Math.Abs(_min)));
			}
			if (Math.Abs(_max) > 1E-10)
			{
				num4 = Math.Floor(Math.Log10(Math.Abs(_max)));
			}
			// The end with the larger decade wins, decades within ±3 count as 0, and the rest
			// round down to a multiple of 3. A max of 25000 gives decade 4 and a _mag of 3.
			if (Math.Abs(num4) > Math.Abs(num3))
			{
				num3 = num4;
			}
			if (Math.Abs(num3) <= 3.0)
			{
				num3 = 0.0;
			}
			_mag = (int)(Math.Floor(num3 / 3.0) * 3.0);
		}
		if (_formatAuto)
		{
			// The number of decimals is the step's decade below _mag, clamped at 0. A step of 0.05
			// with _mag 0 gives floor(log10 0.05) = -2, so 2 decimals.
			int num5 = 0 - (int)(Math.Floor(Math.Log10(_majorStep)) - _mag);
			if (num5 < 0)
			{
				num5 = 0;
			}
			_format = ResourceStrings.GetString(23525466) + num5;
		}
	}

	internal override string FormatLabel(GraphPane context, int index, double dVal)
	{
		if (_format == null)
		{
			_format = Scale.Default.Format;
		}
		double num = Math.Pow(10.0, _mag);
		// Divides by 10^_mag, so with a _mag of 3 labels read in thousands.
		return (Math.Pow(dVal, 1.0 / _exponent) / num).ToString(_format);
	}

	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
		// Writes schema number 10 under the key the deserializing constructor reads.
		info.AddValue(ResourceStrings.GetString(23525902), 10);
	}
}
