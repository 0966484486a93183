using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;

//==================================================================
#region TextScale
/// <summary>
/// A scale object showing text labels on its tics
/// </summary>
[Serializable]
internal sealed class TextScale : Scale, ISerializable
{
	/// <summary>
	/// CTOR for the scale class with the specified <see cref="Axis"/>
	/// </summary>
	/// <param name="axis">The <see cref="Axis"/> instance to which this Scale belongs</param>
	public TextScale( Axis axis ) : base( axis)
	{
	}		

	/// <summary>
	/// The Copy Constructor
	/// </summary>
	/// <param name="rhs">The <see cref="Scale" /> object from which to copy</param>
	/// <param name="axis">The <see cref="Axis" /> instance to which this <see cref="TextScale" />
	/// belongs.</param>
	public TextScale(Scale rhs, Axis axis) : base(rhs, axis)
	{
	}

	/// <summary>
	/// ISerializable Constructor
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo" /> instance that holds
	/// the serialized object data (see <see cref="GetObjectData"/>).</param>
	/// <param name="context">The <see cref="StreamingContext" /> instance that contains
	/// the serialized stream associated with the new instance.</param>
	private TextScale (SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		// The stored number is read and not checked; GetObjectData always writes 10 under the same
		// key.
		info.GetInt32(ResourceStrings.GetString(23525902));
	}

	/// <summary>
	/// Create a copy (clone) of this Scale, and attach it to the new <see cref="Axis" />.
	/// </summary>
	/// <param name="axis">The new <see cref="Axis" /> to which this <see cref="Scale" />
	/// will belong.</param>
	/// <returns>A new copy of the <see cref="Scale" /> with the specified <see cref="Axis" />.</returns>
	public override Scale CloneWithPane( Axis axis )
	{ 
		return new TextScale( this, axis );
	}
	
	/// <summary>
	/// Returns the text scale kind.
	/// </summary>
	public override ZedGraph.AxisType GetScaleType()
	{ 
		return ZedGraph.AxisType.Text;
	}

	/// <summary>
	/// Index of the first minor tic, always zero for text labels.
	/// </summary>
	/// <param name="baseVal">Value of the first major tic</param>
	/// <returns>Always 0</returns>
	internal override int CalcMinorStart(double baseVal)
	{
		return 0;
	}

	/// <summary>
	/// Returns the value of the first major tic, 1.0 unless it was set explicitly.
	/// </summary>
	internal override double GetBaseTic()
	{
		// double.MaxValue marks a base tic that was never set.
		if (_baseTic != double.MaxValue)
			return _baseTic;
		return 1.0;
	}

	/// <summary>
	/// Number of tics, based on the number of text labels and limited to 1..1000.
	/// </summary>
	internal override int CalcNumTics()
	{
		// Without labels ten tics are used; the count is then clamped to 1..1000, so an empty
		// label array still gives one tic.
		int nTics = 1;
		if (_textLabels == null)
			nTics = 10;
		else
			nTics = _textLabels.Length;

		if (nTics < 1)
			nTics = 1;
		else if (nTics > 1000)
			nTics = 1000;

		return nTics;
	}

	/// <summary>
	/// Calculate the scale range and the values of <see cref="MajorStep"/> and <see cref="MinorStep"/>.
	/// </summary>
	/// <param name="pane">The render context</param>
	/// <param name="g">A graphic context</param>
	/// <param name="scaleFactor">Scale factor for the labels</param>
	public override void CalculateScaleRange(GraphPane pane, Graphics g, float scaleFactor)
	{
		base.CalculateScaleRange(pane, g, scaleFactor);

		if (_textLabels != null)
		{
			if (_minAuto)
			{
				// Labels sit at 1..n, so the automatic limits pad half a step on each side: 4
				// labels give 0.5 to 4.5.
				_min = 0.5;
			}
			if (_maxAuto)
			{
				_max = _textLabels.Length + 0.5;
			}
		}
		else
		{
			if (_minAuto)
			{
				// Without labels the automatic limits are widened by half a unit on each side.
				_min = _min - 0.5;
			}
			if (_maxAuto)
			{
				_max = _max + 0.5;
			}
		}

		// A range narrower than 0.1 is widened to 10 by moving the automatic max, or the min when
		// the max is fixed.
		if (_max - _min < 0.1)
		{
			if (_maxAuto)
			{
				_max = _min + 10.0;
			}
			else
			{
				_min = _max - 10.0;
			}
		}

		if (_majorStepAuto)
		{
			if (!_isPreventLabelOverlap)
			{
				_majorStep = 1.0;
			}
			else
			{
				// make sure that labels do not overlap
				if (_textLabels != null)
				{
					double maxWidth = this.MaxLabelWidth(g, pane, scaleFactor);
					// Example: a range of 10 and a widest label of 4 give a step of Ceiling(2.5) =
					// 3.
					double labelStep = Math.Ceiling((_max - _min) / maxWidth);
					_majorStep = labelStep;
				}
				else
				{
					// Example: a range of 25 and a label limit of 12 give (int)(24 / 12) + 1 = 3.
					_majorStep = (int)((_max - _min - 1.0) / Default.MaxTextLabels) + 1.0;
				}
			}
		}
		else
		{
			// Make sure _majorStep is an integer
			_majorStep = (int)_majorStep;
			if (_majorStep <= 0.0)
			{
				_majorStep = 1.0;
			}
		}

		if (_minorStepAuto)
		{
			// The minor step is a tenth of the major step but never below one label.
			this._minorStep = _majorStep / 10.0;
			if (_minorStep < 1.0)
				_minorStep = 1.0;
		}

		// Zero magnitude keeps labels free of a power-of-ten factor.
		_mag = 0;
	}


	/// <summary>
	/// Return a string value for the indexed tick mark label.
	/// </summary>
	/// <param name="pane">The render context.</param>
	/// <param name="pos">The index for this tick mark.  For example, 0 is the first tick,
	/// 1 is the second, etc.</param>
	/// <param name="value">The numeric value in user scale coordinates for this tick mark.</param>
	/// <returns>The label string for this tick mark.</returns>
	internal override string GetTextLabel( GraphPane pane, int pos, double value )
	{
		if (_format == null)
			_format = Default.Format;

		// The tick index becomes a label index: with a major step of 2, tick 3 shows label 6;
		// indexes outside the array give an empty label.
		pos *= (int)_majorStep;  //need to adjust for where we are
		if (_textLabels == null || pos < 0 || pos >= _textLabels.Length)
			return string.Empty;
		else 
			return _textLabels[pos];
	}

	/// <summary>
	/// Populates a <see cref="SerializationInfo" /> instance with the data needed to serialize the
	/// target object
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo" /> instance to be populated with data.</param>
	/// <param name="context">The destination <see cref="StreamingContext" /> for this serialization.</param>
	[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData( info, context );

		info.AddValue(ResourceStrings.GetString(23525902), 10);
	}

}
#endregion
