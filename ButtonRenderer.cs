/*
 * Paints, with GDI+, a control made of a rounded background, a left and a right segment, and a
 * rounded knob that shows an image chosen from the owner's state. DrawBackground fills the outer
 * shape and caches an inset outline in innerPath, which DrawLeftSide and DrawRightSide use as the
 * clip for every layer they draw. The segments reach half a knob diameter past their bounds toward
 * the knob and add a shadow strip at their inner ends, while DrawContent paints the knob with its
 * own rounded path. All colours and sizes come from fields read through getters, and each draw
 * method switches to grayscale when the owner is disabled and GrayWhenDisabled is set. Knob width
 * and default bounds come from the owner's height and ButtonPosition.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Gray
/// </summary>
internal sealed class ButtonRenderer : RendererBase, IDisposable {
	#region Fields

	/// <summary>
	/// Solid fill of the outer rounded shape in DrawBackground; the gradient drawn 1 px inside it
	/// leaves only a 1 px rim of this colour visible.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color baseColor;
	/// <summary>
	/// Vertical gradient pair for the area 1 px inside the outer edge in DrawBackground.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color topGradientStart;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color topGradientEnd;
	/// <summary>
	/// Vertical gradient of the left segment body in DrawLeftSide.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color middleGradientStart;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color middleGradientEnd;
	/// <summary>
	/// Vertical gradient of the right segment body in DrawRightSide.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color bottomGradientStart;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color bottomGradientEnd;
	/// <summary>
	/// Knob outline gradient in DrawContent when the owner is neither pressed nor hovered;
	/// pressedStart/End replace it when pressed and sideHighlightStart/End when hovered.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color borderStart;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color borderEnd;
	/// <summary>
	/// Knob fill gradient in the resting state; focusStart/End replace it when pressed and
	/// hoverStart/End when hovered.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color sideStart;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color sideEnd;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color sideHighlightStart;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color sideHighlightEnd;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color hoverStart;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color hoverEnd;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color pressedStart;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color pressedEnd;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color focusStart;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color focusEnd;
	/// <summary>
	/// Both shadow strips fade between shadowColor and clearColor, darkest at the inner ends of the
	/// segments: the right end of the left one and the left end of the right one.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color shadowColor;
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private Color clearColor;
	/// <summary>
	/// How far each shadow strip reaches into its segment; the strip also runs cornerRadius beyond
	/// the segment, so with the defaults it is 7 + 6 = 13 px wide.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private int edgeOverlap;
	/// <summary>
	/// Radius handed to CreateRoundedPath for every rounded shape, which turns it into an arc box
	/// of twice this size.
	/// </summary>
	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	private int cornerRadius;

	/// <summary>
	/// Clip outline owned by this renderer, shared by the segment methods and released in Dispose.
	/// </summary>
	private GraphicsPath innerPath = null;

	#endregion

	/// <summary>
	/// Sets the default palette, a 7 px edge overlap and a 6 px corner radius through the public
	/// setters, so any of them can later be replaced the same way.
	/// </summary>
	public ButtonRenderer() {
#pragma warning disable
		SetBaseColor (Color.FromArgb (255, 106, 106, 106));
		SetTopGradientStart (Color.FromArgb (255, 141, 151, 158));
		SetTopGradientEnd (Color.FromArgb (255, 138, 139, 140));

		SetMiddleGradientStart (Color.FromArgb (255, 61, 99, 119));
		SetMiddleGradientEnd (Color.FromArgb (255, 108, 148, 179));
		SetBottomGradientStart (Color.FromArgb (255, 72, 72, 72));
		SetBottomGradientEnd (Color.FromArgb (255, 85, 85, 85));
		SetBorderStart (Color.FromArgb (255, 165, 167, 169));
		SetBorderEnd (Color.FromArgb (255, 106, 106, 106));
		
		SetSideStart (Color.FromArgb (255, 235, 235, 235));
		SetSideEnd (Color.FromArgb (255, 178, 180, 182));
		SetSideHighlightStart (Color.FromArgb (255, 166, 168, 169));
		SetSideHighlightEnd (Color.FromArgb (255, 169, 171, 173));
		SetHoverStart (Color.FromArgb (255, 223, 224, 224));
		SetHoverEnd (Color.FromArgb (255, 169, 171, 173));
		SetPressedStart (Color.FromArgb (255, 159, 159, 162));
		SetPressedEnd (Color.FromArgb (255, 106, 106, 106));
		SetFocusStart (Color.FromArgb (255, 176, 177, 177));
		SetFocusEnd (Color.FromArgb (255, 133, 135, 136));
		SetShadowColor (Color.FromArgb (50, 0, 0, 0));
		SetClearColor (Color.FromArgb (0, 0, 0, 0));
		
		SetEdgeOverlap (7);
		SetCornerRadius (6);
#pragma warning restore
	}

	#region Properties

	/// <summary>
	/// Releases the cached clip outline if a paint has created one.
	/// </summary>
	public void Dispose () {
		if (innerPath != null) { innerPath.Dispose (); }
    }

	/// <summary>
	/// Plain accessors with no validation; every draw method reads values through the getters, so a
	/// change takes effect on the next paint.
	/// </summary>
	public Color GetBaseColor () { return baseColor; }
	public void SetBaseColor (Color value) { baseColor = value; }

	public Color GetTopGradientStart () { return topGradientStart; }
	public void SetTopGradientStart (Color value) { topGradientStart = value; }

	public Color GetTopGradientEnd () { return topGradientEnd; }
	public void SetTopGradientEnd (Color value) { topGradientEnd = value; }

	public Color GetMiddleGradientStart () { return middleGradientStart; }
	public void SetMiddleGradientStart (Color value) { middleGradientStart = value; }

	public Color GetMiddleGradientEnd () { return middleGradientEnd; }
	public void SetMiddleGradientEnd (Color value) { middleGradientEnd = value; }

	public Color GetBottomGradientStart () { return bottomGradientStart; }
	public void SetBottomGradientStart (Color value) { bottomGradientStart = value; }

	public Color GetBottomGradientEnd () { return bottomGradientEnd; }
	public void SetBottomGradientEnd (Color value) { bottomGradientEnd = value; }

	public Color GetBorderStart () { return borderStart; }
	public void SetBorderStart (Color value) { borderStart = value; }

	public Color GetBorderEnd () { return borderEnd; }
	public void SetBorderEnd (Color value) { borderEnd = value; }

	public Color GetSideStart () { return sideStart; }
	public void SetSideStart (Color value) { sideStart = value; }

	public Color GetSideEnd () { return sideEnd; }
	public void SetSideEnd (Color value) { sideEnd = value; }

	public Color GetSideHighlightStart () { return sideHighlightStart; }
	public void SetSideHighlightStart (Color value) { sideHighlightStart = value; }

	public Color GetSideHighlightEnd () { return sideHighlightEnd; }
	public void SetSideHighlightEnd (Color value) { sideHighlightEnd = value; }

	public Color GetHoverStart () { return hoverStart; }
	public void SetHoverStart (Color value) { hoverStart = value; }

	public Color GetHoverEnd () { return hoverEnd; }
	public void SetHoverEnd (Color value) { hoverEnd = value; }

	public Color GetPressedStart () { return pressedStart; }
	public void SetPressedStart (Color value) { pressedStart = value; }

	public Color GetPressedEnd () { return pressedEnd; }
	public void SetPressedEnd (Color value) { pressedEnd = value; }

	public Color GetFocusStart () { return focusStart; }
	public void SetFocusStart (Color value) { focusStart = value; }

	public Color GetFocusEnd () { return focusEnd; }
	public void SetFocusEnd (Color value) { focusEnd = value; }

	public Color GetShadowColor () { return shadowColor; }
	public void SetShadowColor (Color value) { shadowColor = value; }

	public Color GetClearColor () { return clearColor; }
	public void SetClearColor (Color value) { clearColor = value; }

	public int GetEdgeOverlap () { return edgeOverlap; }
	public void SetEdgeOverlap (int value) { edgeOverlap = value; }

	public int GetCornerRadius () { return cornerRadius; }
	public void SetCornerRadius (int value) { cornerRadius = value; }

	#endregion

	#region Draw

	/// <summary>
	/// Paints the outer shape in two layers: a solid fill of the full rounded bounds and, 1 px
	/// inside it, a vertical gradient.
	/// </summary>
	public override void DrawBackground (Graphics graphics, Rectangle bounds) {
		// Smooth
		graphics.SmoothingMode = SmoothingMode.HighQuality;
		// Each draw method sets these Graphics options itself, so each renders the same whether or
		// not another ran before it.
		graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
		graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
		
		// Solid Background
		using (GraphicsPath gp1 = CreateRoundedPath (bounds, GetCornerRadius ())) {
			graphics.SetClip (gp1);
			using (Brush TheBrush = new SolidBrush (!GetOwner().Enabled && GetOwner().GrayWhenDisabled ? ColorExtensions.ToGrayscale (GetBaseColor ()) : GetBaseColor ())) { graphics.FillPath (TheBrush, gp1); }
			graphics.ResetClip ();
		}

		// Gradient Background
		using (GraphicsPath gp2 = CreateRoundedPath (new Rectangle (bounds.X + 1, bounds.Y + 1, bounds.Width - 2, bounds.Height - 2), GetCornerRadius ())) {
			graphics.SetClip (gp2);
			// The gradient brush spans the full bounds rather than the inset rectangle, so its
			// start and end colours sit 1 px outside the filled shape.
			using (Brush TheBrush = new LinearGradientBrush (bounds, !GetOwner().Enabled && GetOwner().GrayWhenDisabled ? ColorExtensions.ToGrayscale (GetTopGradientStart ()) : GetTopGradientStart (), !GetOwner().Enabled && GetOwner().GrayWhenDisabled ? ColorExtensions.ToGrayscale (GetTopGradientEnd ()) : GetTopGradientEnd (), LinearGradientMode.Vertical)) { graphics.FillPath (TheBrush, gp2); }
			graphics.ResetClip ();
		}

		if (innerPath != null) { innerPath.Dispose (); }
		// The inner outline is cached 2 px inside bounds and used as the clip by the segment
		// methods. The previous path is disposed first so repeated paints do not pile up
		// undisposed paths. This must run before DrawLeftSide and DrawRightSide for the same
		// bounds. Otherwise they clip to an outdated outline or, before the first call, only to
		// their own rectangle.
		innerPath = CreateRoundedPath (new Rectangle (bounds.X + 2, bounds.Y + 2, bounds.Width - 4, bounds.Height - 4), GetCornerRadius ());
	}

	/// <summary>
	/// Paints the left segment: a gradient body, a shadow strip at its right end, then the left
	/// image or, when there is none, the left text. Every layer is clipped to innerPath intersected
	/// with the layer's own rectangle. segmentWidth is the width the content is laid out in; bounds
	/// may be narrower.
	/// </summary>
	public override void DrawLeftSide (Graphics graphics, Rectangle bounds, int segmentWidth) {
		// Smooth
		graphics.SmoothingMode = SmoothingMode.HighQuality;
		graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
		graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

		int first, fade, ove;

		Rectangle tab, tabLast;
		float textWidth;

		Color NormalColor1;
		Color NormalColor2;
		Brush TheBrush;

		fade = GetKnobDiameter ();
		// The body runs half a knob diameter past the right of bounds; e.g. owner height 24 gives
		// a diameter of 35, so the tab is bounds.Width + 17 wide, starting at bounds.X.
		ove = bounds.Width + fade / 2;
		tab = new Rectangle (bounds.X, bounds.Y, ove, bounds.Height);

		NormalColor1 = !GetOwner().Enabled && GetOwner().GrayWhenDisabled ? ColorExtensions.ToGrayscale (GetMiddleGradientStart ()) : GetMiddleGradientStart ();
		NormalColor2 = !GetOwner().Enabled && GetOwner().GrayWhenDisabled ? ColorExtensions.ToGrayscale (GetMiddleGradientEnd ()) : GetMiddleGradientEnd ();

		if (innerPath != null) { graphics.SetClip (innerPath); graphics.IntersectClip (tab); } else { graphics.SetClip (tab); }
		{
			TheBrush = new LinearGradientBrush (tab, NormalColor1, NormalColor2, LinearGradientMode.Vertical);
			graphics.FillRectangle (TheBrush, tab);
			TheBrush.Dispose ();
		}
		graphics.ResetClip ();

		// Last Tab
		tabLast = new Rectangle ();
		// The strip starts edgeOverlap inside the right edge and runs cornerRadius past it; with
		// the defaults and bounds from x 0 to 40 it covers x 33 to 46, fading from clearColor to
		// shadowColor left to right.
		tabLast.X = bounds.X + bounds.Width - GetEdgeOverlap ();
		tabLast.Y = bounds.Y;
		tabLast.Width = GetEdgeOverlap () + GetCornerRadius ();
		tabLast.Height = bounds.Height;

		if (innerPath != null) { graphics.SetClip (innerPath); graphics.IntersectClip (tabLast); } else { graphics.SetClip (tabLast); }
		{
			TheBrush = new LinearGradientBrush (tabLast, GetClearColor (), GetShadowColor (), LinearGradientMode.Horizontal);
			graphics.FillRectangle (TheBrush, tabLast);
			TheBrush.Dispose ();
		}
		graphics.ResetClip ();

		// The image wins over the text: text is drawn only when LeftImage is null.
		if (GetOwner().LeftImage != null || (!string.IsNullOrEmpty (GetOwner().LeftText))) {
			Color ForeBrush;
			// The right edge always equals bounds.X + bounds.Width and the width is segmentWidth -
			// 1, so a narrower bounds shifts the content left out of view instead of squeezing it.
			// Example: bounds X 0, width 40 and segmentWidth 60 give X -19, width 59, right edge
			// 40. Y and height keep a 1 px margin inside the owner's height.
			RectangleF InternalRectangle = new RectangleF (bounds.X + 1 - (segmentWidth - bounds.Width), 1, segmentWidth - 1, GetOwner().Height - 2);

			if (innerPath != null) {
				graphics.SetClip (innerPath); graphics.IntersectClip (InternalRectangle);
			} else {
				graphics.SetClip (InternalRectangle);
			}

			if (GetOwner().LeftImage != null) {
				Size TheSize = GetOwner().LeftImage.Size;
				// Center centres the image horizontally, Near puts it against the rectangle's
				// right edge, and any other value keeps this left edge; vertically it is always
				// centred.
				first = (int)InternalRectangle.X;
				if (GetOwner().LeftImageResize) {
					Size contains = new Size ((int)InternalRectangle.Width, (int)InternalRectangle.Height);
					// The drawn box size comes from ImageUtilities.ComputeFitSize for the image
					// and rectangle sizes, and the image is stretched into that box.
					Size Size = ImageUtilities.ComputeFitSize (TheSize, contains);
					if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center) {
						first = (int)(InternalRectangle.X + (InternalRectangle.Width - Size.Width) / 2);
					} else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near) {
						first = (int)(InternalRectangle.X + InternalRectangle.Width - Size.Width);
					}
					Rectangle ImageRectangle2 = new Rectangle (first, (int)(InternalRectangle.Y + (InternalRectangle.Height - Size.Height) / 2), Size.Width, Size.Height);

					// In the grayed case the source rectangle is the whole image in pixels, which
					// this DrawImage overload needs in order to apply the attributes from
					// ImageUtilities.CreateGrayscaleAttributes.
					if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) {
						graphics.DrawImage (GetOwner().LeftImage, ImageRectangle2, 0, 0, GetOwner().LeftImage.Width, GetOwner().LeftImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes ());
					} else {
						graphics.DrawImage (GetOwner().LeftImage, ImageRectangle2);
					}
				} else {
					if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center) {
						first = (int)(InternalRectangle.X + (InternalRectangle.Width - TheSize.Width) / 2);
					} else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near) {
						first = (int)(InternalRectangle.X + InternalRectangle.Width - TheSize.Width);
					}
					Rectangle ImageRectangle = new Rectangle (first, (int)(InternalRectangle.Y + (InternalRectangle.Height - TheSize.Height) / 2), TheSize.Width, TheSize.Height);

					if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) {
						graphics.DrawImage (GetOwner().LeftImage, ImageRectangle, 0, 0, GetOwner().LeftImage.Width, GetOwner().LeftImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes ());
					} else {
						// DrawImageUnscaled keeps the image's own size and takes only the
						// rectangle's location.
						graphics.DrawImageUnscaled (GetOwner().LeftImage, ImageRectangle);
					}
				}
			} else if (!string.IsNullOrEmpty (GetOwner().LeftText)) {
				// Text follows the same alignment rule as the image, with its box sized by
				// MeasureString and centred vertically.
				SizeF TheSize = graphics.MeasureString (GetOwner().LeftText, GetOwner().LeftFont);
				textWidth = InternalRectangle.X;
				if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center) {
					textWidth = (float)(InternalRectangle.X + ((float)InternalRectangle.Width - (float)TheSize.Width) / 2);
				} else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near) {
					textWidth = (float)(InternalRectangle.X + (float)InternalRectangle.Width - (float)TheSize.Width);
				}
				RectangleF textRectangle = new RectangleF (textWidth, InternalRectangle.Y + (InternalRectangle.Height - TheSize.Height) / 2, TheSize.Width, TheSize.Height);

				ForeBrush = GetOwner().LeftForeColor;
				if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) { ForeBrush = ColorExtensions.ToGrayscale (ForeBrush); }
				using (Brush TheBrush2 = new SolidBrush (ForeBrush)) { graphics.DrawString (GetOwner().LeftText, GetOwner().LeftFont, TheBrush2, textRectangle); }
			}
			graphics.ResetClip ();
		}
	}

	/// <summary>
	/// Mirror of DrawLeftSide for the right segment: the body reaches half a knob diameter left of
	/// bounds, the shadow strip sits at its left end and fades from shadowColor to clearColor, and
	/// the right image or, failing that, the right text is laid out from bounds.X.
	/// </summary>
	public override void DrawRightSide (Graphics graphics, Rectangle bounds, int segmentWidth) {
		// Smooth
		graphics.SmoothingMode = SmoothingMode.HighQuality;
		graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
		graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

		int first, fade, ove;

		Rectangle tab, tab2;
		float textWidth;

		fade = GetKnobDiameter ();

		Brush TheBrush;

		ove = bounds.Width + fade / 2;
		// Example: knob diameter 35 with bounds X 100 and width 40 gives a tab from x 83 to 140,
		// ending at the right edge of bounds.
		tab = new Rectangle (bounds.X - fade / 2, bounds.Y, ove, bounds.Height);

		Color NormalColor1 = !GetOwner().Enabled && GetOwner().GrayWhenDisabled ? ColorExtensions.ToGrayscale (GetBottomGradientStart ()) : GetBottomGradientStart ();
		Color NormalColor2 = !GetOwner().Enabled && GetOwner().GrayWhenDisabled ? ColorExtensions.ToGrayscale (GetBottomGradientEnd ()) : GetBottomGradientEnd ();

		if (innerPath != null) { graphics.SetClip (innerPath); graphics.IntersectClip (tab); } else { graphics.SetClip (tab); }
		{
			TheBrush = new LinearGradientBrush (tab, NormalColor1, NormalColor2, LinearGradientMode.Vertical);
			graphics.FillRectangle (TheBrush, tab);
			TheBrush.Dispose ();
		}
		graphics.ResetClip ();

		// Last Tab
		tab2 = new Rectangle ();
		// The strip begins cornerRadius left of bounds and ends edgeOverlap inside it; the
		// defaults with bounds X 100 give x 94 to 107.
		tab2.X = bounds.X - GetCornerRadius ();
		tab2.Y = bounds.Y;
		tab2.Width = GetEdgeOverlap () + GetCornerRadius ();
		tab2.Height = bounds.Height;

		if (innerPath != null) { graphics.SetClip (innerPath); graphics.IntersectClip (tab2); } else { graphics.SetClip (tab2); }
		{
			TheBrush = new LinearGradientBrush (tab2, GetShadowColor (), GetClearColor (), LinearGradientMode.Horizontal);
			graphics.FillRectangle (TheBrush, tab2);
			TheBrush.Dispose ();
		}
		graphics.ResetClip ();

		if (GetOwner().RightImage != null || (!string.IsNullOrEmpty (GetOwner().RightText))) {
			Color ForeBrush;
			// Unlike the left side, the content is anchored at bounds.X, so when bounds is
			// narrower than segmentWidth the overflow lies to the right and is cut off by
			// innerPath once it is set.
			RectangleF InternalRectangle = new RectangleF (bounds.X, 1, segmentWidth - 1, GetOwner().Height - 2);

			if (innerPath != null) {
				graphics.SetClip (innerPath); graphics.IntersectClip (InternalRectangle);
			} else {
				graphics.SetClip (InternalRectangle);
			}

			if (GetOwner().RightImage != null) {
				Size TheSize = GetOwner().RightImage.Size;
				// Here Far puts the image against the right edge, Center centres it, and any other
				// value keeps it at the left edge.
				first = (int)InternalRectangle.X;
				if (GetOwner().RightImageResize) {
					Size contains = new Size ((int)InternalRectangle.Width, (int)InternalRectangle.Height);
					Size Size = ImageUtilities.ComputeFitSize (TheSize, contains);
					if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center) {
						first = (int)(InternalRectangle.X + (InternalRectangle.Width - Size.Width) / 2);
					} else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far) {
						first = (int)(InternalRectangle.X + InternalRectangle.Width - Size.Width);
					}
					Rectangle ImageRectangle2 = new Rectangle (first, (int)(InternalRectangle.Y + (InternalRectangle.Height - Size.Height) / 2), Size.Width, Size.Height);

					if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) {
						graphics.DrawImage (GetOwner().RightImage, ImageRectangle2, 0, 0, GetOwner().RightImage.Width, GetOwner().RightImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes ());
					} else {
						graphics.DrawImage (GetOwner().RightImage, ImageRectangle2);
					}
				} else {
					if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center) {
						first = (int)(InternalRectangle.X + (InternalRectangle.Width - TheSize.Width) / 2);
					} else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far) {
						first = (int)(InternalRectangle.X + InternalRectangle.Width - TheSize.Width);
					}
					Rectangle ImageRectangle = new Rectangle (first, (int)(InternalRectangle.Y + (InternalRectangle.Height - TheSize.Height) / 2), TheSize.Width, TheSize.Height);

					if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) {
						graphics.DrawImage (GetOwner().RightImage, ImageRectangle, 0, 0, GetOwner().RightImage.Width, GetOwner().RightImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes ());
					} else {
						graphics.DrawImageUnscaled (GetOwner().RightImage, ImageRectangle);
					}
				}
			} else if (!string.IsNullOrEmpty (GetOwner().RightText)) {
				SizeF TheSize = graphics.MeasureString (GetOwner().RightText, GetOwner().RightFont);
				textWidth = InternalRectangle.X;
				if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center) {
					textWidth = (float)(InternalRectangle.X + ((float)InternalRectangle.Width - (float)TheSize.Width) / 2);
				} else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far) {
					textWidth = (float)(InternalRectangle.X + (float)InternalRectangle.Width - (float)TheSize.Width);
				}
				RectangleF textRectangle = new RectangleF (textWidth, InternalRectangle.Y + (InternalRectangle.Height - TheSize.Height) / 2, TheSize.Width, TheSize.Height);

				ForeBrush = GetOwner().RightForeColor;
				if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) { ForeBrush = ColorExtensions.ToGrayscale (ForeBrush); }
				using (Brush TheBrush2 = new SolidBrush (ForeBrush)) { graphics.DrawString (GetOwner().RightText, GetOwner().RightFont, TheBrush2, textRectangle); }
			}
			graphics.ResetClip ();
		}
	}

	/// <summary>
	/// Paints the knob inside bounds shrunk by 1 px on each side: a rounded gradient fill, a
	/// gradient outline, then an optional image. Pressed takes precedence over hovered when picking
	/// both fill and outline colours, and grayscale is applied after that choice.
	/// </summary>
	public override void DrawContent (Graphics graphics, Rectangle bounds) {
		// Smooth
		graphics.SmoothingMode = SmoothingMode.HighQuality;
		graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
		graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

		// Negative inflation shrinks the rectangle on every side; e.g. 35 x 24 at (0, 0) becomes
		// 33 x 22 at (1, 1).
		bounds.Inflate (-1, -1);

		Brush TheBrush;
		Image img;
		Pen DarkPen;

		using (GraphicsPath gp = CreateRoundedPath (bounds, GetCornerRadius ())) {
			graphics.SetClip (gp);

			Color First = GetSideStart ();
			Color Second = GetSideEnd ();

			if (GetOwner().IsPressed) {
				First = GetFocusStart ();
				Second = GetFocusEnd ();
			} else if (GetOwner().IsHovered) {
				First = GetHoverStart ();
				Second = GetHoverEnd ();
			}

			if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) {
				First = ColorExtensions.ToGrayscale (First);
				Second = ColorExtensions.ToGrayscale (Second);
			}

			TheBrush = new LinearGradientBrush (bounds, First, Second, LinearGradientMode.Vertical);
			graphics.FillPath (TheBrush, gp);
			TheBrush.Dispose ();

			Color Darkest = GetBorderStart ();
			Color Darkest2 = GetBorderEnd ();

			if (GetOwner().IsPressed) {
				Darkest = GetPressedStart ();
				Darkest2 = GetPressedEnd ();
			} else if (GetOwner().IsHovered) {
				Darkest = GetSideHighlightStart ();
				Darkest2 = GetSideHighlightEnd ();
			}

			if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) {
				Darkest = ColorExtensions.ToGrayscale (Darkest);
				Darkest2 = ColorExtensions.ToGrayscale (Darkest2);
			}

			TheBrush = new LinearGradientBrush (bounds, Darkest, Darkest2, LinearGradientMode.Vertical);
			// The pen takes its colours from the gradient brush; because the clip is still the
			// path, only the part of the stroke inside the path is drawn.
			DarkPen = new Pen (TheBrush);

			graphics.DrawPath (DarkPen, gp);

			DarkPen.Dispose ();
			TheBrush.Dispose ();

			#region -Icon.-

			// The clip is lifted after the outline and set again only when there is an image to
			// draw.
			graphics.ResetClip ();

			// ButtonImage, when set, overrides the checked-state images; otherwise Checked selects
			// OnButtonImage or OffButtonImage. The alignment and scale flag below follow the same
			// choice, so they always belong to the image drawn.
			img = GetOwner().ButtonImage ?? (GetOwner().Checked ? GetOwner().OnButtonImage : GetOwner().OffButtonImage);
			
			if (img != null) {
				graphics.SetClip (gp);
				
				var ImgAlignX = GetOwner().ButtonImage != null ? GetOwner().ButtonAlignment : GetOwner().Checked ? GetOwner().OnButtonAlignment : GetOwner().OffButtonAlignment;

				Size pagesize = img.Size;
				int first = bounds.X;
				
				bool drawStretchedImage = GetOwner().ButtonImage != null ? GetOwner().ButtonScaleImage : GetOwner().Checked ? GetOwner().OnButtonScaleImage : GetOwner().OffButtonScaleImage;
				
				// Scaled images take the size from ImageUtilities.ComputeFitSize against the
				// shrunken bounds; Center and Right set the horizontal position, any other
				// alignment keeps bounds.X, and the image is centred vertically.
				if (drawStretchedImage) {
					Size containerSize = bounds.Size;
					Size img2 = ImageUtilities.ComputeFitSize (pagesize, containerSize);

					if (ImgAlignX == AlignmentKinds.Alignment.Center) {
						first = (int)(bounds.X + ((float)bounds.Width - (float)img2.Width) / 2);
					} else if (ImgAlignX == AlignmentKinds.Alignment.Right) {
						first = (int)(bounds.X + (float)bounds.Width - img2.Width);
					}

					Rectangle ImageRectangle2 = new Rectangle (first, (int)(bounds.Y + ((float)bounds.Height - (float)img2.Height) / 2), img2.Width, img2.Height);
					if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) {
						graphics.DrawImage (img, ImageRectangle2, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes ());
					} else {
						graphics.DrawImage (img, ImageRectangle2);
					}
				} else {
					// Unscaled images keep their own size with the same placement rule, so an
					// image larger than the knob is cut off by the clip.
					if (ImgAlignX == AlignmentKinds.Alignment.Center) {
						first = (int)(bounds.X + ((float)bounds.Width - (float)pagesize.Width) / 2);
					} else if (ImgAlignX == AlignmentKinds.Alignment.Right) {
						first = (int)(bounds.X + (float)bounds.Width - pagesize.Width);
					}

					Rectangle ImageRectangle3 = new Rectangle (first, (int)(bounds.Y + ((float)bounds.Height - (float)pagesize.Height) / 2), pagesize.Width, pagesize.Height);

					if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) {
						graphics.DrawImage (img, ImageRectangle3, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes ());
					} else {
						graphics.DrawImageUnscaled (img, ImageRectangle3);
					}
				}
				graphics.ResetClip ();
			}
			#endregion
		}
	}

	/// <summary>
	/// Builds a closed rounded rectangle from four corner arcs added clockwise from the top left;
	/// GraphicsPath joins consecutive arcs with straight edges and CloseFigure adds the left edge.
	/// The caller owns the returned path and must dispose it.
	/// </summary>
	public GraphicsPath CreateRoundedPath (Rectangle rect, int radius) {
		GraphicsPath gp = new GraphicsPath ();

		// The arc box is twice the radius but no larger than the owner's height or width, not
		// those of rect; e.g. radius 6 with owner height 10 gives a 10 px box instead of 12.
		int arcSize = 2 * radius;
		if (arcSize > GetOwner().Height) { arcSize = GetOwner().Height; }
		if (arcSize > GetOwner().Width) { arcSize = GetOwner().Width; }

		// Top Left
		gp.AddArc (rect.X, rect.Y, arcSize, arcSize, 180, 90);

		// Top Right
		gp.AddArc (rect.X + rect.Width - arcSize, rect.Y, arcSize, arcSize, 270, 90);

		// Bottom Right
		gp.AddArc (rect.X + rect.Width - arcSize, rect.Y + rect.Height - arcSize, arcSize, arcSize, 0, 90);

		// Bottom Left
		gp.AddArc (rect.X, rect.Y + rect.Height - arcSize, arcSize, arcSize, 90, 90);

		gp.CloseFigure ();
		return gp;
	}

	#endregion

	#region Tab Properties

	/// <summary>
	/// Knob width is the owner's height less a 2 px margin, times 1.61, truncated toward zero; e.g.
	/// height 24 gives 22 * 1.61 = 35.42, so 35. Heights below 2 give a negative result.
	/// </summary>
	public override int GetKnobDiameter () {
		float OverlapFloat = 1.61f * (GetOwner().Height - 2);
		int Overlap = (int)OverlapFloat;
		return Overlap;
	}

	/// <summary>
	/// Bounds of the knob at its natural width, the knob diameter, placed at the owner's
	/// ButtonPosition.
	/// </summary>
	public override Rectangle GetDefaultBounds () {
		int Overlap = GetKnobDiameter ();
		Rectangle rect = GetBoundsForWidth (Overlap);
		return rect;
	}

	/// <summary>
	/// Places a rectangle of the given width at x = ButtonPosition, spanning the full owner height
	/// from y 0.
	/// </summary>
	public override Rectangle GetBoundsForWidth (int Overlap) {
		Rectangle rect = new Rectangle (GetOwner().ButtonPosition, 0, Overlap, GetOwner().Height);
		return rect;
	}
	#endregion
}
