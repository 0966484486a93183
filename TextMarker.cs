/*
 * Draws a ZedGraph arrow item as a small outlined triangle with an optional label and sub-label.
 * The tip of the triangle sits at the item's top-left location. Each instance creates its own two
 * fonts in field initializers, which also run in the copy and deserializing constructors, and
 * ReleaseResources disposes them. Serialization stores only a version integer and the arrow width
 * on top of the base data.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using ZedGraph;

[Serializable]
internal sealed class TextMarker: ArrowItem, ICloneable, ISerializable, IDisposable
{
	private float arrowWidth=12f;

	private bool isInverted;

	private Font labelFont=new Font(ResourceStrings.GetString(23453596) , 8f);

	private Font subLabelFont=new Font(ResourceStrings.GetString(23523853) , 11f);

	private ushort order=0;

	private bool isVisible;

	private double angle=0.0;

	private Color textColor=Color.Empty;

	private string label=string.Empty;

	private string subLabel=string.Empty;

	private bool disposed;

	/// <summary>
	/// The text colour starts as the line colour given to the base, so both match until
	/// SetTextColor is called.
	/// </summary>
	public TextMarker(Color color, float width, double x, double y)
		: base(color, x, y, 0.0, 0.0)
	{
		arrowWidth=width;
		textColor=color;
	}

	public TextMarker(double x, double y)
		: this(ZedGraph.LineBase.Default.Color, 12f, x, y)
	{
	}

	public TextMarker()
		: this(ZedGraph.LineBase.Default.Color, 12f, 0.0, 0.0)
	{
	}

	/// <summary>
	/// Copies every field except the fonts; the copy owns fresh fonts created by the field
	/// initializers.
	/// </summary>
	public TextMarker(TextMarker other)
		: base(other)
	{
		arrowWidth=other.GetArrowWidth();
		isInverted=other.isInverted;
		order=other.order;
		isVisible=other.isVisible;
		angle=other.angle;
		textColor=other.textColor;
		label=other.label;
		subLabel=other.subLabel;
	}

	/// <summary>
	/// The integer written by GetObjectData is read back and discarded. Only the arrow width is
	/// restored, so labels, angle, order and colour keep their defaults.
	/// </summary>
	protected TextMarker(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		info.GetInt32(ResourceStrings.GetString(23525977) );
		arrowWidth=info.GetSingle(ResourceStrings.GetString(23366601) );
	}

	public float GetArrowWidth()
	{
		return arrowWidth;
	}

	public void SetArrowWidth(float value)
	{
		arrowWidth=value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label=value;
	}

	public string GetSubLabel()
	{
		return subLabel;
	}

	public void SetSubLabel(string value)
	{
		subLabel=value;
	}

	public bool GetIsInverted()
	{
		return isInverted;
	}

	public void SetIsInverted(bool value)
	{
		isInverted=value;
	}

	public ushort GetOrder()
	{
		return order;
	}

	public void SetOrder(ushort value)
	{
		order=value;
	}

	public bool GetIsVisible()
	{
		return isVisible;
	}

	public void SetIsVisible(bool value)
	{
		isVisible=value;
	}

	public double GetAngle()
	{
		return angle;
	}

	public void SetAngle(double value)
	{
		angle=value;
	}

	public Color GetTextColor()
	{
		return textColor;
	}

	public void SetTextColor(Color value)
	{
		textColor=value;
		// Keeps the outline colour equal to the text colour.
		GetLine().Color=textColor;
	}

	object ICloneable.Clone()
	{
		return Duplicate();
	}

	public TextMarker Duplicate()
	{
		return new TextMarker(this);
	}

	/// <summary>
	/// The fonts are released only on an explicit dispose. The disposed flag lets the base release
	/// run once, even if this is called again.
	/// </summary>
	protected override void ReleaseResources(bool disposing)
	{
		if (!disposed && disposing)
		{
			if (subLabelFont != null)
			{
				subLabelFont.Dispose();
				subLabelFont=null;
			}
			if (labelFont != null)
			{
				labelFont.Dispose();
				labelFont=null;
			}
		}
		if (!disposed)
		{
			base.ReleaseResources(disposing);
			disposed=true;
		}
	}

	[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
		// Writes the integer 11 under the first key, ahead of the width, and the deserializing
		// constructor reads these back by key.
		info.AddValue(ResourceStrings.GetString(23525977) , 11);
		info.AddValue(ResourceStrings.GetString(23366601) , arrowWidth);
	}

	public override void Draw(Graphics g, PaneBase pane, float scaleFactor)
	{
		if (!IsVisible)
		{
			return;
		}
		PointF pointF=Location.TransformTopLeft(pane);
		PointF pointF2=Location.TransformBottomRight(pane);
		// Drawing happens only when both transformed corners fall inside fixed pixel bounds, so
		// off-scale points are skipped.
		if (pointF.X>-10000f && pointF.X<100000f && pointF.Y>-100000f && pointF.Y<100000f && pointF2.X>-10000f && pointF2.X<100000f && pointF2.Y>-100000f && pointF2.Y<100000f)
		{
			float num=arrowWidth;
			Matrix transform=g.Transform;
			// Translating makes the anchor the origin, so the polygons below are built in local
			// coordinates.
			g.TranslateTransform(pointF.X, pointF.Y);
			Pen pen=line.GetPen(pane, scaleFactor);
			try
			{
				// The outline is a closed triangle with its tip at (0,0) and its base arrowWidth
				// above. For example, a width of 12 gives corners (6,-12) and (-6,-12).
				PointF[] array=new PointF[4];
				float num2=num/2f;
				array[0].Y=0f;
				array[0].X=0f;
				array[1].Y=0f-num;
				array[1].X=num2;
				array[2].Y=0f-num;
				array[2].X=0f-num2;
				array[3]=array[0];
				// This second polygon is a slightly larger shape filled white before the outline
				// is drawn. It leaves a one-pixel light border that separates the marker from the
				// plot beneath.
				PointF[] array2=new PointF[5];
				array2[0].Y=1f;
				array2[0].X=1f;
				array2[1].Y=0f-num-1f;
				array2[1].X=num2+1f;
				array2[2].Y=0f-num-1f;
				array2[2].X=0f-num2-1f;
				array2[3].Y=1f;
				array2[3].X=-1f;
				array2[4]=array2[0];
				using (SolidBrush solidBrush=new SolidBrush(Color.White))
				{
					g.FillPolygon(solidBrush, array2);
				}
				g.DrawPolygon(pen, array);
				if (!string.IsNullOrEmpty(label))
				{
					using (StringFormat stringFormat=new StringFormat())
					{
						stringFormat.Alignment=StringAlignment.Center;
						using (SolidBrush brush=new SolidBrush(textColor))
						{
							// The label is centred in the rectangle spanning the triangle's width
							// and height. The sub-label is drawn only when a label is present.
							g.DrawString(label, labelFont, brush, new RectangleF(0f-num2, 0f-num, 2f*num2, num), stringFormat);
							if (!string.IsNullOrEmpty(subLabel))
							{
								// The sub-label is centred on the anchor at four widths up, which
								// is 48 pixels for a width of 12.
								g.DrawString(subLabel, subLabelFont, brush, 0f, -4*num, stringFormat);
							}
						}
					}
				}
			}
			finally
			{
				((IDisposable)pen)?.Dispose();
			}
			// Restores the transform saved before translating, so later drawing on g is not
			// shifted.
			g.Transform=transform;
		}
	}
}
