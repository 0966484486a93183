/*
 * Paints a pill-shaped on/off switch through the RendererBase overrides: a rounded track split
 * into a left and a right half, each filled with two overlapping vertical gradient bands, thin
 * edge lines and an optional image or text, then a round knob built from stacked ellipses with an
 * optional image on top. Every color lives in a private field behind a get/set pair and is read at
 * draw time, then passed through ColorExtensions.ToGrayscale whenever the owner is disabled and
 * GrayWhenDisabled is set. Geometry comes from the owner: Width and Height give the pill outline
 * through CreatePillPath, Height minus 2 gives the knob diameter, and ButtonPosition gives the
 * knob's x. Each draw method sets its own clip and resets it before returning. DrawContent paints
 * the knob and the pill outline over whatever is already on the surface, so drawing it after the
 * two sides keeps them on top.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// Renderer for a pill-shaped switch control with a round knob
/// </summary>
internal sealed class PillSwitchRenderer : RendererBase
{
    #region NameColors
    /// <summary>
    /// Default palette. The fields with alpha 150 are half-transparent lines that blend with the
    /// fills beneath them. The knob uses three groups of four colors (normal, Hover, Pressed), and
    /// DrawContent picks one group per paint.
    /// </summary>
    private Color _BorderColor_ = Color.FromArgb(255, 202, 202, 202);
    private Color _TopFillStart_ = Color.FromArgb(255, 48, 115, 189);
    private Color _TopFillEnd_ = Color.FromArgb(255, 17, 123, 220);
    private Color _BottomFillStart_ = Color.FromArgb(255, 65, 143, 218);
    private Color _BottomFillEnd_ = Color.FromArgb(255, 130, 190, 243);
    private Color _TopLineColor_ = Color.FromArgb(150, 123, 157, 196);
    private Color _BottomLineColor_ = Color.FromArgb(150, 174, 208, 241);
    private Color _LeftFillStart_ = Color.FromArgb(255, 191, 191, 191);
    private Color _LeftFillEnd_ = Color.FromArgb(255, 229, 229, 229);
    private Color _RightFillStart_ = Color.FromArgb(255, 232, 232, 232);
    private Color _RightFillEnd_ = Color.FromArgb(255, 251, 251, 251);
    private Color _TopEdgeColor_ = Color.FromArgb(150, 175, 175, 175);
    private Color _BottomEdgeColor_ = Color.FromArgb(150, 229, 230, 233);
    /// <summary>
    /// Transparent by default, so the knob outline drawn in DrawContent stays invisible until a
    /// visible color is set.
    /// </summary>
    private Color _KnobOutlineColor_ = Color.Transparent;
    private Color _KnobFillStart_ = Color.FromArgb(255, 149, 172, 194);
    private Color _KnobFillEnd_ = Color.FromArgb(255, 235, 235, 235);
    private Color _KnobLowerStart_ = Color.FromArgb(255, 216, 215, 216);
    private Color _KnobLowerEnd_ = Color.FromArgb(255, 251, 250, 251);
    private Color _KnobFillHover_ = Color.FromArgb(255, 141, 163, 184);
    private Color _KnobFillEndHover_ = Color.FromArgb(255, 223, 223, 223);
    private Color _KnobLowerHover_ = Color.FromArgb(255, 205, 204, 205);
    private Color _KnobLowerEndHover_ = Color.FromArgb(255, 239, 238, 239);
    private Color _KnobFillPressed_ = Color.FromArgb(255, 111, 128, 145);
    private Color _KnobFillEndPressed_ = Color.FromArgb(255, 176, 176, 176);
    private Color _KnobLowerPressed_ = Color.FromArgb(255, 162, 161, 162);
    private Color _KnobLowerEndPressed_ = Color.FromArgb(255, 187, 187, 187);
    #endregion
    #region Properties
    /// <summary>
    /// Each pair reads or replaces one field with no checks. A new value shows on the next paint,
    /// because the draw methods fetch colors through these getters every time.
    /// </summary>
    public Color GetBorderColor() { return _BorderColor_; }
    public void SetBorderColor(Color value) { _BorderColor_ = value; }
    public Color GetTopFillStart() { return _TopFillStart_; }
    public void SetTopFillStart(Color value) { _TopFillStart_ = value; }
    public Color GetTopFillEnd() { return _TopFillEnd_; }
    public void SetTopFillEnd(Color value) { _TopFillEnd_ = value; }
    public Color GetBottomFillStart() { return _BottomFillStart_; }
    public void SetBottomFillStart(Color value) { _BottomFillStart_ = value; }
    public Color GetBottomFillEnd() { return _BottomFillEnd_; }
    public void SetBottomFillEnd(Color value) { _BottomFillEnd_ = value; }
    public Color GetTopLineColor() { return _TopLineColor_; }
    public void SetTopLineColor(Color value) { _TopLineColor_ = value; }
    public Color GetBottomLineColor() { return _BottomLineColor_; }
    public void SetBottomLineColor(Color value) { _BottomLineColor_ = value; }
    public Color GetLeftFillStart() { return _LeftFillStart_; }
    public void SetLeftFillStart(Color value) { _LeftFillStart_ = value; }
    public Color GetLeftFillEnd() { return _LeftFillEnd_; }
    public void SetLeftFillEnd(Color value) { _LeftFillEnd_ = value; }
    public Color GetRightFillStart() { return _RightFillStart_; }
    public void SetRightFillStart(Color value) { _RightFillStart_ = value; }
    public Color GetRightFillEnd() { return _RightFillEnd_; }
    public void SetRightFillEnd(Color value) { _RightFillEnd_ = value; }
    public Color GetTopEdgeColor() { return _TopEdgeColor_; }
    public void SetTopEdgeColor(Color value) { _TopEdgeColor_ = value; }
    public Color GetBottomEdgeColor() { return _BottomEdgeColor_; }
    public void SetBottomEdgeColor(Color value) { _BottomEdgeColor_ = value; }
    public Color GetKnobOutlineColor() { return _KnobOutlineColor_; }
    public void SetKnobOutlineColor(Color value) { _KnobOutlineColor_ = value; }
    public Color GetKnobFillStart() { return _KnobFillStart_; }
    public void SetKnobFillStart(Color value) { _KnobFillStart_ = value; }
    public Color GetKnobFillEnd() { return _KnobFillEnd_; }
    public void SetKnobFillEnd(Color value) { _KnobFillEnd_ = value; }
    public Color GetKnobLowerStart() { return _KnobLowerStart_; }
    public void SetKnobLowerStart(Color value) { _KnobLowerStart_ = value; }
    public Color GetKnobLowerEnd() { return _KnobLowerEnd_; }
    public void SetKnobLowerEnd(Color value) { _KnobLowerEnd_ = value; }
    public Color GetKnobFillHover() { return _KnobFillHover_; }
    public void SetKnobFillHover(Color value) { _KnobFillHover_ = value; }
    public Color GetKnobFillEndHover() { return _KnobFillEndHover_; }
    public void SetKnobFillEndHover(Color value) { _KnobFillEndHover_ = value; }
    public Color GetKnobLowerHover() { return _KnobLowerHover_; }
    public void SetKnobLowerHover(Color value) { _KnobLowerHover_ = value; }
    public Color GetKnobLowerEndHover() { return _KnobLowerEndHover_; }
    public void SetKnobLowerEndHover(Color value) { _KnobLowerEndHover_ = value; }
    public Color GetKnobFillPressed() { return _KnobFillPressed_; }
    public void SetKnobFillPressed(Color value) { _KnobFillPressed_ = value; }
    public Color GetKnobFillEndPressed() { return _KnobFillEndPressed_; }
    public void SetKnobFillEndPressed(Color value) { _KnobFillEndPressed_ = value; }
    public Color GetKnobLowerPressed() { return _KnobLowerPressed_; }
    public void SetKnobLowerPressed(Color value) { _KnobLowerPressed_ = value; }
    public Color GetKnobLowerEndPressed() { return _KnobLowerEndPressed_; }
    public void SetKnobLowerEndPressed(Color value) { _KnobLowerEndPressed_ = value; }
    #endregion
    /// <summary>
    /// Paints nothing. The track halves, edge lines and outline all come from DrawLeftSide,
    /// DrawRightSide and DrawContent.
    /// </summary>
    public override void DrawBackground(Graphics graphics, Rectangle bounds)
    {
    }

    /// <summary>
    /// Paints the track to the left of the knob inside bounds. formWidth sets the width of the area
    /// used for the left image or text. The fills run half a knob past bounds so they reach under
    /// the knob's center.
    /// </summary>
    public override void DrawLeftSide(Graphics graphics, Rectangle bounds, int formWidth)
    {
        #region EnableHighQuality
        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
        #endregion
        #region DeclareVariables
        System.Drawing.Drawing2D.GraphicsPath r;
        System.Drawing.Drawing2D.GraphicsPath gp;
        System.Drawing.Color borderColor;
        System.Drawing.Rectangle rectX;
        Single tempX;
        System.Drawing.Color textColor;
        // Worked example: owner Height 24 gives a knobDiameter of 22, so rectangleWidth is
        // bounds.Width + 11.
        Int32 knobDiameter = GetKnobDiameter();
        Int32 rectangleWidth = bounds.Width + knobDiameter / 2;
        System.Drawing.Rectangle gprect = new System.Drawing.Rectangle(0, 0, GetOwner().Width, GetOwner().Height);
        System.Drawing.Rectangle rect;
        System.Drawing.Brush topBrush, bottomBrush;
        Pen topPen, bottomPen;
        System.Drawing.Brush textBrush;
        System.Drawing.SizeF textSize;
        System.Drawing.Size imageSize;
        #endregion
        // This path is the full rounded outline of the control. Clipping to it trims anything a
        // band draws beyond the rounded left end.
        System.Drawing.Drawing2D.GraphicsPath regulargp = CreatePillPath(gprect);
        // 80% of the inner height. For bounds.Height 24: 0.8 * 22 = 17.6, truncated to 17. The
        // band then covers rows bounds.Y+1 through bounds.Y+17.
        Int32 topSectionHeight = (Int32)(0.8 * (bounds.Height - 2));
        rect = new System.Drawing.Rectangle(bounds.X, bounds.Y + 1, rectangleWidth, topSectionHeight - 1);
        // The clip is the pill intersected with the band rectangle. The arc and lines below can
        // overshoot and still only the band inside the rounded outline gets painted.
        graphics.SetClip(regulargp);
        graphics.IntersectClip(rect);
        #region DrawTopSection
        using (gp = new System.Drawing.Drawing2D.GraphicsPath())
        {
            // An arc in an owner-Height square that starts at 135° and sweeps 135° traces the
            // upper-left curve. The three lines then add the top, right and bottom edges, and
            // FillPath closes the figure back to the arc.
            gp.AddArc(rect.X, rect.Y, GetOwner().Height, GetOwner().Height, 135, 135);
            gp.AddLine(rect.X, rect.Y, rect.X + rect.Width, rect.Y);
            gp.AddLine(rect.X + rect.Width, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);
            gp.AddLine(rect.X, rect.Y + rect.Height, rect.X + rect.Width, rect.Y + rect.Height);
            // Both gradient stops are converted to gray together, so a disabled switch keeps the
            // same light-to-dark shape in gray.
            Color tempTopSectionColor = (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) ?
                ColorExtensions.ToGrayscale(GetTopFillStart()) : GetTopFillStart();
            Color tempTopSectionColor2 = (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) ?
                ColorExtensions.ToGrayscale(GetTopFillEnd()) : GetTopFillEnd();
            // The brush spans the band rectangle, so the vertical gradient runs over the band's
            // own height, not over the whole control.
            using (topBrush = new LinearGradientBrush(rect,
                tempTopSectionColor, tempTopSectionColor2, LinearGradientMode.Vertical))
            {
                graphics.FillPath(topBrush, gp);
            }
        }
        #endregion
        graphics.ResetClip();
        #region DrawBottomSection
        // Starts at mid-height and takes half the inner height, rounded up. For bounds.Height 24:
        // ceil(11) = 11 rows from bounds.Y+12. Rows 12 to 17 overlap the top band, and because
        // this band is painted second it covers them.
        Int32 bottomSectionHeight = (Int32)Math.Ceiling(0.5 * (bounds.Height - 2));
        rect = new System.Drawing.Rectangle(bounds.X, bounds.Y + bounds.Height / 2, rectangleWidth, bottomSectionHeight);
        graphics.SetClip(regulargp);
        graphics.IntersectClip(rect);
        using (r = new System.Drawing.Drawing2D.GraphicsPath())
        {
            // Arcs and lines added in sequence form one figure joined by straight segments. With
            // Height 24, the first arc sits in a 17×23 box (0.75 * 23 truncated) and sweeps 45°
            // from 215°. The last arc sweeps 70° from 90° in the full-height circle, which closes
            // the lower-left curve.
            r.AddArc(1, rect.Y, (Int32)(0.75 * (GetOwner().Height - 1)), GetOwner().Height - 1, 215, 45);
            r.AddLine(rect.X + knobDiameter / 2, rect.Y, rect.X + rect.Width, rect.Y);
            r.AddLine(rect.X + rect.Width, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);
            r.AddLine(rect.X + knobDiameter / 4, rect.Y + rect.Height, rect.X + rect.Width, rect.Y + rect.Height);
            r.AddArc(1, 1, GetOwner().Height - 1, GetOwner().Height - 1, 90, 70);
            Color tempBottomSectionColor = (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) ?
                ColorExtensions.ToGrayscale(GetBottomFillStart()) : GetBottomFillStart();
            Color tempBottomSectionColor2 = (!GetOwner().Enabled && GetOwner().GrayWhenDisabled) ?
                ColorExtensions.ToGrayscale(GetBottomFillEnd()) : GetBottomFillEnd();
            using (bottomBrush = new LinearGradientBrush(rect,
                tempBottomSectionColor, tempBottomSectionColor2, LinearGradientMode.Vertical))
            {
                graphics.FillPath(bottomBrush, r);
            }
        }
        #endregion
        graphics.ResetClip();
        // The pill path is rebuilt and becomes the only clip, so the edge lines can span both
        // bands while staying inside the rounded outline.
        gprect = new System.Drawing.Rectangle(0, 0, GetOwner().Width, GetOwner().Height);
        regulargp = CreatePillPath(gprect);
        graphics.SetClip(regulargp);
        #region DrawHeaderBorder
        // A one-pixel line one row below the top of bounds. Like the fills, it runs half a knob
        // past bounds.
        borderColor = GetTopLineColor();
        if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
        {
            borderColor = ColorExtensions.ToGrayscale(borderColor);
        }
        using (topPen = new Pen(borderColor))
        {
            graphics.DrawLine(topPen,
                bounds.X, bounds.Y + 1,
                    bounds.X + bounds.Width + knobDiameter / 2, bounds.Y + 1);
        }
        Color bottomBorderColor = GetBottomLineColor();
        if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
        {
            bottomBorderColor = ColorExtensions.ToGrayscale(bottomBorderColor);
        }
        using (bottomPen = new Pen(bottomBorderColor))
        {
            // The matching line on the last row of bounds, in its own color.
            graphics.DrawLine(bottomPen,
                bounds.X, bounds.Y + bounds.Height - 1,
                bounds.X + bounds.Width + knobDiameter / 2, bounds.Y + bounds.Height - 1);
        }
        #endregion
        // Content is drawn only when an image or non-empty text exists. If both are set, the image
        // wins, because the text branch is the else of the image test.
        if (GetOwner().LeftImage != null || !String.IsNullOrEmpty(GetOwner().LeftText))
        {
            // The area's right edge always lands at bounds.X + bounds.Width. Example: bounds.X 0,
            // bounds.Width 40, formWidth 60 gives X -18 and width 58, ending at 40. Whatever falls
            // left of the pill is cut off by the clip.
            rectX = new System.Drawing.Rectangle(bounds.X + 2 - (formWidth - bounds.Width), 2, formWidth - 2, GetOwner().Height - 4);
            // IntersectClip narrows the pill clip set above, so the content is limited by both
            // shapes.
            graphics.IntersectClip(rectX);
            #region DrawHeaderImage
            if (GetOwner().LeftImage != null)
            {
                imageSize = GetOwner().LeftImage.Size;
                tempX = rectX.X;
                // With LeftImageResize set, the image is drawn at the size
                // ImageUtilities.ComputeFitSize returns for the area. Otherwise it keeps its own
                // pixel size.
                if (GetOwner().LeftImageResize)
                {
                    Size targetSize = new Size((Int32)rectX.Width, (Int32)rectX.Height);
                    Size newSize = ImageUtilities.ComputeFitSize(imageSize, targetSize);
                    // Center centers the image in the area, Near puts it flush against the area's
                    // right edge, and any other value leaves it at rectX.X.
                    if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
                        tempX = (Single)rectX.X + ((Single)rectX.Width - newSize.Width) / 2;
                    else
                    if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
                        tempX = (Single)rectX.X + (Single)rectX.Width - newSize.Width;
                    // The image is always centered vertically in the area. Coordinates are
                    // truncated to whole pixels.
                    rect = new System.Drawing.Rectangle(
                        (Int32)tempX,
                        (Int32)((Single)rectX.Y + ((Single)rectX.Height - newSize.Height) / 2),
                        newSize.Width, newSize.Height);
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        // The grayscale path uses the DrawImage overload that takes a source
                        // rectangle, because that overload is the one that accepts
                        // ImageAttributes. The full image is still mapped into rect.
                        graphics.DrawImage(GetOwner().LeftImage, rect,
                            0, 0, GetOwner().LeftImage.Width, GetOwner().LeftImage.Height, GraphicsUnit.Pixel,
                                ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        graphics.DrawImage(GetOwner().LeftImage, rect);
                    }
                }
                else
                {
                    if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
                        tempX = (Single)rectX.X + ((Single)rectX.Width - imageSize.Width) / 2;
                    else
                    if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
                        tempX = (Single)rectX.X + (Single)rectX.Width - imageSize.Width;
                    rect = new System.Drawing.Rectangle(
                        (Int32)tempX,
                        (Int32)((Single)rectX.Y + ((Single)rectX.Height - imageSize.Height) / 2),
                        imageSize.Width, imageSize.Height);
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        graphics.DrawImage(GetOwner().LeftImage, rect,
                            0, 0, GetOwner().LeftImage.Width, GetOwner().LeftImage.Height, GraphicsUnit.Pixel,
                                ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        // DrawImageUnscaled uses only rect's location and draws the image at its
                        // natural size.
                        graphics.DrawImageUnscaled(GetOwner().LeftImage, rect);
                    }
                }
            }
            #endregion
            else
            {
                #region DrawHeaderText
                if (!String.IsNullOrEmpty(GetOwner().LeftText))
                {
                    // The measured size with LeftFont drives both horizontal alignment and
                    // vertical centering. The three alignment cases match the image branch.
                    textSize = graphics.MeasureString(GetOwner().LeftText, GetOwner().LeftFont);
                    tempX = rectX.X;
                    if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
                        tempX = (Single)rectX.X + ((Single)rectX.Width - (Single)textSize.Width) / 2;
                    else
                    if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
                        tempX = (Single)rectX.X + (Single)rectX.Width - (Single)textSize.Width;
                    RectangleF textRect = new RectangleF(tempX,
                        (Single)rectX.Y + ((Single)rectX.Height - (Single)textSize.Height) / 2,
                        textSize.Width, textSize.Height);
                    textColor = GetOwner().LeftForeColor;
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        textColor = ColorExtensions.ToGrayscale(textColor);
                    }
                    using (textBrush = new SolidBrush(textColor))
                    {
                        graphics.DrawString(GetOwner().LeftText,
                                            GetOwner().LeftFont,
                                            textBrush, textRect);
                    }
                }
                #endregion
            }
        }
        // Clears the content clip so the caller receives an unclipped Graphics.
        graphics.ResetClip();
    }
    /// <summary>
    /// Paints the track to the right of the knob. It mirrors DrawLeftSide, but starts half a knob
    /// before bounds so the fill begins under the knob's center.
    /// </summary>
    public override void DrawRightSide(Graphics graphics, Rectangle bounds, int formWidth)
    {
        #region EnableHighQuality
        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
        #endregion
        #region DeclareVariables
        System.Drawing.Drawing2D.GraphicsPath r;
        System.Drawing.Drawing2D.GraphicsPath gp;
        System.Drawing.Drawing2D.GraphicsPath rgn;
        Single tempX;
        System.Drawing.Color textColor;
        // The knob rectangle at its default place. Only its width is used here.
        System.Drawing.Rectangle knobBounds = GetDefaultBounds();
        System.Drawing.Rectangle gprect = new System.Drawing.Rectangle(0, 0, GetOwner().Width, GetOwner().Height);
        rgn = CreatePillPath(gprect);
        #endregion

        // Example: knob width 22 makes the bands start at bounds.X - 11 and span bounds.Width + 10
        // pixels, ending one pixel short of bounds' right edge.
        Int32 rectangleWidth = bounds.Width + knobBounds.Width / 2;
        Int32 topSectionHeight = (Int32)(0.8 * (bounds.Height - 2));
        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(bounds.X - knobBounds.Width / 2,
            bounds.Y + 1, rectangleWidth - 1, topSectionHeight - 1);
        graphics.SetClip(rgn);
        graphics.IntersectClip(rect);
        #region DrawTopTopSection
        using (gp = new System.Drawing.Drawing2D.GraphicsPath())
        {
            gp.AddLine(rect.X, rect.Y, rect.X + rect.Width, rect.Y);
            // An arc in an owner-Height square at the band's right end, from 270° sweeping 115°.
            // It gives the upper-right curve before the bottom and left lines close the figure.
            gp.AddArc(rect.X + rect.Width - GetOwner().Height + 1, rect.Y - 1, GetOwner().Height, GetOwner().Height, 270, 115);
            gp.AddLine(rect.X + rect.Width, rect.Y + rect.Height, rect.X, rect.Y + rect.Height);
            gp.AddLine(rect.X, rect.Y + rect.Height, rect.X, rect.Y);
            // The top band of this side takes the LeftFill color pair.
            Color tempTopSectionColor = (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled) ? ColorExtensions.ToGrayscale(GetLeftFillStart()) : GetLeftFillStart();
            Color tempTopSectionColor2 = (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled) ? ColorExtensions.ToGrayscale(GetLeftFillEnd()) : GetLeftFillEnd();
            using (Brush topBrush = new LinearGradientBrush(rect,
                tempTopSectionColor, tempTopSectionColor2, LinearGradientMode.Vertical))
            {
                graphics.FillPath(topBrush, gp);
            }
        }
        #endregion
        graphics.ResetClip();
        Int32 bottomSectionHeight = (Int32)Math.Ceiling(0.5 * (bounds.Height - 2));
        rect = new System.Drawing.Rectangle(bounds.X - knobBounds.Width / 2,
            bounds.Y + bounds.Height / 2, rectangleWidth - 1, bottomSectionHeight);
        graphics.SetClip(rgn);
        graphics.IntersectClip(rect);
        #region DrawBottomSection
        using (r = new System.Drawing.Drawing2D.GraphicsPath())
        {
            r.AddLine(rect.X, rect.Y, rect.X + rect.Width, rect.Y);
            // The first arc sits in a box 0.75 × (Height - 1) wide at the band's right end. The
            // second arc uses the full-height circle at the control's right end, sweeping 70° from
            // 20° around the lower-right curve.
            r.AddArc((rect.X + rect.Width) - (Int32)(0.75 * (GetOwner().Height - 1)), rect.Y,
                (Int32)(0.75 * (GetOwner().Height - 1)), GetOwner().Height - 1, 270, 45);
            r.AddArc(GetOwner().Width - GetOwner().Height, 0, GetOwner().Height, GetOwner().Height, 20, 70);
            r.AddLine(rect.X + rect.Width, rect.Y + rect.Height, rect.X, rect.Y + rect.Height);
            r.AddLine(rect.X, rect.Y + rect.Height, rect.X, rect.Y);
            // The bottom band takes the RightFill pair. It is painted after the top band and
            // covers their shared middle rows, as on the left side.
            Color bottomSectionColor = (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled) ? ColorExtensions.ToGrayscale(GetRightFillStart()) : GetRightFillStart();
            Color bottomSectionColor2 = (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled) ? ColorExtensions.ToGrayscale(GetRightFillEnd()) : GetRightFillEnd();
            using (Brush bottomBrush = new LinearGradientBrush(rect,
                bottomSectionColor, bottomSectionColor2, LinearGradientMode.Vertical))
            {
                graphics.FillPath(bottomBrush, r);
            }
        }
        #endregion
        graphics.ResetClip();
        gprect = new System.Drawing.Rectangle(0, 0, GetOwner().Width, GetOwner().Height);
        rgn = CreatePillPath(gprect);
        graphics.SetClip(rgn);
        #region DrawBottomBorder
        // Edge lines use the TopEdge and BottomEdge colors on the same rows as the left side's
        // lines. They run from under the knob's center to the right edge of bounds.
        Color topBorderColor = GetTopEdgeColor();
        if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
        {
            topBorderColor = ColorExtensions.ToGrayscale(topBorderColor);
        }
        using (Pen topBorderPen = new Pen(topBorderColor))
        {
            graphics.DrawLine(topBorderPen,
                bounds.X - knobBounds.Width / 2, bounds.Y + 1, bounds.X + bounds.Width, bounds.Y + 1);
        }
        Color bottomBorderColor = GetBottomEdgeColor();
        if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
        {
            bottomBorderColor = ColorExtensions.ToGrayscale(bottomBorderColor);
        }
        using (Pen bottomBorderPen = new Pen(bottomBorderColor))
        {
            graphics.DrawLine(bottomBorderPen,
                bounds.X - knobBounds.Width / 2, bounds.Y + bounds.Height - 1,
                    bounds.X + bounds.Width, bounds.Y + bounds.Height - 1);
        }
        #endregion
        if (this.GetOwner().RightImage != null || !String.IsNullOrEmpty(this.GetOwner().RightText))
        {
            // The area begins at bounds.X and is formWidth - 2 wide, with a 2-pixel margin above
            // and below. Intersecting it with the pill clip keeps content inside both.
            RectangleF textRect = new RectangleF(bounds.X, 2, formWidth - 2, GetOwner().Height - 4);
            graphics.IntersectClip(textRect);
            #region DrawImageFooter
            if (this.GetOwner().RightImage != null)
            {
                System.Drawing.Size size = this.GetOwner().RightImage.Size;
                tempX = textRect.X;
                if (GetOwner().RightImageResize)
                {
                    Size targetSize = new Size((Int32)textRect.Width, (Int32)textRect.Height);
                    Size newSize = ImageUtilities.ComputeFitSize(size, targetSize);
                    // Center centers the image, Far puts it flush against the right edge, and any
                    // other value leaves it at the left edge of the area.
                    if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
                        tempX = (Single)textRect.X + ((Single)textRect.Width - newSize.Width) / 2;
                    else
                    if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
                        tempX = (Single)textRect.X + (Single)textRect.Width - newSize.Width;
                    rect = new System.Drawing.Rectangle(
                        (Int32)tempX,
                        (Int32)((Single)textRect.Y + ((Single)textRect.Height - newSize.Height) / 2),
                        newSize.Width, newSize.Height);
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        graphics.DrawImage(GetOwner().RightImage, rect,
                            0, 0, GetOwner().RightImage.Width, GetOwner().RightImage.Height, GraphicsUnit.Pixel,
                                ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                        graphics.DrawImage(this.GetOwner().RightImage, rect);
                }
                else
                {
                    if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
                        tempX = (Single)textRect.X + ((Single)textRect.Width - size.Width) / 2;
                    else
                    if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
                        tempX = (Single)textRect.X + (Single)textRect.Width - size.Width;
                    rect = new System.Drawing.Rectangle(
                        (Int32)tempX,
                        (Int32)((Single)textRect.Y + ((Single)textRect.Height - size.Height) / 2),
                        size.Width, size.Height);
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        graphics.DrawImage(GetOwner().RightImage, rect,
                            0, 0, GetOwner().RightImage.Width, GetOwner().RightImage.Height, GraphicsUnit.Pixel,
                                ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        graphics.DrawImageUnscaled(this.GetOwner().RightImage, rect);
                    }
                }
            }
            #endregion
            else
            {
                #region DrawTextFooter
                if (!String.IsNullOrEmpty(GetOwner().RightText))
                {
                    // The text is measured with RightFont, aligned with the same three cases as
                    // the image, and centered vertically.
                    SizeF size = graphics.MeasureString(this.GetOwner().RightText, this.GetOwner().RightFont);
                    tempX = textRect.X;
                    if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
                        tempX = (Single)textRect.X + ((Single)textRect.Width - (Single)size.Width) / 2;
                    else
                    if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
                        tempX = (Single)textRect.X + (Single)textRect.Width - (Single)size.Width;
                    RectangleF textrect = new RectangleF(tempX,
                        (Single)textRect.Y + ((Single)textRect.Height - (Single)size.Height) / 2,
                        size.Width, size.Height);
                    textColor = this.GetOwner().RightForeColor;
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        textColor = ColorExtensions.ToGrayscale(textColor);
                    }
                    using (Brush brush = new SolidBrush(textColor))
                    {
                        graphics.DrawString(this.GetOwner().RightText,
                                            this.GetOwner().RightFont, brush, textrect);
                    }
                }
                #endregion
            }
        }
        // Clears the content clip before returning, as DrawLeftSide does.
        graphics.ResetClip();
    }

    /// <summary>
    /// Draws the knob in bounds as an optional outline plus three concentric ellipses, then strokes
    /// the outline of the whole control. Finally it paints the optional knob image, clipped to the
    /// knob circle.
    /// </summary>
    public override void DrawContent(Graphics graphics, Rectangle bounds)
    {
        // Enable the HighQuality mode to get 
        // consistent and reliable graphical results
        #region EnableHighQuality
        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
        #endregion
        // Shifts the knob by one pixel: right when FormRightToLeft is set, otherwise left only
        // when ShowButtonMaximum is set.
        if (this.GetOwner().FormRightToLeft)
        {
            bounds.X += 1;
        }
        else
        {
            if (this.GetOwner().ShowButtonMaximum)
            {
                bounds.X -= 1;
            }
        }

        // Grows the knob rectangle by one pixel on every side for the outline. It is shrunk back
        // once the outline is drawn.
        bounds.Inflate(1, 1);

        #region DrawOuterCircle
        System.Drawing.Rectangle tempRect = new System.Drawing.Rectangle(bounds.Location, bounds.Size);
        // The clip strip is one pixel shorter at top and bottom. When FormRightToLeft is set it
        // keeps only the right half, and otherwise, when ShowButtonMaximum is set, only the left
        // half. The outline then shows on one side of the knob.
        tempRect.Inflate(0, -1);
        if (this.GetOwner().FormRightToLeft)
        {
            tempRect.X += tempRect.Width / 2;
            tempRect.Width = tempRect.Width / 2;
        }
        else
        {
            if (this.GetOwner().ShowButtonMaximum)
            {
                tempRect.Width = tempRect.Width / 2;
            }
        }

        graphics.SetClip(tempRect);
        Color borderColor = GetKnobOutlineColor();
        if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
        {
            borderColor = ColorExtensions.ToGrayscale(borderColor);
        }
        using (Pen borderPen = new Pen(borderColor))
        {
            // The outline ellipse uses the grown rectangle, so it sits one pixel outside the first
            // filled ellipse.
            graphics.DrawEllipse(borderPen, bounds);
        }

        graphics.ResetClip();
        bounds.Inflate(-1, -1);

        #endregion

        #region DrawInnerRing
        // State precedence is Pressed, then Hover, then the normal color. Graying is applied last,
        // so a disabled switch shows a gray version of whichever state color was picked.
        Color tempBorderColor = GetKnobFillStart();
        if (this.GetOwner().IsPressed)
        {
            tempBorderColor = GetKnobFillPressed();
        }
        else if (this.GetOwner().IsHovered)
        {
            tempBorderColor = GetKnobFillHover();
        }
        if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
        {
            tempBorderColor = ColorExtensions.ToGrayscale(tempBorderColor);
        }
        using (Brush brush = new SolidBrush(tempBorderColor))
        {
            graphics.FillEllipse(brush, bounds);
        }
        #endregion

        #region DrawOuterRing
        // Each layer shrinks by one pixel per side. Example: a 22×22 knob gives a 24×24 outline,
        // then fills of 22×22, 20×20 and 18×18, leaving a 1-pixel ring of each outer color
        // visible.
        bounds.Inflate(-1, -1);
        Color tempBorderColor2 = GetKnobFillEnd();
        if (this.GetOwner().IsPressed)
        {
            tempBorderColor2 = GetKnobFillEndPressed();
        }
        else if (this.GetOwner().IsHovered)
        {
            tempBorderColor2 = GetKnobFillEndHover();
        }
        if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
        {
            tempBorderColor2 = ColorExtensions.ToGrayscale(tempBorderColor2);
        }
        using (Brush brush2 = new SolidBrush(tempBorderColor2))
        {
            graphics.FillEllipse(brush2, bounds);
        }
        #endregion

        #region DrawGlassSheen
        bounds.Inflate(-1, -1);
        Color topSheenColor = GetKnobLowerStart();
        if (this.GetOwner().IsPressed)
        {
            topSheenColor = GetKnobLowerPressed();
        }
        else if (this.GetOwner().IsHovered)
        {
            topSheenColor = GetKnobLowerHover();
        }
        if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
        {
            topSheenColor = ColorExtensions.ToGrayscale(topSheenColor);
        }
        Color bottomSheenColor = GetKnobLowerEnd();
        if (this.GetOwner().IsPressed)
        {
            bottomSheenColor = GetKnobLowerEndPressed();
        }
        else if (this.GetOwner().IsHovered)
        {
            bottomSheenColor = GetKnobLowerEndHover();
        }
        if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
        {
            bottomSheenColor = ColorExtensions.ToGrayscale(bottomSheenColor);
        }

        // The innermost ellipse takes a vertical gradient between the two lower colors of the
        // current state.
        using (Brush glassSheenBrush = new LinearGradientBrush(bounds, topSheenColor, bottomSheenColor, LinearGradientMode.Vertical))
        {
            // To simulate the 3D Sheen Effect
            // we use the linear gradient mode
            graphics.FillEllipse(glassSheenBrush, bounds);
        }
        #endregion

        // Set after the knob layers, so these compositing settings affect the outline and image
        // drawn next.
        graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
        graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;


        #region DrawBackground
        // The clip was reset after the knob outline, so this pill-shaped border is stroked over
        // the full control area in the BorderColor field.
        System.Drawing.Rectangle borderBounds = new System.Drawing.Rectangle(0, 0, GetOwner().Width, GetOwner().Height);
        using (GraphicsPath p = CreatePillPath(borderBounds))
        {
            Color formBorderColor = GetBorderColor();
            if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
            {
                formBorderColor = ColorExtensions.ToGrayscale(formBorderColor);
            }
            using (Pen pen = new Pen(formBorderColor))
            {
                graphics.DrawPath(pen, p);
            }
        }
        #endregion

        #region DrawCross
        graphics.ResetClip();
        // ButtonImage takes priority. Without it, Checked selects OnButtonImage or OffButtonImage,
        // and alignment and scaling are picked the same way below. No image means nothing more is
        // drawn.
        Image img = this.GetOwner().ButtonImage ??
            (this.GetOwner().Checked ? this.GetOwner().OnButtonImage : this.GetOwner().OffButtonImage);

        if (img != null)
        {
            // The clip is the circle from CreateKnobPath, built from GetDefaultBounds, not from
            // the shifted and shrunk bounds used here.
            graphics.SetClip(this.CreateKnobPath());
            AlignmentKinds.Alignment imageCloseAlign = this.GetOwner().ButtonImage != null ? this.GetOwner().ButtonAlignment :
                                            (this.GetOwner().Checked ? this.GetOwner().OnButtonAlignment :
                                                this.GetOwner().OffButtonAlignment);
            Size imageSize = img.Size;
            // bounds is now the innermost ellipse's rectangle. Left alignment is the default;
            // Center and Right change x, and the image is always centered vertically.
            Int32 x = bounds.X;
            bool imageScale = this.GetOwner().ButtonImage != null ? this.GetOwner().ButtonScaleImage :
                    (this.GetOwner().Checked ? this.GetOwner().OnButtonScaleImage : this.GetOwner().OffButtonScaleImage);
            System.Drawing.Rectangle rect;
            if (imageScale)
            {
                System.Drawing.Size size = bounds.Size;
                // Scaled images take the size ImageUtilities.ComputeFitSize returns for the inner
                // ellipse's size. Unscaled ones keep their own size and may be cut off by the knob
                // clip.
                Size newSize = ImageUtilities.ComputeFitSize(imageSize, size);
                if (imageCloseAlign == AlignmentKinds.Alignment.Center)
                    x = (Int32)((Single)bounds.X + ((Single)bounds.Width - (Single)newSize.Width) / 2f);
                else if (imageCloseAlign == AlignmentKinds.Alignment.Right)
                    x = (Int32)((Single)bounds.X + (Single)bounds.Width - (Single)newSize.Width);
                rect = new System.Drawing.Rectangle(x, (Int32)((Single)bounds.Y + ((Single)bounds.Height - (Single)newSize.Height) / 2f), newSize.Width, newSize.Height);
                if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                {
                    graphics.DrawImage(img, rect,
                        0, 0, img.Width, img.Height, GraphicsUnit.Pixel,
                                ImageUtilities.CreateGrayscaleAttributes());
                }
                else
                {
                    graphics.DrawImage(img, rect);
                }
            }
            else
            {
                if (imageCloseAlign == AlignmentKinds.Alignment.Center)
                    x = (Int32)((Single)bounds.X + ((Single)bounds.Width - (Single)imageSize.Width) / 2f);
                else if (imageCloseAlign == AlignmentKinds.Alignment.Right)
                    x = (Int32)((Single)bounds.X + (Single)bounds.Width - (Single)imageSize.Width);
                rect = new System.Drawing.Rectangle(x, (Int32)((Single)bounds.Y + ((Single)bounds.Height - (Single)imageSize.Height) / 2f), imageSize.Width, imageSize.Height);
                if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                {
                    graphics.DrawImage(img, rect,
                        0, 0, img.Width, img.Height, GraphicsUnit.Pixel,
                                ImageUtilities.CreateGrayscaleAttributes());
                }
                else
                {
                    graphics.DrawImageUnscaled(img, rect);
                }
            }
            // Clears the knob clip so the caller receives an unclipped Graphics.
            graphics.ResetClip();
        }
        #endregion
    }

    /// <summary>
    /// Builds a closed stadium shape. The left half-circle runs from 90° through 180°, and the
    /// right half-circle from 270° through 180°. The figure connects them with straight top and
    /// bottom edges. Example: 100×24 puts the circles at x 0 and x 76, each 24 wide.
    /// </summary>
    public GraphicsPath CreatePillPath(Rectangle rectangle)
    {
        GraphicsPath gp = new GraphicsPath();
        gp.AddArc(rectangle.X, rectangle.Y, rectangle.Height, rectangle.Height, 90, 180);
        gp.AddArc(rectangle.X + rectangle.Width - rectangle.Height, rectangle.Y, rectangle.Height, rectangle.Height, 270, 180);
        gp.CloseFigure();

        return gp;
    }

    /// <summary>
    /// Returns a new full-circle path each call, covering the knob's default square. Its diameter
    /// is that square's Height.
    /// </summary>
    public GraphicsPath CreateKnobPath()
    {
        System.Drawing.Rectangle closeButtonRectangle = GetDefaultBounds();
        GraphicsPath tempGraphicsPath = new GraphicsPath();
        tempGraphicsPath.AddArc(closeButtonRectangle.X, closeButtonRectangle.Y,
            closeButtonRectangle.Height, closeButtonRectangle.Height, 0, 360);
        return tempGraphicsPath;
    }

    /// <summary>
    /// Owner Height minus 2. For example, 24 gives 22, which fits the y = 1 offset in
    /// GetBoundsForWidth with one pixel free above and below.
    /// </summary>
    public override Int32 GetKnobDiameter()
    {
        Int32 closeButtonSize = GetOwner().Height - 2;
        return closeButtonSize;
    }

    /// <summary>
    /// The knob square at its default size, positioned by GetBoundsForWidth.
    /// </summary>
    public override System.Drawing.Rectangle GetDefaultBounds()
    {
        Int32 size = GetKnobDiameter();
        System.Drawing.Rectangle rectangle = GetBoundsForWidth(size);
        return rectangle;
    }

    /// <summary>
    /// A square of the given size at ButtonPosition horizontally and one pixel down from the top.
    /// The same value is used for both width and height.
    /// </summary>
    public override System.Drawing.Rectangle GetBoundsForWidth(Int32 size)
    {
        System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(GetOwner().ButtonPosition, 1, size, size);
        return rectangle;
    }
}
