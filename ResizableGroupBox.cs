/// <summary>
/// Group box that positions the controls of a capture options panel in rows and columns relative to
/// one another, then sets its own minimum size from the result. ApplyLayout does nothing until
/// layout is assigned. Its first run also creates the title painter, copies the size limits onto
/// the panel and hooks Paint, so the title is drawn on every repaint.
/// </summary>
internal sealed class ResizableGroupBox : System.Windows.Forms.GroupBox
{
	internal ScreenCaptureOptions layout;

	internal CollapsibleGroupBox painter;

	public ResizableGroupBox()
	{
	}

	public void ApplyLayout( System.Drawing.Size size )
	{
		if ( this.layout == null )
		{
			return;
		}

		this.AutoSize = true;
		// The count box gets the requested size. The interval box and reset button then take its
		// actual size, so the column lines up.
		this.layout.CountUpDown.MinimumSize = size;
		this.layout.IntervalUpDown.MinimumSize = this.layout.CountUpDown.Size;
		this.layout.ResetButton.MinimumSize = this.layout.CountUpDown.Size;
		// If the capture checkbox bottom is at 20, the reset button and count box go to 22 and the
		// count label to 24.
		this.layout.ResetButton.Top = this.layout.CaptureCheckBox.Bottom + 2;
		this.layout.CountUpDown.Top = this.layout.CaptureCheckBox.Bottom + 2;
		this.layout.CountLabel.Top = this.layout.CaptureCheckBox.Bottom + 4;
		this.layout.IntervalUpDown.Top = this.layout.ResetButton.Bottom + 4;
		this.layout.IntervalLabel.Top = this.layout.ResetButton.Bottom + 4;
		this.layout.SizeLabel.Top = this.layout.ResetButton.Bottom + 4;
		// Columns flow left to right: inputs sit 2 px after the count label, buttons 2 px after
		// the count box, and checkboxes 6 px after the reset button.
		int inputLeft = this.layout.CountLabel.Right + 2;
		this.layout.CountUpDown.Left = inputLeft;
		this.layout.IntervalUpDown.Left = inputLeft;
		int buttonLeft = this.layout.CountUpDown.Right + 2;
		this.layout.ResetButton.Left = buttonLeft;
		this.layout.SizeLabel.Left = buttonLeft;
		int optionLeft = this.layout.ResetButton.Right + 6;
		this.layout.ShowCursorCheckBox.Left = optionLeft;
		this.layout.HighlightCheckBox.Left = optionLeft;
		this.layout.OverlayCheckBox.Left = optionLeft;
		this.layout.HighlightCheckBox.Top = this.layout.ShowCursorCheckBox.Bottom + 3;
		this.layout.OverlayCheckBox.Top = this.layout.HighlightCheckBox.Bottom + 3;
		// Minimum width reaches 5 px past the overlay checkbox, while minimum height reaches only
		// 2 px below the capture checkbox.
		this.MinimumSize = new System.Drawing.Size( this.layout.OverlayCheckBox.Right + 5, this.layout.CaptureCheckBox.Bottom + 2 );

		// Later calls reposition the controls without creating another painter or adding a second
		// Paint handler.
		if ( this.painter == null )
		{
			this.painter = new CollapsibleGroupBox( this );
			this.painter.SetTitle( ResourceStrings.GetString( 23384159 ) );
			// Called directly with null arguments, which SyncSizeLimits ignores.
			this.SyncSizeLimits( null, null );

			this.Paint += new System.Windows.Forms.PaintEventHandler( OnPaintTitle );
		}
	}

	private void SyncSizeLimits( object sender, System.EventArgs e )
	{
		this.layout.MinimumSize = this.MinimumSize;
		this.layout.MaximumSize = this.MaximumSize;
	}

	private void OnPaintTitle( object sender, System.Windows.Forms.PaintEventArgs e )
	{
		this.painter.DrawTitle( e.Graphics );
	}
}
