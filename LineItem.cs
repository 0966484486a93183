using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;
using System;

/// <summary>
///  A CurveItem subclass capable of showing symbols and lines on XY graphs   
///</summary>
[Serializable]
public class LineItem : CurveItem, ICloneable, ISerializable
{
    /// <summary>
    /// The symbol drawn at each point of this curve.
    /// </summary>
    [CLSCompliant(false)]
    protected Symbol SymbolStyle;

    /// <summary>
    /// The line connecting the points of this curve.
    /// </summary>
    [CLSCompliant(false)]
    protected ZedGraph.Line LineStyle;

    /// <summary>
    /// Public constructor that assigns basic curve information.  All
    /// other properties are defaulted to class-based defaults.
    /// </summary>
    /// <param name="label">
    /// The label for this curve, to be displayed on the Legend
    /// </param>
    public LineItem(string label)
        :
        base(label)
    {
        // The label-only constructor uses the default symbol and line, with no shared color.
        SymbolStyle = new Symbol();
        LineStyle = new ZedGraph.Line();
    }


    /// <summary>
    /// Public constructor that assigns basic curve information.  All
    /// other properties are defaulted to class-based defaults.
    /// </summary>
    /// <param name="label">
    /// The label for this curve, to be displayed on the Legend
    /// </param>
    /// <param name="x">
    /// A double array of independent values
    /// </param>
    /// <param name="y">
    /// A double array of dependent values
    /// </param>
    /// <param name="color">
    /// The color of the symbol
    /// </param>
    /// <param name="symbolType">
    /// The <see cref="SymbolType"/> for the curve
    /// </param>
    /// <param name="lineWidth">
    /// The linewidth for the curve
    /// </param>
    public LineItem(string label,
                        double[] x,
                        double[] y,
                        Color color,
                        SymbolType symbolType,
                        float lineWidth)
        : this(label, new PointPairList(x, y), color, symbolType, lineWidth)
    {
    }

    /// <summary>
    /// Public constructor that assigns basic curve information.  All
    /// other properties are defaulted to class-based defaults.
    /// </summary>
    /// <param name="label">
    /// The label for this curve, to be displayed on the Legend
    /// </param>
    /// <param name="x">
    /// A double array of independent values
    /// </param>
    /// <param name="y">
    /// A double array of dependent values
    /// </param>
    /// <param name="color">
    /// The color of the symbol
    /// </param>
    /// <param name="symbolType">
    /// The <see cref="SymbolType"/> for the curve
    /// </param>
    public LineItem(string label,
                        double[] x,
                        double[] y,
                        Color color,
                        SymbolType symbolType)
        : this(label, new PointPairList(x, y), color, symbolType)
    {
    }

    /// <summary>
    /// Public constructor that assigns basic curve information.  All
    /// other properties are defaulted to class-based defaults.
    /// </summary>
    /// <param name="label">
    /// The label for this curve, to be displayed on the Legend
    /// </param>
    /// <param name="points">
    /// A <see cref="IPointList" /> containing the
    /// independent and dependent values
    /// </param>
    /// <param name="color">
    /// The color of the symbol <see cref="Color"/>
    /// </param>
    /// <param name="symbolType">
    /// The <see cref="SymbolType"/> for the curve
    /// </param>
    /// <param name="lineWidth">
    /// The linewidth for the curve
    /// </param>
    public LineItem(string label, IPointList points, Color color, SymbolType symbolType, float lineWidth)
        :
        base(label, points)
    {
        // Line and symbol get the same color.
        LineStyle = new ZedGraph.Line(color);
        // A width of exactly 0 hides the line and keeps its default width; any other value is
        // applied as given.
        if (lineWidth == 0)
            LineStyle.SetIsVisible(false);
        else
            LineStyle.SetWidth(lineWidth);
        SymbolStyle = new Symbol(symbolType, color);
    }
    /// <summary>
    /// Public constructor that assigns basic curve information.  All
    /// other properties are defaulted to class-based defaults.
    /// </summary>
    /// <param name="label">
    /// The label for this curve, to be displayed on the Legend
    /// </param>
    /// <param name="points">
    /// A <see cref="IPointList" /> containing the
    /// independent and dependent values
    /// </param>
    /// <param name="color">
    /// The color of the symbol <see cref="Color"/>
    /// </param>
    /// <param name="symbolType">
    /// The <see cref="SymbolType"/> for the curve
    /// </param>
    public LineItem(string label, IPointList points, Color color, SymbolType symbolType)
        : this(label, points, color, symbolType, LineBase.Default.Width)
    {
    }

    /// <summary>
    /// The Copy Constructor
    /// </summary>
    /// <param name="rhs">The <see cref="LineItem" /> object from which to copy</param>
    public LineItem(LineItem rhs)
        : base(rhs)
    {
        // Symbol and line go through their copy constructors, so the duplicate shares neither with
        // rhs.
        SymbolStyle = new Symbol(rhs.GetSymbol());
        LineStyle = new ZedGraph.Line(rhs.GetLine());
    }

    /// <summary>
    /// ISerializable Constructor
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> instance that holds
    /// the serialized object data (see <see cref="GetObjectData"/>).</param>
    /// <param name="context">The <see cref="StreamingContext" /> instance that contains
    /// the serialized stream associated with the new <see cref="LineItem"/> instance.</param>
    protected LineItem(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // The stored number is read and not checked.
        info.GetInt32(ResourceStrings.GetString(23525902));

        // The attached symbol for this curve
        SymbolStyle = (Symbol)info.GetValue(ResourceStrings.GetString(23525477), typeof(Symbol));

        // The line for this curve
        LineStyle = (ZedGraph.Line)info.GetValue(ResourceStrings.GetString(23524698), typeof(ZedGraph.Line));
    }
    /// <summary>
    /// Gets the <see cref="Symbol" /> object for this curve.
    /// </summary>
    public Symbol GetSymbol()
    {
        return SymbolStyle;
    }
    /// <summary>
    /// Sets the <see cref="Symbol" /> object for this curve.
    /// </summary>
    public void SetSymbol(Symbol value)
    {
        SymbolStyle = value;
    }
    /// <summary>
    /// Gets the <see cref="ZedGraph.Line"/> that defines the connecting line color,
    /// style, etc. for this curve.
    /// </summary>
    public ZedGraph.Line GetLine()
    {
        return LineStyle;
    }
    /// <summary>
    /// Sets the <see cref="ZedGraph.Line"/> that defines the connecting line color,
    /// style, etc. for this curve.
    /// </summary>
    public void SetLine(ZedGraph.Line value)
    {
        LineStyle = value;
    }

    /// <summary>
    /// Never hidden and always visible for any pane; Draw checks only IsVisible.
    /// </summary>
    internal override bool IsHiddenAt(GraphPane pane)
    {
        return false;
    }

    internal override bool IsVisibleAt(GraphPane pane)
    {
        return true;
    }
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
    public LineItem Duplicate()
    {
        return new LineItem(this);
    }

    #region Serialization
    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> instance with the data needed to serialize the
    /// target object
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo" /> instance to be populated with data.</param>
    /// <param name="context">The destination <see cref="StreamingContext" /> for this serialization.</param>
    [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);

        info.AddValue(ResourceStrings.GetString(23525902), 10);

        // The attached symbol for this curve
        info.AddValue(ResourceStrings.GetString(23525477), SymbolStyle);

        // The line for this curve
        info.AddValue(ResourceStrings.GetString(23524698), LineStyle);
    }
	#endregion

	public override void Draw(Graphics g, GraphPane pane, int pos, float scaleFactor)
	{
		// The line is drawn before the symbols so the symbols stay on top.
		if (IsVisible)
		{
			GetLine().Draw(g, pane, this, scaleFactor);
			GetSymbol().Draw(g, pane, this, scaleFactor, IsSelected());
		}
	}

	public override void DrawLegendKey(Graphics g, GraphPane pane, RectangleF rect, float scaleFactor)
	{
		// Legend key: the fill covers rect, a horizontal segment crosses its middle, and one
		// symbol sits at the center; a rect at (10,20) of size 30x10 puts the symbol at (25,25).
		int xMid = (int)(rect.Left + rect.Width / 2.0F);
		int yMid = (int)(rect.Top + rect.Height / 2.0F);

		LineStyle.GetFill().Draw(g, rect);
		// Draw a horizontal line to represent the curve
		LineStyle.DrawSegment(g, pane, rect.Left, yMid, rect.Right, yMid, scaleFactor);
		SymbolStyle.DrawSymbol(g, pane, xMid, yMid, scaleFactor, false, null);
	}

	public override void ReadData(ColorSymbolRotator cycler)
	{
		// Each call takes the next color and the next symbol type from the cycler, so both advance
		// together.
		SetColor(cycler.GetNextColor());
		GetSymbol().SetType(cycler.GetNextSymbol());
	}

	/// <summary>
	/// Returns false with an empty string when pos is outside the list, the point is invalid, or
	/// the point falls outside the chart rectangle.
	/// </summary>
	public override bool GetPointLabel(GraphPane pane, int pos, out string coords)
	{
		coords = string.Empty;

		if (pos < 0 || pos >= _points.Count)
			return false;
		if (_points[pos].IsInvalid())
			return false;

		ValueHandler pane2 = new ValueHandler(pane, false);

		double x, y, lowValue;
		// The third out value is used as y; lowValue is not used.
		pane2.TryGetValueRange(this, pos, out x, out lowValue, out y);

		Axis yAxis = GetYAxis(pane);
		Axis xAxis = GetXAxis(pane);

		PointF pix = new PointF(xAxis.GetScale().Transform(_isOverrideOrdinal, pos, x), yAxis.GetScale().Transform(_isOverrideOrdinal, pos, y));

		RectangleF rect = pane.GetChart().GetRect();
		if (!rect.Contains(pix))
			return false;

		// Symbol size times the scale factor serves as a half-width: size 7 at factor 1.0 around
		// pixel (100,50) gives 93, 43, 107, 57.
		float symbolRadius = SymbolStyle.GetSize() * pane.GetScaleFactor();

		coords = string.Format(ResourceStrings.GetString(23526374), pix.X - symbolRadius, pix.Y - symbolRadius, pix.X + symbolRadius, pix.Y + symbolRadius);
		return true;
	}
}
