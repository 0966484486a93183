/*
 * Draws a curve as error bars by handing it to the ZedGraph ErrorBar it owns, with the base and
 * value axes chosen by the curve. The legend key draws one bar through the middle of its
 * rectangle, and GetLabel turns a point's value range into a four-number pixel box through the
 * axis scales. Serialization stores a schema number, the ErrorBar and a fixed BarBase.X. The
 * deserializing constructor keeps only the ErrorBar and discards the other two.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;

/// <summary>
/// Curve drawn as error bars; each point's base value and low/high values come from a
/// ValueHandler.
/// </summary>
[Serializable]
public sealed class ErrorBarItem : CurveItem, ICloneable, ISerializable
{
	private ZedGraph.ErrorBar errorBar;

	public ErrorBarItem(string label)
		: base(label)
	{
		errorBar = new ZedGraph.ErrorBar();
	}

	public ErrorBarItem(string label, double[] x, double[] y, double[] baseValues, Color color)
		: this(label, (IPointList)new ZedGraph.PointPairList(x, y, baseValues), color)
	{
	}

	public ErrorBarItem(string label, IPointList points, Color color)
		: base(label, points)
	{
		errorBar = new ZedGraph.ErrorBar(color);
	}

	public ErrorBarItem(ErrorBarItem source)
		: base(source)
	{
		errorBar = new ZedGraph.ErrorBar(source.GetErrorBar());
	}

	protected ErrorBarItem(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		info.GetInt32(ResourceStrings.GetString(23525902));
		errorBar = (ZedGraph.ErrorBar)info.GetValue(ResourceStrings.GetString(23526384), typeof(ZedGraph.ErrorBar));
		_ = (ZedGraph.BarBase)info.GetValue(ResourceStrings.GetString(23525480), typeof(ZedGraph.BarBase));
	}

	public ZedGraph.ErrorBar GetErrorBar()
	{
		return errorBar;
	}

	internal override bool CanRenderLegend(GraphPane context)
	{
		return true;
	}

	internal override bool IsHorizontalBar(GraphPane context)
	{
		// Orientation follows the pane-wide bar base, not a per-item setting.
		return context.BarSettings.GetBase() == ZedGraph.BarBase.X;
	}

	object ICloneable.Clone()
	{
		return Copy();
	}

	public ErrorBarItem Copy()
	{
		return new ErrorBarItem(this);
	}

	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
		info.AddValue(ResourceStrings.GetString(23525902), 10);
		info.AddValue(ResourceStrings.GetString(23526384), (object)errorBar);
		info.AddValue(ResourceStrings.GetString(23525480), (object)ZedGraph.BarBase.X);
	}

	public override void Draw(Graphics graphics, GraphPane context, int position, float scaleFactor)
	{
		if (IsVisible)
		{
			errorBar.Draw(graphics, context, this, GetBaseAxis(context), GetValueAxis(context), scaleFactor);
		}
	}

	public override void DrawLegendKey(Graphics graphics, GraphPane context, RectangleF rect, float scaleFactor)
	{
		float pixBase;
		float pixValue;
		float pixLowValue;
		// With an X base the key is a vertical bar centered across the rectangle from top to
		// bottom; otherwise it is a horizontal bar centered down the rectangle from right to left.
		if (context.BarSettings.GetBase() == ZedGraph.BarBase.X)
		{
			pixBase = rect.Left + rect.Width / 2f;
			pixValue = rect.Top;
			pixLowValue = rect.Bottom;
		}
		else
		{
			pixBase = rect.Top + rect.Height / 2f;
			pixValue = rect.Right;
			pixLowValue = rect.Left;
		}
		// The pen is built from the bar's color and width and disposed in finally after drawing.
		Pen pen = new Pen(errorBar.GetColor(), (float)errorBar.GetPenWidth());
		try
		{
			GetErrorBar().Draw(graphics, context, context.BarSettings.GetBase() == ZedGraph.BarBase.X, pixBase, pixValue, pixLowValue, scaleFactor, pen, false, null);
		}
		finally
		{
			((IDisposable)pen).Dispose();
		}
	}

	public override bool GetLabel(GraphPane context, int index, out string coords)
	{
		coords = string.Empty;
		if (index < 0 || index >= Points.Count)
		{
			return false;
		}
		float pixBase;
		Axis baseAxis;
		float scaledSize;
		Axis valueAxis = GetValueAxis(context);
		baseAxis = GetBaseAxis(context);
		scaledSize = errorBar.GetSymbol().GetSize() * context.CalcScaleFactor();
		// The scales are prepared before any Transform call below, so the value-to-pixel
		// conversions work on prepared axes.
		context.GetXAxis().PrepareScale();
		PrepareAxes(context);
		context.BarSettings.GetClusterScaleWidth();
		context.BarSettings.GetBarWidth();
		ValueHandler searcher = new ValueHandler(context, false);
		float pixLow;
		float pixHigh;
		double baseValue;
		double lowValue;
		double highValue;
		searcher.TryGetValueRange(this, index, out baseValue, out lowValue, out highValue);
		if (!Points[index].IsInvalid())
		{
			pixLow = valueAxis.GetScale().Transform(IsOverrideOrdinal, index, lowValue);
			pixHigh = valueAxis.GetScale().Transform(IsOverrideOrdinal, index, highValue);
			// The base pixel is moved back by half the scaled symbol size so the box is centered:
			// size 6 at scale factor 1.5 gives 9, so a base at pixel 100 spans 95.5 to 104.5.
			pixBase = baseAxis.GetScale().Transform(IsOverrideOrdinal, index, baseValue) - scaledSize / 2f;
			// On an X base axis the box is written as base, low, base+size, high; otherwise the
			// low and high pixels take the first and third places.
			if (baseAxis is ZedGraph.XAxis || baseAxis is ZedGraph.X2Axis)
			{
				coords = string.Format(ResourceStrings.GetString(23526374), pixBase, pixLow, pixBase + scaledSize, pixHigh);
			}
			else
			{
				coords = string.Format(ResourceStrings.GetString(23526374), pixLow, pixBase, pixHigh, pixBase + scaledSize);
			}
			return true;
		}
		return false;
	}
}
