/*
 * Paints a rounded, gradient-shaded control with GDI+ for the owner returned by GetOwner(): a
 * layered background, a shaded strip with an optional image or text on each side, and a central
 * button whose colors follow its pressed and hovered state. The constructor sets default colors
 * and sizes through setters, and the drawing methods read them through getters on each call, so a
 * change shows on the next paint. DrawBackground builds the innermost rounded path and keeps it in
 * buttonInnerPath, which DrawLeftSide and DrawRightSide use as a clip; Dispose releases it.
 * CreateRoundedPath builds every rounded shape. Each layer is grayed when the owner is disabled
 * and GrayWhenDisabled is set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GradientButtonPainter : RendererBase, IDisposable
{
    /// <summary>
    /// Each color is a gradient end or fill read by the drawing methods. For example, NormalTop is
    /// the solid outer fill in DrawBackground, and FocusBottom to DisabledTop is the idle gradient
    /// of the button in DrawContent.
    /// </summary>
    private Color normalTopColor;
    private Color normalBottomColor;
    private Color hoverTopColor;
    private Color hoverBottomColor;
    private Color pressedTopColor;
    private Color pressedBottomColor;
    private Color focusTopColor;
    private Color focusBottomColor;
    private Color disabledTopColor;
    private Color disabledBottomColor;
    private Color checkedTopColor;
    private Color checkedBottomColor;
    private Color borderTopColor;
    private Color borderBottomColor;
    private Color hoverBorderTopColor;
    private Color hoverBorderBottomColor;
    private Color pressedBorderTopColor;
    private Color pressedBorderBottomColor;
    /// <summary>
    /// One end of the horizontal gradient in both side strips; PressedBorderBottom is the other
    /// end.
    /// </summary>
    private Color shadowColor;
    /// <summary>
    /// Pixel width of each side strip's shaded band, which the band then extends by cornerRadius.
    /// </summary>
    private int arrowWidth;
    /// <summary>
    /// Passed to CreateRoundedPath for every shape; the arc diameter there is twice this value,
    /// capped by the owner's size.
    /// </summary>
    private int cornerRadius;
    /// <summary>
    /// Owned GDI+ path, null until DrawBackground first runs and replaced on each later call.
    /// </summary>
    private GraphicsPath buttonInnerPath = null;

    /// <summary>
    /// Every default is set through its setter, so a setter and the constructor store colors the
    /// same way.
    /// </summary>
    public GradientButtonPainter()
    {
        SetNormalTopColor(Color.FromArgb(255, 108, 108, 108));
        SetNormalBottomColor(Color.FromArgb(255, 137, 138, 139));
        SetHoverTopColor(Color.FromArgb(255, 167, 168, 169));
        SetHoverBottomColor(Color.FromArgb(255, 108, 108, 108));
        SetPressedTopColor(Color.FromArgb(255, 163, 163, 163));
        SetPressedBottomColor(Color.FromArgb(255, 147, 147, 148));
        SetFocusTopColor(Color.FromArgb(255, 167, 168, 169));
        SetFocusBottomColor(Color.FromArgb(255, 250, 250, 250));
        SetDisabledTopColor(Color.FromArgb(255, 224, 224, 224));
        SetDisabledBottomColor(Color.FromArgb(255, 145, 146, 147));
        SetCheckedTopColor(Color.FromArgb(255, 164, 165, 166));
        SetCheckedBottomColor(Color.FromArgb(255, 238, 238, 238));
        SetBorderTopColor(Color.FromArgb(255, 213, 213, 213));
        SetBorderBottomColor(Color.FromArgb(255, 138, 138, 140));
        SetHoverBorderTopColor(Color.FromArgb(255, 158, 158, 160));
        SetHoverBorderBottomColor(Color.FromArgb(255, 187, 187, 187));
        SetPressedBorderTopColor(Color.FromArgb(255, 168, 168, 168));
        // Black at alpha 50 is the dark, semi-transparent end of the side-strip gradients.
        SetPressedBorderBottomColor(Color.FromArgb(50, 0, 0, 0));
        // Alpha 0 makes the other end of those gradients fully transparent, so the bands fade out
        // away from the button.
        SetShadowColor(Color.FromArgb(0, 0, 0, 0));
        SetArrowWidth(7);
        // With radius 4, CreateRoundedPath uses 8-pixel corner arcs unless the owner is smaller
        // than that.
        SetCornerRadius(4);
    }

    /// <summary>
    /// Only the cached inner path is held across calls; every brush, pen and other path is disposed
    /// where it is created.
    /// </summary>
    public void Dispose()
    {
        bool test = buttonInnerPath != null;
        if (test)
        {
            buttonInnerPath.Dispose();
        }
    }

    /// <summary>
    /// The accessors store values as given without validation; drawing picks them up on the next
    /// paint.
    /// </summary>
    public Color GetNormalTopColor()
    {
        return normalTopColor;
    }

    public void SetNormalTopColor(Color normalTopColor)
    {
        this.normalTopColor = normalTopColor;
    }

    public Color GetNormalBottomColor()
    {
        return normalBottomColor;
    }

    public void SetNormalBottomColor(Color normalBottomColor)
    {
        this.normalBottomColor = normalBottomColor;
    }

    public Color GetHoverTopColor()
    {
        return hoverTopColor;
    }

    public void SetHoverTopColor(Color hoverTopColor)
    {
        this.hoverTopColor = hoverTopColor;
    }

    public Color GetHoverBottomColor()
    {
        return hoverBottomColor;
    }

    public void SetHoverBottomColor(Color hoverBottomColor)
    {
        this.hoverBottomColor = hoverBottomColor;
    }

    public Color GetPressedTopColor()
    {
        return pressedTopColor;
    }

    public void SetPressedTopColor(Color pressedTopColor)
    {
        this.pressedTopColor = pressedTopColor;
    }

    public Color GetPressedBottomColor()
    {
        return pressedBottomColor;
    }

    public void SetPressedBottomColor(Color pressedBottomColor)
    {
        this.pressedBottomColor = pressedBottomColor;
    }

    public Color GetFocusTopColor()
    {
        return focusTopColor;
    }

    public void SetFocusTopColor(Color focusTopColor)
    {
        this.focusTopColor = focusTopColor;
    }

    public Color GetFocusBottomColor()
    {
        return focusBottomColor;
    }

    public void SetFocusBottomColor(Color focusBottomColor)
    {
        this.focusBottomColor = focusBottomColor;
    }

    public Color GetDisabledTopColor()
    {
        return disabledTopColor;
    }

    public void SetDisabledTopColor(Color disabledTopColor)
    {
        this.disabledTopColor = disabledTopColor;
    }

    public Color GetDisabledBottomColor()
    {
        return disabledBottomColor;
    }

    public void SetDisabledBottomColor(Color disabledBottomColor)
    {
        this.disabledBottomColor = disabledBottomColor;
    }

    public Color GetCheckedTopColor()
    {
        return checkedTopColor;
    }

    public void SetCheckedTopColor(Color checkedTopColor)
    {
        this.checkedTopColor = checkedTopColor;
    }

    public Color GetCheckedBottomColor()
    {
        return checkedBottomColor;
    }

    public void SetCheckedBottomColor(Color checkedBottomColor)
    {
        this.checkedBottomColor = checkedBottomColor;
    }

    public Color GetBorderTopColor()
    {
        return borderTopColor;
    }

    public void SetBorderTopColor(Color borderTopColor)
    {
        this.borderTopColor = borderTopColor;
    }

    public Color GetBorderBottomColor()
    {
        return borderBottomColor;
    }

    public void SetBorderBottomColor(Color borderBottomColor)
    {
        this.borderBottomColor = borderBottomColor;
    }

    public Color GetHoverBorderTopColor()
    {
        return hoverBorderTopColor;
    }

    public void SetHoverBorderTopColor(Color hoverBorderTopColor)
    {
        this.hoverBorderTopColor = hoverBorderTopColor;
    }

    public Color GetHoverBorderBottomColor()
    {
        return hoverBorderBottomColor;
    }

    public void SetHoverBorderBottomColor(Color hoverBorderBottomColor)
    {
        this.hoverBorderBottomColor = hoverBorderBottomColor;
    }

    public Color GetPressedBorderTopColor()
    {
        return pressedBorderTopColor;
    }

    public void SetPressedBorderTopColor(Color pressedBorderTopColor)
    {
        this.pressedBorderTopColor = pressedBorderTopColor;
    }

    public Color GetPressedBorderBottomColor()
    {
        return pressedBorderBottomColor;
    }

    public void SetPressedBorderBottomColor(Color pressedBorderBottomColor)
    {
        this.pressedBorderBottomColor = pressedBorderBottomColor;
    }

    public Color GetShadowColor()
    {
        return shadowColor;
    }

    public void SetShadowColor(Color shadowColor)
    {
        this.shadowColor = shadowColor;
    }

    public int GetArrowWidth()
    {
        return arrowWidth;
    }

    public void SetArrowWidth(int arrowWidth)
    {
        this.arrowWidth = arrowWidth;
    }

    public int GetCornerRadius()
    {
        return cornerRadius;
    }

    public void SetCornerRadius(int cornerRadius)
    {
        this.cornerRadius = cornerRadius;
    }

    /// <summary>
    /// Draws three nested rounded layers, each inset one pixel more than the last, so each earlier
    /// layer shows only as a 1-pixel rim. The outer layer is a solid NormalTop fill, the next a
    /// vertical NormalBottom-to-HoverTop gradient and the innermost a HoverBottom-to-PressedTop
    /// gradient.
    /// </summary>
    public override void DrawBackground(Graphics graphic, Rectangle rectangle)
    {
        // These quality settings stay on the Graphics after the method returns; each draw method
        // sets them again itself.
        graphic.SmoothingMode = SmoothingMode.HighQuality;
        graphic.PixelOffsetMode = PixelOffsetMode.HighQuality;
        graphic.InterpolationMode = InterpolationMode.HighQualityBilinear;
        using (GraphicsPath outerPath = CreateRoundedPath(rectangle, GetCornerRadius()))
        {
            graphic.SetClip(outerPath);
            Brush fillBrush;
            // The gray version is used only when the owner is disabled and GrayWhenDisabled is
            // true; the same test guards every color in this class.
            Color fill = !GetOwner().Enabled && GetOwner().GrayWhenDisabled
                ? ColorExtensions.ToGrayscale(GetNormalTopColor())
                : GetNormalTopColor();
            fillBrush = new SolidBrush(fill);
            try
            {
                graphic.FillPath(fillBrush, outerPath);
            }
            finally
            {
                fillBrush.Dispose();
            }

            // The clip is cleared between layers so the next SetClip starts from the whole
            // surface.
            graphic.ResetClip();
        }

        {
            // For a rectangle of (0,0,100,30) this ring is (1,1,98,28).
            Rectangle secondRectangle = new Rectangle(rectangle.X + 1, rectangle.Y + 1, rectangle.Width - 2,
                rectangle.Height - 2);
            using (GraphicsPath secondPath = CreateRoundedPath(secondRectangle, GetCornerRadius()))
            {
                graphic.SetClip(secondPath);
                // The gradient spans the full rectangle rather than the inset one, so the color at
                // a given height matches across the layers.
                using (Brush gradientBrush = new LinearGradientBrush(rectangle,
                    !GetOwner().Enabled && GetOwner().GrayWhenDisabled
                        ? ColorExtensions.ToGrayscale(GetNormalBottomColor())
                        : GetNormalBottomColor(),
                    !GetOwner().Enabled && GetOwner().GrayWhenDisabled
                        ? ColorExtensions.ToGrayscale(GetHoverTopColor())
                        : GetHoverTopColor(), LinearGradientMode.Vertical))
                {
                    graphic.FillPath(gradientBrush, secondPath);
                }

                graphic.ResetClip();
            }

            {
                // For (0,0,100,30) the inner rectangle is (2,2,96,26).
                Rectangle innerRectangle = new Rectangle(rectangle.X + 2, rectangle.Y + 2, rectangle.Width - 4,
                    rectangle.Height - 4);
                // The earlier path is disposed before it is replaced, so repeated paints do not
                // pile up GDI+ paths.
                if (buttonInnerPath != null)
                {
                    buttonInnerPath.Dispose();
                }
                // Kept after this method returns. DrawRightSide and DrawLeftSide clip to it, so
                // they match the current size only if DrawBackground ran first.
                buttonInnerPath = CreateRoundedPath(innerRectangle, GetCornerRadius());
                {
                    graphic.SetClip(buttonInnerPath);
                    using (Brush gradientBrush = new LinearGradientBrush(rectangle,
                               !GetOwner().Enabled && GetOwner().GrayWhenDisabled
                                   ? ColorExtensions.ToGrayscale(GetHoverBottomColor())
                                   : GetHoverBottomColor(),
                               !GetOwner().Enabled && GetOwner().GrayWhenDisabled
                                   ? ColorExtensions.ToGrayscale(GetPressedTopColor())
                                   : GetPressedTopColor(), LinearGradientMode.Vertical))
                    {
                        graphic.FillPath(gradientBrush, buttonInnerPath);
                    }

                    graphic.ResetClip();
                }
            }
        }
    }

    /// <summary>
    /// Shades a band along the right edge of the given rectangle, then draws LeftImage, or LeftText
    /// when there is no image, in a tab that ends at that edge. Both steps are clipped to
    /// buttonInnerPath when it exists.
    /// </summary>
    public override void DrawLeftSide(Graphics graphic, Rectangle rectangle, int windowsAreaWidth)
    {
        graphic.SmoothingMode = SmoothingMode.HighQuality;
        graphic.PixelOffsetMode = PixelOffsetMode.HighQuality;
        graphic.InterpolationMode = InterpolationMode.HighQualityBilinear;
        Rectangle backboardRectangle = new Rectangle();
        // The band starts arrowWidth before the right edge and extends cornerRadius past it: with
        // X 0, width 40, arrow 7 and radius 4 it covers x 33 to 44.
        backboardRectangle.X = rectangle.X + rectangle.Width - GetArrowWidth();
        backboardRectangle.Y = rectangle.Y;
        backboardRectangle.Width = GetArrowWidth() + GetCornerRadius();
        backboardRectangle.Height = rectangle.Height;
        // Intersecting with the inner path makes the band follow the rounded inside; before any
        // DrawBackground only the band rectangle clips.
        if (buttonInnerPath != null)
        {
            graphic.SetClip(buttonInnerPath);
            graphic.IntersectClip(backboardRectangle);
        }
        else
        {
            graphic.SetClip(backboardRectangle);
        }

        // With the defaults, the gradient runs from transparent on the left to the darker end on
        // the right, next to the button.
        using (Brush backboardBrush = new LinearGradientBrush(backboardRectangle, GetShadowColor(),
                   GetPressedBorderBottomColor(), LinearGradientMode.Horizontal))
        {
            graphic.FillRectangle(backboardBrush, backboardRectangle);
        }

        graphic.ResetClip();
        // The content pass runs only when there is an image or non-empty text to show.
        if (GetOwner().LeftImage != null ||
            !string.IsNullOrEmpty(GetOwner().LeftText))
        {
            // The tab's right edge works out to rectangle.X + rectangle.Width, and it reaches
            // windowsAreaWidth - 1 to the left. With X 0, width 20 and windowsAreaWidth 50 it
            // starts at -29. Y and height come from the owner, not from rectangle.
            RectangleF tabRectangle = new RectangleF((float)(rectangle.X + 1 - (windowsAreaWidth - rectangle.Width)),
                1, windowsAreaWidth - 1, GetOwner().Height - 2);
            if (buttonInnerPath != null)
            {
                graphic.SetClip(buttonInnerPath);
                graphic.IntersectClip(tabRectangle);
            }
            else
            {
                graphic.SetClip(tabRectangle);
            }

            // An image takes precedence, and the text is drawn only when LeftImage is null.
            if (GetOwner().LeftImage != null)
            {
                Size backgrapSize = GetOwner().LeftImage.Size;
                int horizontalOffset = (int)tabRectangle.X;
                if (GetOwner().LeftImageResize)
                {
                    Size size = new Size((int)tabRectangle.Width, (int)tabRectangle.Height);
                    // ComputeFitSize gives the scaled size that is placed within the tab.
                    Size newSize = ImageUtilities.ComputeFitSize(backgrapSize, size);
                    // Center centers the image in the tab, Near puts its right edge on the tab's
                    // right edge, and any other value leaves it at the tab's left edge. For
                    // example, a tab at X 0 and width 50 with a 20-wide image gives 15 for Center
                    // and 30 for Near.
                    if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
                    {
                        horizontalOffset = (int)(tabRectangle.X + (tabRectangle.Width - newSize.Width) / 2);
                    }
                    else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
                    {
                        horizontalOffset = (int)(tabRectangle.X + tabRectangle.Width - newSize.Width);
                    }

                    // Vertical centering is truncated to int, so an odd leftover height puts the
                    // extra pixel below.
                    Rectangle backGraphicRectangle = new Rectangle(horizontalOffset,
                        (int)(tabRectangle.Y + (tabRectangle.Height - newSize.Height) / 2), newSize.Width,
                        newSize.Height);
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        // The grayed branch maps every source pixel into the target rectangle
                        // using the ImageAttributes from CreateGrayscaleAttributes.
                        graphic.DrawImage(GetOwner().LeftImage, backGraphicRectangle, 0,
                            0, GetOwner().LeftImage.Width,
                            GetOwner().LeftImage.Height, GraphicsUnit.Pixel,
                            ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        graphic.DrawImage(GetOwner().LeftImage, backGraphicRectangle);
                    }
                }
                else
                {
                    // Without resizing, the image keeps its natural size and may be larger than
                    // the tab; the clip trims what overflows.
                    if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
                    {
                        horizontalOffset = (int)(tabRectangle.X + (tabRectangle.Width - backgrapSize.Width) / 2);
                    }
                    else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
                    {
                        horizontalOffset = (int)(tabRectangle.X + tabRectangle.Width - backgrapSize.Width);
                    }

                    Rectangle backGraphicRectangle = new Rectangle(horizontalOffset,
                        (int)(tabRectangle.Y + (tabRectangle.Height - backgrapSize.Height) / 2),
                        backgrapSize.Width, backgrapSize.Height);
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        graphic.DrawImage(GetOwner().LeftImage, backGraphicRectangle, 0,
                            0, GetOwner().LeftImage.Width,
                            GetOwner().LeftImage.Height, GraphicsUnit.Pixel,
                            ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        // DrawImageUnscaled uses only the rectangle's location and draws at the
                        // image's physical size, which depends on its resolution, while the grayed
                        // branch above draws at pixel size.
                        graphic.DrawImageUnscaled(GetOwner().LeftImage,
                            backGraphicRectangle);
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(GetOwner().LeftText))
                {
                    // The text is measured in LeftFont so it can be aligned like an image, with
                    // the same Center and Near rules.
                    SizeF stringSize = graphic.MeasureString(GetOwner().LeftText,
                        GetOwner().LeftFont);
                    float stringOffset = tabRectangle.X;
                    if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
                    {
                        stringOffset = tabRectangle.X + (tabRectangle.Width - stringSize.Width) / 2;
                    }
                    else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
                    {
                        stringOffset = tabRectangle.X + tabRectangle.Width - stringSize.Width;
                    }

                    RectangleF backGraphicRectangle = new RectangleF(stringOffset,
                        tabRectangle.Y + (tabRectangle.Height - stringSize.Height) / 2, stringSize.Width,
                        stringSize.Height);
                    Color colorBack = GetOwner().LeftForeColor;

                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        colorBack = ColorExtensions.ToGrayscale(colorBack);
                    }

                    using (Brush s = new SolidBrush(colorBack))
                    {
                        // The layout rectangle is exactly the measured size, placed at the
                        // computed offset.
                        graphic.DrawString(GetOwner().LeftText,
                            GetOwner().LeftFont, s, backGraphicRectangle);
                    }
                }
            }

            // Clearing the clip here leaves no clip behind for the next draw call.
            graphic.ResetClip();
        }
    }

    /// <summary>
    /// Mirror of DrawLeftSide for the left strip. The tab starts at the rectangle's left edge, and
    /// LeftImage wins over LeftText.
    /// </summary>
    public override void DrawRightSide(Graphics graphic, Rectangle rectangle, int windowsAreaWidth)
    {
        graphic.SmoothingMode = SmoothingMode.HighQuality;
        graphic.PixelOffsetMode = PixelOffsetMode.HighQuality;
        graphic.InterpolationMode = InterpolationMode.HighQualityBilinear;
        Rectangle backboardRectangle = new Rectangle();
        // The band starts cornerRadius before rectangle.X so it reaches under the button's rounded
        // edge: with X 60, arrow 7 and radius 4 it covers x 56 to 67.
        backboardRectangle.X = rectangle.X - GetCornerRadius();
        backboardRectangle.Y = rectangle.Y;
        backboardRectangle.Width = GetArrowWidth() + GetCornerRadius();
        backboardRectangle.Height = rectangle.Height;
        if (buttonInnerPath != null)
        {
            graphic.SetClip(buttonInnerPath);
            graphic.IntersectClip(backboardRectangle);
        }
        else
        {
            graphic.SetClip(backboardRectangle);
        }

        // The gradient ends are swapped relative to the left strip, so the darker end again sits
        // next to the button.
        using (Brush backboardBrush = new LinearGradientBrush(backboardRectangle, GetPressedBorderBottomColor(),
                   GetShadowColor(), LinearGradientMode.Horizontal))
        {
            graphic.FillRectangle(backboardBrush, backboardRectangle);
        }

        graphic.ResetClip();
        if (GetOwner().RightImage != null ||
            !string.IsNullOrEmpty(GetOwner().RightText))
        {
            // Here the tab starts at rectangle.X and extends windowsAreaWidth - 1 to the right,
            // with the same Y and height as the left tab.
            RectangleF tabRectangle = new RectangleF(rectangle.X, 1, windowsAreaWidth - 1,
                GetOwner().Height - 2);
            if (buttonInnerPath != null)
            {
                graphic.SetClip(buttonInnerPath);
                graphic.IntersectClip(tabRectangle);
            }
            else
            {
                graphic.SetClip(tabRectangle);
            }

            if (GetOwner().RightImage != null)
            {
                Size backgrapSize = GetOwner().RightImage.Size;
                int horizontalOffset = (int)tabRectangle.X;
                if (GetOwner().RightImageResize)
                {
                    Size size = new Size((int)tabRectangle.Width, (int)tabRectangle.Height);
                    Size newSize = ImageUtilities.ComputeFitSize(backgrapSize, size);
                    // On this side Far is the value that pushes the image against the tab's right
                    // edge; Center centers it, and any other value keeps it at the left edge.
                    if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
                    {
                        horizontalOffset = (int)(tabRectangle.X + (tabRectangle.Width - newSize.Width) / 2);
                    }
                    else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
                    {
                        horizontalOffset = (int)(tabRectangle.X + tabRectangle.Width - newSize.Width);
                    }

                    Rectangle backGraphicRectangle = new Rectangle(horizontalOffset,
                        (int)(tabRectangle.Y + (tabRectangle.Height - newSize.Height) / 2), newSize.Width,
                        newSize.Height);
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        graphic.DrawImage(GetOwner().RightImage, backGraphicRectangle, 0,
                            0, GetOwner().RightImage.Width,
                            GetOwner().RightImage.Height, GraphicsUnit.Pixel,
                            ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        graphic.DrawImage(GetOwner().RightImage, backGraphicRectangle);
                    }
                }
                else
                {
                    if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
                    {
                        horizontalOffset = (int)(tabRectangle.X + (tabRectangle.Width - backgrapSize.Width) / 2);
                    }
                    else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
                    {
                        horizontalOffset = (int)(tabRectangle.X + tabRectangle.Width - backgrapSize.Width);
                    }

                    Rectangle backGraphicRectangle = new Rectangle(horizontalOffset,
                        (int)(tabRectangle.Y + (tabRectangle.Height - backgrapSize.Height) / 2),
                        backgrapSize.Width, backgrapSize.Height);
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        graphic.DrawImage(GetOwner().RightImage, backGraphicRectangle, 0,
                            0, GetOwner().RightImage.Width,
                            GetOwner().RightImage.Height, GraphicsUnit.Pixel,
                            ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        graphic.DrawImageUnscaled(GetOwner().RightImage,
                            backGraphicRectangle);
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(GetOwner().RightText))
                {
                    SizeF stringSize = graphic.MeasureString(GetOwner().RightText,
                        GetOwner().RightFont);
                    float stringOffset = tabRectangle.X;
                    // The text follows the same Center and Far placement as the image.
                    if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
                    {
                        stringOffset = tabRectangle.X + (tabRectangle.Width - stringSize.Width) / 2;
                    }
                    else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
                    {
                        stringOffset = tabRectangle.X + tabRectangle.Width - stringSize.Width;
                    }

                    RectangleF backGraphicRectangle = new RectangleF(stringOffset,
                        tabRectangle.Y + (tabRectangle.Height - stringSize.Height) / 2, stringSize.Width,
                        stringSize.Height);
                    Color colorBack = GetOwner().RightForeColor;

                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        colorBack = ColorExtensions.ToGrayscale(colorBack);
                    }

                    using (Brush s = new SolidBrush(colorBack))
                    {
                        graphic.DrawString(GetOwner().RightText,
                            GetOwner().RightFont, s, backGraphicRectangle);
                    }
                }
            }

            graphic.ResetClip();
        }
    }

    /// <summary>
    /// Draws the button as a rounded shape filled with a vertical gradient and outlined with a
    /// gradient pen, then an optional image inside it. Colors depend on owner state, and the
    /// pressed state beats the hovered one.
    /// </summary>
    public override void DrawContent(Graphics graphic, Rectangle rectangle)
    {
        graphic.SmoothingMode = SmoothingMode.HighQuality;
        graphic.PixelOffsetMode = PixelOffsetMode.HighQuality;
        graphic.InterpolationMode = InterpolationMode.HighQualityBilinear;
        // Rectangle is a struct, so shrinking it by 1 on each side changes only this copy:
        // (10,0,40,30) becomes (11,1,38,28).
        rectangle.Inflate(-1, -1);
        using (GraphicsPath thumbPath = CreateRoundedPath(rectangle, GetCornerRadius()))
        {
            graphic.SetClip(thumbPath);
            // The idle colors apply unless IsPressed or IsHovered picks another pair; graying is
            // applied after the choice.
            Color mainColor1 = GetFocusBottomColor();
            Color mainColor2 = GetDisabledTopColor();
            if (GetOwner().IsPressed)
            {
                mainColor1 = GetHoverBorderBottomColor();
                mainColor2 = GetPressedBorderTopColor();
            }
            else if (GetOwner().IsHovered)
            {
                mainColor1 = GetCheckedBottomColor();
                mainColor2 = GetBorderTopColor();
            }

            if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
            {
                mainColor1 = ColorExtensions.ToGrayscale(mainColor1);
                mainColor2 = ColorExtensions.ToGrayscale(mainColor2);
            }

            using (Brush mainBrush = new LinearGradientBrush(rectangle, mainColor1, mainColor2,
                       LinearGradientMode.Vertical))
            {
                graphic.FillPath(mainBrush, thumbPath);
            }

            // The border pair is chosen by the same state order as the fill.
            Color borderColor1 = GetPressedBottomColor();
            Color borderColor2 = GetFocusTopColor();
            if (GetOwner().IsPressed)
            {
                borderColor1 = GetBorderBottomColor();
                borderColor2 = GetHoverBorderTopColor();
            }
            else if (GetOwner().IsHovered)
            {
                borderColor1 = GetDisabledBottomColor();
                borderColor2 = GetCheckedTopColor();
            }

            if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
            {
                borderColor1 = ColorExtensions.ToGrayscale(borderColor1);
                borderColor2 = ColorExtensions.ToGrayscale(borderColor2);
            }

            using (Brush borderBrush = new LinearGradientBrush(rectangle, borderColor1, borderColor2,
                       LinearGradientMode.Vertical))
            {
                // The pen is 1 pixel wide and centered on the path, and the clip to the same path
                // cuts off its outer half.
                using (Pen borderPen = new Pen(borderBrush))
                {
                    graphic.DrawPath(borderPen, thumbPath);
                }
            }

            // The clip is cleared here and set again only if there is an image to draw.
            graphic.ResetClip();
            // A set ButtonImage overrides the checked-state images; otherwise Checked picks
            // OnButtonImage or OffButtonImage. The alignment and scaling flags below follow the
            // same choice.
            Image image = GetOwner().ButtonImage ??
                          (GetOwner().Checked ? GetOwner().OnButtonImage : GetOwner().OffButtonImage);
            if (image != null)
            {
                graphic.SetClip(thumbPath);
                AlignmentKinds.Alignment position = GetOwner().ButtonImage != null
                    ? GetOwner().ButtonAlignment
                    : GetOwner().Checked ? GetOwner().OnButtonAlignment : GetOwner().OffButtonAlignment;
                Size imageSize = image.Size;
                int x = rectangle.X;
                bool resize = GetOwner().ButtonImage != null
                    ? GetOwner().ButtonScaleImage
                    : GetOwner().Checked ? GetOwner().OnButtonScaleImage : GetOwner().OffButtonScaleImage;
                if (resize)
                {
                    Size size = rectangle.Size;
                    Size newSize = ImageUtilities.ComputeFitSize(imageSize, size);
                    // Center centers the image, Right puts it against the right edge, and any
                    // other value keeps it at rectangle.X. With X 11 and width 38, a 20-wide image
                    // centers at x 20.
                    if (position == AlignmentKinds.Alignment.Center)
                    {
                        x = (int)(rectangle.X + (rectangle.Width - (float)newSize.Width) / 2f);
                    }
                    else if (position == AlignmentKinds.Alignment.Right)
                    {
                        x = rectangle.X + rectangle.Width - newSize.Width;
                    }

                    Rectangle iRectangle = new Rectangle(x,
                        (int)(rectangle.Y + (rectangle.Height - (float)newSize.Height) / 2f), newSize.Width,
                        newSize.Height);
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        graphic.DrawImage(image, iRectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel,
                            ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        graphic.DrawImage(image, iRectangle);
                    }
                }
                else
                {
                    // Unscaled placement uses the natural size, and the clip to thumbPath trims
                    // any overflow.
                    if (position == AlignmentKinds.Alignment.Center)
                    {
                        x = (int)(rectangle.X + (rectangle.Width - (float)imageSize.Width) / 2f);
                    }
                    else if (position == AlignmentKinds.Alignment.Right)
                    {
                        x = rectangle.X + rectangle.Width - imageSize.Width;
                    }

                    Rectangle iRectangle = new Rectangle(x,
                        (int)(rectangle.Y + (rectangle.Height - (float)imageSize.Height) / 2f), imageSize.Width,
                        imageSize.Height);
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        graphic.DrawImage(image, iRectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel,
                            ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        graphic.DrawImageUnscaled(image, iRectangle);
                    }
                }

                graphic.ResetClip();
            }
        }
    }

    /// <summary>
    /// Builds a closed rounded rectangle from four quarter arcs taken clockwise from the top-left.
    /// AddArc joins consecutive arcs with straight edges, and CloseFigure adds the left edge. The
    /// caller owns and disposes the returned path.
    /// </summary>
    public GraphicsPath CreateRoundedPath(Rectangle rectangle, int radius)
    {
        GraphicsPath path = new GraphicsPath();
        // The cap uses the owner's height and width, not the rectangle's. With radius 4 the arc is
        // 8, but an owner 6 pixels high gives 6.
        int arc = 2 * radius;
        if (arc > GetOwner().Height)
        {
            arc = GetOwner().Height;
        }

        if (arc > GetOwner().Width)
        {
            arc = GetOwner().Width;
        }

        path.AddArc(rectangle.X, rectangle.Y, arc, arc, 180, 90);
        path.AddArc(rectangle.X + rectangle.Width - arc, rectangle.Y, arc, arc, 270, 90);
        path.AddArc(rectangle.X + rectangle.Width - arc, rectangle.Y + rectangle.Height - arc, arc, arc, 0, 90);
        path.AddArc(rectangle.X, rectangle.Y + rectangle.Height - arc, arc, arc, 90, 90);
        path.CloseFigure();
        return path;
    }

    /// <summary>
    /// The value is 1.53 times the owner height minus 2, truncated: a height of 30 gives 28 × 1.53
    /// = 42.84, so 42. A height of 2 gives 0.
    /// </summary>
    public override int GetKnobDiameter()
    {
        float height = 1.53f * (GetOwner().Height - 2);
        int floor = (int)height;
        return floor;
    }

    public override Rectangle GetDefaultBounds()
    {
        // With an owner height of 30 this asks for bounds 42 wide.
        int width = GetKnobDiameter();
        Rectangle rectangle = GetBoundsForWidth(width);
        return rectangle;
    }

    /// <summary>
    /// The bounds start at the owner's ArrowLeft, span its full height and take the given width.
    /// The parameterless overload passes GetKnobDiameter().
    /// </summary>
    public override Rectangle GetBoundsForWidth(int width)
    {
        // Y is always 0 and the height is the owner's full height, so only X and the width vary.
        Rectangle retRectangle = new Rectangle(GetOwner().ButtonPosition, 0, width, GetOwner().Height);
        return retRectangle;
    }
}
