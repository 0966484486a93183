using System;
using System.Drawing;

/// <summary>
/// Draws a header item made of a left part, a right part and a background
/// </summary>	
internal sealed class HeaderItemRenderer : RendererBase
{
	#region Fields
	/// <summary>
	/// Each colour below is read at draw time, so a setter call takes effect on the next paint.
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
	/// Defaults only. Each colour can be replaced through its setter before drawing.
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

	#region DrawButtonBorder
	/// <summary>
	/// Draws the border of the item
	/// </summary>
	/// <param name="graphics">Graphics surface</param>
	/// <param name="bounds">Item rectangle</param>
	public override void DrawButtonBorder(Graphics graphics, Rectangle bounds)
	{
		// The border always uses the hover border colour. It is greyed only when the tool is
		// disabled and shading is requested.
		Color	colorBorder = this.GetTool().Enabled || !this.GetTool().DrawInactiveUsingShading ? this.GetHoverBorderColor() : ColorExtensions.ToGrayscale(this.GetHoverBorderColor());
		
		// SetClip replaces any clip the caller had, and ResetClip afterwards leaves the surface
		// unclipped rather than restoring that clip.
		graphics.SetClip(bounds);
		Pen penBorder = new Pen(colorBorder);
		try
		{
			// One pixel is subtracted because DrawRectangle with a 1-pixel pen covers width+1 by
			// height+1 pixels. Without it the right and bottom edges fall outside bounds and the
			// clip.
			graphics.DrawRectangle(penBorder, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
		}
		finally
		{
			penBorder.Dispose();
		}
		
		// Reset clipping
		graphics.ResetClip();
	}
	#endregion //DrawButtonBorder

	#region DrawLeftItem
	/// <summary>
	/// Draws the left part of the item.
	/// </summary>
	/// <param name="graphics">Graphics surface</param>
	/// <param name="bounds">Area to be drawn</param>
	/// <param name="width">Width of the area to be drawn</param>
	public override void DrawLeftItem(Graphics graphics, Rectangle bounds, int width)
	{
		// Top is fixed at 2 rather than bounds.Y. Example: bounds (10,0,50,24) gives (12,2,48,20),
		// so the right edge stays at bounds.Right.
		Rectangle	rect			= new Rectangle(bounds.X + 2, 2, bounds.Width - 2, bounds.Height - 4);
		// Bounds two pixels wide or less draw nothing.
		if (rect.Width > 0)
		{
			Color	colorGradStart	= this.GetActiveFillColor();
			// Pressed takes precedence over hovered. Shading is applied afterwards to whichever
			// colour was chosen.
			if (this.GetTool().IsLeftPressed)
				colorGradStart	= this.GetPressedFillColor();
			else if (this.GetTool().IsLeftHovered)
				colorGradStart	= this.GetHoverFillColor();
			
			// Apply shading
			if (!this.GetTool().Enabled && this.GetTool().DrawInactiveUsingShading)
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
			if (this.GetTool().LeftImage != null || !String.IsNullOrEmpty(this.GetTool().LeftText))
			{
				// Laid out over the full width, then shifted so its right edge meets bounds.Right.
				// Example: width 60 with bounds X=0, W=40 gives X=-18, W=58, and the clip hides
				// the overflow instead of squeezing the content.
				RectangleF			rectText	= new RectangleF(bounds.X + 2 - (width - bounds.Width), 2, width - 2, this.GetTool().Height - 4);
				
				// Exclude the ImageRegion from the Paint region
				graphics.IntersectClip(rectText);
						
				// An image wins over text. The text is drawn only when there is no image.
				if (this.GetTool().LeftImage != null)
				{
					// Calculate the image bounds
					Size	sizeImage = this.GetTool().LeftImage.Size;		
					int		x		  = (int)rectText.X;
		
					if (this.GetTool().LeftImageResized)
					{
						// Image needs to be resized to the ImageRegion bounds
						Size		sizeAvailable = new Size((int)rectText.Width, (int)rectText.Height);
						Size		sizeResizeTo  = ImageUtilities.ComputeFitSize(sizeImage, sizeAvailable);
					
						// Any alignment not matched here keeps x at rectText.X.
						if ( this.GetTool().LeftAlignment == AlignmentKinds.ContentAlignment2.Center )
							x	= (int)(rectText.X + (rectText.Width - sizeResizeTo.Width) / 2f);
						else if ( this.GetTool().LeftAlignment == AlignmentKinds.ContentAlignment2.Left )
							x	= (int)rectText.X + ((int)rectText.Width - sizeResizeTo.Width);
						// Vertically centred and truncated to int. Example: Y=2, height 20 and an
						// image 16 high give y=4.
						Rectangle	rectImage	= new Rectangle(x, (int)(rectText.Y + (rectText.Height - sizeResizeTo.Height) / 2f), sizeResizeTo.Width, sizeResizeTo.Height);
						
						// Grayscale needs the overload taking a source rectangle and
						// ImageAttributes, with the source given in pixels.
						if (!this.GetTool().Enabled && this.GetTool().DrawInactiveUsingShading)
							graphics.DrawImage(this.GetTool().LeftImage, rectImage, 0, 0, this.GetTool().LeftImage.Width, this.GetTool().LeftImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
						else
							graphics.DrawImage(this.GetTool().LeftImage, rectImage);
					}
					else
					{
						// Place the image based on its alignment within the image region
						if (this.GetTool().LeftAlignment == AlignmentKinds.ContentAlignment2.Center)
							x	= (int)(rectText.X + (rectText.Width - sizeImage.Width) / 2f);
						else if (this.GetTool().LeftAlignment == AlignmentKinds.ContentAlignment2.Left)
							x	= (int)rectText.X + ((int)rectText.Width - sizeImage.Width);
							
						// Draw the image 
						Rectangle	rectImage	= new Rectangle(x, (int)(rectText.Y + (rectText.Height - sizeImage.Height) / 2f), sizeImage.Width, sizeImage.Height);
						
						// DrawImageUnscaled uses only the location and draws the image at its own
						// size.
						if (!this.GetTool().Enabled && this.GetTool().DrawInactiveUsingShading)
							graphics.DrawImage(this.GetTool().LeftImage, rectImage, 0, 0, this.GetTool().LeftImage.Width, this.GetTool().LeftImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
						else
							graphics.DrawImageUnscaled(this.GetTool().LeftImage, rectImage);
					}
				}
				else if (!String.IsNullOrEmpty(this.GetTool().LeftText))
				{
					// Calculate the text bounds
					SizeF	sizeText = graphics.MeasureString(this.GetTool().LeftText, this.GetTool().LeftFont);
					float	x		 = rectText.X;
		

                    if ( this.GetTool().LeftAlignment == AlignmentKinds.ContentAlignment2.Center )
                        x = rectText.X + (rectText.Width - (float)sizeText.Width) / 2;
					else if (  this.GetTool().LeftAlignment == AlignmentKinds.ContentAlignment2.Left )
						x	= rectText.X + (float)rectText.Width - (float)sizeText.Width;
					// Vertically centred with the same formula as images, but kept in float.
					RectangleF		rectContent	= new RectangleF(x, rectText.Y + ((float)rectText.Height - (float)sizeText.Height) / 2, sizeText.Width, sizeText.Height);
					
					// Draw the text
					Color colorForeColor = this.GetTool().LeftForeColor;
					if (!this.GetTool().Enabled && this.GetTool().DrawInactiveUsingShading)
						colorForeColor		= ColorExtensions.ToGrayscale(colorForeColor);

					Brush brushString	= new SolidBrush(colorForeColor);
                    try
                    {
                        graphics.DrawString(this.GetTool().LeftText, this.GetTool().LeftFont, brushString, rectContent);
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
	#endregion //DrawLeftItem

	#region DrawRightItem
	/// <summary>
	/// Draws the right part of the item.
	/// </summary>
	/// <param name="graphics">Graphics surface</param>
	/// <param name="bounds">Area to be drawn</param>
	/// <param name="width">Width of the area to be drawn</param>
	public override void DrawRightItem(Graphics graphics, Rectangle bounds, int width)
	{
		// Unlike the left part, there is no 2-pixel inset on the left.
		Rectangle	rect			= new Rectangle(bounds.X, 2, bounds.Width - 2, bounds.Height - 4);
		if (rect.Width > 0)
		{
			// Fills come from border and disabled setters. Normal uses BorderColor, pressed uses
			// DisabledFillColor, and hovered uses DisabledBorderColor.
			Color	colorGradStart	= this.GetBorderColor();
			
			if (this.GetTool().IsRightPressed)
				colorGradStart	= this.GetDisabledFillColor();
			else if (this.GetTool().IsRightHovered)
				colorGradStart	= this.GetDisabledBorderColor();

			// Apply shading
			if (!this.GetTool().Enabled && this.GetTool().DrawInactiveUsingShading)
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
			if (this.GetTool().RightImage != null || !String.IsNullOrEmpty(this.GetTool().RightText))
			{
				// Starts at bounds.X with no shift, so wider content is cut off on the right by
				// the clip.
				RectangleF			rectText	= new RectangleF(bounds.X, 2, width - 2, this.GetTool().Height - 4);
				
				// Exclude the ImageRegion from the Paint region
				graphics.IntersectClip(rectText);
						
				if (this.GetTool().RightImage != null)
				{
					// Calculate the image bounds
					Size	sizeImage = this.GetTool().RightImage.Size;		
					int		x		  = (int)rectText.X;
		
					if (this.GetTool().RightImageResized)
					{
						// Image needs to be resized to the ImageRegion bounds
						Size		sizeAvailable = new Size((int)rectText.Width, (int)rectText.Height);
						Size		sizeResizeTo  = ImageUtilities.ComputeFitSize(sizeImage, sizeAvailable);
					
						if ( this.GetTool().RightAlignment == AlignmentKinds.ContentAlignment2.Center )
							x	= (int)(rectText.X + (rectText.Width - sizeResizeTo.Width) / 2f);
						else if ( this.GetTool().RightAlignment == AlignmentKinds.ContentAlignment2.Right )
							x	= (int)rectText.X + ((int)rectText.Width - sizeResizeTo.Width);
						Rectangle	rectImage	= new Rectangle(x, (int)(rectText.Y + (rectText.Height - sizeResizeTo.Height) / 2f), sizeResizeTo.Width, sizeResizeTo.Height);
						
						if (!this.GetTool().Enabled && this.GetTool().DrawInactiveUsingShading)
							graphics.DrawImage(this.GetTool().RightImage, rectImage, 0, 0, this.GetTool().RightImage.Width, this.GetTool().RightImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
						else
							graphics.DrawImage(this.GetTool().RightImage, rectImage);
					}
					else
					{
						// Place the image based on its alignment within the image region
						if (this.GetTool().RightAlignment == AlignmentKinds.ContentAlignment2.Center)
							x	= (int)(rectText.X + (rectText.Width - sizeImage.Width) / 2f);
						else if (this.GetTool().RightAlignment == AlignmentKinds.ContentAlignment2.Right)
							x	= (int)rectText.X + ((int)rectText.Width - sizeImage.Width);
							
						// Draw the image 
						Rectangle	rectImage	= new Rectangle(x, (int)(rectText.Y + (rectText.Height - sizeImage.Height) / 2f), sizeImage.Width, sizeImage.Height);
						
						if (!this.GetTool().Enabled && this.GetTool().DrawInactiveUsingShading)
							graphics.DrawImage(this.GetTool().RightImage, rectImage, 0, 0, this.GetTool().RightImage.Width, this.GetTool().RightImage.Height, GraphicsUnit.Pixel, ImageUtilities.CreateGrayscaleAttributes());
						else
							graphics.DrawImageUnscaled(this.GetTool().RightImage, rectImage);
					}
				}
				else if (!String.IsNullOrEmpty(this.GetTool().RightText))
				{
					// Calculate the text bounds
					SizeF	sizeText = graphics.MeasureString(this.GetTool().RightText, this.GetTool().RightFont);
					float	x		 = rectText.X;
		

                    if ( this.GetTool().RightAlignment == AlignmentKinds.ContentAlignment2.Center )
                        x = rectText.X + (rectText.Width - (float)sizeText.Width) / 2;
					else if (  this.GetTool().RightAlignment == AlignmentKinds.ContentAlignment2.Right )
						x   = rectText.X + (float)rectText.Width - (float)sizeText.Width;
					RectangleF		rectContent	= new RectangleF(x, rectText.Y + ((float)rectText.Height - (float)sizeText.Height) / 2, sizeText.Width, sizeText.Height);
					
					// Draw the text
					Color	colorForeColor		= this.GetTool().RightForeColor;
					if (!this.GetTool().Enabled && this.GetTool().DrawInactiveUsingShading)
						colorForeColor			= ColorExtensions.ToGrayscale(colorForeColor);
					Brush brushString	= new SolidBrush(colorForeColor);
                    try
                    {
                        graphics.DrawString(this.GetTool().RightText, this.GetTool().RightFont, brushString, rectContent);
                    }
                    finally
                    {
                        brushString.Dispose();
                    }
				}
			}
		}
	}
	#endregion //DrawRightItem

	#region FillBackground
	/// <summary>
	/// Draws the background of the item
	/// </summary>
	/// <param name="graphics">Graphics surface</param>
	/// <param name="bounds">Tool rectangle</param>
	public override void FillBackground(Graphics graphics, Rectangle bounds)
	{
		// The background takes its colours from the text setters. Normal uses TextColor, pressed
		// uses HoverTextColor, and hovered uses ActiveTextColor.
		Color	colorFill		= this.GetTextColor();
		
		if (this.GetTool().IsPressed)
			colorFill			= this.GetHoverTextColor();
		else if (this.GetTool().IsHovered)
			colorFill			= this.GetActiveTextColor();
			
		// Apply shading
		if (!this.GetTool().Enabled && this.GetTool().DrawInactiveUsingShading)
			colorFill	= ColorExtensions.ToGrayscale(colorFill);
		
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

	#endregion //FillBackground

	#region GetSlotHeight

	/// <summary>
	/// Returns the size of the item's slot.
	/// </summary>
	/// <returns></returns>
	public override int GetSlotHeight()
	{
		// Two thirds of the tool height, truncated. Example: heights 24 and 25 both give 16.
		int		width	= (int)(this.GetTool().Height / 3.0 * 2.0);
		return width;
	}

	#endregion //GetSlotHeight

	#region GetSlotBounds
	/// <summary>
	/// Returns the bounding box of the display area for this item
	/// </summary>
	/// <returns>Bounding box</returns>
	public override Rectangle GetSlotBounds()
	{
		int	width = this.GetSlotHeight();
		return this.GetSlotBounds(width);
	}

	/// <summary>
	/// Returns the bounding box of the display area for this item.
	/// </summary>
	/// <param name="width">Width of the display area</param>
	/// <returns>Bounding box</returns>
	public override Rectangle GetSlotBounds(int width)
	{
		// Y is always 0, relative to the tool's own top, and X starts at the tool's Left.
		Rectangle	rect	= new Rectangle(this.GetTool().Left, 0, width, this.GetTool().Height);		
		return rect;
	}

	#endregion //GetSlotBounds

	#endregion //Base Class Overrides	
}
