/*
 * Draws a thin lime vertical line over the curves at an X axis value, spanning the full chart
 * height, with an optional small lime label written upward beside it. The second value, endX, only
 * positions the label: half the pixel distance from the line to endX, at least 0.25, sets its
 * offset. Drawing moves the origin to the line's foot at the chart bottom and restores the
 * caller's transform at the end.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;

[Serializable]
internal sealed class VerticalLineLabel : ArrowItem, ICloneable, ISerializable, IDisposable
{
    private float textOffset = 20f;
    private bool disposed;
    private Font font = new Font("Microsoft Sans Serif", 14f);
    private string text = string.Empty;
    private double endX = 0.3;
    /// <summary>
    /// Cleared with SetShowLabel so only the line is drawn.
    /// </summary>
    private bool showLabel = true;

    public VerticalLineLabel(string text, double x, double endX,
        double y)
    {
        this.text = text;
        this.Location.X = x;
        this.Location.Y = y;
        this.endX = endX;
        this.ZOrder = ZOrder.A_InFront;
    }

    public float GetTextOffset()
    {
        return this.textOffset;
    }

    public void SetTextOffset(float value)
    {
        this.textOffset = value;
    }

    public void SetShowLabel(bool value)
    {
        this.showLabel = value;
    }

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
        Location location = new Location(this.endX, this.Location.Y, CoordType.AxisXYScale);
        PointF pointF2 = location.TransformTopLeft(pane);
        Matrix transform = graphics.Transform;
        // Inclusive test: drawn when the line is at or left of the chart's right edge and endX is
        // at or right of its left edge; the line itself is not clipped.
        if ((double)pointF1.X <= (double)((GraphPane)pane).Chart.Rect.Right && (double)pointF2.X >= (double)((GraphPane)pane).Chart.Rect.Left)
        {
            graphics.TranslateTransform(pointF1.X, ((GraphPane)pane).Chart.Rect.Bottom);
            using (Pen pen = new Pen(Color.Lime))
            {
                pen.Width = 0.5f;
                PointF pt1 = new PointF(0.0f, -((GraphPane)pane).Chart.Rect.Height);
                PointF pt2 = new PointF(0.0f, 0.0f);
                graphics.DrawLine(pen, pt1, pt2);
            }
            if (this.showLabel && !string.IsNullOrEmpty(this.text))
            {
                if (this.font != null)
                    this.font.Dispose();
                // Fixed 7 point font, recreated on each draw after the previous one is disposed.
                this.font = new Font("Microsoft Sans Serif", 7f);
                // Estimated text length in pixels; e.g. 4 characters give 4 × 0.85 × 7 = 23.8.
                float height1 =  (text.Length * 0.85f * this.font.Size);
                var sf = new StringFormat();
                try
                {
                    using (SolidBrush solidBrush = new SolidBrush(Color.Lime))
                    {
                        sf.Alignment = StringAlignment.Center;
                        // After rotating -90 degrees, X measures height above the chart bottom and
                        // Y measures distance across from the line.
                        graphics.RotateTransform(-90f);
                        var dist = pointF2.X - pointF1.X;
                        if (dist < 0.5f)
                            dist = 0.5f;

                        float height2 = dist / 2f;
                        // Starts the text box that estimated length below the chart top, e.g. 23.8
                        // pixels down for four characters.
                        float top = ((GraphPane)pane).Chart.Rect.Height - height1;
                        // The box is two sizes tall, so this centres it half a font size before
                        // the half-distance point.
                        float y = height2 - (float)this.font.Size * 3f / 2f;

                        RectangleF layoutRectangle = new RectangleF(top, y, this.text.Length * this.font.Size, 2 * this.font.Size);
                        graphics.DrawString(this.text, this.font, (Brush)solidBrush, layoutRectangle, sf);
                    }
                }
                finally
                {
                    sf.Dispose();
                }
            }
        }
        graphics.Transform = transform;
    }
}
