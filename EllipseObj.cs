using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZedGraph;

/// <summary>
/// An ellipse drawn with the fill and border styles of the box.
/// </summary>
[Serializable()]
internal sealed class EllipseObj : BoxObj, ICloneable, ISerializable {
    public EllipseObj(double x, double y, double width, double height) :  base(x, y, width, height) {
    }

    public EllipseObj() {}

    public EllipseObj(double x, double y, double width, double height, Color fillColor, Color outlineColor) : base(x, y, width, height, fillColor, outlineColor) {}

    /// <summary>
    /// Ellipse constructor
    /// </summary>
    /// <param name="x">X coordinate.</param>
    /// <param name="y">Y coordinate.</param>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    /// <param name="fillColor">Fill color.</param>
    /// <param name="outlineColor">Outline color.</param>
    /// <param name="fill2Color">Fill 2 color.</param>
    public EllipseObj(double x, double y, double width, double height, Color fillColor, Color outlineColor, Color fill2Color) :
        base(x, y, width, height, fillColor, outlineColor, fill2Color) {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public EllipseObj(BoxObj source) : base(source) {}

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    protected EllipseObj(SerializationInfo info, StreamingContext context) : base(info, context) {
        // Read and discarded; GetObjectData writes 10 under the same key.
        info.GetInt32(ResourceStrings.GetString(23525977));
    }

    /// <summary>
    /// Clone this object.
    /// </summary>
    object ICloneable.Clone() {
        // Goes through the BoxObj copy constructor, so the clone holds what that constructor
        // copies.
        return Duplicate2();
    }

    public EllipseObj Duplicate2() {
        return new EllipseObj(this as BoxObj);
    }

    /// <summary>
    /// Serialization support.
    /// </summary>
    [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
        base.GetObjectData(info, context);
        info.AddValue(ResourceStrings.GetString(23525977), 10);
    }

    /// <summary>
    /// Draw the ellipse on the screen.
    /// </summary>
    public override void Draw(Graphics graphics, PaneBase pane, float scaleFactor, HitRegion[] hitRegions = null, bool selected = false) {
        RectangleF bounds = GetLocation().ToPaneRectangle(pane);

        // If any edge is 100000 or more from the origin, nothing is drawn, not even the visible
        // part.
        if (!((Math.Abs(bounds.Left) < 100000) &&
            (Math.Abs(bounds.Top) < 100000) &&
            (Math.Abs(bounds.Right) < 100000) &&
            (Math.Abs(bounds.Bottom) < 100000))) {
            return;
        }

        if (FillType.IsVisible()) {
            // The brush is created for these bounds, so the fill is laid out over the ellipse's
            // rectangle.
            using (Brush brush = FillType.CreateBrush(bounds)) {
                graphics.FillEllipse(brush, bounds);
            }
        }

        if (BorderStyle.IsVisible()) {
            // The pen width depends on the pane and the scale factor.
            using (Pen pen = BorderStyle.CreatePen(pane, scaleFactor)) {
                graphics.DrawEllipse(pen, bounds);
            }
        }
    }

    /// <summary>
    /// Determines if a point intersects this ellipse.
    /// </summary>
    /// <param name="point">The point to check for intersection.</param>
    /// <param name="pane">The pane the ellipse is drawn in.</param>
    /// <param name="graphics">The Graphics this ellipse would be drawn on.</param>
    /// <param name="tolerance">Tolerance parameter, that indicates how close the point is from the ellipse's outline.</param>
    public override bool HitTest(PointF point, PaneBase pane, Graphics graphics, float tolerance) {
        // Points that fail the base test are rejected before any path is built; the path test then
        // drops points outside the ellipse, such as the box corners.
        if (!base.HitTest(point, pane, graphics, tolerance)) {
            return false;
        }
        RectangleF irect = location.ToPaneRectangle(pane);

        using (GraphicsPath gp = new GraphicsPath()) {
            gp.AddEllipse(irect);
            return (gp.IsVisible(point));
        }
    }
}
