/*
 * A graph object that draws a straight line segment between two points on a pane. The first point
 * is stored as the location and the second as its width and height offsets. Drawing, hit testing
 * and image-map coordinates each transform that location to pixels through the pane, and the pen
 * comes from the held LineBase. Copies get a LineBase of their own. Serialization writes a schema
 * number ahead of the line.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;

[Serializable]
internal class ArrowItem : GraphObj, ICloneable, ISerializable, IDisposable
{
	/// <summary>
	/// Source of the pen used by Draw; SetLine and ReleaseResources can replace it or set it to
	/// null.
	/// </summary>
	[CLSCompliant(false)]
	protected LineBase line;

	private bool disposed;

	/// <summary>
	/// Width and height are stored as offsets, so (1,2) to (4,6) gives a location at 1,2 sized 3 by
	/// 4. Top-left alignment keeps the first point at the location's anchor.
	/// </summary>
	public ArrowItem(Color color, double x, double y, double x2, double y2)
		: base(x, y, x2 - x, y2 - y)
	{
		line = new LineBase(color);
		Location.AlignH = AlignH.Left;
		Location.AlignV = AlignV.Top;
	}

	public ArrowItem(double x, double y, double x2, double y2)
		: this(LineBase.Default.Color, x, y, x2, y2)
	{
	}

	public ArrowItem()
		: this(LineBase.Default.Color, 0.0, 0.0, 1.0, 1.0)
	{
	}

	public ArrowItem(ArrowItem rhs)
		: base(rhs)
	{
		// Builds a new LineBase from the rhs line instead of sharing the reference.
		line = new LineBase(rhs.line);
	}

	protected ArrowItem(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		// The stored schema number is read but not checked. Its key must match the one
		// GetObjectData writes.
		info.GetInt32(ResourceStrings.GetString(23525902));
		line = (LineBase)info.GetValue(ResourceStrings.GetString(23524698), typeof(LineBase));
	}

	public LineBase GetLine()
	{
		return line;
	}

	public void SetLine(LineBase value)
	{
		line = value;
	}

	public void Dispose()
	{
		ReleaseResources(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// The disposed flag makes the body run once. The line reference is cleared only when called
	/// with true.
	/// </summary>
	protected virtual void ReleaseResources(bool disposeManagedResources)
	{
		if (!disposed)
		{
			if (disposeManagedResources && line != null)
			{
				line = null;
			}
			disposed = true;
		}
	}

	object ICloneable.Clone()
	{
		return Copy();
	}

	public ArrowItem Copy()
	{
		return new ArrowItem(this);
	}

	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
		info.AddValue(ResourceStrings.GetString(23525902), 11);
		info.AddValue(ResourceStrings.GetString(23524698), line);
	}

	public override void Draw(Graphics g, PaneBase pane, float scaleFactor)
	{
		PointF pixPos = Location.TransformTopLeft(pane);
		PointF pixPos2 = Location.TransformBottomRight(pane);
		// Draws only when both transformed corners fall inside fixed pixel bounds, which keeps
		// extreme coordinates away from GDI+.
		if (pixPos.X > -10000f && pixPos.X < 100000f && pixPos.Y > -100000f && pixPos.Y < 100000f && pixPos2.X > -10000f && pixPos2.X < 100000f && pixPos2.Y > -100000f && pixPos2.Y < 100000f)
		{
			float dy = pixPos2.Y - pixPos.Y;
			float dx = pixPos2.X - pixPos.X;
			// The segment is drawn along the x axis of a rotated frame, with the angle in degrees
			// from atan2 and the length from Pythagoras. For dx=3 and dy=4 that is about 53.13
			// degrees and a length of 5.
			float num = (float)Math.Atan2(dy, dx) * 180f / 3.1415927f;
			float drawingLength = (float)Math.Sqrt((double)dx * (double)dx + (double)dy * (double)dy);
			// The prior transform is saved and restored after drawing so the translate and rotate
			// do not carry into later drawing on g.
			Matrix transform = g.Transform;
			g.TranslateTransform(pixPos.X, pixPos.Y);
			g.RotateTransform(num);
			using (Pen outPen = line.GetPen(pane, scaleFactor))
			{
				g.DrawLine(outPen, 0f, 0f, drawingLength, 0f);
			}
			g.Transform = transform;
		}
	}

	public override bool PointInBox(PointF ptF, PaneBase pane, Graphics g, float scaleFactor)
	{
		// The base bounding-box test rejects far points first. Only then is the exact segment
		// tested.
		if (!base.PointInBox(ptF, pane, g, scaleFactor))
		{
			return false;
		}
		PointF pt = _location.TransformTopLeft(pane);
		PointF pt2 = _location.TransformBottomRight(pane);
		// A pen twice the nearest tolerance wide makes the outline test accept points within that
		// tolerance on either side of the segment.
		using (Pen pen = new Pen(Color.Black, (float)GraphPane.Default.NearestTol * 2f))
		{
			using (GraphicsPath graphicsPath = new GraphicsPath())
			{
				graphicsPath.AddLine(pt, pt2);
				return graphicsPath.IsOutlineVisible(ptF, pen);
			}
		}
	}

	public override void GetCoords(PaneBase pane, Graphics g, float scaleFactor, out string shape, out string coords)
	{
		RectangleF rect = _location.TransformRect(pane);
		using (Matrix matrix = new Matrix())
		{
			if (rect.Right == 0f)
			{
				rect.Width = 1f;
			}
			// The four corners form a band from y=3 to y=-3 around the segment's length, rotated
			// by the segment's angle and shifted by the rectangle's top-left.
			float angle = (float)Math.Atan((rect.Top - rect.Bottom) / (rect.Left - rect.Right));
			matrix.Rotate(angle * 180f / 3.1415927f);
			matrix.Translate(0f - rect.Left, 0f - rect.Top);
			PointF[] array = new PointF[4]
			{
				new PointF(0f, 3f),
				new PointF(rect.Width, 3f),
				new PointF(rect.Width, -3f),
				new PointF(0f, -3f)
			};
			matrix.TransformPoints(array);
			shape = ResourceStrings.GetString(23524687);
			// The coords string lists the four transformed corners as x,y pairs in order.
			coords = string.Format(ResourceStrings.GetString(23524660), array[0].X, array[0].Y, array[1].X, array[1].Y, array[2].X, array[2].Y, array[3].X, array[3].Y);
		}
	}
}
