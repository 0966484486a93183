/*
 * Paints a button made of a rounded, gradient-filled track, a left and a right side area that can
 * show an image or text, and a rounded body whose x comes from the owner's ButtonPosition, all
 * with GDI+. DrawBackground fills the track and caches an inset rounded path in mInnerClipPath.
 * Afterwards SetClipArea limits the side and body drawing to that path, so painting the background
 * before the other parts is what gives them rounded clipping. Each draw method reads the owner's
 * state (enabled, pressed, hovered, checked, images, text) through GetOwner and its colors and
 * sizes through the getters. Most colors pass through AdjustColor for the disabled look. The body
 * width comes from GetKnobDiameter, a fixed ratio of the owner's height.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Owns one GDI+ object, the cached clip path, which Dispose releases; every brush, pen and
/// temporary path made while drawing is disposed within its own call.
/// </summary>
internal sealed class GradientButtonRenderer : RendererBase, IDisposable
{
    /// <summary>
    /// Solid fill of the outer rounded track in DrawBackground.
    /// </summary>
    private Color mFillColor;
    /// <summary>
    /// Vertical gradient laid over the fill, one pixel inside the track.
    /// </summary>
    private Color mGradientTopColor;
    private Color mGradientBottomColor;
    /// <summary>
    /// Vertical gradient painted behind the left side area by DrawLeftSide.
    /// </summary>
    private Color mRightEdgeTopColor;
    private Color mRightEdgeBottomColor;
    /// <summary>
    /// Vertical gradient painted behind the right side area by DrawRightSide.
    /// </summary>
    private Color mLeftEdgeTopColor;
    private Color mLeftEdgeBottomColor;
    /// <summary>
    /// Normal-state gradient for the body outline, with the same pressed and hover substitutions as
    /// the body colors.
    /// </summary>
    private Color mBorderTopColor;
    private Color mBorderBottomColor;
    /// <summary>
    /// Normal-state gradient for the body; DrawContent swaps in the Selected pair while the owner
    /// is pressed and the Pressed pair while it is only hovered.
    /// </summary>
    private Color mBodyTopColor;
    private Color mBodyBottomColor;
    /// <summary>
    /// Used by DrawContent when the owner is hovered but not pressed.
    /// </summary>
    private Color mPressedBorderTopColor;
    private Color mPressedBorderBottomColor;
    private Color mPressedBodyTopColor;
    private Color mPressedBodyBottomColor;
    /// <summary>
    /// Used by DrawContent when the owner is pressed; pressed wins over hovered.
    /// </summary>
    private Color mSelectedBorderTopColor;
    private Color mSelectedBorderBottomColor;
    private Color mSelectedBodyTopColor;
    private Color mSelectedBodyBottomColor;
    /// <summary>
    /// Dark end of the horizontal shade strip drawn where each side meets the body; unlike most
    /// colors it is not passed through AdjustColor, so it keeps its tint when grayed out.
    /// </summary>
    private Color mEdgeShadeColor;
    /// <summary>
    /// Transparent end of the same shade strip.
    /// </summary>
    private Color mEdgeClearColor;
    /// <summary>
    /// Width of the shade strip on the side's own area; the strip also reaches InnerCornerRadius
    /// pixels beyond it, toward the body.
    /// </summary>
    private int mEdgeWidth;
    /// <summary>
    /// Corner radius for the track paths and the cached clip path.
    /// </summary>
    private int mInnerCornerRadius;
    /// <summary>
    /// Corner radius for the body's outline path.
    /// </summary>
    private int mOuterCornerRadius;
    /// <summary>
    /// Inset rounded path rebuilt on each DrawBackground call and used by SetClipArea; while it is
    /// null, clipping is by rectangle only.
    /// </summary>
    private GraphicsPath mInnerClipPath = null;

    /// <summary>
    /// Sets every style value through its setter, so a new renderer paints without further setup;
    /// the shade pair runs from semi-transparent black to fully transparent.
    /// </summary>
    public GradientButtonRenderer()
    {
        SetFillColor(Color.FromArgb(255, 205, 205, 207));
        SetGradientTopColor(Color.FromArgb(200, 205, 205, 207));
        SetGradientBottomColor(Color.FromArgb(200, 205, 205, 207));
        SetRightEdgeTopColor(Color.FromArgb(255, 50, 101, 161));
        SetRightEdgeBottomColor(Color.FromArgb(255, 123, 174, 229));
        SetLeftEdgeTopColor(Color.FromArgb(255, 161, 161, 161));
        SetLeftEdgeBottomColor(Color.FromArgb(255, 250, 250, 250));
        SetBorderTopColor(Color.FromArgb(255, 172, 172, 172));
        SetBorderBottomColor(Color.FromArgb(255, 196, 196, 196));
        SetBodyTopColor(Color.FromArgb(255, 216, 215, 216));
        SetBodyBottomColor(Color.FromArgb(255, 251, 250, 251));
        SetPressedBorderTopColor(Color.FromArgb(255, 163, 163, 163));
        SetPressedBorderBottomColor(Color.FromArgb(255, 185, 185, 185));
        SetPressedBodyTopColor(Color.FromArgb(255, 205, 204, 205));
        SetPressedBodyBottomColor(Color.FromArgb(255, 239, 238, 239));
        SetSelectedBorderTopColor(Color.FromArgb(255, 129, 129, 129));
        SetSelectedBorderBottomColor(Color.FromArgb(255, 146, 146, 146));
        SetSelectedBodyTopColor(Color.FromArgb(255, 162, 161, 162));
        SetSelectedBodyBottomColor(Color.FromArgb(255, 188, 187, 188));
        SetEdgeShadeColor(Color.FromArgb(50, 0, 0, 0));
        SetEdgeClearColor(Color.FromArgb(0, 0, 0, 0));
        SetEdgeWidth(7);
        SetInnerCornerRadius(6);
        SetOuterCornerRadius(9);
    }

    /// <summary>
    /// Releases the cached clip path, if DrawBackground has created one.
    /// </summary>
    public void Dispose()
    {
        if (mInnerClipPath != null)
        {
            mInnerClipPath.Dispose();
        }
    }

    /// <summary>
    /// Each Get/Set pair below stores or returns one field with no checks; the draw methods read
    /// them through the getters, so changes show at the next paint, and radii are only limited
    /// later in CreateRoundedPath.
    /// </summary>
    public Color GetFillColor()
    {
        return mFillColor;
    }

    public void SetFillColor(Color color)
    {
        mFillColor = color;
    }

    public Color GetGradientTopColor()
    {
        return mGradientTopColor;
    }

    public void SetGradientTopColor(Color color)
    {
        mGradientTopColor = color;
    }

    public Color GetGradientBottomColor()
    {
        return mGradientBottomColor;
    }

    public void SetGradientBottomColor(Color color)
    {
        mGradientBottomColor = color;
    }

    public Color GetRightEdgeTopColor()
    {
        return mRightEdgeTopColor;
    }

    public void SetRightEdgeTopColor(Color color)
    {
        mRightEdgeTopColor = color;
    }

    public Color GetRightEdgeBottomColor()
    {
        return mRightEdgeBottomColor;
    }

    public void SetRightEdgeBottomColor(Color color)
    {
        mRightEdgeBottomColor = color;
    }

    public Color GetLeftEdgeTopColor()
    {
        return mLeftEdgeTopColor;
    }

    public void SetLeftEdgeTopColor(Color color)
    {
        mLeftEdgeTopColor = color;
    }

    public Color GetLeftEdgeBottomColor()
    {
        return mLeftEdgeBottomColor;
    }

    public void SetLeftEdgeBottomColor(Color color)
    {
        mLeftEdgeBottomColor = color;
    }

    public Color GetBorderTopColor()
    {
        return mBorderTopColor;
    }

    public void SetBorderTopColor(Color color)
    {
        mBorderTopColor = color;
    }

    public Color GetBorderBottomColor()
    {
        return mBorderBottomColor;
    }

    public void SetBorderBottomColor(Color color)
    {
        mBorderBottomColor = color;
    }

    public Color GetBodyTopColor()
    {
        return mBodyTopColor;
    }

    public void SetBodyTopColor(Color color)
    {
        mBodyTopColor = color;
    }

    public Color GetBodyBottomColor()
    {
        return mBodyBottomColor;
    }

    public void SetBodyBottomColor(Color color)
    {
        mBodyBottomColor = color;
    }

    public Color GetPressedBorderTopColor()
    {
        return mPressedBorderTopColor;
    }

    public void SetPressedBorderTopColor(Color color)
    {
        mPressedBorderTopColor = color;
    }

    public Color GetPressedBorderBottomColor()
    {
        return mPressedBorderBottomColor;
    }

    public void SetPressedBorderBottomColor(Color color)
    {
        mPressedBorderBottomColor = color;
    }

    public Color GetPressedBodyTopColor()
    {
        return mPressedBodyTopColor;
    }

    public void SetPressedBodyTopColor(Color color)
    {
        mPressedBodyTopColor = color;
    }

    public Color GetPressedBodyBottomColor()
    {
        return mPressedBodyBottomColor;
    }

    public void SetPressedBodyBottomColor(Color color)
    {
        mPressedBodyBottomColor = color;
    }

    public Color GetSelectedBorderTopColor()
    {
        return mSelectedBorderTopColor;
    }

    public void SetSelectedBorderTopColor(Color color)
    {
        mSelectedBorderTopColor = color;
    }

    public Color GetSelectedBorderBottomColor()
    {
        return mSelectedBorderBottomColor;
    }

    public void SetSelectedBorderBottomColor(Color color)
    {
        mSelectedBorderBottomColor = color;
    }

    public Color GetSelectedBodyTopColor()
    {
        return mSelectedBodyTopColor;
    }

    public void SetSelectedBodyTopColor(Color color)
    {
        mSelectedBodyTopColor = color;
    }

    public Color GetSelectedBodyBottomColor()
    {
        return mSelectedBodyBottomColor;
    }

    public void SetSelectedBodyBottomColor(Color color)
    {
        mSelectedBodyBottomColor = color;
    }

    public Color GetEdgeShadeColor()
    {
        return mEdgeShadeColor;
    }

    public void SetEdgeShadeColor(Color color)
    {
        mEdgeShadeColor = color;
    }

    public Color GetEdgeClearColor()
    {
        return mEdgeClearColor;
    }

    public void SetEdgeClearColor(Color color)
    {
        mEdgeClearColor = color;
    }

    public int GetEdgeWidth()
    {
        return mEdgeWidth;
    }

    public void SetEdgeWidth(int width)
    {
        mEdgeWidth = width;
    }

    public int GetInnerCornerRadius()
    {
        return mInnerCornerRadius;
    }

    public void SetInnerCornerRadius(int radius)
    {
        mInnerCornerRadius = radius;
    }

    public int GetOuterCornerRadius()
    {
        return mOuterCornerRadius;
    }

    public void SetOuterCornerRadius(int radius)
    {
        mOuterCornerRadius = radius;
    }

    //True when the control is disabled and must be painted in gray tones
    private bool IsGrayedOut()
    {
        return !GetOwner().Enabled && GetOwner().GrayWhenDisabled;
    }

    /// <summary>
    /// Converts to gray with ColorExtensions.ToGrayscale only while IsGrayedOut holds, otherwise
    /// returns the color unchanged; it is evaluated on every call, so enabling the owner changes
    /// the result at the next paint.
    /// </summary>
    private Color AdjustColor(Color color)
    {
        return IsGrayedOut() ? ColorExtensions.ToGrayscale(color) : color;
    }

    //Clips to the area, limited to the inner rounded path when available
    private void SetClipArea(Graphics graphics, Rectangle area)
    {
        if (mInnerClipPath != null)
        {
            graphics.SetClip(mInnerClipPath);
            // The clip becomes the intersection of the rounded path and the area, so anything
            // outside either one is cut off.
            graphics.IntersectClip(area);
        }
        else
        {
            graphics.SetClip(area);
        }
    }

    /// <summary>
    /// Same rule as the Rectangle overload, for the fractional content boxes of the side areas.
    /// </summary>
    private void SetClipArea(Graphics graphics, RectangleF area)
    {
        if (mInnerClipPath != null)
        {
            graphics.SetClip(mInnerClipPath);
            graphics.IntersectClip(area);
        }
        else
        {
            graphics.SetClip(area);
        }
    }

    /// <summary>
    /// These modes stay set on the Graphics after the call, so later drawing on the same object is
    /// also antialiased.
    /// </summary>
    private static void SetHighQuality(Graphics graphics)
    {
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
        graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
    }

    /// <summary>
    /// Paints the track in three nested layers and caches the innermost one. Example: bounds
    /// (0,0,100,20) give a fill path over the whole rectangle, a gradient path at (1,1,98,18) and a
    /// cached clip path at (2,2,96,16), all with the inner corner radius.
    /// </summary>
    public override void DrawBackground(Graphics graphics, Rectangle bounds)
    {
        SetHighQuality(graphics);

        using (GraphicsPath outerPath = CreateRoundedPath(bounds, GetInnerCornerRadius()))
        {
            // Clipping to the path itself keeps the fill inside the rounded corners.
            graphics.SetClip(outerPath);
            using (Brush fillBrush = new SolidBrush(AdjustColor(GetFillColor())))
            {
                graphics.FillPath(fillBrush, outerPath);
            }
            graphics.ResetClip();
        }

        Rectangle gradientRect = new Rectangle(bounds.X + 1, bounds.Y + 1, bounds.Width - 2, bounds.Height - 2);
        using (GraphicsPath gradientPath = CreateRoundedPath(gradientRect, GetInnerCornerRadius()))
        {
            graphics.SetClip(gradientPath);
            Color topColor = AdjustColor(GetGradientTopColor());
            Color bottomColor = AdjustColor(GetGradientBottomColor());
            // The brush spans the full bounds rather than gradientRect, so the top and bottom
            // colors sit at the outer edges.
            using (Brush gradientBrush = new LinearGradientBrush(bounds, topColor, bottomColor, LinearGradientMode.Vertical))
            {
                graphics.FillPath(gradientBrush, gradientPath);
            }
            graphics.ResetClip();
        }

        Rectangle innerRect = new Rectangle(bounds.X + 2, bounds.Y + 2, bounds.Width - 4, bounds.Height - 4);
        // The previous path is disposed before it is replaced, so repeated paints do not pile up
        // GDI+ paths.
        if (mInnerClipPath != null)
        {
            mInnerClipPath.Dispose();
        }
        mInnerClipPath = CreateRoundedPath(innerRect, GetInnerCornerRadius());
    }

    /// <summary>
    /// Paints the left side area: a vertical gradient from the right-edge color pair, a shade strip
    /// at its right end, then either the left image or the left text, each clipped through
    /// SetClipArea.
    /// </summary>
    public override void DrawLeftSide(Graphics graphics, Rectangle bounds, int totalWidth)
    {
        SetHighQuality(graphics);

        int sideWidth = GetKnobDiameter();
        // The gradient is widened by half the body diameter so it continues under the body.
        // Example: owner height 20 gives a diameter of 31 and an extension of 15 (integer
        // division).
        Rectangle edgeRect = new Rectangle(bounds.X, bounds.Y, bounds.Width + sideWidth / 2, bounds.Height);
        Color edgeTopColor = AdjustColor(GetRightEdgeTopColor());
        Color edgeBottomColor = AdjustColor(GetRightEdgeBottomColor());

        SetClipArea(graphics, edgeRect);
        using (Brush edgeBrush = new LinearGradientBrush(edgeRect, edgeTopColor, edgeBottomColor, LinearGradientMode.Vertical))
        {
            graphics.FillRectangle(edgeBrush, edgeRect);
        }
        graphics.ResetClip();

        // With the defaults (edge width 7, radius 6) the strip starts 7 pixels before the side's
        // right end and runs 6 pixels past it, fading from clear to shade left to right.
        Rectangle shadeRect = new Rectangle(bounds.X + bounds.Width - GetEdgeWidth(), bounds.Y, GetEdgeWidth() + GetInnerCornerRadius(), bounds.Height);
        SetClipArea(graphics, shadeRect);
        using (Brush shadeBrush = new LinearGradientBrush(shadeRect, GetEdgeClearColor(), GetEdgeShadeColor(), LinearGradientMode.Horizontal))
        {
            graphics.FillRectangle(shadeBrush, shadeRect);
        }
        graphics.ResetClip();

        // Nothing more to draw when there is neither image nor text; the clip has already been
        // reset.
        if (GetOwner().LeftImage == null && string.IsNullOrEmpty(GetOwner().LeftText))
            return;

        // The box is totalWidth wide and shifted left so its right end lines up with the right end
        // of bounds. Example: bounds X 0, width 40 and totalWidth 60 give X -19, width 59 and
        // right end 40. Y and height come from the owner, one pixel in from top and bottom.
        RectangleF contentRect = new RectangleF(bounds.X + 1 - (totalWidth - bounds.Width), 1f, totalWidth - 1, GetOwner().Height - 2);
        SetClipArea(graphics, contentRect);

        // The image takes precedence: when both an image and text are set, only the image is
        // drawn.
        if (GetOwner().LeftImage != null)
        {
            Image image = GetOwner().LeftImage;
            Size imageSize = image.Size;
            int nX = (int)contentRect.X;

            // Resizing uses the size that ImageUtilities.ComputeFitSize returns for the content
            // box; otherwise the image keeps its own size.
            if (GetOwner().LeftImageResize)
            {
                Size fitSize = ImageUtilities.ComputeFitSize(imageSize, new Size((int)contentRect.Width, (int)contentRect.Height));
                // Center centers horizontally, Near puts the image flush with the right end of the
                // box, and any other value keeps it at the left end (the starting nX).
                if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
                    nX = (int)(contentRect.X + (contentRect.Width - fitSize.Width) / 2f);
                else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
                    nX = (int)(contentRect.X + contentRect.Width - fitSize.Width);

                // Vertical centering example: box Y 1, height 18 and image height 10 give Y 1 + 4
                // = 5.
                Rectangle imageRect = new Rectangle(nX, (int)(contentRect.Y + (contentRect.Height - fitSize.Height) / 2f), fitSize.Width, fitSize.Height);
                // Grayed-out images are drawn through grayscale attributes over the full source
                // rectangle, scaled to imageRect.
                if (IsGrayedOut())
                    graphics.DrawImage(image, imageRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
                else
                    graphics.DrawImage(image, imageRect);
            }
            else
            {
                if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
                    nX = (int)(contentRect.X + (contentRect.Width - imageSize.Width) / 2f);
                else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
                    nX = (int)(contentRect.X + contentRect.Width - imageSize.Width);

                // Without resizing, the rectangle has the image's own size and DrawImageUnscaled
                // takes only its position.
                Rectangle imageRect = new Rectangle(nX, (int)(contentRect.Y + (contentRect.Height - imageSize.Height) / 2f), imageSize.Width, imageSize.Height);
                if (IsGrayedOut())
                    graphics.DrawImage(image, imageRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
                else
                    graphics.DrawImageUnscaled(image, imageRect);
            }
        }
        else if (!string.IsNullOrEmpty(GetOwner().LeftText))
        {
            // Text is measured with the left font so the same centering and alignment rules apply
            // to the measured size.
            SizeF textSize = graphics.MeasureString(GetOwner().LeftText, GetOwner().LeftFont);
            float fX = contentRect.X;

            if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
                fX = contentRect.X + (contentRect.Width - textSize.Width) / 2f;
            else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
                fX = contentRect.X + contentRect.Width - textSize.Width;

            RectangleF textRect = new RectangleF(fX, contentRect.Y + (contentRect.Height - textSize.Height) / 2f, textSize.Width, textSize.Height);
            // Text color goes through AdjustColor, so disabled text is grayed the same way as the
            // fills.
            Color textColor = AdjustColor(GetOwner().LeftForeColor);
            using (Brush textBrush = new SolidBrush(textColor))
            {
                graphics.DrawString(GetOwner().LeftText, GetOwner().LeftFont, textBrush, textRect);
            }
        }

        // Resets the content clip so later drawing on this Graphics is not limited to it.
        graphics.ResetClip();
    }

    /// <summary>
    /// Mirrors DrawLeftSide for the right area, using the left-edge color pair, the shade strip at
    /// the left end, and Far instead of Near as the alignment that pushes content to the right end.
    /// </summary>
    public override void DrawRightSide(Graphics graphics, Rectangle bounds, int totalWidth)
    {
        SetHighQuality(graphics);

        int sideWidth = GetKnobDiameter();
        // The gradient starts half a body diameter left of bounds so it runs under the body, and
        // the width grows by the same amount, so its right end stays at the right end of bounds.
        Rectangle edgeRect = new Rectangle(bounds.X - sideWidth / 2, bounds.Y, bounds.Width + sideWidth / 2, bounds.Height);
        Color edgeTopColor = AdjustColor(GetLeftEdgeTopColor());
        Color edgeBottomColor = AdjustColor(GetLeftEdgeBottomColor());

        SetClipArea(graphics, edgeRect);
        using (Brush edgeBrush = new LinearGradientBrush(edgeRect, edgeTopColor, edgeBottomColor, LinearGradientMode.Vertical))
        {
            graphics.FillRectangle(edgeBrush, edgeRect);
        }
        graphics.ResetClip();

        // The strip starts InnerCornerRadius pixels left of bounds and fades from shade to clear
        // left to right; with the defaults it covers 6 pixels under the body and 7 in the area.
        Rectangle shadeRect = new Rectangle(bounds.X - GetInnerCornerRadius(), bounds.Y, GetEdgeWidth() + GetInnerCornerRadius(), bounds.Height);
        SetClipArea(graphics, shadeRect);
        using (Brush shadeBrush = new LinearGradientBrush(shadeRect, GetEdgeShadeColor(), GetEdgeClearColor(), LinearGradientMode.Horizontal))
        {
            graphics.FillRectangle(shadeBrush, shadeRect);
        }
        graphics.ResetClip();

        if (GetOwner().RightImage == null && string.IsNullOrEmpty(GetOwner().RightText))
            return;

        // Unlike the left side, the box starts at bounds.X and extends totalWidth - 1 to the
        // right.
        RectangleF contentRect = new RectangleF(bounds.X, 1f, totalWidth - 1, GetOwner().Height - 2);
        SetClipArea(graphics, contentRect);

        if (GetOwner().RightImage != null)
        {
            Image image = GetOwner().RightImage;
            Size imageSize = image.Size;
            int nX = (int)contentRect.X;

            if (GetOwner().RightImageResize)
            {
                Size fitSize = ImageUtilities.ComputeFitSize(imageSize, new Size((int)contentRect.Width, (int)contentRect.Height));
                // Center centers, Far aligns the image's right end with the box's, and any other
                // value keeps the left end.
                if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
                    nX = (int)(contentRect.X + (contentRect.Width - fitSize.Width) / 2f);
                else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
                    nX = (int)(contentRect.X + contentRect.Width - fitSize.Width);

                Rectangle imageRect = new Rectangle(nX, (int)(contentRect.Y + (contentRect.Height - fitSize.Height) / 2f), fitSize.Width, fitSize.Height);
                if (IsGrayedOut())
                    graphics.DrawImage(image, imageRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
                else
                    graphics.DrawImage(image, imageRect);
            }
            else
            {
                if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
                    nX = (int)(contentRect.X + (contentRect.Width - imageSize.Width) / 2f);
                else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
                    nX = (int)(contentRect.X + contentRect.Width - imageSize.Width);

                Rectangle imageRect = new Rectangle(nX, (int)(contentRect.Y + (contentRect.Height - imageSize.Height) / 2f), imageSize.Width, imageSize.Height);
                if (IsGrayedOut())
                    graphics.DrawImage(image, imageRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
                else
                    graphics.DrawImageUnscaled(image, imageRect);
            }
        }
        else if (!string.IsNullOrEmpty(GetOwner().RightText))
        {
            SizeF textSize = graphics.MeasureString(GetOwner().RightText, GetOwner().RightFont);
            float fX = contentRect.X;

            if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
                fX = contentRect.X + (contentRect.Width - textSize.Width) / 2f;
            else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
                fX = contentRect.X + contentRect.Width - textSize.Width;

            RectangleF textRect = new RectangleF(fX, contentRect.Y + (contentRect.Height - textSize.Height) / 2f, textSize.Width, textSize.Height);
            Color textColor = AdjustColor(GetOwner().RightForeColor);
            using (Brush textBrush = new SolidBrush(textColor))
            {
                graphics.DrawString(GetOwner().RightText, GetOwner().RightFont, textBrush, textRect);
            }
        }

        graphics.ResetClip();
    }

    /// <summary>
    /// Paints the body: a rounded gradient fill, an outline drawn with a gradient pen, then an
    /// optional image clipped to the body's own shape. The color pairs are chosen by state, pressed
    /// before hovered, and then passed through AdjustColor.
    /// </summary>
    public override void DrawContent(Graphics graphics, Rectangle bounds)
    {
        SetHighQuality(graphics);

        using (GraphicsPath buttonPath = CreateRoundedPath(bounds, GetOuterCornerRadius()))
        {
            // The fill and outline are clipped to bounds, further limited by the cached inner path
            // when it exists.
            SetClipArea(graphics, bounds);

            Color bodyTopColor = GetBodyTopColor();
            Color bodyBottomColor = GetBodyBottomColor();
            if (GetOwner().IsPressed)
            {
                bodyTopColor = GetSelectedBodyTopColor();
                bodyBottomColor = GetSelectedBodyBottomColor();
            }
            else if (GetOwner().IsHovered)
            {
                bodyTopColor = GetPressedBodyTopColor();
                bodyBottomColor = GetPressedBodyBottomColor();
            }
            bodyTopColor = AdjustColor(bodyTopColor);
            bodyBottomColor = AdjustColor(bodyBottomColor);

            // The gradient brushes span bounds vertically, so the top and bottom colors sit at the
            // body's top and bottom edges.
            using (Brush bodyBrush = new LinearGradientBrush(bounds, bodyTopColor, bodyBottomColor, LinearGradientMode.Vertical))
            {
                graphics.FillPath(bodyBrush, buttonPath);
            }

            Color borderTopColor = GetBorderTopColor();
            Color borderBottomColor = GetBorderBottomColor();
            if (GetOwner().IsPressed)
            {
                borderTopColor = GetSelectedBorderTopColor();
                borderBottomColor = GetSelectedBorderBottomColor();
            }
            else if (GetOwner().IsHovered)
            {
                borderTopColor = GetPressedBorderTopColor();
                borderBottomColor = GetPressedBorderBottomColor();
            }
            borderTopColor = AdjustColor(borderTopColor);
            borderBottomColor = AdjustColor(borderBottomColor);

            // The pen takes its color from the gradient brush, so the outline shades from top to
            // bottom like the fill.
            using (Brush borderBrush = new LinearGradientBrush(bounds, borderTopColor, borderBottomColor, LinearGradientMode.Vertical))
            using (Pen borderPen = new Pen(borderBrush))
            {
                graphics.DrawPath(borderPen, buttonPath);
            }

            // Reset before the early return below so no clip stays set when there is no image.
            graphics.ResetClip();

            // ButtonImage, when set, overrides the checked-state images; otherwise Checked picks
            // OnButtonImage or OffButtonImage. The alignment and scaling below follow the same
            // choice.
            Image buttonImage = GetOwner().ButtonImage ?? (GetOwner().Checked ? GetOwner().OnButtonImage : GetOwner().OffButtonImage);
            if (buttonImage == null)
                return;

            // The image clip is the body path alone, without the inner track path.
            graphics.SetClip(buttonPath);

            AlignmentKinds.Alignment alignment = GetOwner().ButtonImage != null ? GetOwner().ButtonAlignment
                                               : GetOwner().Checked ? GetOwner().OnButtonAlignment : GetOwner().OffButtonAlignment;
            bool bScaleImage = GetOwner().ButtonImage != null ? GetOwner().ButtonScaleImage
                             : GetOwner().Checked ? GetOwner().OnButtonScaleImage : GetOwner().OffButtonScaleImage;

            Size imageSize = buttonImage.Size;
            if (bScaleImage)
            {
                imageSize = ImageUtilities.ComputeFitSize(imageSize, bounds.Size);
            }

            int nX = bounds.X;
            // Center centers horizontally, Right aligns the image's right end with the body's, and
            // any other value keeps it at the left.
            if (alignment == AlignmentKinds.Alignment.Center)
                nX = (int)(bounds.X + (bounds.Width - imageSize.Width) / 2f);
            else if (alignment == AlignmentKinds.Alignment.Right)
                nX = bounds.X + bounds.Width - imageSize.Width;

            Rectangle imageRect = new Rectangle(nX, (int)(bounds.Y + (bounds.Height - imageSize.Height) / 2f), imageSize.Width, imageSize.Height);
            // Grayed-out drawing scales to imageRect, which already has the image's own size when
            // scaling is off.
            if (IsGrayedOut())
                graphics.DrawImage(buttonImage, imageRect, 0, 0, buttonImage.Width, buttonImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
            else if (bScaleImage)
                graphics.DrawImage(buttonImage, imageRect);
            else
                graphics.DrawImageUnscaled(buttonImage, imageRect);

            graphics.ResetClip();
        }
    }

    /// <summary>
    /// Builds a closed path of four quarter arcs, starting at the top-left corner and going
    /// clockwise; closing the figure joins the arcs into straight sides. The diameter is twice the
    /// radius but capped by the owner's height and width, not by rect. Example: radius 6 gives 12,
    /// and an owner height of 10 lowers it to 10. The caller owns the returned path and disposes
    /// it.
    /// </summary>
    public GraphicsPath CreateRoundedPath(Rectangle rect, int radius)
    {
        GraphicsPath path = new GraphicsPath();
        int nDiameter = 2 * radius;

        if (nDiameter > GetOwner().Height)
            nDiameter = GetOwner().Height;
        if (nDiameter > GetOwner().Width)
            nDiameter = GetOwner().Width;

        path.AddArc(rect.X, rect.Y, nDiameter, nDiameter, 180f, 90f);
        path.AddArc(rect.X + rect.Width - nDiameter, rect.Y, nDiameter, nDiameter, 270f, 90f);
        path.AddArc(rect.X + rect.Width - nDiameter, rect.Y + rect.Height - nDiameter, nDiameter, nDiameter, 0f, 90f);
        path.AddArc(rect.X, rect.Y + rect.Height - nDiameter, nDiameter, nDiameter, 90f, 90f);
        path.CloseFigure();

        return path;
    }

    public override int GetKnobDiameter()
    {
        // The diameter is 1.57 times the owner's height, truncated: height 20 gives 31.4, so 31.
        return (int)(1.57f * GetOwner().Height);
    }

    public override Rectangle GetDefaultBounds()
    {
        // Default body bounds are as wide as the body diameter.
        return GetBoundsForWidth(GetKnobDiameter());
    }

    public override Rectangle GetBoundsForWidth(int width)
    {
        // x comes from the owner's ButtonPosition; y is 0 and the height is the owner's height,
        // whatever width is requested.
        return new Rectangle(GetOwner().ButtonPosition, 0, width, GetOwner().Height);
    }
}
