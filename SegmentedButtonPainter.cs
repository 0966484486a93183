/*
 * Paints a toggle switch with GDI+ onto a caller-supplied Graphics. It draws a rounded gradient
 * frame, two coloured sections with shaded inner edges and optional image or text, and a knob
 * whose colours follow the owner's pressed and hovered state. Colours and shape values are plain
 * fields filled in by the constructor and exposed through get/set pairs, and every paint method
 * reads them on each call. Each colour is converted to grayscale when the owner is disabled and
 * GrayWhenDisabled is set. Knob size and default bounds come from the owner's height and
 * ButtonPosition.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Drawing.Drawing2D;

/// <summary>
/// Paints a two-section switch: a rounded background, left and right coloured sections, and the
/// knob drawn by DrawContent. DrawBackground builds the clip path that both section painters use,
/// so it should run before them in each paint pass. The painter owns that path and Dispose releases
/// it.
/// </summary>
sealed class SegmentedButtonPainter : RendererBase, IDisposable
{
	#region Colors

	/// <summary>
	/// Stops of the vertical gradient that fills the outermost rounded shape in DrawBackground,
	/// running from top to bottom.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color fillTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color fillBottom;

	/// <summary>
	/// Gradient stops for the second background layer, which is drawn 1px inside the outer fill.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color innerTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color innerBottom;

	/// <summary>
	/// Vertical gradient stops for the section left of the knob. rightTop and rightBottom play the
	/// same role for the right section.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color leftTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color leftBottom;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color rightTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color rightBottom;

	/// <summary>
	/// Knob outline gradient in the normal state. altBorder* replaces it while hovered and
	/// hotBorder* while pressed. Pressed wins when both flags are set.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color borderTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color borderBottom;

	/// <summary>
	/// The knob face is filled as an upper and a lower half, each with its own vertical gradient.
	/// These four fields are the normal-state stops, and the alt* and hot* groups below replace
	/// them while hovered or pressed.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color topHalfTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color topHalfBottom;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color bottomHalfTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color bottomHalfBottom;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color altBorderTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color altBorderBottom;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color altTopHalfTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color altTopHalfBottom;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color altBottomHalfTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color altBottomHalfBottom;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color hotBorderTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color hotBorderBottom;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color hotTopHalfTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color hotTopHalfBottom;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color hotBottomHalfTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color hotBottomHalfBottom;

	/// <summary>
	/// Horizontal gradient laid over the strip at the inner edge of each section. With the
	/// defaults, alpha runs from 50 at this end down to 0.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color hotFillTop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Color hotFillBottom;

	#endregion

	#region Shape

	/// <summary>
	/// Width of the shaded strip inside each section. The strip also reaches cornerRadius pixels
	/// beyond that edge.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int segmentWidth;

	/// <summary>
	/// Radius for every rounded path. CreateRoundedPath doubles it and clamps the diameter to the
	/// owner's height and width.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int cornerRadius;
	#endregion

	/// <summary>
	/// Rounded path inset 2px from the most recent background bounds, rebuilt on every
	/// DrawBackground. While it is null, the sections clip to plain rectangles and their corners
	/// are not rounded.
	/// </summary>
	private GraphicsPath innerPath = null;

	/// <summary>
	/// All defaults go through the setters. Every colour is opaque except the inner top (alpha 200)
	/// and the hot fill pair (alpha 50 and 0).
	/// </summary>
	public SegmentedButtonPainter()
	{
		this.SetFillTop(Color.FromArgb(255, 197, 199, 201));
		this.SetFillBottom(Color.FromArgb(255, 207, 209, 212));
		this.SetInnerTop(Color.FromArgb(200, 205, 208, 207));

		this.SetInnerBottom(Color.FromArgb(255, 207, 209, 212));
		this.SetLeftTop(Color.FromArgb(255, 61, 110, 6));
		this.SetLeftBottom(Color.FromArgb(255, 93, 170, 9));
		this.SetRightTop(Color.FromArgb(255, 149, 0, 0));
		this.SetRightBottom(Color.FromArgb(255, 198, 0, 0));
		this.SetBorderTop(Color.FromArgb(255, 212, 209, 211));
		this.SetBorderBottom(Color.FromArgb(255, 197, 199, 201));

		this.SetTopHalfTop(Color.FromArgb(255, 252, 251, 252));
		this.SetTopHalfBottom(Color.FromArgb(255, 247, 247, 247));
		this.SetBottomHalfTop(Color.FromArgb(255, 233, 233, 233));
		this.SetBottomHalfBottom(Color.FromArgb(255, 225, 225, 225));
		this.SetAltBorderTop(Color.FromArgb(255, 212, 207, 209));
		this.SetAltBorderBottom(Color.FromArgb(255, 223, 223, 223));

		this.SetAltTopHalfTop(Color.FromArgb(255, 240, 239, 240));
		this.SetAltTopHalfBottom(Color.FromArgb(255, 235, 235, 235));
		this.SetAltBottomHalfTop(Color.FromArgb(255, 221, 221, 221));
		this.SetAltBottomHalfBottom(Color.FromArgb(255, 214, 214, 214));

		this.SetHotBorderTop(Color.FromArgb(255, 176, 176, 176));
		this.SetHotBorderBottom(Color.FromArgb(255, 176, 176, 176));

		this.SetHotTopHalfTop(Color.FromArgb(255, 189, 188, 189));
		this.SetHotTopHalfBottom(Color.FromArgb(255, 185, 185, 185));
		this.SetHotBottomHalfTop(Color.FromArgb(255, 175, 175, 175));
		this.SetHotBottomHalfBottom(Color.FromArgb(255, 169, 169, 169));

		this.SetHotFillTop(Color.FromArgb(50, 0, 0, 0));
		this.SetHotFillBottom(Color.FromArgb(0, 0, 0, 0));

		this.SetSegmentWidth(7);
		this.SetCornerRadius(6);
	}

	/// <summary>
	/// Releases only the cached innerPath. Paths built during painting are disposed inside the
	/// methods that create them.
	/// </summary>
	public void Dispose()
	{
		 if (this.innerPath != null)
		 {
			 this.innerPath.Dispose();
		 }
	}

	#region Colors

	/// <summary>
	/// The accessors below only read or assign a field, with no validation or repaint. A new value
	/// shows at the next paint pass that reads it.
	/// </summary>
	public Color GetFillTop()
	{
		return this.fillTop;
	}
	public void SetFillTop(Color value)
	{
		this.fillTop = value;
	}

	public Color GetFillBottom()
	{
		return this.fillBottom;
	}
	public void SetFillBottom(Color value)
	{
		this.fillBottom = value;
	}

	public Color GetInnerTop()
	{
		return this.innerTop;
	}
	public void SetInnerTop(Color value)
	{
		this.innerTop = value;
	}

	public Color GetInnerBottom()
	{
		return this.innerBottom;
	}
	public void SetInnerBottom(Color value)
	{
		this.innerBottom = value;
	}

	public Color GetLeftTop()
	{
		return this.leftTop;
	}
	public void SetLeftTop(Color value)
	{
		this.leftTop = value;
	}

	public Color GetLeftBottom()
	{
		return this.leftBottom;
	}
	public void SetLeftBottom(Color value)
	{
		this.leftBottom = value;
	}

	public Color GetRightTop()
	{
		return this.rightTop;
	}
	public void SetRightTop(Color value)
	{
		this.rightTop = value;
	}
	public Color GetRightBottom()
	{
		return this.rightBottom;
	}
	public void SetRightBottom(Color value)
	{
		this.rightBottom = value;
	}

	public Color GetBorderTop()
	{
		return this.borderTop;
	}
	public void SetBorderTop(Color value)
	{
		this.borderTop = value;
	}
	public Color GetBorderBottom()
	{
		return this.borderBottom;
	}
	public void SetBorderBottom(Color value)
	{
		this.borderBottom = value;
	}

	public Color GetTopHalfTop()
	{
		return this.topHalfTop;
	}
	public void SetTopHalfTop(Color value)
	{
		this.topHalfTop = value;
	}
	public Color GetTopHalfBottom()
	{
		return this.topHalfBottom;
	}
	public void SetTopHalfBottom(Color value)
	{
		this.topHalfBottom = value;
	}

	public Color GetBottomHalfTop()
	{
		return this.bottomHalfTop;
	}
	public void SetBottomHalfTop(Color value)
	{
		this.bottomHalfTop = value;
	}
	public Color GetBottomHalfBottom()
	{
		return this.bottomHalfBottom;
	}
	public void SetBottomHalfBottom(Color value)
	{
		this.bottomHalfBottom = value;
	}

	public Color GetAltBorderTop()
	{
		return this.altBorderTop;
	}
	public void SetAltBorderTop(Color value)
	{
		this.altBorderTop = value;
	}
	public Color GetAltBorderBottom()
	{
		return this.altBorderBottom;
	}
	public void SetAltBorderBottom(Color value)
	{
		this.altBorderBottom = value;
	}

	public Color GetAltTopHalfTop()
	{
		return this.altTopHalfTop;
	}
	public void SetAltTopHalfTop(Color value)
	{
		this.altTopHalfTop = value;
	}
	public Color GetAltTopHalfBottom()
	{
		return this.altTopHalfBottom;
	}
	public void SetAltTopHalfBottom(Color value)
	{
		this.altTopHalfBottom = value;
	}

	public Color GetAltBottomHalfTop()
	{
		return this.altBottomHalfTop;
	}
	public void SetAltBottomHalfTop(Color value)
	{
		this.altBottomHalfTop = value;
	}
	public Color GetAltBottomHalfBottom()
	{
		return this.altBottomHalfBottom;
	}
	public void SetAltBottomHalfBottom(Color value)
	{
		this.altBottomHalfBottom = value;
	}

	public Color GetHotBorderTop()
	{
		return this.hotBorderTop;
	}
	public void SetHotBorderTop(Color value)
	{
		this.hotBorderTop = value;
	}
	public Color GetHotBorderBottom()
	{
		return this.hotBorderBottom;
	}
	public void SetHotBorderBottom(Color value)
	{
		this.hotBorderBottom = value;
	}

	public Color GetHotTopHalfTop()
	{
		return this.hotTopHalfTop;
	}
	public void SetHotTopHalfTop(Color value)
	{
		this.hotTopHalfTop = value;
	}
	public Color GetHotTopHalfBottom()
	{
		return this.hotTopHalfBottom;
	}
	public void SetHotTopHalfBottom(Color value)
	{
		this.hotTopHalfBottom = value;
	}

	public Color GetHotBottomHalfTop()
	{
		return this.hotBottomHalfTop;
	}
	public void SetHotBottomHalfTop(Color value)
	{
		this.hotBottomHalfTop = value;
	}
	public Color GetHotBottomHalfBottom()
	{
		return this.hotBottomHalfBottom;
	}
	public void SetHotBottomHalfBottom(Color value)
	{
		this.hotBottomHalfBottom = value;
	}

	public Color GetHotFillTop()
	{
		return this.hotFillTop;
	}
	public void SetHotFillTop(Color value)
	{
		this.hotFillTop = value;
	}

	public Color GetHotFillBottom()
	{
		return this.hotFillBottom;
	}
	public void SetHotFillBottom(Color value)
	{
		this.hotFillBottom = value;
	}
	#endregion

	#region Shape
	/// <summary>
	/// Shape values are stored unchecked, so zero or negative values reach the geometry code as
	/// they are.
	/// </summary>
	public int GetSegmentWidth()
	{
		return this.segmentWidth;
	}
	public void SetSegmentWidth(int value)
	{
		this.segmentWidth = value;
	}

	public int GetCornerRadius()
	{
		return this.cornerRadius;
	}
	public void SetCornerRadius(int value)
	{
		this.cornerRadius = value;
	}
	#endregion

	#region Painting

	/// <summary>
	/// Paints two nested rounded gradients, one on bounds and one 1px inside it, then caches a path
	/// inset 2px for the section painters to clip against. Example: bounds (0,0,60,20) gives an
	/// inner layer of (1,1,58,18) and innerPath over (2,2,56,16).
	/// </summary>
	public override void DrawBackground(Graphics graphics, Rectangle bounds)
	{
		// The quality modes are set on the caller's Graphics and are not restored, so they stay in
		// effect for any later drawing on that object.
		graphics.SmoothingMode = SmoothingMode.HighQuality;
		graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
		graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

		using (GraphicsPath path = this.CreateRoundedPath(bounds, GetCornerRadius()))
		{
			// Each layer is clipped to its own path and then cleared with ResetClip. This also
			// drops any clip the caller had set on this Graphics.
			graphics.SetClip(path);

			// Grayscale applies only when the owner is disabled and GrayWhenDisabled is true. A
			// disabled owner with the flag off keeps its full colours.
			Color topColor = (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) ? ColorExtensions.ToGrayscale(this.GetFillTop()) : this.GetFillTop();
			Color bottomColor = (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) ? ColorExtensions.ToGrayscale(this.GetFillBottom()) : this.GetFillBottom();
			using (Brush brush = new LinearGradientBrush(bounds, topColor, bottomColor, LinearGradientMode.Vertical))
			{
				graphics.FillPath(brush, path);
			}

			graphics.ResetClip();
		}

		Rectangle innerRect = new Rectangle(bounds.X + 1, bounds.Y + 1, bounds.Width - 2, bounds.Height - 2);
		using (GraphicsPath path = this.CreateRoundedPath(innerRect, GetCornerRadius()))
		{
			graphics.SetClip(path);

			Color topColor = (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) ? ColorExtensions.ToGrayscale(this.GetInnerTop()) : this.GetInnerTop();
			Color bottomColor = (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) ? ColorExtensions.ToGrayscale(this.GetInnerBottom()) : this.GetInnerBottom();
			// The brush spans the outer bounds rather than innerRect, so the ends of the inner
			// gradient lie 1px outside the shape it fills.
			using (Brush brush = new LinearGradientBrush(bounds, topColor, bottomColor, LinearGradientMode.Vertical))
			{
				graphics.FillPath(brush, path);
			}

			graphics.ResetClip();
		}
		Rectangle rect = new Rectangle(bounds.X + 2, bounds.Y + 2, bounds.Width - 4, bounds.Height - 4);
		// The previous path is disposed before it is replaced, so repeated paint passes leave only
		// one live path in innerPath.
		if (this.innerPath != null)
		{
			this.innerPath.Dispose();
		}
		this.innerPath = this.CreateRoundedPath(rect, GetCornerRadius());
	}

	/// <summary>
	/// Fills the left section and shades its right edge. It then draws LeftImage, or LeftText only
	/// when there is no image. The fill extends half a knob diameter past bounds: with Height 20
	/// the diameter is 32, so fillRect is bounds.Width + 16 wide.
	/// </summary>
	public override void DrawLeftSide(Graphics graphics, Rectangle bounds, int totalWidth)
	{
		//Smoothing mode
		graphics.SmoothingMode = SmoothingMode.HighQuality;
		graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
		graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
		//Fill
		int width = this.GetKnobDiameter();
		int sectionWidth = bounds.Width + width / 2;

		Rectangle fillRect = new Rectangle(bounds.X, bounds.Y, sectionWidth, bounds.Height);

		Color topColor = (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) ? ColorExtensions.ToGrayscale(this.GetLeftTop()) : this.GetLeftTop();
		Color bottomColor = (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) ? ColorExtensions.ToGrayscale(this.GetLeftBottom()) : this.GetLeftBottom();
		// When innerPath exists, the fill is limited to both the rounded interior and fillRect.
		// Before any DrawBackground call it is clipped to fillRect alone, and the corners stay
		// square.
		if (this.innerPath != null)
		{
			graphics.SetClip(this.innerPath);
			graphics.IntersectClip(fillRect);
		}
		else
		{
			graphics.SetClip(fillRect);
		}
		using(Brush brush = new LinearGradientBrush(fillRect, topColor, bottomColor, LinearGradientMode.Vertical))
		{
			graphics.FillRectangle(brush, fillRect);
		}
		graphics.ResetClip();

		Rectangle edgeRect = default(Rectangle);
		// Example: a section right edge at 40, with segmentWidth 7 and cornerRadius 6, gives a
		// strip from x 33 to 46, of which 6px lies past the section's end.
		edgeRect.X = bounds.X + bounds.Width - GetSegmentWidth();
		edgeRect.Y = bounds.Y;
		edgeRect.Width = GetSegmentWidth() + GetCornerRadius();
		edgeRect.Height = bounds.Height;

		if (this.innerPath != null)
		{
			graphics.SetClip(this.innerPath);
			graphics.IntersectClip(edgeRect);
		}
		else
		{
			graphics.SetClip(edgeRect);
		}
		// HotFillBottom is the start colour at the strip's left end and HotFillTop sits at its
		// right end. With the defaults the shade therefore grows toward the section's right edge.
		using(Brush brush2 = new LinearGradientBrush(edgeRect, this.GetHotFillBottom(), this.GetHotFillTop(), LinearGradientMode.Horizontal))
		{
			graphics.FillRectangle(brush2, edgeRect);
		}
		graphics.ResetClip();

		//Image and Text
		if (GetOwner().LeftImage != null || !string.IsNullOrEmpty(GetOwner().LeftText))
		{
			// The content box is totalWidth - 1 wide and always ends at bounds.X + bounds.Width.
			// As the section narrows, its content slides left and is clipped rather than squeezed.
			// Example: bounds (0,0,30,20) with totalWidth 50 gives X = 1 - 20 = -19 and width 49.
			// Y is fixed at 1 and the height comes from the owner, not from bounds.
			RectangleF rect = new RectangleF(bounds.X + 1 - (totalWidth - bounds.Width), 1f, totalWidth - 1, GetOwner().Height - 2);
			if (this.innerPath != null)
			{
				graphics.SetClip(this.innerPath);
				graphics.IntersectClip(rect);
			}
			else
			{
				graphics.SetClip(rect);
			}

			if (GetOwner().LeftImage != null)
			{
				//Image
				Size imageSize = GetOwner().LeftImage.Size;
				int xpos = (int)rect.X;
				Rectangle imageRect;

				// With LeftImageResize set, the image is drawn at the size ComputeFitSize returns
				// for the content box. Otherwise it keeps its pixel size and may be clipped.
				if (GetOwner().LeftImageResize)
				{
					Size available = new Size((int)rect.Width, (int)rect.Height);
					Size fitSize = ImageUtilities.ComputeFitSize(imageSize, available);
					// Center centres the image horizontally, and Near puts it flush with the box's
					// right end. Any other value leaves it at the box's left edge.
					if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
					{
						xpos = (int)(rect.X + (rect.Width - fitSize.Width) / 2f);
					}
					else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
					{
						xpos = (int)(rect.X + rect.Width - fitSize.Width);
					}
					// Vertical centring is truncated by the int cast. For example, a box at Y 1
					// with height 18 and an image 10 high gives 1 + 4 = 5.
					imageRect = new Rectangle(xpos, (int)(rect.Y + (rect.Height - fitSize.Height) / 2f), fitSize.Width, fitSize.Height);

					if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
					{
						// The disabled branch draws the whole source image, in pixel units,
						// through the grayscale image attributes.
						graphics.DrawImage(GetOwner().LeftImage, imageRect, 0, 0, GetOwner().LeftImage.Width, GetOwner().LeftImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
					}
					else
					{
						graphics.DrawImage(GetOwner().LeftImage, imageRect);
					}
				}
				else
				{
					if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
					{
						xpos = (int)(rect.X + (rect.Width - imageSize.Width) / 2f);
					}
					else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
					{
						xpos = (int)(rect.X + rect.Width - imageSize.Width);
					}
					imageRect = new Rectangle(xpos, (int)(rect.Y + (rect.Height - imageSize.Height) / 2f), imageSize.Width, imageSize.Height);

					if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
					{
						graphics.DrawImage(GetOwner().LeftImage, imageRect, 0, 0, GetOwner().LeftImage.Width, GetOwner().LeftImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
					}
					else
					{
						// DrawImageUnscaled uses only the rectangle's location and draws at the
						// image's own size.
						graphics.DrawImageUnscaled(GetOwner().LeftImage, imageRect);
					}
				}
			}
			else if (!string.IsNullOrEmpty(GetOwner().LeftText))
			{
				//Normal text
				SizeF textSize = graphics.MeasureString(GetOwner().LeftText, GetOwner().LeftFont);
				// Text follows the same alignment rule as the image. Its position comes from the
				// MeasureString size of LeftText in LeftFont.
				float xpos2 = rect.X;

				if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
				{
					xpos2 = rect.X + (rect.Width - (float)textSize.Width) / 2f;
				}
				else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
				{
					xpos2 = rect.X + rect.Width - (float)textSize.Width;
				}

				// The layout rectangle is exactly the measured size, so the aligned position
				// decides where DrawString places the text.
				RectangleF rect2 = new RectangleF(xpos2, rect.Y + (rect.Height - (float)textSize.Height) / 2f, textSize.Width, textSize.Height);

				Color color = GetOwner().LeftForeColor;
				if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
				{
					color = ColorExtensions.ToGrayscale(color);
				}
				using (Brush brush3 = new SolidBrush(color))
				{
					graphics.DrawString(GetOwner().LeftText, GetOwner().LeftFont, brush3, rect2);
				}
			}
			// The clip is reset only inside this branch, which is the only place in this block
			// that sets one.
			graphics.ResetClip();
		}
	}

	/// <summary>
	/// Mirrors DrawLeftSide for the section right of the knob, using Right* properties.
	/// </summary>
	public override void DrawRightSide(Graphics graphics, Rectangle bounds, int totalWidth)
	{
		//Smoothing mode
		graphics.SmoothingMode = SmoothingMode.HighQuality;
		graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
		graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
		//Fill
		 int width = this.GetKnobDiameter();
		int sectionWidth = bounds.Width + width / 2;

		// Unlike the left fill, this one starts half a knob diameter before bounds.X. Its extra
		// width therefore lies on the section's left, under the knob.
		Rectangle fillRect = new Rectangle(bounds.X - width / 2, bounds.Y, sectionWidth, bounds.Height);

		Color topColor = (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) ? ColorExtensions.ToGrayscale(this.GetRightTop()) : this.GetRightTop();
		Color bottomColor = (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) ? ColorExtensions.ToGrayscale(this.GetRightBottom()) : this.GetRightBottom();
		if (this.innerPath != null)
		{
			graphics.SetClip(this.innerPath);
			graphics.IntersectClip(fillRect);
		}
		else
		{
			graphics.SetClip(fillRect);
		}
		using(Brush brush = new LinearGradientBrush(fillRect, topColor, bottomColor, LinearGradientMode.Vertical))
		{
			graphics.FillRectangle(brush, fillRect);
		}
		graphics.ResetClip();

		Rectangle edgeRect = default(Rectangle);
		// The strip starts cornerRadius pixels before bounds.X and ends segmentWidth pixels after
		// it. With X 40 and the defaults it covers x 34 to 47.
		edgeRect.X = bounds.X - this.GetCornerRadius();
		edgeRect.Y = bounds.Y;
		edgeRect.Width = GetSegmentWidth() + GetCornerRadius();
		edgeRect.Height = bounds.Height;

		if (innerPath != null)
		{
			graphics.SetClip(innerPath);
			graphics.IntersectClip(edgeRect);
		}
		else
		{
			graphics.SetClip(edgeRect);
		}
		// The colour order is the reverse of the left side's, so HotFillTop sits at the end of the
		// strip that lies before bounds.X.
		using(Brush brush2 = new LinearGradientBrush(edgeRect, this.GetHotFillTop(), this.GetHotFillBottom(), LinearGradientMode.Horizontal))
		{
			graphics.FillRectangle(brush2, edgeRect);
		}
		graphics.ResetClip();

		//Image and Text
		if (GetOwner().RightImage != null || !string.IsNullOrEmpty(GetOwner().RightText))
		{
			// The content box starts at bounds.X and is totalWidth - 1 wide. On a narrow section
			// the content therefore runs off to the right and is clipped, the opposite direction
			// from the left side.
			RectangleF rect = new RectangleF((float)bounds.X, 1f, totalWidth - 1, GetOwner().Height - 2);
			if (innerPath != null)
			{
				graphics.SetClip(innerPath);
				graphics.IntersectClip(rect);
			}
			else
			{
				graphics.SetClip(rect);
			}

			if (GetOwner().RightImage != null)
			{
				//Image
				Size imageSize = GetOwner().RightImage.Size;
				int xpos = (int)rect.X;
				Rectangle imageRect;

				if (GetOwner().RightImageResize)
				{
					Size available = new Size((int)rect.Width, (int)rect.Height);
					Size fitSize = ImageUtilities.ComputeFitSize(imageSize, available);
					// On this side Far aligns content to the box's right end and Center centres
					// it. Any other value keeps it at the left edge.
					if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
					{
						xpos = (int)(rect.X + ((rect.Width - fitSize.Width) / 2f));
					}
					else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
					{
						xpos = (int)(rect.X + rect.Width - fitSize.Width);
					}
					imageRect = new Rectangle(xpos, (int)(rect.Y + (rect.Height - fitSize.Height) / 2f), fitSize.Width, fitSize.Height);

					if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
						graphics.DrawImage(GetOwner().RightImage, imageRect, 0, 0, GetOwner().RightImage.Width, GetOwner().RightImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
					else
						graphics.DrawImage(GetOwner().RightImage, imageRect);
				}
				else
				{
					if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
					{
						xpos = (int)(rect.X + ((rect.Width - imageSize.Width) / 2f));
					}
					else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
					{
						xpos = (int)(rect.X + rect.Width - imageSize.Width);
					}
					imageRect = new Rectangle(xpos, (int)(rect.Y + (rect.Height - imageSize.Height) / 2f), imageSize.Width, imageSize.Height);

					if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
						graphics.DrawImage(GetOwner().RightImage, imageRect, 0, 0, GetOwner().RightImage.Width, GetOwner().RightImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
					else
						graphics.DrawImageUnscaled(GetOwner().RightImage, imageRect);
				}
			}
			else if (!string.IsNullOrEmpty(GetOwner().RightText))
			{
				//Normal text
				SizeF textSize = graphics.MeasureString(GetOwner().RightText, GetOwner().RightFont);
				float xpos2 = rect.X;

				// Same rule as for the image: Center centres the text, Far right-aligns it, and
				// anything else starts it at rect.X.
				if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
				{
					xpos2 = rect.X + (rect.Width - (float)textSize.Width) / 2f;
				}
				else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
				{
					xpos2 = rect.X + rect.Width - (float)textSize.Width;
				}

				RectangleF rect2 = new RectangleF(xpos2, rect.Y + (rect.Height - (float)textSize.Height) / 2f, textSize.Width, textSize.Height);

				Color color = GetOwner().RightForeColor;
				if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
				{
					color = ColorExtensions.ToGrayscale(color);
				}
				using (Brush brush3 = new SolidBrush(color))
				{
					graphics.DrawString(GetOwner().RightText, GetOwner().RightFont, brush3, rect2);
				}
			}
			graphics.ResetClip();
		}
	}

	/// <summary>
	/// Paints the knob inside bounds shrunk by 1px: two gradient halves, an outline, then an
	/// optional image. Pressed takes priority over hovered for both face and border colours.
	/// Graying is applied after the state colours are chosen, so a pressed, disabled knob shows the
	/// grayed hot colours.
	/// </summary>
	public override void DrawContent(Graphics graphics, Rectangle bounds)
	{
		graphics.SmoothingMode = SmoothingMode.HighQuality;
		graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
		graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

		Color topStart = this.GetTopHalfTop();
		Color topEnd = this.GetTopHalfBottom();
		Color bottomStart = this.GetBottomHalfTop();
		Color bottomEnd = this.GetBottomHalfBottom();
		Color borderStart;
		Color borderEnd;
		if (GetOwner().IsPressed)
		{
			topStart = this.GetHotTopHalfTop();
			topEnd = this.GetHotTopHalfBottom();
			bottomStart = this.GetHotBottomHalfTop();
			bottomEnd = this.GetHotBottomHalfBottom();
		}
		else if (GetOwner().IsHovered)
		{
			topStart = this.GetAltTopHalfTop();
			topEnd = this.GetAltTopHalfBottom();
			bottomStart = this.GetAltBottomHalfTop();
			bottomEnd = this.GetAltBottomHalfBottom();
		}
		if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
		{
			topStart = ColorExtensions.ToGrayscale(topStart);
			topEnd = ColorExtensions.ToGrayscale(topEnd);
			bottomStart = ColorExtensions.ToGrayscale(bottomStart);
			bottomEnd = ColorExtensions.ToGrayscale(bottomEnd);
		}
		// Inflate changes only this method's copy of the struct, so the caller's rectangle is
		// unchanged.
		bounds.Inflate(-1, -1);
		// Integer division gives any odd pixel to the lower half. For example, height 19 splits
		// into 9 above and 10 below.
		int halfHeight = bounds.Height / 2;
		Rectangle topRect = new Rectangle(bounds.X, bounds.Y, bounds.Width, halfHeight);
		Rectangle bottomRect = new Rectangle(bounds.X, bounds.Y + halfHeight, bounds.Width, bounds.Height - halfHeight);
		using (GraphicsPath path = this.CreateRoundedPath(bounds, GetCornerRadius()))
		{
			graphics.SetClip(path);
			// Each half fills the whole path but is clipped to its own rectangle. Both brushes
			// span the full bounds, so each half shows only its own share of its gradient.
			graphics.IntersectClip(topRect);
			using (Brush brush = new LinearGradientBrush(bounds, topStart, topEnd, LinearGradientMode.Vertical))
			{
				graphics.FillPath(brush, path);
			}

			graphics.ResetClip();
			graphics.SetClip(path);
			graphics.IntersectClip(bottomRect);
			using (Brush brush2 = new LinearGradientBrush(bounds, bottomStart, bottomEnd, LinearGradientMode.Vertical))
			{
				graphics.FillPath(brush2, path);
			}

			graphics.ResetClip();
			// The outline is drawn with the path as the clip, so only the part of the pen stroke
			// inside the path is visible.
			graphics.SetClip(path);
			borderStart = this.GetBorderTop();
			borderEnd = this.GetBorderBottom();
			if (GetOwner().IsPressed)
			{
				borderStart = this.GetHotBorderTop();
				borderEnd = this.GetHotBorderBottom();
			}
			else if (GetOwner().IsHovered)
			{
				borderStart = this.GetAltBorderTop();
				borderEnd = this.GetAltBorderBottom();
			}
			if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
			{
				borderStart = ColorExtensions.ToGrayscale(borderStart);
				borderEnd = ColorExtensions.ToGrayscale(borderEnd);
			}
			using (Brush brush3 = new LinearGradientBrush(bounds, borderStart, borderEnd, LinearGradientMode.Vertical))
			{
				using (Pen pen = new Pen(brush3))
				{
					graphics.DrawPath(pen, path);
				}
			}

			graphics.ResetClip();

			//Image
			Image image = GetOwner().ButtonImage ?? (GetOwner().Checked ? GetOwner().OnButtonImage : GetOwner().OffButtonImage);
			if (image != null)
			{
				graphics.SetClip(path);
				AlignmentKinds.Alignment alignment = ((GetOwner().ButtonImage != null) ? GetOwner().ButtonAlignment : (GetOwner().Checked ? GetOwner().OnButtonAlignment : GetOwner().OffButtonAlignment));
				Size size = image.Size;
				int xpos = bounds.X;
				bool stretch = (GetOwner().ButtonImage != null) ? GetOwner().ButtonScaleImage : (GetOwner().Checked ? GetOwner().OnButtonScaleImage : GetOwner().OffButtonScaleImage);
				if (stretch)
				{
					Size available = bounds.Size;
					Size fitSize = ImageUtilities.ComputeFitSize(size, available);
					// The knob uses the Left/Center/Right alignment kind. Center centres the
					// image, Right puts it flush right, and anything else leaves it at bounds.X.
					if (alignment == AlignmentKinds.Alignment.Center)
					{
						xpos = (int)(bounds.X + ((float)bounds.Width - (float)fitSize.Width) / 2f);
					}
					else if (alignment == AlignmentKinds.Alignment.Right)
					{
						xpos = (int)(bounds.X + (float)bounds.Width - (float)fitSize.Width);
					}
					Rectangle rect = new Rectangle(xpos, (int)(bounds.Y + ((float)bounds.Height - (float)fitSize.Height) / 2f), fitSize.Width, fitSize.Height);
					if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
					{
						graphics.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
					}
					else
					{
						graphics.DrawImage(image, rect);
					}
				}
				else
				{
					if (alignment == AlignmentKinds.Alignment.Center)
					{
						xpos = (int)(bounds.X + ((float)bounds.Width - (float)size.Width) / 2f);
					}
					else if (alignment == AlignmentKinds.Alignment.Right)
					{
						xpos = (int)(bounds.X + (float)bounds.Width - (float)size.Width);
					}
					// For an unscaled image only the position matters. An image larger than the
					// knob is cut off by the path clip.
					Rectangle rect2 = new Rectangle(xpos, (int)(bounds.Y + ((float)bounds.Height - (float)size.Height) / 2f), size.Width, size.Height);
					if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
					{
						graphics.DrawImage(image, rect2, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
					}
					else
					{
						graphics.DrawImageUnscaled(image, rect2);
					}
				}
				graphics.ResetClip();
			}
		}
	}
	#endregion

	#region Geometry
	/// <summary>
	/// Returns a new closed path that the caller owns and must dispose. The diameter is clamped
	/// against the owner's Height and Width, not against rect, so the clamp depends on the owner's
	/// size alone. Example: with an owner of 60x20, radius 6 gives diameter 12 and radius 15 clamps
	/// to 20.
	/// </summary>
	public GraphicsPath CreateRoundedPath(Rectangle rect, int radius)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		int diameter = 2 * radius;
		if (diameter > GetOwner().Height)
		{
			diameter = GetOwner().Height;
		}
		if (diameter > GetOwner().Width)
		{
			diameter = GetOwner().Width;
		}
		// Start angles 180, 270, 0 and 90, each with a 90-degree sweep, trace the top-left,
		// top-right, bottom-right and bottom-left corners in that order. GraphicsPath joins
		// consecutive arcs with straight lines, which form the edges.
		graphicsPath.AddArc(rect.X, rect.Y, diameter, diameter, 180f, 90f);
		graphicsPath.AddArc(rect.X + rect.Width - diameter, rect.Y, diameter, diameter, 270f, 90f);
		graphicsPath.AddArc(rect.X + rect.Width - diameter, rect.Y + rect.Height - diameter, diameter, diameter, 0f, 90f);
		graphicsPath.AddArc(rect.X, rect.Y + rect.Height - diameter, diameter, diameter, 90f, 90f);
		graphicsPath.CloseFigure();
		GraphicsPath result = graphicsPath;
		return result;
	}

	public override int GetKnobDiameter()
	{
		// Depends only on the owner's height and is truncated toward zero. Height 20 gives 32.2,
		// returned as 32, and Height 0 gives 0.
		float scaled = 1.61f * GetOwner().Height;
		int width = (int)scaled;
		return width;
	}

	public override Rectangle GetDefaultBounds()
	{
		// The default bounds are a rectangle as wide as GetKnobDiameter, placed through
		// GetBoundsForWidth.
		int width = this.GetKnobDiameter();
		Rectangle rectangle = this.GetBoundsForWidth(width);
		return rectangle;
	}

	public override Rectangle GetBoundsForWidth(int width)
	{
		// Placed at x = ButtonPosition and y = 0, spanning the owner's full height. The width is
		// used as given, without checks.
		Rectangle rectangle = new Rectangle(GetOwner().ButtonPosition, 0, width, GetOwner().Height);
		Rectangle bounds = rectangle;
		return bounds;
	}
	#endregion
}
