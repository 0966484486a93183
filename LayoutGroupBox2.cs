/*
 * Arranges the boxes, labels and buttons of a SweepSettingsControl into a grid inside a group box
 * sized to its parent. Its first complete pass also attaches a CollapsibleGroupBox, which paints
 * the title and whose state changes copy this box's size limits onto the settings control.
 * AdjustLayout needs controlLayout set and a grandparent present. SetControlsEnabled does nothing
 * until that first pass has created the overlay.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class LayoutGroupBox2: GroupBox
{
	internal SweepSettingsControl controlLayout;

	internal CollapsibleGroupBox overlay;

	public LayoutGroupBox2()
	{
	}

	public void AdjustLayout()
	{
		// Without the settings control or a grandparent the method returns early, so nothing is
		// sized and the overlay is not created yet.
		if (controlLayout==null || base.Parent.Parent==null)
		{
			return;
		}
		AutoSize=true;
		// A parent taller than the grandparent is cut down to the grandparent's height. Its width
		// limits are held one and two pixels wider than this box.
		if (Parent.Height>Parent.Parent.Height)
		{
			Parent.MinimumSize=new Size(Width+1, Parent.Parent.Height-1);
			Parent.MaximumSize=new Size(Width+2, Parent.Parent.Height);
			Parent.Height=Parent.Parent.Height;
		}
		// The height is pinned to the parent's height; the minimum is raised again at the end of
		// the method.
		MinimumSize=new Size(Width, Parent.Height);
		MaximumSize=new Size(Width, Parent.Height);
		// Every text box gets a minimum width of 1.4 times the center label's width and a height
		// of 26. For example, a 50-pixel label gives 70 by 26.
		Size size=new Size((int)((double)controlLayout.centerLabel.Width*1.4), 26);
		Size size2=controlLayout.lowerLabel.Size;
		Size size3=controlLayout.spanLabel.Size;
		// The first box column starts 3 pixels to the right of the lower label. Its rows stack 2
		// pixels apart, and each label sits 4 pixels below its box's top to line up with the box
		// text.
		int num=controlLayout.lowerLabel.Right+3;
		controlLayout.centerBox.MinimumSize=size;
		controlLayout.spanBox.MinimumSize=size;
		controlLayout.upperBox.MinimumSize=size;
		controlLayout.lowerBox.MinimumSize=size;
		controlLayout.startBox.MinimumSize=size;
		controlLayout.stopBox.MinimumSize=size;
		controlLayout.centerBox.Location=new Point(num, controlLayout.centerBox.Top);
		controlLayout.startBox.Location=new Point(num, controlLayout.centerBox.Bottom+2);
		controlLayout.lowerBox.Location=new Point(num, controlLayout.startBox.Bottom+2);
		controlLayout.centerLabel.Top=controlLayout.centerBox.Top+4;
		controlLayout.startLabel.Top=controlLayout.startBox.Top+4;
		controlLayout.lowerLabel.Top=controlLayout.lowerBox.Top+4;
		controlLayout.centerLabel.MinimumSize=size2;
		controlLayout.startLabel.MinimumSize=size2;
		// The second label column starts 5 pixels to the right of centerBox. This depends on
		// centerBox being placed first, and the same dependency orders the columns after it.
		int num2=controlLayout.centerBox.Right+5;
		controlLayout.spanLabel.Location=new Point(num2, controlLayout.centerLabel.Top);
		controlLayout.stopLabel.Location=new Point(num2, controlLayout.startLabel.Top);
		controlLayout.upperLabel.Location=new Point(num2, controlLayout.lowerLabel.Top);
		int x=controlLayout.spanLabel.Right+3;
		controlLayout.spanBox.Location=new Point(x, controlLayout.centerBox.Top);
		controlLayout.stopBox.Location=new Point(x, controlLayout.centerBox.Bottom+2);
		controlLayout.upperBox.Location=new Point(x, controlLayout.startBox.Bottom+2);
		// The buttons form the last column. The apply button spans the first two rows, and the
		// reset button fills the third row with the span label's width.
		int num3=controlLayout.upperBox.Right+5;
		controlLayout.applyButton.Left=num3;
		controlLayout.resetButton.Location=new Point(num3, controlLayout.lowerBox.Top);
		controlLayout.resetButton.Height=controlLayout.startBox.Height;
		controlLayout.resetButton.Width=size3.Width;
		controlLayout.applyButton.MinimumSize=new Size(controlLayout.resetButton.Width, controlLayout.startBox.Bottom-controlLayout.centerBox.Top);
		controlLayout.applyButton.MaximumSize=controlLayout.applyButton.MinimumSize;
		// The minimum size covers the buttons plus a 6-pixel margin and the lowest box plus 2
		// pixels.
		MinimumSize=new Size(controlLayout.applyButton.Right+6, controlLayout.lowerBox.Bottom+2);
		// The overlay is created only once, so later calls re-lay out the controls without adding
		// a second Paint or state handler. The direct call copies the size limits at once, before
		// any state change occurs.
		if (overlay==null)
		{
			overlay=new CollapsibleGroupBox(this);
			overlay.SetTitle(ResourceStrings.GetString(23384239) );
			OnOverlayStateChanged(null, null);
			Paint+=new PaintEventHandler(LayoutGroupBox2_Paint);
			overlay.AddStateChanged(OnOverlayStateChanged);
		}
	}

	/// <summary>
	/// Copies this box's minimum and maximum size onto the settings control. It runs on the first
	/// layout pass and on each overlay state change.
	/// </summary>
	private void OnOverlayStateChanged(object sender, System.EventArgs e)
	{
		controlLayout.MinimumSize=MinimumSize;
		controlLayout.MaximumSize=MaximumSize;
	}

	private void LayoutGroupBox2_Paint(object sender, PaintEventArgs e)
	{
		overlay.DrawTitle(e.Graphics);
	}

	public void SetControlsEnabled(bool enabled)
	{
		if (overlay==null)
		{
			return;
		}
		// Every child except the overlay's toggle button follows the flag. The toggle is then
		// forced on, so it remains usable while the rest is disabled.
		for (int i=0; i<Controls.Count; i++)
		{
			Control control=Controls[i];
			if (control!=overlay.GetToggleButton())
			{
				control.Enabled=enabled;
			}
		}
		if (!overlay.GetToggleButton().Enabled)
		{
			overlay.GetToggleButton().Enabled=true;
		}
	}
}
