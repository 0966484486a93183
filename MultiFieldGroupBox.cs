using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A GroupBox that holds a panel's fields and buttons (the sweep panel's start, stop, points and
/// dwell fields, for instance) under a collapsible title.
/// </summary>
internal sealed class MultiFieldGroupBox : GroupBox {
  internal new UserControl Layout;
  internal CollapsibleGroupBox Painter;

  /// <summary>
  /// Initializes a new instance of the <see cref="MultiFieldGroupBox"/> class.
  /// </summary>
  public MultiFieldGroupBox()
    : base() {
  }

  /// <summary>
  /// Pins the box to its parent's height, a parent taller than its own parent being cut to that
  /// height, and adds the collapsible title once, with the box's own text.
  /// </summary>
  public void UpdateLayout() {
    if (this.Layout == null) {
      return;
    }
    if (this.Parent.Parent == null) {
      return;
    }
    this.AutoSize = true;
    if (this.Parent.Height > this.Parent.Parent.Height) {
      this.Parent.MinimumSize = new Size(this.Width + 1, this.Parent.Parent.Height - 1);
      this.Parent.MaximumSize = new Size(this.Width + 2, this.Parent.Parent.Height);
      this.Parent.Height = this.Parent.Parent.Height;
    }

    this.MinimumSize = new Size(this.Width, this.Parent.Height);
    this.MaximumSize = new Size(this.Width, this.Parent.Height);
    if (this.Painter == null) {
      this.Painter = new CollapsibleGroupBox(this);
      this.ReduceGbSize(null, null);
      this.Paint += new PaintEventHandler(this.DrawGBoxTitle);
      this.Painter.AddStateChanged(new EventHandler(this.ReduceGbSize));
      this.Painter.SetTitle(this.Text);
    }
  }

  private void ReduceGbSize(object sender, EventArgs e) {
    this.Layout.MinimumSize = this.MinimumSize;
    this.Layout.MaximumSize = this.MaximumSize;
  }

  private void DrawGBoxTitle(object sender, PaintEventArgs e) {
    this.Painter.DrawTitle(e.Graphics);
  }

  internal void SetChildrenEnabled(bool switchOn) {
    if (this.Painter == null) {
      return;
    }
    for (int i = 0; i < this.Controls.Count; i++) {
      var passiveControl = this.Controls[i];
      if (passiveControl != this.Painter.GetToggleButton()) {
        passiveControl.Enabled = switchOn;
      }
    }
    if (this.Painter.GetToggleButton().Enabled == false) {
      this.Painter.GetToggleButton().Enabled = true;
    }
  }
}
