using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A GroupBox that lays out a sweep control under a collapsible title.
/// </summary>
internal sealed class LayoutGroupBox : GroupBox {
  internal SweepControl layoutPanel;
  internal CollapsibleGroupBox decorator;

  /// <summary>
  /// Initializes a new instance of the <see cref="LayoutGroupBox"/> class.
  /// </summary>
  public LayoutGroupBox()
    : base() {
  }

  /// <summary>
  /// Does nothing until layoutPanel is set and the box has a grandparent container.
  /// </summary>
  public void UpdateLayout() {
    if (this.layoutPanel == null) {
      return;
    }
    if (this.Parent.Parent == null) {
      return;
    }
    this.AutoSize = true;
    // A parent taller than its own container is clamped to the container height, with width limits
    // of Width+1 to Width+2.
    if (this.Parent.Height > this.Parent.Parent.Height) {
      this.Parent.MinimumSize = new Size(this.Width + 1, this.Parent.Parent.Height - 1);
      this.Parent.MaximumSize = new Size(this.Width + 2, this.Parent.Parent.Height);
      this.Parent.Height = this.Parent.Parent.Height;
    }

    // The box is pinned to its current width and the parent's height.
    this.MinimumSize = new Size(this.Width, this.Parent.Height);
    this.MaximumSize = new Size(this.Width, this.Parent.Height);
    // Combos and the power box share a column 6px right of UpperLabel, stacked 6px apart. The ±1
    // nudges line the labels up with their boxes.
    int center = this.layoutPanel.UpperLabel.Right + 6;
    this.layoutPanel.UpperCombo.Left = center;
    this.layoutPanel.LowerCombo.Location = new Point(center, this.layoutPanel.UpperCombo.Bottom + 6);
    this.layoutPanel.PowerBox.Location = new Point(center, this.layoutPanel.LowerCombo.Bottom + 6);
    this.layoutPanel.UpperLabel.Top = this.layoutPanel.UpperCombo.Top + 6 - 1;
    this.layoutPanel.LowerLabel.Top = this.layoutPanel.LowerCombo.Top + 6;
    this.layoutPanel.PowerLabel.Top = this.layoutPanel.PowerBox.Top + 6 + 1;
    this.layoutPanel.StepsLabel.Top = this.layoutPanel.PowerLabel.Top;
    this.layoutPanel.StepsBox.Top = this.layoutPanel.PowerBox.Top;

    // The second column starts 5px right of UpperCombo.
    int Zleft = this.layoutPanel.UpperCombo.Right + 5;
    this.layoutPanel.StartButton.Left = Zleft;
    this.layoutPanel.ResetButton.Left = Zleft;
    this.layoutPanel.StepsLabel.Left = Zleft;
    this.layoutPanel.StepsBox.Left = this.layoutPanel.StepsLabel.Right + 6;

    this.layoutPanel.StartButton.Top = this.layoutPanel.UpperCombo.Top - 3;
    this.layoutPanel.ResetButton.Top = this.layoutPanel.LowerCombo.Top - 2;
    // The buttons copy StepsBox's height before StepsBox takes PowerBox's height, so these lines
    // depend on their order.
    this.layoutPanel.StartButton.Height = this.layoutPanel.StepsBox.Height;
    this.layoutPanel.ResetButton.Height = this.layoutPanel.StepsBox.Height;
    this.layoutPanel.StepsBox.Height = this.layoutPanel.PowerBox.Height;
    this.layoutPanel.ResetButton.Width = this.layoutPanel.StartButton.Width;
    // StepsLabel, a 6px gap and StepsBox together span the button width. For example, button 80
    // and label 30 give a box of 44.
    this.layoutPanel.StepsBox.Width = this.layoutPanel.StartButton.Width - (this.layoutPanel.StepsLabel.Width + 6);

    // Both combos must already hold at least one item.
    this.layoutPanel.UpperCombo.SelectedIndex = 0;
    this.layoutPanel.LowerCombo.SelectedIndex = 0;
    this.layoutPanel.UpperLimitBox.Location = new Point(this.layoutPanel.UpperCombo.Left, this.layoutPanel.StartButton.Top);
    this.layoutPanel.LowerLimitBox.Location = new Point(this.layoutPanel.UpperCombo.Left, this.layoutPanel.ResetButton.Top);
    // The decorator and its handlers are attached only on the first call, so repeated layouts do
    // not add Paint handlers twice.
    if (this.decorator == null) {
      this.decorator = new CollapsibleGroupBox(this);
      this.ReduceGbSize(null, null);
      this.Paint += new PaintEventHandler(this.DrawGBoxTitle);
      this.decorator.AddStateChanged(new EventHandler(this.ReduceGbSize));
      this.decorator.SetTitle(ResourceStrings.GetString(23384175));
    }
  }
  /// <summary>
  /// Runs once at setup and again on every collapse or expand, copying the box's limits onto the
  /// panel.
  /// </summary>
  private void ReduceGbSize(object sender, EventArgs e) {
    this.layoutPanel.MinimumSize = this.MinimumSize;
    this.layoutPanel.MaximumSize = this.MaximumSize;
  }

  private void DrawGBoxTitle(object sender, PaintEventArgs e) {
    this.decorator.DrawTitle(e.Graphics);
  }

  /// <summary>
  /// The toggle button is left enabled so the box can still be expanded. Before the first
  /// UpdateLayout this does nothing.
  /// </summary>
  internal void SetChildrenEnabled(bool switchOn) {
    if (this.decorator == null) {
      return;
    }
    for (int i = 0; i < this.Controls.Count; i++) {
      var passiveControl = this.Controls[i];
      if (passiveControl != this.decorator.GetToggleButton()) {
        passiveControl.Enabled = switchOn;
      }
    }
    if (this.decorator.GetToggleButton().Enabled == false) {
      this.decorator.GetToggleButton().Enabled = true;
    }
  }
}
