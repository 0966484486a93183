// ReSharper disable once CheckNamespace

using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;

using ZedGraph;



/// <summary>
/// Draws a curve as bars, with all bar appearance and drawing held in one Bar object that renders
/// both the bars and the legend key. Constructors create a new Bar, and the copy constructor clones
/// the source's Bar so copies never share one. Serialization writes an integer and the Bar under
/// two keys, which the protected constructor reads back in the same order. Draw and GetPointLabel
/// place each bar using the pane's bar settings and this curve's slot among the pane's bar curves.
/// The static AddValueLabels walks every BarItem in a pane and appends one TextObj per point to the
/// pane's object list.
/// </summary>
[Serializable]
public class BarItem : CurveItem, ICloneable, ISerializable, IDisposable
{
    /// <summary>
    /// GetBarProperties returns this same instance, so changes made through it change how this
    /// curve draws; DisposeResources sets it to null.
    /// </summary>
    [CLSCompliant(false)] protected Bar BarProperties;

    /// <summary>
    /// Ensures DisposeResources releases the Bar and calls the base only once, however many times
    /// it is invoked.
    /// </summary>
    private bool isDisposed;

    public BarItem(string label)
        : base(label)
    {
        BarProperties = new Bar();
    }

    /// <summary>
    /// The arrays are wrapped in a PointPairList, which then serves as the curve's point list.
    /// </summary>
    public BarItem(string label, double[] x, double[] y, Color color)
        : this(label, new PointPairList(x, y), color)
    {
    }

    public BarItem(string label, IPointList points, Color color)
        : base(label, points)
    {
        BarProperties = new Bar(color);
    }

    public BarItem(BarItem other)
        : base(other)
    {
        // The clone keeps later style changes on either copy from showing on the other.
        BarProperties = other.BarProperties.Clone();
    }

    protected BarItem(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // The integer written by GetObjectData is read and discarded; the keys must match those in
        // GetObjectData exactly.
        info.GetInt32(ResourceStrings.GetString(23525902));
        BarProperties = (Bar)info.GetValue(ResourceStrings.GetString(23526384), typeof(Bar));
    }

    public Bar GetBarProperties()
    {
        return BarProperties;
    }

    internal override bool IsSupportedBy(GraphPane pane)
    {
        // True only when the runtime type is HiLowBarItem; a plain BarItem returns false.
        return this is HiLowBarItem;
    }

    internal override bool HasValidAxisType(GraphPane pane)
    {
        // Valid only when the pane's bars grow from the X or X2 axis.
        return pane._barSettings.GetBase() == BarBase.X || pane._barSettings.GetBase() == BarBase.X2;
    }

    protected override void DisposeResources(bool disposing)
    {
        if (!isDisposed)
        {
            // The Bar is released only on an explicit dispose (disposing true), not on the
            // finalizer path.
            if (disposing && BarProperties != null)
            {
                BarProperties.Dispose();
                BarProperties = null;
            }

            isDisposed = true;
            base.DisposeResources(disposing);
        }
    }

    object ICloneable.Clone()
    {
        return CloneSeries();
    }

    public BarItem CloneSeries()
    {
        return new BarItem(this);
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        // Always writes 10 here; the deserializing constructor reads it back without using it.
        info.AddValue(ResourceStrings.GetString(23525902), 10);
        info.AddValue(ResourceStrings.GetString(23526384), BarProperties);
    }

    public override void Draw(Graphics graphics, GraphPane pane, int position, float scaleFactor)
    {
        if (_isVisible)
        {
            // Nothing is drawn while the curve is hidden; position is the caller's curve index,
            // which Bar uses to place this curve's bar within each cluster.
            BarProperties.DrawBars(graphics, pane, this, BaseAxis(pane), ValueAxis(pane), GetBarWidth(pane), position, scaleFactor);
        }
    }

    public override void DrawLegendKey(Graphics graphics, GraphPane pane, RectangleF rect, float scaleFactor)
    {
        BarProperties.Draw(graphics, pane, rect, scaleFactor, true, false, null);
    }

    public static void AddValueLabels(GraphPane pane, bool isBarCenter, string valueFormat)
    {
        // Every font setting is taken from TextObj.Default.
        AddValueLabels(pane, isBarCenter, valueFormat, TextObj.Default.FontFamily, TextObj.Default.FontSize, TextObj.Default.FontColor, TextObj.Default.FontBold, TextObj.Default.FontItalic,
            TextObj.Default.FontUnderline);
    }

    /// <summary>
    /// Adds one TextObj per point of every BarItem in the pane. Calling it again adds a second
    /// set of labels.
    /// </summary>
    public static void AddValueLabels(GraphPane pane,
        bool isBarCenter,
        string valueFormat,
        string fontFamily,
        float fontSize,
        Color fontColor,
        bool isBold,
        bool isItalic,
        bool isUnderline)
    {
        // True only for BarBase.X; any other base, X2 included, takes the horizontal branches
        // below.
        bool isVertical = pane.GetBarSettings().GetBase() == BarBase.X;
        // Counts BarItems only, so non-bar curves in the list do not shift the bar slots that
        // GetBarCoordinate computes.
        int curveIndex = 0;
        var searcher = new ValueHandler(pane, true);
        foreach (var curve in pane.GetCurveList())
        {
            if (curve is BarItem barSeries)
            {
                var points = curve.GetPoints();
                var scale = curve.ValueAxis(pane).GetScale();
                // The gap between a label and its bar's end is 1.5% of the value axis range: for a
                // range of 0 to 200 it is 3 units.
                var labelOffset = (float)(scale._max - scale._min) * 0.015f;
                int i2;
                for (i2 = 0; i2 < points.Count; i2++)
                {
                    searcher.TryGetValueRange(curve, i2, out var baseValue, out var lowValue, out var highValue);
                    // The label's coordinate along the base axis is the centre of this point's bar
                    // in its cluster.
                    float position = (float)searcher.GetBarCoordinate(barSeries, barSeries.GetBarWidth(pane), i2, baseValue, curveIndex);
                    string text;
                    if (isVertical)
                    {
                        text = points[i2].Y.ToString(valueFormat);
                    }
                    else
                    {
                        text = points[i2].X.ToString(valueFormat);
                    }

                    float labelValue;

                    if (isBarCenter)
                    {
                        // A centred label sits midway between low and high, e.g. low 0 and high 40
                        // give 20; otherwise it sits one offset past the bar's end, above for
                        // non-negative highs and below for negative ones.
                        labelValue = (float)(highValue + lowValue) / 2f;
                    }
                    else if (highValue >= 0.0)
                    {
                        labelValue = (float)highValue + labelOffset;
                    }
                    else
                    {
                        labelValue = (float)highValue - labelOffset;
                    }

                    TextObj textObj;

                    if (isVertical)
                    {
                        textObj = new TextObj(text, position, labelValue);
                    }
                    else
                    {
                        textObj = new TextObj(text, labelValue, position);
                    }

                    textObj.GetFontSpec().SetFamily(fontFamily);
                    // Only vertical labels on a Y2 curve use the Y2 scale; every other label uses
                    // the X and Y scales.
                    textObj.GetLocation().SetCoordinateFrame(isVertical && curve.GetIsY2Axis()
                        ? CoordType.AxisXY2Scale
                        : CoordType.AxisXYScale);
                    textObj.GetFontSpec().SetSize(fontSize);
                    textObj.GetFontSpec().SetFontColor(fontColor);
                    textObj.GetFontSpec().SetIsItalic(isItalic);
                    textObj.GetFontSpec().SetIsBold(isBold);
                    textObj.GetFontSpec().SetIsUnderline(isUnderline);
                    textObj.GetFontSpec().SetAngle(isVertical ? 90 : 0);
                    // An end label is anchored by its start for non-negative bars and by its end
                    // for negative ones, so the text runs away from the bar.
                    textObj.GetLocation().SetAlignH(isBarCenter ? AlignH.Center : highValue >= 0.0 ? AlignH.Left : AlignH.Right);
                    textObj.GetLocation().SetAlignV(AlignV.Center);
                    textObj.GetFontSpec().GetBorder().SetIsVisible(false);
                    textObj.GetFontSpec().GetFill().SetIsVisible(false);
                    pane.GetGraphObjList().Add(textObj);
                }

                curveIndex++;
            }
        }
    }

    public override bool GetPointLabel(GraphPane pane, int index, out string coords)
    {
        coords = string.Empty;
        // On an out-of-range index or an invalid point, coords stays empty and false is returned.
        if (index < 0 || index >= _points.Count)
        {
            return false;
        }

        var baseAxis = BaseAxis(pane);
        var valueAxis = ValueAxis(pane);
        float clusterWidth = pane.GetBarSettings().GetClusterWidth();
        float barWidth = GetBarWidth(pane);
        // Both gaps are fractions of the bar width taken from the pane's bar settings.
        float clusterGap = pane._barSettings.GetMinClusterGap() * barWidth;
        float barGap = barWidth * pane._barSettings.GetMinBarGap();
        var searcher = new ValueHandler(pane, false);
        searcher.TryGetValueRange(this, index, out var baseValue, out var lowValue, out var highValue);
        if (_points[index].GetIsInvalid3D())
        {
            return false;
        }

        float pixLow = valueAxis.GetScale().Transform(_isOverrideOrdinal, index, lowValue);
        float pixHigh = valueAxis.GetScale().Transform(_isOverrideOrdinal, index, highValue);
        // The left edge is the cluster centre minus half the cluster width, plus half the cluster
        // gap, plus one bar-and-gap step per bar curve before this one. Example: centre 100,
        // cluster 40, bar 10, cluster gap 10, bar gap 2, slot 1 gives 100 − 20 + 5 + 12 = 97.
        float pixSide = baseAxis.GetScale().Transform(_isOverrideOrdinal, index, baseValue) - (clusterWidth / 2f) + (clusterGap / 2f) +
                    (pane.GetCurveList().GetBarItemPos(pane, this) * (barWidth + barGap));
        // Both branches format left, low, right, high, but for a horizontal base the value and
        // base pixels swap roles.
        if (baseAxis is XAxis || baseAxis is X2Axis)
        {
            coords = string.Format(ResourceStrings.GetString(23526374), pixSide, pixLow, pixSide + barWidth, pixHigh);
        }
        else
        {
            coords = string.Format(ResourceStrings.GetString(23526374), pixLow, pixSide, pixHigh, pixSide + barWidth);
        }

        return true;
    }
}
