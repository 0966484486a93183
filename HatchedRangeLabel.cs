/*
 * Draws a ZedGraph chart band behind the curves, between two X axis values. When a label is set,
 * the band gets a red diagonal-cross hatch with red text written upward; with no label it is a
 * plain dark orange fill. The band's pixel edges are clipped to the chart rectangle, and the
 * origin is moved to the band's lower-left corner for drawing. The caller's transform is restored
 * afterwards, and the label font is recreated on each draw and freed in ReleaseResources.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;

[Serializable]
internal sealed class HatchedRangeLabel : ArrowItem, ICloneable, ISerializable, IDisposable
{
    /// <summary>
    /// Only stored and serialized under the name "size"; Draw never reads it.
    /// </summary>
    private float textOffset = 20f;
    private bool disposed;
    private Font font = new Font("Microsoft Sans Serif", 14f);
    private string text = string.Empty;
    private double endX = 0.3;

    public HatchedRangeLabel(string text, double x, double endX)
    {
        this.text = text;
        this.Location.X = x;
        this.endX = endX;
        this.ZOrder = ZOrder.E_BehindCurves;
    }

    public float GetTextOffset()
    {
        return this.textOffset;
    }

    public void SetTextOffset(float value)
    {
        this.textOffset = value;
    }

    /// <summary>
    /// The disposed flag makes the font release and base release run once; with disposing false the
    /// font is left alone.
    /// </summary>
    protected override void ReleaseResources(bool disposing)
    {
        if (!this.disposed)
        {
            if (disposing && this.font != null)
            {
                this.font.Dispose();
                this.font = (Font)null;
            }
            base.ReleaseResources(disposing);
            this.disposed = true;
        }
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue("cType", 11);
        info.AddValue("size", this.textOffset);
    }

    public override void Draw(Graphics graphics, PaneBase pane,
        float scaleFactor)
    {
        if (!this.IsVisible)
            return;
        PointF pointF1 = this.Location.TransformTopLeft(pane);
        this.Location.TransformBottomRight(pane);
        Location location = new Location(this.endX, this.Location.Y, CoordType.AxisXYScale);
        PointF pointF2 = location.TransformTopLeft(pane);
        // Pixel width of the band, kept at 0.3 or more even for a reversed range.
        float height1 = pointF2.X - pointF1.X;
        if ((double)height1 < 0.300000011920929)
            height1 = 0.3f;
        Matrix transform = graphics.Transform;
        // Drawn only when the band overlaps the chart horizontally.
        if ((double)pointF1.X < (double)((GraphPane)pane).Chart.Rect.Right && (double)pointF2.X > (double)((GraphPane)pane).Chart.Rect.Left)
        {
            float height2 = height1 / 2f;
            RectangleF rectangleF;
            // Start inside the chart: the origin goes to the start's pixel X on the chart bottom,
            // and the rectangle is cut at the right edge if the end lies past it.
            if ((double)pointF1.X < (double)((GraphPane)pane).Chart.Rect.Right && (double)pointF1.X > (double)((GraphPane)pane).Chart.Rect.Left)
            {
                graphics.TranslateTransform(pointF1.X, ((GraphPane)pane).Chart.Rect.Bottom);
                if ((double)pointF2.X > (double)((GraphPane)pane).Chart.Rect.Right)
                {
                    rectangleF = new RectangleF(0.0f, -((GraphPane)pane).Chart.Rect.Height, ((GraphPane)pane).Chart.Rect.Right - pointF1.X, ((GraphPane)pane).Chart.Rect.Height);
                    // Half the visible width is the label's across-band centre; e.g. a start at
                    // 500 with the right edge at 560 gives 30.
                    height2 = (float)(((double)((GraphPane)pane).Chart.Rect.Right - (double)pointF1.X) / 2.0);
                }
                else
                    rectangleF = new RectangleF(0.0f, -((GraphPane)pane).Chart.Rect.Height, height1, ((GraphPane)pane).Chart.Rect.Height);
            }
            else
            {
                // Start at or left of the chart: drawing begins at the chart's left edge.
                graphics.TranslateTransform(((GraphPane)pane).Chart.Rect.Left, ((GraphPane)pane).Chart.Rect.Bottom);
                if ((double)pointF2.X < (double)((GraphPane)pane).Chart.Rect.Right)
                {
                    rectangleF = new RectangleF(0.0f, -((GraphPane)pane).Chart.Rect.Height, pointF2.X - ((GraphPane)pane).Chart.Rect.Left, ((GraphPane)pane).Chart.Rect.Height);
                    height2 = (float)((double)-((GraphPane)pane).Chart.Rect.Left + (double)pointF2.X) / 2f;
                }
                else
                {
                    rectangleF = new RectangleF(0.0f, -((GraphPane)pane).Chart.Rect.Height, ((GraphPane)pane).Chart.Rect.Width, ((GraphPane)pane).Chart.Rect.Height);
                    height2 = (float)((double)((GraphPane)pane).Chart.Rect.Left + (double)((GraphPane)pane).Chart.Rect.Right) / 2f;
                }
            }
            if (!string.IsNullOrEmpty(this.text))
            {
                using (HatchBrush hatchBrush = new HatchBrush(HatchStyle.DiagonalCross, Color.DarkRed, Color.Transparent))
                    graphics.FillRectangle((Brush)hatchBrush, rectangleF);
                var sf = new StringFormat();
                try
                {
                    using (SolidBrush solidBrush = new SolidBrush(Color.Red))
                    {
                        // Size is 14 when half the width exceeds 14, else width / 1.5 capped at
                        // 14; e.g. width 15 gives 10, and width 24 gives 16 and then 14.
                        float size = (double)rectangleF.Width / 2.0 > 14.0 ? 14f : (float)((double)rectangleF.Width / 1.5);
                        if ((double)size > 14.0)
                            size = 14f;
                        if (this.font != null)
                            this.font.Dispose();
                        this.font = new Font("Microsoft Sans Serif", size);
                        sf.Alignment = StringAlignment.Center;
                        // After rotating -90 degrees, X measures height above the chart bottom and
                        // Y measures distance across the band.
                        graphics.RotateTransform(-90f);
                        // The box starts the estimated text length (0.85 × size per character)
                        // below the chart top and is two sizes tall, centred on the half-width.
                        graphics.DrawString(this.text, this.font, (Brush)solidBrush, new RectangleF(((GraphPane)pane).Chart.Rect.Height - (float)((double)this.text.Length * 0.850000023841858 * (double)this.font.Size), height2 - (float)this.font.Size, (float)this.text.Length * this.font.Size, 2f * this.font.Size), sf);
                    }
                }
                finally
                {
                    sf.Dispose();
                }
            }
            else
            {
                // Without text the band is only an orange fill.
                using (SolidBrush solidBrush = new SolidBrush(Color.DarkOrange))
                    graphics.FillRectangle((Brush)solidBrush, rectangleF);
            }
        }
        graphics.Transform = transform;
    }
}
