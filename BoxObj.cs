using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;
using System;

/// <summary>
///  A <see cref="GraphObj" /> subclass drawing a filled box with a border.
///</summary>
[Serializable]
internal class BoxObj : GraphObj, ICloneable, ISerializable
{
    /// <summary>
    /// Field that stores the <see cref="Fill" /> data for this <see cref="BoxObj" /> object.
    /// </summary>
    [CLSCompliant(false)]
    protected Fill FillType;

    /// <summary>
    /// Field that stores the <see cref="Border" /> data for this <see cref="BoxObj" /> object.
    /// </summary>
    [CLSCompliant(false)]
    protected Border BorderStyle;

    /// <summary>
    /// Constructor that sets the position, size and colors of the <see cref="BoxObj" />.
    /// </summary>
    /// <param name="x">The x position of the box</param>
    /// <param name="y">The y position of the box</param>
    /// <param name="width">The width of the box</param>
    /// <param name="height">The height of the box</param>
    /// <param name="borderColor">The color of the border</param>
    /// <param name="fillColor">The color of the fill</param>
    public BoxObj(double x, double y, double width, double height,
                Color borderColor, Color fillColor)
        : base(x, y, width, height)
    {
        // The line width and, in the other constructors, the default colors are read from Defaults
        // when the box is built, so later changes to those static fields affect only newer boxes.
        SetBorder(new Border(borderColor, Defaults.DefaultLineWidth));
        SetFill(new Fill(fillColor));
    }

    /// <summary>
    /// Constructor that sets the position and size of the <see cref="BoxObj" />, using the default colors.
    /// </summary>
    /// <param name="x">The x position of the box</param>
    /// <param name="y">The y position of the box</param>
    /// <param name="width">The width of the box</param>
    /// <param name="height">The height of the box</param>
    public BoxObj(double x, double y, double width, double height)
        : base(x, y, width, height)
    {
        SetBorder(new Border(Defaults.DefaultBorderColor, Defaults.DefaultLineWidth));
        SetFill(new Fill(Defaults.DefaultFillColor));
    }

    /// <summary>
    /// Default constructor for <see cref="BoxObj"/>, with the default border and fill.
    /// The position and size default to 0,0,1,1.
    /// </summary>
    public BoxObj()
        : this(0, 0, 1, 1)
    {
    }

    /// <summary>
    /// CTOR for the <see cref="BoxObj" /> object
    ///  given the x,y location and the width and height,
    ///  with a gradient fill.
    /// </summary>
    /// <param name="x">The x position of the box</param>
    /// <param name="y">The y position of the box</param>
    /// <param name="width">The width of the box</param>
    /// <param name="height">The height of the box</param>
    /// <param name="borderColor">The color of the border</param>
    /// <param name="fillColor">The first color of the fill</param>
    /// <param name="frameColor">The second color of the fill</param>
    public BoxObj(double x, double y, double width, double height,
                Color borderColor, Color fillColor, Color frameColor)
        : base(x, y, width, height)
    {
        SetBorder(new Border(borderColor, Defaults.DefaultLineWidth));
        SetFill(new Fill(fillColor, frameColor));
    }
    /// <summary>
    /// The Copy Constructor
    /// </summary>
    /// <param name="rhs">The <see cref="BoxObj" /> object from which to copy</param>
    public BoxObj(BoxObj rhs)
        : base(rhs)
    {
        // Border and fill are cloned so the copy shares neither with rhs; Duplicate relies on this
        // for its deep copy.
        SetBorder(rhs.GetBorder().Clone());
        SetFill(rhs.GetFill().Clone());
    }
    /// <summary>
    /// ISerializable Constructor
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> instance that holds
    /// the serialized object data (see <see cref="GetObjectData"/>).</param>
    /// <param name="context">The <see cref="StreamingContext" /> instance that contains
    /// the serialized stream associated with the new <see cref="BoxObj"/> instance.</param>
    protected BoxObj(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // The stored number is read and not checked.
        info.GetInt32(ResourceStrings.GetString(23525902));

        // The optional fill attached to this object
        FillType = (Fill)info.GetValue(ResourceStrings.GetString(23525910), typeof(Fill));

        // The border object for this object
        BorderStyle = (Border)info.GetValue(ResourceStrings.GetString(23525915), typeof(Border));
    }
    /// <summary>
    /// Gets the <see cref="Fill" /> that determines how the <see cref="BoxObj" />
    /// is filled.
    /// </summary>
    public Fill GetFill()
    {
        return FillType;
    }
    /// <summary>
    /// Sets the <see cref="Fill" /> that determines how the <see cref="BoxObj" />
    /// is filled.
    /// </summary>
    public void SetFill(Fill value)
    {
        FillType = value;
    }
    /// <summary>
    /// Gets the <see cref="ZedGraph.Border" /> that determines the characteristics
    /// of the box border.
    /// </summary>
    public Border GetBorder()
    {
        return BorderStyle;
    }
    /// <summary>
    /// Sets the <see cref="ZedGraph.Border" /> that determines the characteristics
    /// of the box border.
    /// </summary>
    public void SetBorder(Border value)
    {
        BorderStyle = value;
    }



    #region ICloneable Members

    /// <summary>
    /// Typesafe, deep-copy clone method.
    /// </summary>
    /// <returns>
    /// A new, independent copy of this class
    /// </returns>
    object ICloneable.Clone()
    {
        return this.Duplicate();
    }

    /// <summary>
    /// Typesafe, deep-copy clone method.
    /// </summary>
    /// <returns>
    /// A new, independent copy of this class
    /// </returns>
    public BoxObj Duplicate()
    {
        return new BoxObj(this);
    }
    #endregion

    #region Serialization
    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> instance with the data needed to serialize the
    /// target object
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> instance to be populated with data.</param>
    /// <param name="context">The destination <see cref="StreamingContext" /> for this serialization.</param>
    [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
    public override void  GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);

        info.AddValue(ResourceStrings.GetString(23525902), 10);
        // These keys must match the ones read in the serialization constructor.
        info.AddValue(ResourceStrings.GetString(23525910), FillType);
        info.AddValue(ResourceStrings.GetString(23525915), BorderStyle);
    }
	#endregion

	public override void Draw(Graphics g, PaneBase pane, float scaleFactor, HitRegion[] regions = null, bool isLogarithmic = false)
	{
		//Coordinates of the box
		RectangleF r = GetLocation().TransformRect(pane);

		// pane rectangle in pixels, with some margin
		RectangleF chartRect = pane.GetPaneRect();

		// Enlarges the clip area by 20 pixels on each side: a 400x300 pane becomes 440x340,
		// starting 20 pixels further up and left.
		chartRect.Inflate(20, 20);

		// Only the part of the box inside the enlarged pane remains; with no overlap the result is
		// RectangleF.Empty.
		r.Intersect(chartRect);

		// Fill and border are both skipped when any edge lies 100000 pixels or more from the
		// origin.
		if (Math.Abs(r.Left) < 100000 && Math.Abs(r.Top) < 100000 && Math.Abs(r.Right) < 100000 && Math.Abs(r.Bottom) < 100000)
		{
			FillType.Draw(g, r);
			BorderStyle.Draw(g, pane, scaleFactor, r, false, Color.Empty);
		}
	}

	/// <summary>
	/// The base check must pass first; the point is then tested against the unclipped box in
	/// pixels.
	/// </summary>
	public override bool PointInBox(PointF pt, PaneBase pane, Graphics g, float scaleFactor)
	{
		if (!base.PointInBox(pt, pane, g, scaleFactor))
			return false;

		return location.TransformRect(pane).Contains(pt);

	}
	/// <summary>
	/// Reports a tag and the box corners in pixels, in the order left, top, right, bottom.
	/// </summary>
	public override void GetLabels(PaneBase pane, Graphics g, float scaleFactor, out string tag, out string coords)
	{
		RectangleF rect = location.TransformRect(pane);

		tag = ResourceStrings.GetString(23526237);
		coords = string.Format(ResourceStrings.GetString(23526374), rect.Left, rect.Top, rect.Right, rect.Bottom);
	}

	/// <summary>
	/// Default values used by <see cref="BoxObj" />.
	/// </summary>
	public struct Defaults
	{
		/// <summary>
		/// Default width of the border line.
		/// </summary>
		public static float DefaultLineWidth = 1f;
		/// <summary>
		/// Default color of the border.
		/// </summary>
		public static Color DefaultBorderColor = Color.Black;
		/// <summary>
		/// Default color of the fill.
		/// </summary>
		public static Color DefaultFillColor = Color.White;
	}
}
