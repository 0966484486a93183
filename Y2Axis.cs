/*
 * A secondary Y axis for a ZedGraph pane, drawn along the chart's right edge and rotated -90
 * degrees. It copies itself through the copy constructor, and it writes one extra integer field
 * during serialization. Its cross shift is measured on the pane's X axis scale.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;

[Serializable]
public sealed class Y2Axis : Axis, ICloneable, ISerializable
{
	public struct Defaults
	{
		public static bool DefaultFlipped = false;

		public static bool DefaultZeroLine = true;
	}

	public Y2Axis()
		: this(ResourceStrings.GetString(23521907))
	{
	}

	public Y2Axis(string title)
		: base(title)
	{
		// The static Defaults are read here, so changing them affects only axes built afterwards.
		ShowAxis = Defaults.DefaultFlipped;
		MajorGridLines._isZeroLine = Defaults.DefaultZeroLine;
		LinearAsOrdinalScale._fontSpec.SetAngle(-90f);
	}

	public Y2Axis(Y2Axis source)
		: base((Axis)source)
	{
	}

	protected Y2Axis(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		// The value is read and discarded, which consumes the field that GetObjectData writes.
		info.GetInt32(ResourceStrings.GetString(23525902));
	}

	object ICloneable.Clone()
	{
		return Duplicate();
	}

	public Y2Axis Duplicate()
	{
		return new Y2Axis(this);
	}

	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
		info.AddValue(ResourceStrings.GetString(23525902), 10);
	}

	public override void DrawAxisBody(Graphics g, GraphPane o, float boxOffset)
	{
		// The rotation that follows turns about the chart's bottom-right corner, so later drawing
		// runs upward along the right edge.
		g.TranslateTransform(o.GetChart()._rect.Right, o.GetChart()._rect.Bottom);
		g.RotateTransform(-90f);
	}

	internal override bool IsLabelAxis(GraphPane o)
	{
		return this == o.GetY2Axis();
	}

	internal override float CalcCrossShift(GraphPane o)
	{
		double num = GetCrossValueInScale(o);
		// With AutoCross off, the shift is the pixel distance from the cross value to the X axis
		// maximum pixel. Otherwise the axis stays in place.
		if (!AutoCross)
		{
			return o.GetXAxis().GetScale().Transform(num) - o.GetXAxis().GetScale()._maxPix;
		}
		return 0f;
	}

	public override Axis GetCrossAxis(GraphPane o)
	{
		return o.GetXAxis();
	}
}
