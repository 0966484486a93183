using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A GroupBox that holds the page editor's averaging, offset, page and link fields under a collapsible title.
/// </summary>
internal sealed class GroupPanel : GroupBox {
  internal new UserControl Layout;
  internal CollapsibleGroupBox decorator;

  /// <summary>
  /// Initializes a new instance of the <see cref="GroupPanel"/> class.
  /// </summary>
  public GroupPanel()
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
    if (this.decorator == null) {
      this.decorator = new CollapsibleGroupBox(this);
      this.ReduceGbSize(null, null);
      this.Paint += new PaintEventHandler(this.DrawGBoxTitle);
      this.decorator.AddStateChanged(new EventHandler(this.ReduceGbSize));
      this.decorator.SetTitle(this.Text);
    }
  }

  private void ReduceGbSize(object sender, EventArgs e) {
    this.Layout.MinimumSize = this.MinimumSize;
    this.Layout.MaximumSize = this.MaximumSize;
  }

  private void DrawGBoxTitle(object sender, PaintEventArgs e) {
    this.decorator.DrawTitle(e.Graphics);
  }
}
