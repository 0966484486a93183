using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;

/// <summary>
/// ZedGraph curve item drawn as open/high/low/close bars. Y is used as high and Z as low.
/// </summary>
[Serializable]
public sealed class OhlcItem : OHLCBarItem, ICloneable, ISerializable
{
    [CLSCompliant(false)]
    protected OHLCBar ohlcBar;

    public OhlcItem(string label)
        : base(label)
    {
        ohlcBar = new OHLCBar();
    }

    public OhlcItem(string label, IPointList points, Color color)
        : base(label, points, color)
    {
        ohlcBar = new OHLCBar(color);
    }

    public OhlcItem(OhlcItem source)
        : base(source)
    {
        // The bar is cloned so that a copy can be styled without changing the source.
        ohlcBar = source.ohlcBar.Clone();
    }

    private OhlcItem(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // The stored schema number is read and not used. Values are fetched by name, so their
        // order does not matter.
        info.GetInt32(ResourceStrings.GetString(23525902));
        ohlcBar = (OHLCBar)info.GetValue(ResourceStrings.GetString(23524464), typeof(OHLCBar));
    }

    public OHLCBar GetBar()
    {
        return ohlcBar;
    }

    internal bool IsXBased(GraphPane pane)
    {
        return pane.BarSettings.Base == BarBase.X;
    }

    internal bool IsValidFor(GraphPane pane)
    {
        return true;
    }

    object ICloneable.Clone()
    {
        return Copy();
    }

    public OhlcItem Copy()
    {
        return new OhlcItem(this);
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        // Schema number 10, which the deserializing constructor reads and discards.
        info.AddValue(ResourceStrings.GetString(23525902), 10);
        info.AddValue(ResourceStrings.GetString(23524464), ohlcBar);
    }

    public override void Draw(Graphics graphics, GraphPane pane, int pos, float scaleFactor)
    {
        if (IsVisible)
        {
            ohlcBar.Draw(graphics, pane, this, BaseAxis(pane), ValueAxis(pane), scaleFactor);
        }
    }

    public override void DrawLegendKey(Graphics graphics, GraphPane pane, RectangleF rect, float scaleFactor)
    {
        float pixBase;
        float pixHigh;
        float pixLow;
        float pixOpen;
        float pixClose;
        // For an X base, high is at the top and low at the bottom, with open and close a quarter
        // in. For a height of 40, open is 10 below the top and close is 10 above the bottom. For a
        // Y base the same layout runs right to left.
        if (pane.BarSettings.Base == BarBase.X)
        {
            pixBase = rect.Left + rect.Width / 2f;
            pixHigh = rect.Top;
            pixLow = rect.Bottom;
            pixOpen = pixHigh + rect.Height / 4f;
            pixClose = pixLow - rect.Height / 4f;
        }
        else
        {
            pixBase = rect.Top + rect.Height / 2f;
            pixHigh = rect.Right;
            pixLow = rect.Left;
            pixOpen = pixHigh - rect.Width / 4f;
            pixClose = pixLow + rect.Width / 4f;
        }
        float halfSize = 2f * scaleFactor;
        using (Pen pen = new Pen(ohlcBar.Color, ohlcBar.Width))
        {
            ohlcBar.Draw(graphics, pane, pane.BarSettings.Base == BarBase.X, pixBase, pixHigh, pixLow, pixOpen, pixClose, halfSize, pen);
        }
    }

    public override bool GetCoords(GraphPane pane, int index, out string coords)
    {
        coords = string.Empty;
        if (index < 0 || index >= Points.Count)
        {
            return false;
        }
        Axis valueAxis = ValueAxis(pane);
        Axis baseAxis = BaseAxis(pane);
        float halfSize = ohlcBar.Size * pane.CalcScaleFactor();
        PointPair point = Points[index];
        double x = point.X;
        double y = point.Y;
        double z = point.Z;
        if (point.IsInvalid)
        {
            return false;
        }
        // Values of zero or below have no position on a log axis, so no tooltip area is given for
        // them.
        if (x <= 0.0 && baseAxis.Scale.IsLog)
        {
            return false;
        }
        if ((y <= 0.0 || z <= 0.0) && valueAxis.Scale.IsLog)
        {
            return false;
        }
        float pixBase = baseAxis.Scale.Transform(IsOverrideOrdinal, index, x);
        float pixHigh = valueAxis.Scale.Transform(IsOverrideOrdinal, index, y);
        float pixLow = valueAxis.Scale.Transform(IsOverrideOrdinal, index, z);
        // The hit area is halfSize to each side of the base pixel.
        float left = pixBase - halfSize;
        if (baseAxis is XAxis || baseAxis is X2Axis)
        {
            coords = string.Format(ResourceStrings.GetString(23526374), left, pixLow, left + halfSize * 2f, pixHigh);
        }
        else
        {
            // A base axis that is not an X axis is vertical, so the two coordinate pairs are
            // swapped.
            coords = string.Format(ResourceStrings.GetString(23526374), pixLow, left, pixHigh, left + halfSize * 2f);
        }
        return true;
    }
}
