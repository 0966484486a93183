/*
 * Draws a ZedGraph bar as a filled rectangle with header and suffix text inside its border.
 * DrawBar looks up the point through ValueHandler, converts it to pixels and passes the result to
 * DrawBarSegment. DrawBarSegment orders and clamps the edges, then draws the fill and the border.
 * Flags on the GraphPane passed in decide whether the fill, the border, the header and the value
 * text appear.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;
using PointPair=ZedGraph.PointPair;

public sealed class LabeledBar: ZedGraph.Bar, ICloneable, ISerializable
{
	private double startValue;

	private FillType fill;

	private string headerText;

	private double baseValue;

	private FontStyle fontStyle;

	/// <summary>
	/// Defaults to empty, while headerText stays null until it is set.
	/// </summary>
	private string suffixText=string.Empty;

	private bool hasOutline;

	public LabeledBar()
		: base(Color.Transparent)
	{
	}

	public double GetStartValue()
	{
		return startValue;
	}

	public void SetStartValue(double value)
	{
		startValue=value;
	}

	public double GetBaseValue()
	{
		return baseValue;
	}

	public void SetBaseValue(double value)
	{
		baseValue=value;
	}

	public FillType GetFill()
	{
		return fill;
	}

	public void SetFill(FillType value)
	{
		fill=value;
	}

	public void SetFontStyle(FontStyle value)
	{
		fontStyle=value;
	}

	public string GetHeaderText()
	{
		return headerText;
	}

	public void SetHeaderText(string value)
	{
		headerText=value;
	}

	public string GetSuffixText()
	{
		return suffixText;
	}

	public void SetSuffixText(string value)
	{
		suffixText=value;
	}

	public bool GetHasOutline()
	{
		return hasOutline;
	}

	public void SetHasOutline(bool value)
	{
		hasOutline=value;
	}

	/// <summary>
	/// Nothing is drawn when the point is invalid. The bar runs from the value taken from
	/// context to highValue.
	/// </summary>
	public void DrawBar(Graphics g, GraphPane context, CurveItem curve, int index, Axis xAxis, Axis yAxis, float barWidth, float scaleFactor)
	{
		ValueHandler searcher=new ValueHandler(context, false);
		searcher.GetValues(curve, index, out double xValue, out double lowValue, out double highValue);
		if (!curve.Points[index].IsInvalid)
		{
			// The bar's base is the pane's Y-axis minimum, not the point's low value, so every bar
			// rises from the bottom of the scale.
			float named=System.Convert.ToSingle(context.YAxis.Scale.Min);
			float yEmpty=yAxis.Scale.Transform(curve.IsOverrideOrdinal, index, named);
			float yHigh=yAxis.Scale.Transform(curve.IsOverrideOrdinal, index, highValue);
			// Subtracting barWidth and adding half of it centres the bar on the point. For
			// example, x at 100 pixels with width 20 gives left 90 and right 110.
			float num=xAxis.Scale.Transform(curve.IsOverrideOrdinal, index, xValue)-barWidth+barWidth/2f;
			DrawBarSegment(g, context, num, num+barWidth, yEmpty, yHigh, scaleFactor, curve.IsSelected, curve.Points[index]);
		}
	}

	public void DrawBarSegment(Graphics g, GraphPane context, float left, float right, float top, float bottom, float scaleFactor, bool isHighlighted, PointPair point)
	{
		// Swapping makes top ≤ bottom and left ≤ right whatever the axis direction. For example,
		// top 300 and bottom 120 become 120 and 300.
		if (top>bottom)
		{
			float num=top;
			top=bottom;
			bottom=num;
		}
		if (left>right)
		{
			float num2=right;
			right=left;
			left=num2;
		}
		// Each edge is clamped into ±10000 pixels, so a value far off the scale still yields a
		// bounded rectangle.
		if (top<-10000f)
		{
			top=-10000f;
		}
		else if (top>10000f)
		{
			top=10000f;
		}
		if (left<-10000f)
		{
			left=-10000f;
		}
		else if (left>10000f)
		{
			left=10000f;
		}
		if (right<-10000f)
		{
			right=-10000f;
		}
		else if (right>10000f)
		{
			right=10000f;
		}
		if (bottom<-10000f)
		{
			bottom=-10000f;
		}
		else if (bottom>10000f)
		{
			bottom=10000f;
		}
		Border.IsVisible=context.GetBarBorderVisible();
		Fill.IsVisible=context.GetBarFillVisible();
		// A zero-width bar draws nothing at all, neither fill nor border nor text.
		if (right!=left)
		{
			// The fill starts at top, as does the text rectangle.
			RectangleF insideBarArea=new RectangleF(left, top, right-left, bottom-top);
			Fill.Draw(g, context, insideBarArea, hasOutline);
			RectangleF rectangleF=new RectangleF(left, top, right-left, bottom-top);
			string value=string.Empty;
			// The text is one of four results: the header alone, the header plus a new line plus
			// the suffix, the suffix alone, or empty when both pane flags are off.
			if (context.GetShowBarHeader())
			{
				value=GetHeaderText();
				if (context.GetShowBarValue())
				{
					value=value+Environment.NewLine+GetSuffixText();
				}
			}
			else if (context.GetShowBarValue())
			{
				value=GetSuffixText();
			}
			// The border draw receives the composed text, the fill type and the font style, so it
			// renders the label inside the same rectangle as the fill.
			Border.Draw(g, context, scaleFactor, rectangleF, value, GetFill(), fontStyle);
		}
	}
}
