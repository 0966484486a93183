using System;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Group box that lays out the controls of its settings panel
/// </summary>
internal sealed class ResizingGroupBox : GroupBox
{
	/// <summary>
	/// Settings panel whose controls are laid out
	/// </summary>
	internal SettingsPanel Panel;
	
	/// <summary>
	/// Collapsible title drawn on this group box
	/// </summary>
	internal CollapsibleGroupBox Overlay;	

	/// <summary>
	/// Default constructor
	/// </summary>
	public ResizingGroupBox()
	{
	}

	/// <summary>
	/// Function to adjust size and fixed locations
	/// </summary>
	public void AdjustLayout()
	{
		// Does nothing until AttachGroup has set Panel.
		if (Panel == null)
			return;

		// Parent must already be set; the grandparent is needed as the height reference.
		if (this.Parent.Parent == null)
			return;

		this.AutoSize = true;

		//Make sure panel is as high as this one
		if (this.Parent.Height > this.Parent.Parent.Height)
		{
			// Clamps the parent to the grandparent height, with the width one to two pixels wider
			// than this box.
			this.Parent.MinimumSize = new System.Drawing.Size( this.Width + 1, this.Parent.Parent.Height - 1 );
			this.Parent.MaximumSize = new System.Drawing.Size( this.Width + 2, this.Parent.Parent.Height);
			this.Parent.Height = this.Parent.Parent.Height;
		}
		
		this.MinimumSize = new System.Drawing.Size(this.Width, this.Parent.Height);
		this.MaximumSize = new System.Drawing.Size(this.Width, this.Parent.Height);

		Panel.StartButton.MinimumSize = Panel.ApplyButton.Size;		
		Panel.TrackingButton.MinimumSize = Panel.ApplyButton.Size;		

		// Three buttons plus spacing. With 26-pixel buttons and a 118-pixel box, h = 86 and j =
		// (118 - 86) / 2 + 7 = 23, so the buttons sit at 23, 51 and 79.
		int h = (int)(Panel.ApplyButton.Height * 3) + 8;
		int j = (int)(((double)(this.Height - h) / 2)) + 7;
		//Height 
		Panel.ApplyButton.Top = j;
		Panel.StartButton.Top = Panel.ApplyButton.Bottom + 2;
		Panel.TrackingButton.Top = Panel.StartButton.Bottom + 2;

		Panel.EnableCheck.Top = Panel.StartButton.Top + 4;
		Panel.ChannelBox.Top = Panel.TrackingButton.Top + 1;
		Panel.CountBox.Top = j;
		Panel.CaptionLabel.Top = j + 4;
			
		int d = Panel.ApplyButton.Right + 6;
		Panel.ChannelBox.Left = d;
		Panel.EnableCheck.Left = d;
		Panel.CountBox.Left = this.Right - (int)(Panel.CountBox.Width + 10);
		Panel.CaptionLabel.Left = Panel.CountBox.Left - Panel.CaptionLabel.Width;

		Panel.ChannelBox.Width = Panel.EnableCheck.Width + 10;

		//Same height		
		Panel.CountBox.Height = Panel.ChannelBox.Height;
		// Computed after all positions so the minimum follows the new layout.
		this.MinimumSize = new System.Drawing.Size(Panel.ChannelBox.Right + 5, Panel.TrackingButton.Bottom + 4);

		//Collapsible title for the group
		if (Overlay == null)
		{
			// Created only once. The handler is called directly first so the panel takes these
			// sizes before any state change; it ignores its arguments, so nulls are allowed.
			Overlay = new CollapsibleGroupBox(this);
			Overlay.SetTitle(ResourceStrings.GetString(23384195));
 			OnOverlayStateChanged(null, null);
			Overlay.AddStateChanged(new System.EventHandler(OnOverlayStateChanged));
			this.Paint += new System.Windows.Forms.PaintEventHandler(OnPaintOverlay);
		}
	
	}

	private void OnOverlayStateChanged(Object a, EventArgs b)
	{
		Panel.MinimumSize = this.MinimumSize;
		Panel.MaximumSize = this.MaximumSize;
	}

	private void OnPaintOverlay(object a, PaintEventArgs b)
	{
		Overlay.DrawTitle(b.Graphics);
	}

	internal void SetChildrenEnabled(bool a)
	{
		// No-op until AdjustLayout has created the overlay.
		if (Overlay == null)
			return;

		for (int i = 0; i < this.Controls.Count; i++)
		{
			System.Windows.Forms.Control m = (System.Windows.Forms.Control)this.Controls[i];

			// The toggle button is skipped so the group can always be expanded again.
			if (m != Overlay.GetToggleButton())
				m.Enabled = a;
		}

		if (Overlay.GetToggleButton().Enabled == false)
			Overlay.GetToggleButton().Enabled = true;
	}	
	
}
