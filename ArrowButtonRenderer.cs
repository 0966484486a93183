/*
 * Draws a control made of a left section, a right section and a button with two arrows between
 * them, using GDI+ on a Graphics supplied by the caller, and reads all control state (size,
 * enabled, hover and press flags, images, texts, fonts, alignments) through GetOwner().
 * DrawBackground fills the rounded outer frame and the inner border, then caches a rounded path
 * inset by 2 pixels in clipPath. DrawLeftSide, DrawRightSide and DrawContent intersect their
 * clipping with that cached path so their fills stay inside the rounded corners; if DrawBackground
 * has not run yet, they clip to plain rectangles instead. GetKnobDiameter sets the button width
 * used by GetDefaultBounds, and each side uses half of it to extend its background under the
 * button. When the owner is disabled and GrayWhenDisabled is set, every color and image is
 * converted to grayscale before drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Each color and size is a private field exposed by a Get/Set pair; setters store values without
/// checks and take effect on the next draw call. clipPath is the only field written by drawing, and
/// the renderer owns it.
/// </summary>
internal sealed class ArrowButtonRenderer : RendererBase, IDisposable
{
    /// <summary>
    /// Solid fill of the outer rounded frame in DrawBackground; it stays visible as a 1 pixel ring
    /// around the inner border.
    /// </summary>
    private Color outerColor = Color.FromArgb(255, 31, 31, 31);
    /// <summary>
    /// Top and bottom of the vertical border gradient that DrawBackground fills inside the outer
    /// frame.
    /// </summary>
    private Color innerTopColor = Color.FromArgb(255, 80, 80, 82);
    private Color innerBottomColor = Color.FromArgb(255, 109, 110, 112);
    /// <summary>
    /// Top and bottom of the left section's vertical background gradient.
    /// </summary>
    private Color leftTopColor = Color.FromArgb(255, 57, 166, 222);
    private Color leftBottomColor = Color.FromArgb(255, 53, 155, 229);
    /// <summary>
    /// Top and bottom of the right section's vertical background gradient.
    /// </summary>
    private Color edgeTopColor = Color.FromArgb(255, 48, 49, 45);
    private Color edgeBottomColor = Color.FromArgb(255, 51, 52, 48);
    /// <summary>
    /// Top and bottom of the button's border gradient in the normal state.
    /// </summary>
    private Color faceTopColor = Color.FromArgb(255, 31, 31, 31);
    private Color faceBottomColor = Color.FromArgb(255, 31, 31, 31);
    /// <summary>
    /// Top and bottom of the button face gradient in the normal state.
    /// </summary>
    private Color arrowTopColor = Color.FromArgb(255, 51, 52, 48);
    private Color arrowBottomColor = Color.FromArgb(255, 51, 52, 48);
    /// <summary>
    /// Arrow color in the normal state. The next field is the border's top color when hovered.
    /// </summary>
    private Color hoverTopColor = Color.FromArgb(255, 53, 156, 230);
    private Color hoverBottomColor = Color.FromArgb(255, 29, 29, 29);
    /// <summary>
    /// Border bottom color when hovered. The next two fields are the face gradient used when
    /// hovered.
    /// </summary>
    private Color pressedTopColor = Color.FromArgb(255, 29, 29, 29);
    private Color pressedBottomColor = Color.FromArgb(255, 48, 49, 45);
    private Color disabledTopColor = Color.FromArgb(255, 48, 49, 45);
    /// <summary>
    /// Arrow color while hovered but not pressed.
    /// </summary>
    private Color disabledBottomColor = Color.FromArgb(255, 50, 148, 219);
    /// <summary>
    /// Button border gradient used while pressed.
    /// </summary>
    private Color outlineTopColor = Color.FromArgb(255, 23, 23, 23);
    private Color outlineBottomColor = Color.FromArgb(255, 23, 23, 23);
    /// <summary>
    /// Button face gradient used while pressed.
    /// </summary>
    private Color glyphColor = Color.FromArgb(255, 38, 39, 36);
    private Color glyphShadowColor = Color.FromArgb(255, 38, 39, 36);
    /// <summary>
    /// Arrow color while pressed.
    /// </summary>
    private Color glyphHighlightColor = Color.FromArgb(255, 39, 117, 172);
    /// <summary>
    /// Semi-transparent black (alpha 50 of 255) at the dark end of both gutter shadows.
    /// </summary>
    private Color shadowColor = Color.FromArgb(50, 0, 0, 0);
    /// <summary>
    /// Fully transparent end of the gutter shadow gradients, so the shadow fades into the section
    /// color.
    /// </summary>
    private Color transparentColor = Color.FromArgb(0, 0, 0, 0);
    /// <summary>
    /// Part of the gutter shadow width. On the left side the shadow starts this many pixels left of
    /// the section's right edge.
    /// </summary>
    private int stripWidth = 7;
    /// <summary>
    /// Corner radius input for the background paths in DrawBackground. It is also added to the
    /// gutter width so the shadow reaches this far past the section edge; with the defaults the
    /// gutter is 7 + 6 = 13 pixels wide.
    /// </summary>
    private int paddingWidth = 6;
    /// <summary>
    /// Radius input used only for the button face path in DrawContent. CreateRoundedPath doubles it
    /// and caps it by the owner's size.
    /// </summary>
    private int cornerRadius = 6;
    /// <summary>
    /// Null until the first DrawBackground call, then replaced on every call. It always describes
    /// the rect from the most recent background paint.
    /// </summary>
    private GraphicsPath clipPath = null;

    public ArrowButtonRenderer()
    {
    }

    public void Dispose()
    {
        // Releases the path cached by DrawBackground. Brushes, pens and temporary paths are
        // disposed inside the draw methods that create them.
        if (clipPath != null)
        {
            clipPath.Dispose();
        }
    }

    /// <summary>
    /// Each getter and setter maps one to one onto the field of the same name; the role notes are
    /// on the fields.
    /// </summary>
    public Color GetOuterColor() { return outerColor; }
    public void SetOuterColor(Color value) { outerColor = value; }

    public Color GetInnerTopColor() { return innerTopColor; }
    public void SetInnerTopColor(Color value) { innerTopColor = value; }

    public Color GetInnerBottomColor() { return innerBottomColor; }
    public void SetInnerBottomColor(Color value) { innerBottomColor = value; }

    public Color GetLeftTopColor() { return leftTopColor; }
    public void SetLeftTopColor(Color value) { leftTopColor = value; }

    public Color GetLeftBottomColor() { return leftBottomColor; }
    public void SetLeftBottomColor(Color value) { leftBottomColor = value; }

    public Color GetEdgeTopColor() { return edgeTopColor; }
    public void SetEdgeTopColor(Color value) { edgeTopColor = value; }

    public Color GetEdgeBottomColor() { return edgeBottomColor; }
    public void SetEdgeBottomColor(Color value) { edgeBottomColor = value; }

    public Color GetFaceTopColor() { return faceTopColor; }
    public void SetFaceTopColor(Color value) { faceTopColor = value; }

    public Color GetFaceBottomColor() { return faceBottomColor; }
    public void SetFaceBottomColor(Color value) { faceBottomColor = value; }

    public Color GetArrowTopColor() { return arrowTopColor; }
    public void SetArrowTopColor(Color value) { arrowTopColor = value; }

    public Color GetArrowBottomColor() { return arrowBottomColor; }
    public void SetArrowBottomColor(Color value) { arrowBottomColor = value; }

    public Color GetHoverTopColor() { return hoverTopColor; }
    public void SetHoverTopColor(Color value) { hoverTopColor = value; }

    public Color GetHoverBottomColor() { return hoverBottomColor; }
    public void SetHoverBottomColor(Color value) { hoverBottomColor = value; }

    public Color GetPressedTopColor() { return pressedTopColor; }
    public void SetPressedTopColor(Color value) { pressedTopColor = value; }

    public Color GetPressedBottomColor() { return pressedBottomColor; }
    public void SetPressedBottomColor(Color value) { pressedBottomColor = value; }

    public Color GetDisabledTopColor() { return disabledTopColor; }
    public void SetDisabledTopColor(Color value) { disabledTopColor = value; }

    public Color GetDisabledBottomColor() { return disabledBottomColor; }
    public void SetDisabledBottomColor(Color value) { disabledBottomColor = value; }

    public Color GetOutlineTopColor() { return outlineTopColor; }
    public void SetOutlineTopColor(Color value) { outlineTopColor = value; }

    public Color GetOutlineBottomColor() { return outlineBottomColor; }
    public void SetOutlineBottomColor(Color value) { outlineBottomColor = value; }

    public Color GetGlyphColor() { return glyphColor; }
    public void SetGlyphColor(Color value) { glyphColor = value; }

    public Color GetGlyphShadowColor() { return glyphShadowColor; }
    public void SetGlyphShadowColor(Color value) { glyphShadowColor = value; }

    public Color GetGlyphHighlightColor() { return glyphHighlightColor; }
    public void SetGlyphHighlightColor(Color value) { glyphHighlightColor = value; }

    public Color GetShadowColor() { return shadowColor; }
    public void SetShadowColor(Color value) { shadowColor = value; }

    public Color GetTransparentColor() { return transparentColor; }
    public void SetTransparentColor(Color value) { transparentColor = value; }

    /// <summary>
    /// Stored as is. The draw code has no lower or upper bound for these three sizes, apart from
    /// the cap on doubled radii in CreateRoundedPath.
    /// </summary>
    public int GetStripWidth() { return stripWidth; }
    public void SetStripWidth(int value) { stripWidth = value; }

    public int GetPaddingWidth() { return paddingWidth; }
    public void SetPaddingWidth(int value) { paddingWidth = value; }

    public int GetCornerRadius() { return cornerRadius; }
    public void SetCornerRadius(int value) { cornerRadius = value; }

    // Draw background and border.
    public override void DrawBackground(Graphics graphics, Rectangle rect)
    {
        // Enable anti-aliasing, best quality.
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        // DrawBackground paints two nested rounded shapes and then caches a third. The outer one
        // covers the full rect in a solid color. The inner one is inset 1 pixel on each side and
        // filled with the border gradient. The cached one is inset 2 pixels and used for clipping
        // by the other draw methods, so it must be refreshed here before they run.
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
        graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

        // Create path.
        using (GraphicsPath outerPath = CreateRoundedPath(rect, GetPaddingWidth()))
        {
            // Panel background.
            graphics.SetClip(outerPath);
            // The grayscale test, disabled and GrayWhenDisabled together, recurs for every color
            // in this class. If either condition is false, the configured color is used unchanged.
            Brush paintOuter = new SolidBrush(GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true ?
                ColorExtensions.ToGrayscale(GetOuterColor()) : GetOuterColor());
            try
            {
                graphics.FillPath(paintOuter, outerPath);
            }
            finally
            {
                paintOuter.Dispose();
            }
            // Clearing the clip lets the next path set its own clip without being narrowed by this
            // one.
            graphics.ResetClip();
        }

        // The inset shrinks the rect by 1 pixel per side; a rect of 100x30 at (0,0) becomes
        // (1,1,98,28). Because the rounding uses the same padding radius, the outer color shows as
        // a thin ring.
        using (GraphicsPath innerPath = CreateRoundedPath(new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2), GetPaddingWidth()))
        {
            // Border fill.
            graphics.SetClip(innerPath);
            Color colorBorderTop = GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true ?
                ColorExtensions.ToGrayscale(GetInnerTopColor()) : GetInnerTopColor();
            Color colorBorderBot = GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true ?
                ColorExtensions.ToGrayscale(GetInnerBottomColor()) : GetInnerBottomColor();
            // The gradient is laid out over the uninset rect rather than the inner path's bounds,
            // so the color steps match the full control height.
            Brush paintBorder = new LinearGradientBrush(rect,
                colorBorderTop, colorBorderBot, LinearGradientMode.Vertical);
            try
            {
                graphics.FillPath(paintBorder, innerPath);
            }
            finally
            {
                paintBorder.Dispose();
            }
            graphics.ResetClip();
        } // innerPath

        // Store inner clip area.
        {
            // Inset by 2 pixels per side; the 100x30 example gives (2,2,96,26), just inside the
            // border ring.
            Rectangle rectInner = new Rectangle(rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height - 4);
            // The previous cached path is released before it is replaced, so repeated paints do
            // not accumulate GDI+ paths.
            if (clipPath != null)
            {
                clipPath.Dispose();
            }
            // CreateRoundedPath caps the corner size by the owner's width and height, not by this
            // smaller rect.
            clipPath = CreateRoundedPath(rectInner, GetPaddingWidth());
        }
    }

    // Draw left section.
    public override void DrawLeftSide(Graphics graphics, Rectangle rect, int lineX)
    {
        // Enable anti-aliasing, best quality.
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        // DrawLeftSide paints the left section in three layers: a background gradient, a shadow
        // gutter at its right edge, and then either an image or text. lineX is the width of the
        // content area, which ends at the section's right edge.
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
        graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

        // Extra spacing for filling the section gradient.
        int gap = GetKnobDiameter();

        // Create section rectangle.
        Rectangle rectMargin = new Rectangle(rect.X, rect.Y,
            rect.Width + gap / 2, rect.Height);

        // Draw section background.
        Color colorImageMarginTop = GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true ?
            ColorExtensions.ToGrayscale(GetLeftTopColor()) : GetLeftTopColor();
        Color colorImageMarginBot = GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true ?
            ColorExtensions.ToGrayscale(GetLeftBottomColor()) : GetLeftBottomColor();
        // Remove rounded corner to avoid artifacts.
        if (this.clipPath != null)
        {
            // rectMargin is half a button width wider than rect, so the gradient also covers the
            // strip under the left half of the button. With an owner height of 24 the knob is 33,
            // so it adds 16 pixels. Intersecting it with clipPath keeps the fill inside the
            // rounded frame.
            graphics.SetClip(this.clipPath);
            graphics.IntersectClip(rectMargin);
        }
        else
        {
            // Without a cached path, only the rectangle limits the fill, so corners may be painted
            // square.
            graphics.SetClip(rectMargin);
        }

        Brush paintMarginBg = new LinearGradientBrush(rectMargin, colorImageMarginTop,
            colorImageMarginBot, LinearGradientMode.Vertical);
        try
        {
            graphics.FillRectangle(paintMarginBg, rectMargin);
        }
        finally
        {
            paintMarginBg.Dispose();
        }

        graphics.ResetClip();

        // Draw gutter shadow gradient.
        Rectangle rectGutter = new Rectangle();
        // The gutter starts stripWidth pixels left of the section's right edge and is stripWidth +
        // paddingWidth wide, so it overhangs the edge by paddingWidth. For rect X=0, Width=50 and
        // the defaults, it spans 43 to 56.
        rectGutter.X = rect.X + rect.Width - GetStripWidth();
        rectGutter.Y = rect.Y;
        rectGutter.Width = GetStripWidth() + GetPaddingWidth();
        rectGutter.Height = rect.Height;

        // Remove rounded corner to avoid artifacts.
        if (this.clipPath != null)
        {
            graphics.SetClip(this.clipPath);
            graphics.IntersectClip(rectGutter);
        }
        else
        {
            graphics.SetClip(rectGutter);
        }
        // The horizontal gradient goes from transparent on the left to shadowColor on the right,
        // so the section darkens toward the button.
        Brush paintGutterBg = new LinearGradientBrush(rectGutter,
            GetTransparentColor(), GetShadowColor(), LinearGradientMode.Horizontal);
        try
        {
            graphics.FillRectangle(paintGutterBg, rectGutter);
        }
        finally
        {
            paintGutterBg.Dispose();
        }
        graphics.ResetClip();

        // Draw section content.
        if ((GetOwner().LeftImage != null) || (!String.IsNullOrEmpty(GetOwner().LeftText)))
        {
            // The content rect always ends at the section's right edge, since X + width = rect.X +
            // rect.Width. When lineX exceeds rect.Width, the content shifts left past rect.X. For
            // rect X=0, Width=40 and lineX=60, it starts at -19 and is 59 wide, and the clip hides
            // the part outside.
            RectangleF rectText = new RectangleF(rect.X + 1 - (lineX - rect.Width),
                1, lineX - 1, (GetOwner().Height - 2));
            // Remove rounded corner to avoid artifacts.
            if (this.clipPath != null)
            {
                graphics.SetClip(this.clipPath);
                graphics.IntersectClip(rectText);
            }
            else
            {
                graphics.SetClip(rectText);
            }

            // An image takes priority; the text is drawn only when no image is set.
            if (GetOwner().LeftImage != null) // Texture.
            {
                // Store texture size.
                Size textureSize = GetOwner().LeftImage.Size;

                // Determine destination image alignment.
                int destImageX = (int)rectText.X;
                if (GetOwner().LeftImageResize == true)
                {
                    // Compute aspect ratio size.
                    Size rectSize = new Size((int)rectText.Width, (int)rectText.Height);
                    // The destination uses the size returned by ComputeFitSize for this image and
                    // content area, rather than the image's own size.
                    Size sizeCalc = ImageUtilities.ComputeFitSize(textureSize, rectSize);

                    // On this side, Near places the content flush with the right edge, next to the
                    // button. Center centers it. Any other value leaves it at the content rect's
                    // left edge. For rectText X=-19, Width=59 and a 16 pixel image, Near gives X =
                    // 24.
                    if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
                    {
                        destImageX = (int)(rectText.X + rectText.Width - sizeCalc.Width);
                    }
                    else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
                    {
                        destImageX = (int)(rectText.X + ((rectText.Width - sizeCalc.Width) / 2.0f));
                    }
                    // Destination area to fill image into.
                    Rectangle destImage = new Rectangle(destImageX, (int)(rectText.Y +
                        ((rectText.Height - sizeCalc.Height) / 2.0f)),
                        sizeCalc.Width,
                        sizeCalc.Height);

                    // In the grayed branch, the whole source image is drawn into destImage through
                    // the ImageAttributes from CreateGrayscaleAttributes. The vertical position is
                    // centered and then truncated to an int.
                    if (GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true)
                    {
                        // Draw disabled state picture.
                        graphics.DrawImage(GetOwner().LeftImage, destImage,
                            0, 0, GetOwner().LeftImage.Width, GetOwner().LeftImage.Height,
                            GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        // Draw picture normally.
                        graphics.DrawImage(GetOwner().LeftImage, destImage);
                    }
                }
                else
                {
                    // Same alignment rule as above, using the image's own size. An image wider
                    // than the area gets a negative offset, and the clip cuts it.
                    if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
                    {
                        destImageX = (int)(rectText.X + rectText.Width - textureSize.Width);
                    }
                    else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
                    {
                        destImageX = (int)(rectText.X + ((rectText.Width - textureSize.Width) / 2.0f));
                    }
                    // Destination area to fill image into.
                    Rectangle destImage = new Rectangle(destImageX, (int)(rectText.Y +
                        ((rectText.Height - textureSize.Height) / 2.0f)),
                        textureSize.Width,
                        textureSize.Height);

                    // The grayed path draws the full image into a rectangle equal to its pixel
                    // size. The normal path uses DrawImageUnscaled, which takes only the location
                    // of destImage.
                    if (GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true)
                    {
                        // Draw disabled state picture.
                        graphics.DrawImage(GetOwner().LeftImage, destImage, 0, 0,
                            GetOwner().LeftImage.Width, GetOwner().LeftImage.Height,
                            GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        // Draw picture normally.
                        graphics.DrawImageUnscaled(GetOwner().LeftImage, destImage);
                    }
                }
            }
            else if (!String.IsNullOrEmpty(GetOwner().LeftText)) // Text.
            {
                // Determine destination text alignment.
                SizeF textSize = graphics.MeasureString(GetOwner().LeftText,
                    GetOwner().LeftFont);
                // Text follows the same alignment rule, using the size that MeasureString reports
                // for the text in LeftFont.
                float destTextX = rectText.X;

                if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
                {
                    destTextX = (rectText.X + rectText.Width - textSize.Width);
                }
                else if (GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
                {
                    destTextX = (rectText.X + ((rectText.Width - textSize.Width) / 2.0f));
                }

                // The vertical offset stays a float here, unlike the image paths. A 22 pixel high
                // area with 15 pixel text gives Y = 1 + 3.5 = 4.5.
                RectangleF aligned = new RectangleF(destTextX, rectText.Y +
                    ((rectText.Height - textSize.Height) / 2.0f),
                    textSize.Width,
                    textSize.Height);

                Color colorText = GetOwner().LeftForeColor;
                if (GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true)
                {
                    colorText = ColorExtensions.ToGrayscale(colorText);
                }

                // Draw text.
                Brush paintText = new SolidBrush(colorText);
                try
                {
                    graphics.DrawString(GetOwner().LeftText,
                        GetOwner().LeftFont, paintText, aligned);
                }
                finally
                {
                    paintText.Dispose();
                }
            }

            // Clearing the clip returns the Graphics unclipped to the caller.
            graphics.ResetClip();
        }
    }

    // Draw right section.
    public override void DrawRightSide(Graphics graphics, Rectangle rect, int lineX)
    {
        // Enable anti-aliasing, best quality.
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        // DrawRightSide mirrors DrawLeftSide. Its background extends left under the button, its
        // gutter shadow sits on its left edge and fades rightward, and its content area starts at
        // rect.X with width lineX - 1.
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
        graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

        // Extra spacing for filling the section gradient.
        int gap = GetKnobDiameter();

        // Create section rectangle.
        Rectangle rectMargin = new Rectangle(rect.X - gap / 2, rect.Y,
            rect.Width + gap / 2, rect.Height);

        // Draw section background.
        Color colorImageMarginTop = GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true ?
            ColorExtensions.ToGrayscale(GetEdgeTopColor()) : GetEdgeTopColor();
        // The grayscale test applies to both ends of the edge gradient. The margin rect keeps its
        // right edge at rect.X + rect.Width; for rect X=80, Width=50 and half a knob of 16, it
        // spans 64 to 130.
        Color colorImageMarginBot = GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true ?
            ColorExtensions.ToGrayscale(GetEdgeBottomColor()) : GetEdgeBottomColor();
        // Remove rounded corner to avoid artifacts.
        if (this.clipPath != null)
        {
            graphics.SetClip(this.clipPath);
            graphics.IntersectClip(rectMargin);
        }
        else
        {
            graphics.SetClip(rectMargin);
        }
        Brush paintMarginBg = new LinearGradientBrush(rectMargin, colorImageMarginTop,
            colorImageMarginBot, LinearGradientMode.Vertical);
        try
        {
            graphics.FillRectangle(paintMarginBg, rectMargin);
        }
        finally
        {
            paintMarginBg.Dispose();
        }
        graphics.ResetClip();

        // Draw gutter shadow gradient.
        Rectangle rectGutter = new Rectangle();
        // The gutter starts paddingWidth pixels left of the section and reaches stripWidth pixels
        // into it. With the defaults and rect.X=80, it spans 74 to 87.
        rectGutter.X = rect.X - GetPaddingWidth();
        rectGutter.Y = rect.Y;
        rectGutter.Width = GetStripWidth() + GetPaddingWidth();
        rectGutter.Height = rect.Height;

        // Remove rounded corner to avoid artifacts.
        if (this.clipPath != null)
        {
            graphics.SetClip(this.clipPath);
            graphics.IntersectClip(rectGutter);
        }
        else
        {
            graphics.SetClip(rectGutter);
        }
        // The horizontal gradient runs from shadowColor on the left to transparent on the right,
        // so the section darkens toward the button.
        Brush paintGutterBg = new LinearGradientBrush(rectGutter,
            GetShadowColor(), GetTransparentColor(), LinearGradientMode.Horizontal);
        try
        {
            graphics.FillRectangle(paintGutterBg, rectGutter);
        }
        finally
        {
            paintGutterBg.Dispose();
        }
        graphics.ResetClip();

        // Draw section content.
        if ((GetOwner().RightImage != null) || (!String.IsNullOrEmpty(GetOwner().RightText)))
        {
            // Unlike the left side, this rect does not shift. It starts at rect.X, so when lineX -
            // 1 exceeds rect.Width, the excess lies past the right edge and is clipped.
            RectangleF textRect = new RectangleF(rect.X, 1,
                lineX - 1, GetOwner().Height - 2);
            // Remove rounded corner to avoid artifacts.
            if (this.clipPath != null)
            {
                graphics.SetClip(this.clipPath);
                graphics.IntersectClip(textRect);
            }
            else
            {
                graphics.SetClip(textRect);
            }
            if (GetOwner().RightImage != null) // Texture.
            {
                // Store texture size.
                Size textureSize = GetOwner().RightImage.Size;

                // Determine destination image alignment.
                int destImageX = (int)textRect.X;
                if (GetOwner().RightImageResize == true)
                {
                    // Compute aspect ratio size.
                    Size rectSize = new Size((int)textRect.Width, (int)textRect.Height);
                    // On this side, Far places the content flush right, Center centers it, and any
                    // other value leaves it at the left edge, next to the button.
                    Size sizeCalc = ImageUtilities.ComputeFitSize(textureSize, rectSize);

                    // Right aligned.
                    if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
                    {
                        destImageX = (int)(textRect.X + textRect.Width - sizeCalc.Width);
                    }
                    else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
                    {
                        destImageX = (int)(textRect.X + ((textRect.Width - sizeCalc.Width) / 2.0f));
                    }
                    // Destination area to fill image into.
                    Rectangle destImage = new Rectangle(destImageX, (int)(textRect.Y +
                        ((textRect.Height - sizeCalc.Height) / 2.0f)),
                        sizeCalc.Width,
                        sizeCalc.Height);

                    if (GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true)
                    {
                        // Draw disabled state picture.
                        graphics.DrawImage(GetOwner().RightImage, destImage,
                            0, 0, GetOwner().RightImage.Width, GetOwner().RightImage.Height,
                            GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        // Draw picture normally.
                        graphics.DrawImage(GetOwner().RightImage, destImage);
                    }
                }
                else
                {
                    // Right aligned.
                    if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
                    {
                        destImageX = (int)(textRect.X + textRect.Width - textureSize.Width);
                    }
                    else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
                    {
                        destImageX = (int)(textRect.X + ((textRect.Width - textureSize.Width) / 2.0f));
                    }
                    // Destination area to fill image into.
                    Rectangle destImage = new Rectangle(destImageX, (int)(textRect.Y +
                        ((textRect.Height - textureSize.Height) / 2.0f)),
                        textureSize.Width,
                        textureSize.Height);

                    // As on the left side, both branches place the image at its pixel size; only
                    // the grayed one applies the grayscale attributes.
                    if (GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true)
                    {
                        // Draw disabled state picture.
                        graphics.DrawImage(GetOwner().RightImage, destImage, 0, 0,
                            GetOwner().RightImage.Width, GetOwner().RightImage.Height,
                            GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
                    }
                    else
                    {
                        // Draw picture normally.
                        graphics.DrawImageUnscaled(GetOwner().RightImage, destImage);
                    }
                }
            }
            else if (!String.IsNullOrEmpty(GetOwner().RightText)) // Text.
            {
                // Determine destination text alignment.
                SizeF textSize = graphics.MeasureString(GetOwner().RightText,
                    GetOwner().RightFont);
                // Text uses the same Far, Center or left rule, measured with RightFont.
                float destTextX = textRect.X;
                // Right aligned.
                if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
                {
                    destTextX = (textRect.X + textRect.Width - textSize.Width);
                }
                else if (GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
                {
                    destTextX = (textRect.X + ((textRect.Width - textSize.Width) / 2.0f));
                }

                RectangleF aligned = new RectangleF(destTextX,
                    textRect.Y + ((textRect.Height - textSize.Height) / 2.0f),
                    textSize.Width,
                    textSize.Height);

                // Only the text color is converted when disabled; the font and position are
                // unchanged.
                Color colorText = GetOwner().RightForeColor;
                if (GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true)
                {
                    colorText = ColorExtensions.ToGrayscale(colorText);
                }

                // Draw text.
                Brush paintText = new SolidBrush(colorText);
                try
                {
                    graphics.DrawString(GetOwner().RightText,
                        GetOwner().RightFont, paintText, aligned);
                }
                finally
                {
                    paintText.Dispose();
                }
            }

            graphics.ResetClip();
        }
    }

    // Draw button face, border and arrows.
    public override void DrawContent(Graphics graphics, Rectangle rect)
    {
        // Enable anti-aliasing, best quality.
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        // DrawContent paints the button. It fills a rounded face with a vertical gradient, strokes
        // a rounded border over it, and then draws two arrow triangles centered in rect. Face,
        // border and arrows each pick colors for pressed, hovered or normal state.
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
        graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
        // Remove rounded corner to avoid artifacts.
        if (this.clipPath != null)
        {
            // The face and border are clipped to the cached frame path and to rect, so the button
            // cannot paint over the outer rounded corners.
            graphics.SetClip(this.clipPath);
            graphics.IntersectClip(rect);
        }
        else
        {
            graphics.SetClip(rect);
        }

        // Create drawing paths.
        using (GraphicsPath path = CreateRoundedPath(rect, GetCornerRadius()))
        {

            // Fill background.
            Color colorFace1 = GetArrowTopColor();
            // IsPressed is checked first, so a pressed button that is also hovered uses the
            // pressed colors.
            Color colorFace2 = GetArrowBottomColor();
            if (GetOwner().IsPressed == true)
            {
                // Color face pushed.
                colorFace1 = GetGlyphColor();
                colorFace2 = GetGlyphShadowColor();
            }
            else if (GetOwner().IsHovered == true)
            {
                // Color face hover.
                colorFace1 = GetPressedBottomColor();
                colorFace2 = GetDisabledTopColor();
            }

            // Graying is applied after the state is chosen, so a disabled owner still shows hover
            // and press differences, only in gray.
            if (GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true)
            {
                colorFace1 = ColorExtensions.ToGrayscale(colorFace1);
                colorFace2 = ColorExtensions.ToGrayscale(colorFace2);
            }
            // The gradient is laid out over rect, which matches the bounds of the rounded path.
            Brush paintFace = new LinearGradientBrush(rect, colorFace1, colorFace2,
                LinearGradientMode.Vertical);
            try
            {
                graphics.FillPath(paintFace, path);
            }
            finally
            {
                paintFace.Dispose();
            }

            // The border follows the same precedence as the face: pressed, then hovered, then
            // normal.
            Color color1 = GetFaceTopColor();
            Color color2 = GetFaceBottomColor();
            if (GetOwner().IsPressed == true)
            {
                color1 = GetOutlineTopColor();
                color2 = GetOutlineBottomColor();
            }
            else if (GetOwner().IsHovered == true)
            {
                color1 = GetHoverBottomColor();
                color2 = GetPressedTopColor();
            }

            if (GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true)
            {
                color1 = ColorExtensions.ToGrayscale(color1);
                color2 = ColorExtensions.ToGrayscale(color2);
            }
            Brush brushBorder = new LinearGradientBrush(rect, color1, color2,
                LinearGradientMode.Vertical);
            try
            {
                // The pen takes its color from the gradient brush, with the default width of 1. It
                // is disposed in the inner finally, before the brush it was built from.
                Pen pen = new Pen(brushBorder);
                try
                {
                    graphics.DrawPath(pen, path);
                }
                finally
                {
                    pen.Dispose();
                }
            }
            finally
            {
                brushBorder.Dispose();
            }
        }

        // The clip is cleared before the arrows are drawn, so the arrows are not limited by the
        // frame path.
        graphics.ResetClip();

        // Get arrow color.
        Color arrowColor = GetHoverTopColor();
        // Same precedence for the arrow color: pressed, then hovered, then the normal color.
        if (GetOwner().IsPressed == true)
        {
            arrowColor = GetGlyphHighlightColor();
        }
        else if (GetOwner().IsHovered == true)
        {
            arrowColor = GetDisabledBottomColor();
        }

        if (GetOwner().Enabled == false && GetOwner().GrayWhenDisabled == true)
        {
            arrowColor = ColorExtensions.ToGrayscale(arrowColor);
        }

        // Create arrow geometry.
        Rectangle triRect = new Rectangle();
        // The arrow block has a fixed size of 22x9 whatever the button size. It is centered with
        // truncation: in a 40x20 rect its offset is (9, 5), since 5.5 is truncated to 5.
        triRect.Height = 9;
        triRect.Width = 22;
        triRect.X = rect.X + (int)(((double)rect.Width - (double)triRect.Width) / 2);
        triRect.Y = rect.Y + (int)(((double)rect.Height - (double)triRect.Height) / 2);

        // Create paint brush.
        Brush paintArrow = new SolidBrush(arrowColor);
        try
        {
            // Both triangles are filled with one brush; each temporary path is disposed right
            // after its fill.
            using (GraphicsPath pathLeft = CreateLeftArrowPath(triRect))
            {
                graphics.FillPath(paintArrow, pathLeft);
            }
            using (GraphicsPath pathRight = CreateRightArrowPath(triRect))
            {
                graphics.FillPath(paintArrow, pathRight);
            }
        }
        finally
        {
            paintArrow.Dispose();
        }
    }

    // Create rounded rectangle path.
    public GraphicsPath CreateRoundedPath(Rectangle rect, int radiusIn)
    {
        // The caller owns the returned path and must dispose it. The draw methods use using
        // blocks, except the cached clipPath, which is kept in the field.
        GraphicsPath path = new GraphicsPath();

        // Compute this once.
        int radius = 2 * radiusIn;
        // AddArc takes the size of the ellipse's bounding box, so radius holds the diameter. It is
        // capped first by the owner's height and then by its width. With radiusIn=6 and an owner
        // 10 pixels high, 12 becomes 10, and the ends are fully rounded.
        if (radius > GetOwner().Height)
        {
            radius = GetOwner().Height;
        }

        if (radius > GetOwner().Width)
        {
            radius = GetOwner().Width;
        }

        // Generate rectangular path.
        path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
        // The four corner arcs run clockwise from the top-left. GraphicsPath joins each arc to the
        // previous one with a straight segment, which forms the top, right and bottom edges.
        path.AddArc(rect.X + rect.Width - radius, rect.Y, radius, radius, 270, 90);
        path.AddArc(rect.X + rect.Width - radius, rect.Y + rect.Height - radius, radius, radius, 0, 90);
        path.AddArc(rect.X, rect.Y + rect.Height - radius, radius, radius, 90, 90);
        // Closing the figure adds the left edge back to the first arc.
        path.CloseFigure();
        return path;
    }

    // Compute left-pointing arrow path.
    public GraphicsPath CreateLeftArrowPath(Rectangle rect)
    {
        // Left-pointing triangle: a vertical base at X + 8 spanning the full height, with its tip
        // at the left edge. The tip's Y uses integer division, so a height of 9 puts it at Y + 4.
        // The offsets are fixed and do not scale with rect.
        GraphicsPath path = new GraphicsPath();
        Point p0 = new Point(rect.X + 8, rect.Y);
        Point p1 = new Point(rect.X + 8, rect.Y + rect.Height);
        Point p2 = new Point(rect.X, rect.Y + rect.Height / 2);
        // The third segment returns to p0, so the outline is closed before FillPath uses it.
        path.AddLine(p0, p1);
        path.AddLine(p1, p2);
        path.AddLine(p2, p0);
        return path;
    }

    // Compute right-pointing arrow path.
    public GraphicsPath CreateRightArrowPath(Rectangle rect)
    {
        // Right-pointing triangle with its base at X + 14 and its tip at X + Width. For the 22
        // pixel block in DrawContent, both triangles are 8 pixels wide with a 6 pixel gap between
        // the bases.
        GraphicsPath path = new GraphicsPath();
        Point p0 = new Point(rect.X + 14, rect.Y);
        Point p1 = new Point(rect.X + 14, rect.Y + rect.Height);
        Point p2 = new Point(rect.X + rect.Width, rect.Y + rect.Height / 2);
        path.AddLine(p0, p1);
        path.AddLine(p1, p2);
        path.AddLine(p2, p0);
        return path;
    }

    // Determine arrow area width.
    public override int GetKnobDiameter()
    {
        // The width is the owner's height times 1.41, truncated toward zero by the cast. A 24
        // pixel high owner gives 33.84, so 33. The side methods use half of it to extend their
        // backgrounds.
        float v = 1.41f * GetOwner().Height;
        Int32 width = (Int32)v;
        return width;
    }

    // Determine default bounds.
    public override Rectangle GetDefaultBounds()
    {
        // By default the button is as wide as the knob diameter.
        int sizeWidth = GetKnobDiameter();
        Rectangle rectMargin = GetBoundsForWidth(sizeWidth);
        return rectMargin;
    }

    // Determine default bounds.
    public override Rectangle GetBoundsForWidth(int sizeWidth)
    {
        // The bounds are placed at the owner's ButtonPosition, at the top, and span the owner's
        // full height; only the width varies with the argument.
        Rectangle rectMargin = new Rectangle(GetOwner().ButtonPosition, 0,
            sizeWidth, GetOwner().Height);
        return rectMargin;
    }
}
