/*
 * Paints a two-part header item with GDI+: a bordered background, a filled left part and right
 * part that each show an image or text, and a filled content area. Every drawing method reads
 * state from GetOwner(), such as the pressed, hovered and enabled flags, the images, text, fonts
 * and alignment. Each then picks one of the stored colors and turns it grayscale when the owner is
 * disabled and GrayWhenDisabled is set. Each method clips to its own rectangle and resets the clip
 * before it returns, so no clip carries over to the next call. GetKnobDiameter, GetDefaultBounds
 * and GetBoundsForWidth size the slot from the owner's Height and ButtonPosition.
 */
using System;
using System.Drawing;

/// <summary>
/// Draws a header item made of a left part, a right part and a background
/// </summary>	
internal sealed class HeaderItemRenderer : RendererBase
{
	#region Fields
	/// <summary>
	/// How the drawing methods use these colors: mHoverBorderColor outlines the item in
	/// DrawBackground. The active, hover and pressed fill colors fill the left part. mBorderColor,
	/// mDisabledFillColor and mDisabledBorderColor fill the right part in its normal, pressed and
	/// hovered states. The three text colors fill the content area.
	/// </summary>
	private Color mBackColor;
	private Color mActiveFillColor;
	private Color mHoverFillColor;
	private Color mPressedFillColor;
	private Color mBorderColor;
	private Color mDisabledBorderColor;
	private Color mDisabledFillColor;
	private Color mHoverBorderColor;
	private Color mTextColor;
	private Color mActiveTextColor;
	private Color mHoverTextColor;
	#endregion //Fields

	#region Constructors

	/// <summary>
	/// All defaults are opaque. The left part's active, hover and pressed fills are greens, the
	/// border and right-part colors are grays, the text colors are black and mBackColor is white.
	/// </summary>
	public HeaderItemRenderer()
	{
		this.SetBackColor(Color.White);
		this.SetActiveFillColor(Color.FromArgb(255, 23, 153, 0));
		this.SetHoverFillColor(Color.FromArgb(255, 36, 182, 9));
		this.SetPressedFillColor(Color.FromArgb(255, 121, 245, 100));
		this.SetBorderColor(Color.FromArgb(255, 166, 166, 166));
		this.SetDisabledBorderColor(Color.FromArgb(255, 181, 181, 181));
		this.SetDisabledFillColor(Color.FromArgb(255, 189, 189, 189));
		this.SetHoverBorderColor(Color.FromArgb(255, 166, 166, 166));
		this.SetTextColor(Color.Black);
		this.SetActiveTextColor(Color.Black);
		this.SetHoverTextColor(Color.Black);
	}

	#endregion  //Constructors

	#region Colors

	public Color GetBackColor()
	{
		return this.mBackColor;
	}

	public void SetBackColor(Color value)
	{
		this.mBackColor = value;
	}

	public Color GetActiveFillColor()
	{
		return this.mActiveFillColor;
	}

	public void SetActiveFillColor(Color value)
	{
		this.mActiveFillColor = value;
	}

	public Color GetHoverFillColor()
	{
		return this.mHoverFillColor;
	}

	public void SetHoverFillColor(Color value)
	{
		this.mHoverFillColor = value;
	}

	public Color GetPressedFillColor()
	{
		return this.mPressedFillColor;
	}

	public void SetPressedFillColor(Color value)
	{
		this.mPressedFillColor = value;
	}

	public Color GetBorderColor()
	{
		return this.mBorderColor;
	}

	public void SetBorderColor(Color value)
	{
		this.mBorderColor = value;
	}

	public Color GetDisabledBorderColor()
	{
		return this.mDisabledBorderColor;
	}

	public void SetDisabledBorderColor(Color value)
	{
		this.mDisabledBorderColor = value;
	}

	public Color GetDisabledFillColor()
	{
		return this.mDisabledFillColor;
	}

	public void SetDisabledFillColor(Color value)
	{
		this.mDisabledFillColor = value;
	}

	public Color GetHoverBorderColor()
	{
		return this.mHoverBorderColor;
	}

	public void SetHoverBorderColor(Color value)
	{
		this.mHoverBorderColor = value;
	}

	public Color GetTextColor()
	{
		return this.mTextColor;
	}

	public void SetTextColor(Color value)
	{
		this.mTextColor = value;
	}

	public Color GetActiveTextColor()
	{
		return this.mActiveTextColor;
	}

	public void SetActiveTextColor(Color value)
	{
		this.mActiveTextColor = value;
	}

	public Color GetHoverTextColor()
	{
		return this.mHoverTextColor;
	}

	public void SetHoverTextColor(Color value)
	{
		this.mHoverTextColor = value;
	}

	#endregion //Colors

	#region Base Class Overrides

	#region DrawBackground
	/// <summary>
	/// Draws the border of the item
	/// </summary>
	/// <param name="graphics">Graphics surface</param>
	/// <param name="bounds">Item rectangle</param>
	public override void DrawBackground(Graphics graphics, Rectangle bounds)
	{
		// The outline uses the hover border color in every state, grayed only when the owner is
		// disabled and GrayWhenDisabled is set.
		Color	colorBorder = this.GetOwner().Enabled || !this.GetOwner().GrayWhenDisabled ? this.GetHoverBorderColor() : ColorExtensions.ToGrayscale(this.GetHoverBorderColor());
		
		graphics.SetClip(bounds);
		Pen penBorder = new Pen(colorBorder);
		try
		{
			// GDI+ DrawRectangle covers width+1 by height+1 pixels, so subtracting 1 keeps the
			// right and bottom edges inside bounds.
			graphics.DrawRectangle(penBorder, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
		}
		finally
		{
			penBorder.Dispose();
		}
		
		// Reset clipping
		graphics.ResetClip();
	}
	#endregion //DrawBackground

	#region DrawLeftSide
	/// <summary>
	/// Draws the left part of the item.
	/// </summary>
	/// <param name="graphics">Graphics surface</param>
	/// <param name="bounds">Area to be drawn</param>
	/// <param name="width">Width of the area to be drawn</param>
	public override void DrawLeftSide(Graphics graphics, Rectangle bounds, int width)
	{
		// The left part is inset 2 pixels on the left and 2 at the top and bottom, with Y fixed at
		// 2 rather than taken from bounds.Y. When bounds is 2 pixels wide or less, nothing is
		// drawn, not even the fill.
		Rectangle	rect			= new Rectangle(bounds.X + 2, 2, bounds.Width - 2, bounds.Height - 4);
		if (rect.Width > 0)
		{
			Color	colorGradStart	= this.GetActiveFillColor();
			// A pressed state takes precedence over a hovered one. The gray conversion below
			// applies to whichever color was picked.
			if (this.GetOwner().IsLeftPressed)
				colorGradStart	= this.GetPressedFillColor();
			else if (this.GetOwner().IsLeftHovered)
				colorGradStart	= this.GetHoverFillColor();
			
			// Apply shading
			if (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled)
				colorGradStart	= ColorExtensions.ToGrayscale(colorGradStart);

			// Set clipping
			graphics.SetClip(rect);
			Brush brush	= new SolidBrush(colorGradStart);
            try
            {
                graphics.FillRectangle(brush, rect);
            }
            finally
            {
                brush.Dispose();
            }
			
			// Draw the image and/or text
			if (this.GetOwner().LeftImage != null || !String.IsNullOrEmpty(this.GetOwner().LeftText))
			{
				// The content box is laid out at the full width and shifted left by the hidden
				// amount, so its right edge stays at bounds.X + bounds.Width. A partly shown left
				// part therefore shows the right end of its content. With bounds.X 0, bounds.Width
				// 30 and width 50, X is -18 and the width is 48, ending at 30.
				RectangleF			rectText	= new RectangleF(bounds.X + 2 - (width - bounds.Width), 2, width - 2, this.GetOwner().Height - 4);
				
				// Exclude the ImageRegion from the Paint region
				graphics.IntersectClip(rectText);
						
				// An image, when set, is drawn instead of the text; LeftText is drawn only when
				// LeftImage is null.
				if (this.GetOwner().LeftImage != null)
				{
					// Calculate the image bounds
					Size	sizeImage = this.GetOwner().LeftImage.Size;		
					int		x		  = (int)rectText.X;
		
					if (this.GetOwner().LeftImageResize)
					{
						// Image needs to be resized to the ImageRegion bounds
						Size		sizeAvailable = new Size((int)rectText.Width, (int)rectText.Height);
						Size		sizeResizeTo  = ImageUtilities.ComputeFitSize(sizeImage, sizeAvailable);
					
						// Near places the image against the right edge of the box and Center
						// centers it; any other alignment keeps it at the left edge. A box at X 2
						// and 48 wide with a 16-wide image centered gives x 18.
						if ( this.GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center )
							x	= (int)(rectText.X + (rectText.Width - sizeResizeTo.Width) / 2f);
						else if ( this.GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near )
							x	= (int)rectText.X + ((int)rectText.Width - sizeResizeTo.Width);
						// The image is always centered vertically in the box, and the float result
						// is truncated to int.
						Rectangle	rectImage	= new Rectangle(x, (int)(rectText.Y + (rectText.Height - sizeResizeTo.Height) / 2f), sizeResizeTo.Width, sizeResizeTo.Height);
						
						// The grayscale path uses the DrawImage overload that takes
						// ImageAttributes and scales the whole source image into rectImage.
						if (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled)
							graphics.DrawImage(this.GetOwner().LeftImage, rectImage, 0, 0, this.GetOwner().LeftImage.Width, this.GetOwner().LeftImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
						else
							graphics.DrawImage(this.GetOwner().LeftImage, rectImage);
					}
					else
					{
						// Place the image based on its alignment within the image region
						if (this.GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
							x	= (int)(rectText.X + (rectText.Width - sizeImage.Width) / 2f);
						else if (this.GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near)
							x	= (int)rectText.X + ((int)rectText.Width - sizeImage.Width);
							
						// Draw the image 
						Rectangle	rectImage	= new Rectangle(x, (int)(rectText.Y + (rectText.Height - sizeImage.Height) / 2f), sizeImage.Width, sizeImage.Height);
						
						// The image keeps its own size here, and DrawImageUnscaled takes only the
						// location from rectImage.
						if (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled)
							graphics.DrawImage(this.GetOwner().LeftImage, rectImage, 0, 0, this.GetOwner().LeftImage.Width, this.GetOwner().LeftImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
						else
							graphics.DrawImageUnscaled(this.GetOwner().LeftImage, rectImage);
					}
				}
				else if (!String.IsNullOrEmpty(this.GetOwner().LeftText))
				{
					// Calculate the text bounds
					SizeF	sizeText = graphics.MeasureString(this.GetOwner().LeftText, this.GetOwner().LeftFont);
					float	x		 = rectText.X;
		

                    // Text follows the same placement rule as the image: Near aligns it right,
                    // Center centers it and any other value keeps it left. The text is also
                    // centered vertically; a box at Y 2 and 20 high with 14-high text gives Y 5.
                    if ( this.GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Center )
                        x = rectText.X + (rectText.Width - (float)sizeText.Width) / 2;
					else if (  this.GetOwner().LeftAlignment == AlignmentKinds.ContentAlignment2.Near )
						x	= rectText.X + (float)rectText.Width - (float)sizeText.Width;
					RectangleF		rectContent	= new RectangleF(x, rectText.Y + ((float)rectText.Height - (float)sizeText.Height) / 2, sizeText.Width, sizeText.Height);
					
					// Draw the text
					Color colorForeColor = this.GetOwner().LeftForeColor;
					// The text color comes from the owner's LeftForeColor, not from this
					// renderer's text colors.
					if (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled)
						colorForeColor		= ColorExtensions.ToGrayscale(colorForeColor);

					Brush brushString	= new SolidBrush(colorForeColor);
                    try
                    {
                        graphics.DrawString(this.GetOwner().LeftText, this.GetOwner().LeftFont, brushString, rectContent);
                    }
                    finally
                    {
                        brushString.Dispose();
                    }
				}
			}
			// Reset clipping
			graphics.ResetClip();
		}
	}
	#endregion //DrawLeftSide

	#region DrawRightSide
	/// <summary>
	/// Draws the right part of the item.
	/// </summary>
	/// <param name="graphics">Graphics surface</param>
	/// <param name="bounds">Area to be drawn</param>
	/// <param name="width">Width of the area to be drawn</param>
	public override void DrawRightSide(Graphics graphics, Rectangle bounds, int width)
	{
		// Unlike the left part, the right part starts at bounds.X with no inset and loses 2 pixels
		// only on the right. It is skipped when bounds is 2 pixels wide or less.
		Rectangle	rect			= new Rectangle(bounds.X, 2, bounds.Width - 2, bounds.Height - 4);
		if (rect.Width > 0)
		{
			Color	colorGradStart	= this.GetBorderColor();
			
			// Pressed is checked first and uses the disabled fill color, hovered then uses the
			// disabled border color, and otherwise the border color fills the part.
			if (this.GetOwner().IsRightPressed)
				colorGradStart	= this.GetDisabledFillColor();
			else if (this.GetOwner().IsRightHovered)
				colorGradStart	= this.GetDisabledBorderColor();

			// Apply shading
			if (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled)
				colorGradStart	= ColorExtensions.ToGrayscale(colorGradStart);

			// Set clipping
			graphics.SetClip(rect);
			Brush brush	= new SolidBrush(colorGradStart);
            try
            {
                graphics.FillRectangle(brush, rect);
            }
            finally
            {
                brush.Dispose();
            }
			
			
			// Draw the image and/or text
			if (this.GetOwner().RightImage != null || !String.IsNullOrEmpty(this.GetOwner().RightText))
			{
				// This content box is not shifted. It starts at bounds.X at full width, so when
				// bounds is narrower the clip hides the right end of the content.
				RectangleF			rectText	= new RectangleF(bounds.X, 2, width - 2, this.GetOwner().Height - 4);
				
				// Exclude the ImageRegion from the Paint region
				graphics.IntersectClip(rectText);
						
				// As on the left, an image takes precedence, and RightText is drawn only when
				// RightImage is null.
				if (this.GetOwner().RightImage != null)
				{
					// Calculate the image bounds
					Size	sizeImage = this.GetOwner().RightImage.Size;		
					int		x		  = (int)rectText.X;
		
					if (this.GetOwner().RightImageResize)
					{
						// Image needs to be resized to the ImageRegion bounds
						Size		sizeAvailable = new Size((int)rectText.Width, (int)rectText.Height);
						Size		sizeResizeTo  = ImageUtilities.ComputeFitSize(sizeImage, sizeAvailable);
					
						// On this side Far, not Near, puts the image against the right edge;
						// Center centers it and any other value keeps it left.
						if ( this.GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center )
							x	= (int)(rectText.X + (rectText.Width - sizeResizeTo.Width) / 2f);
						else if ( this.GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far )
							x	= (int)rectText.X + ((int)rectText.Width - sizeResizeTo.Width);
						Rectangle	rectImage	= new Rectangle(x, (int)(rectText.Y + (rectText.Height - sizeResizeTo.Height) / 2f), sizeResizeTo.Width, sizeResizeTo.Height);
						
						if (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled)
							graphics.DrawImage(this.GetOwner().RightImage, rectImage, 0, 0, this.GetOwner().RightImage.Width, this.GetOwner().RightImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
						else
							graphics.DrawImage(this.GetOwner().RightImage, rectImage);
					}
					else
					{
						// Place the image based on its alignment within the image region
						if (this.GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
							x	= (int)(rectText.X + (rectText.Width - sizeImage.Width) / 2f);
						else if (this.GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far)
							x	= (int)rectText.X + ((int)rectText.Width - sizeImage.Width);
							
						// Draw the image 
						Rectangle	rectImage	= new Rectangle(x, (int)(rectText.Y + (rectText.Height - sizeImage.Height) / 2f), sizeImage.Width, sizeImage.Height);
						
						if (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled)
							graphics.DrawImage(this.GetOwner().RightImage, rectImage, 0, 0, this.GetOwner().RightImage.Width, this.GetOwner().RightImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
						else
							graphics.DrawImageUnscaled(this.GetOwner().RightImage, rectImage);
					}
				}
				else if (!String.IsNullOrEmpty(this.GetOwner().RightText))
				{
					// Calculate the text bounds
					SizeF	sizeText = graphics.MeasureString(this.GetOwner().RightText, this.GetOwner().RightFont);
					float	x		 = rectText.X;
		

                    // Text placement mirrors the image on this side: Far aligns it right, Center
                    // centers it and other values keep it left, with vertical centering as on the
                    // left.
                    if ( this.GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Center )
                        x = rectText.X + (rectText.Width - (float)sizeText.Width) / 2;
					else if (  this.GetOwner().RightAlignment == AlignmentKinds.ContentAlignment2.Far )
						x   = rectText.X + (float)rectText.Width - (float)sizeText.Width;
					RectangleF		rectContent	= new RectangleF(x, rectText.Y + ((float)rectText.Height - (float)sizeText.Height) / 2, sizeText.Width, sizeText.Height);
					
					// Draw the text
					Color	colorForeColor		= this.GetOwner().RightForeColor;
					if (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled)
						colorForeColor			= ColorExtensions.ToGrayscale(colorForeColor);
					Brush brushString	= new SolidBrush(colorForeColor);
                    try
                    {
                        graphics.DrawString(this.GetOwner().RightText, this.GetOwner().RightFont, brushString, rectContent);
                    }
                    finally
                    {
                        brushString.Dispose();
                    }
				}
			}
			// Reset clipping
			graphics.ResetClip();
		}
	}
	#endregion //DrawRightSide

	#region DrawContent
	/// <summary>
	/// Draws the background of the item
	/// </summary>
	/// <param name="graphics">Graphics surface</param>
	/// <param name="bounds">Tool rectangle</param>
	public override void DrawContent(Graphics graphics, Rectangle bounds)
	{
		// The content area takes its fill from the text colors. It uses GetTextColor normally, the
		// hover text color when pressed and the active text color when hovered, with pressed
		// checked first.
		Color	colorFill		= this.GetTextColor();
		
		if (this.GetOwner().IsPressed)
			colorFill			= this.GetHoverTextColor();
		else if (this.GetOwner().IsHovered)
			colorFill			= this.GetActiveTextColor();
			
		// Apply shading
		if (!this.GetOwner().Enabled && this.GetOwner().GrayWhenDisabled)
			colorFill	= ColorExtensions.ToGrayscale(colorFill);
		
		// Unlike the two parts, the whole of bounds is filled with no inset.
		graphics.SetClip(bounds);
		Brush brush = new SolidBrush(colorFill);
        try
        {
            graphics.FillRectangle(brush, bounds);
        }
        finally
        {
            brush.Dispose();
        }
        
		// Reset clipping
		graphics.ResetClip();
	}

	#endregion //DrawContent

	#region GetKnobDiameter

	/// <summary>
	/// Returns the size of the item's slot.
	/// </summary>
	/// <returns></returns>
	public override int GetKnobDiameter()
	{
		// Two-thirds of the owner's height, truncated: a height of 25 gives 16.67, which becomes
		// 16.
		int		width	= (int)(this.GetOwner().Height / 3.0 * 2.0);
		return width;
	}

	#endregion //GetKnobDiameter

	#region GetSlotBounds
	/// <summary>
	/// Returns the bounding box of the display area for this item
	/// </summary>
	/// <returns>Bounding box</returns>
	public override Rectangle GetDefaultBounds()
	{
		// The default slot width equals the knob diameter, so an owner 25 pixels high gets a slot
		// 16 pixels wide.
		int	width = this.GetKnobDiameter();
		return this.GetBoundsForWidth(width);
	}

	/// <summary>
	/// Returns the bounding box of the display area for this item.
	/// </summary>
	/// <param name="width">Width of the display area</param>
	/// <returns>Bounding box</returns>
	public override Rectangle GetBoundsForWidth(int width)
	{
		// The slot always starts at the owner's ButtonPosition at Y 0 and spans the owner's full
		// height; only the width varies.
		Rectangle	rect	= new Rectangle(this.GetOwner().ButtonPosition, 0, width, this.GetOwner().Height);		
		return rect;
	}

	#endregion //GetSlotBounds

	#endregion //Base Class Overrides	
}
