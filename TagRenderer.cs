/*
 * Paints an owner control that has a checked state, in layers. DrawBackground outlines the given
 * bounds, DrawLeftSide and DrawRightSide fill side strips, and DrawContent draws the slanted tag
 * with the image or text for the current state. The geometry comes from the owner's size and the
 * slant angle through GetInnerBounds, GetSlantOffset and GetHalfSlantOffset. The colors and the
 * slant are plain fields that the constructor sets to defaults. Each draw method sets its own
 * clip, and the side and content methods reset it at the end.
 */
using System;
using System.Diagnostics;
using System.Drawing;

/// <summary>
/// Draws a slanted tag header: a border, side fills, and a parallelogram tag holding an image or
/// text. Colors turn grayscale when GetOwner() is not Enabled and its wsv flag is set.
/// </summary>
internal sealed class TagRenderer : RendererBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Color borderColor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Color fillColor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Color rightFillColor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Color leftFillColor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Color normalTagColor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Color highlightTagColor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Color normalTextColor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Color highlightTextColor;

    /// <summary>
    /// Slant in degrees. Its magnitude sets the offsets through Math.Abs, its sign picks which way
    /// DrawContent leans the tag, and 0 gives a plain rectangle.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int slantAngle;

    /// <summary>
    /// Defaults: the three fill colors share one value, the tag and text colors share one normal
    /// and one highlight value, and the slant is 8 degrees.
    /// </summary>
    public TagRenderer()
    {
        SetBorderColor(Color.FromArgb(255, 166, 166, 166));
        SetFillColor(Color.FromArgb(255, 32, 32, 32));
        SetRightFillColor(Color.FromArgb(255, 32, 32, 32));
        SetLeftFillColor(Color.FromArgb(255, 32, 32, 32));
        SetNormalTagColor(Color.FromArgb(255, 70, 70, 70));
        SetHighlightTagColor(Color.FromArgb(255, 27, 161, 226));
        SetNormalTextColor(Color.FromArgb(255, 70, 70, 70));
        SetHighlightTextColor(Color.FromArgb(255, 27, 161, 226));
        SetSlantAngle(8);
    }

    public Color GetBorderColor()
    {
        return borderColor;
    }

    public void SetBorderColor(Color value)
    {
        borderColor = value;
    }

    public Color GetFillColor()
    {
        return fillColor;
    }

    public void SetFillColor(Color value)
    {
        fillColor = value;
    }

    public Color GetRightFillColor()
    {
        return rightFillColor;
    }

    public void SetRightFillColor(Color value)
    {
        rightFillColor = value;
    }

    public Color GetLeftFillColor()
    {
        return leftFillColor;
    }

    public void SetLeftFillColor(Color value)
    {
        leftFillColor = value;
    }

    public Color GetNormalTagColor()
    {
        return normalTagColor;
    }

    public void SetNormalTagColor(Color value)
    {
        normalTagColor = value;
    }

    public Color GetHighlightTagColor()
    {
        return highlightTagColor;
    }

    public void SetHighlightTagColor(Color value)
    {
        highlightTagColor = value;
    }

    public Color GetNormalTextColor()
    {
        return normalTextColor;
    }

    public void SetNormalTextColor(Color value)
    {
        normalTextColor = value;
    }

    public Color GetHighlightTextColor()
    {
        return highlightTextColor;
    }

    public void SetHighlightTextColor(Color value)
    {
        highlightTextColor = value;
    }

    public int GetSlantAngle()
    {
        return slantAngle;
    }

    public void SetSlantAngle(int value)
    {
        slantAngle = value;
    }

    public override void DrawBackground(Graphics graphics, Rectangle bounds)
    {
        // Graying applies only when the owner is disabled and GrayWhenDisabled is set; the same
        // test recurs in every draw method.
        Color color = (GetOwner().Enabled || !GetOwner().GrayWhenDisabled) ? GetBorderColor() : ColorExtensions.ToGrayscale(GetBorderColor());
        graphics.SetClip(bounds);
        Pen pen = new Pen(color);
        try
        {
            // Width and height are reduced by 1 because a 1-pixel pen rectangle covers Width+1 by
            // Height+1 pixels. For example, 60x24 bounds put the outline on offsets 0..59 and
            // 0..23, inside the clip.
            graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
        }
        finally
        {
            ((IDisposable)pen)?.Dispose();
        }
    }

    public override void DrawLeftSide(Graphics graphics, Rectangle bounds, int offset)
    {
        Color color = GetRightFillColor();
        if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
        {
            color = ColorExtensions.ToGrayscale(color);
        }

        Rectangle innerBounds = GetInnerBounds();
        // Clipping to the inner bounds, inset one pixel, keeps the fill off the owner's outermost
        // pixel ring.
        graphics.SetClip(innerBounds);
        int halfOffset = GetHalfSlantOffset();
        // Widened to the right by half the slant offset so the strip reaches under the tag's
        // slanted edge. For example, owner height 24 at 8 degrees gives tan(8°)·24/2 ≈ 1.69, which
        // truncates to 1 pixel.
        Rectangle fillBounds = new Rectangle(bounds.X, bounds.Y, bounds.Width + halfOffset, bounds.Height);
        graphics.IntersectClip(fillBounds);
        SolidBrush solidBrush = new SolidBrush(color);
        try
        {
            graphics.FillRectangle(solidBrush, fillBounds);
        }
        finally
        {
            ((IDisposable)solidBrush)?.Dispose();
        }

        // Clears the clip so later drawing on the same Graphics is not restricted to this strip.
        graphics.ResetClip();
    }

    public override void DrawRightSide(Graphics graphics, Rectangle bounds, int offset)
    {
        Color color = GetLeftFillColor();
        if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
        {
            color = ColorExtensions.ToGrayscale(color);
        }

        Rectangle innerBounds = GetInnerBounds();
        graphics.SetClip(innerBounds);
        int halfOffset = GetHalfSlantOffset();
        // Mirror of DrawLeftSide: starts half the slant offset further left and widens by the
        // same amount, so the right edge stays at bounds.Right.
        Rectangle fillBounds = new Rectangle(bounds.X - halfOffset, bounds.Y, bounds.Width + halfOffset, bounds.Height);
        graphics.IntersectClip(fillBounds);
        SolidBrush solidBrush = new SolidBrush(color);
        try
        {
            graphics.FillRectangle(solidBrush, fillBounds);
        }
        finally
        {
            ((IDisposable)solidBrush)?.Dispose();
        }

        graphics.ResetClip();
    }

    public override void DrawContent(Graphics graphics, Rectangle bounds)
    {
        Rectangle innerBounds = GetInnerBounds();
        graphics.SetClip(innerBounds);
        int slantOffset = GetSlantOffset();
        int doubleOffset = 2 * slantOffset;
        Point[] points = new Point[4];
        // The tag extends slantOffset beyond bounds on both sides and takes its height from the
        // inner bounds, so the slanted corners can fall outside bounds while the full-height edges
        // still cover it. For example, bounds X 10 and width 40 with offset 3 give X 7 and width
        // 46.
        Rectangle tagBounds = new Rectangle(bounds.X - slantOffset, innerBounds.Y, bounds.Width + doubleOffset, innerBounds.Height);
        if (GetSlantAngle() > 0)
        {
            // Positive angle: the top edge shifts right and the bottom edge left, leaning like
            // '/'. With the example above the points are (10, top), (52, top), (49, bottom) and
            // (7, bottom). The -1 keeps the right and bottom vertices on the last pixel inside
            // tagBounds.
            points[0] = new Point(tagBounds.X + slantOffset, tagBounds.Y);
            points[1] = new Point(tagBounds.X + tagBounds.Width - 1, tagBounds.Y);
            points[2] = new Point(tagBounds.X + tagBounds.Width - slantOffset - 1, tagBounds.Y + tagBounds.Height - 1);
            points[3] = new Point(tagBounds.X, tagBounds.Y + tagBounds.Height - 1);
        }
        else
        {
            // Zero or negative angle: the lean is mirrored like a backslash. At 0 the offset is 0
            // and the four points form a rectangle.
            points[0] = new Point(tagBounds.X, tagBounds.Y);
            points[1] = new Point(tagBounds.X + tagBounds.Width - slantOffset - 1, tagBounds.Y);
            points[2] = new Point(tagBounds.X + tagBounds.Width - 1, tagBounds.Y + tagBounds.Height - 1);
            points[3] = new Point(tagBounds.X + slantOffset, tagBounds.Y + tagBounds.Height - 1);
        }

        graphics.IntersectClip(tagBounds);
        // Checked selects the highlight pair; the polygon outline uses the text colors, not the
        // tag colors.
        Color tagColor = (GetOwner().Checked ? GetHighlightTagColor() : GetNormalTagColor());
        Color outlineColor = (GetOwner().Checked ? GetHighlightTextColor() : GetNormalTextColor());
        if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
        {
            tagColor = ColorExtensions.ToGrayscale(tagColor);
            outlineColor = ColorExtensions.ToGrayscale(outlineColor);
        }

        Pen pen = new Pen(outlineColor);
        try
        {
            graphics.DrawPolygon(pen, points);
        }
        finally
        {
            ((IDisposable)pen)?.Dispose();
        }

        SolidBrush solidBrush = new SolidBrush(tagColor);
        try
        {
            graphics.FillPolygon(solidBrush, points);
        }
        finally
        {
            ((IDisposable)solidBrush)?.Dispose();
        }

        // ButtonImage, when set, overrides the checked and unchecked images and also decides where
        // the alignment and scaling below come from. Text is used only when there is no image:
        // LeftText when checked, RightText otherwise.
        Image image = GetOwner().ButtonImage ?? (GetOwner().Checked ? GetOwner().OnButtonImage : GetOwner().OffButtonImage);
        string text = ((!GetOwner().Checked) ? GetOwner().RightText : GetOwner().LeftText);
        if (image != null || !string.IsNullOrEmpty(text))
        {
            AlignmentKinds.Alignment alignment = ((GetOwner().ButtonImage != null) ? GetOwner().ButtonAlignment : (GetOwner().Checked ? GetOwner().OnButtonAlignment : GetOwner().OffButtonAlignment));
            if (image != null)
            {
                Size imageSize = image.Size;
                // Left alignment, and any value other than Center or Right, keeps the image at the
                // tag's left edge.
                int x = tagBounds.X;
                bool scaleImage = ((GetOwner().ButtonImage != null) ? GetOwner().ButtonScaleImage : (GetOwner().Checked ? GetOwner().OnButtonScaleImage : GetOwner().OffButtonScaleImage));
                if (scaleImage)
                {
                    Size availableSize = tagBounds.Size;
                    Size fitSize = ImageUtilities.ComputeFitSize(imageSize, availableSize);
                    if (alignment == AlignmentKinds.Alignment.Center)
                    {
                        // Centered: tag X 7, width 46 and fitted width 20 give 7 + 26/2 = 20.
                        x = (int)((float)tagBounds.X + (float)(tagBounds.Width - fitSize.Width) / 2f);
                    }
                    else if (alignment == AlignmentKinds.Alignment.Right)
                    {
                        x = (int)((float)tagBounds.X + (float)tagBounds.Width - (float)fitSize.Width);
                    }

                    // Vertically centered in the tag; the int casts truncate the float results
                    // toward zero.
                    Rectangle imageBounds = new Rectangle(x, (int)((float)tagBounds.Y + (float)(tagBounds.Height - fitSize.Height) / 2f), fitSize.Width, fitSize.Height);
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        // When disabled, the whole source image is mapped into imageBounds through
                        // the attributes from CreateGrayscaleAttributes.
                        graphics.DrawImage(image, imageBounds, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        graphics.DrawImage(image, imageBounds);
                    }
                }
                else
                {
                    if (alignment == AlignmentKinds.Alignment.Center)
                    {
                        x = (int)((float)tagBounds.X + (float)(tagBounds.Width - imageSize.Width) / 2f);
                    }
                    else if (alignment == AlignmentKinds.Alignment.Right)
                    {
                        x = (int)((float)tagBounds.X + (float)tagBounds.Width - (float)imageSize.Width);
                    }

                    // Unscaled images keep their natural size. An image wider than the tag gets an
                    // offset left of the tag's X when centered, and the clip trims it.
                    Rectangle imageBounds = new Rectangle(x, (int)((float)tagBounds.Y + (float)(tagBounds.Height - imageSize.Height) / 2f), imageSize.Width, imageSize.Height);
                    if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                    {
                        graphics.DrawImage(image, imageBounds, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        graphics.DrawImageUnscaled(image, imageBounds);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(text))
            {
                // Font and color follow the same side as the text: the Left ones when checked, the
                // Right ones otherwise.
                Font font = (GetOwner().Checked ? GetOwner().LeftFont : GetOwner().RightFont);
                Color textColor = (GetOwner().Checked ? GetOwner().LeftForeColor : GetOwner().RightForeColor);
                if (!GetOwner().Enabled && GetOwner().GrayWhenDisabled)
                {
                    textColor = ColorExtensions.ToGrayscale(textColor);
                }

                SizeF textSize = graphics.MeasureString(text, font);
                float textX = tagBounds.X;
                if (alignment == AlignmentKinds.Alignment.Center)
                {
                    textX = (float)tagBounds.X + ((float)tagBounds.Width - (float)textSize.Width) / 2f;
                }
                else if (alignment == AlignmentKinds.Alignment.Right)
                {
                    textX = (float)tagBounds.X + (float)tagBounds.Width - (float)textSize.Width;
                }

                // The layout rectangle is the measured text size, placed per alignment and
                // centered vertically.
                RectangleF layoutRectangle = new RectangleF(textX, (float)tagBounds.Y + ((float)tagBounds.Height - (float)textSize.Height) / 2f, textSize.Width, textSize.Height);
                SolidBrush textBrush = new SolidBrush(textColor);
                try
                {
                    graphics.DrawString(text, font, textBrush, layoutRectangle);
                }
                finally
                {
                    ((IDisposable)textBrush)?.Dispose();
                }
            }
        }

        // Removes both the inner-bounds clip and the tagBounds intersection.
        graphics.ResetClip();
    }

    /// <summary>
    /// Owner-relative area inset one pixel on every side, independent of any bounds passed to the
    /// draw methods; a 60x24 owner gives (1, 1, 58, 22).
    /// </summary>
    public Rectangle GetInnerBounds()
    {
        return new Rectangle(1, 1, GetOwner().Width - 2, GetOwner().Height - 2);
    }

    /// <summary>
    /// 0.017453292519943295 is π/180 and converts degrees to radians. The result is the horizontal
    /// run of the slant over the owner's full height, truncated: 8 degrees and height 24 give
    /// tan·24 ≈ 3.37, so 3.
    /// </summary>
    public int GetSlantOffset()
    {
        int result = ((GetSlantAngle() == 0) ? 0 : ((int)(Math.Tan(Math.Abs(GetSlantAngle()) * 0.017453292519943295) * (double)GetOwner().Height)));
        return result;
    }

    /// <summary>
    /// Same run over half the owner's height, divided before truncation; 8 degrees and height 24
    /// give about 1.69, so 1.
    /// </summary>
    public int GetHalfSlantOffset()
    {
        int result = ((GetSlantAngle() == 0) ? 0 : ((int)(Math.Tan(Math.Abs(GetSlantAngle()) * 0.017453292519943295) * (double)GetOwner().Height / 2.0)));
        return result;
    }

    /// <summary>
    /// Half the owner's width, truncated; a 61-pixel owner gives 30.
    /// </summary>
    public override int GetKnobDiameter()
    {
        int result = (int)((double)GetOwner().Width / 2.0);
        return result;
    }

    public override Rectangle GetDefaultBounds()
    {
        // A 60-pixel owner at ButtonPosition 0 therefore gets (0, 0, 30, Height).
        int width = GetKnobDiameter();
        Rectangle result = GetBoundsForWidth(width);
        return result;
    }

    public override Rectangle GetBoundsForWidth(int width)
    {
        // Starts at GetOwner().ButtonPosition on the X axis and at the top, spanning the control's full height.
        Rectangle result = new Rectangle(GetOwner().ButtonPosition, 0, width, GetOwner().Height);
        return result;
    }
}
