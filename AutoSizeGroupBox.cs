#nullable enable

using System.Drawing;
using System.Windows.Forms;
using System;

internal sealed class AutoSizeGroupBox : GroupBox
{
    internal SnifferSettingsPanel LayoutHost;
    internal CollapsibleGroupBox PaintHelper;

    public AutoSizeGroupBox()
    {
    }

    /// <summary>
    /// Does nothing until LayoutHost and a grandparent exist. The parent is clamped to the
    /// grandparent's height, and this box's size is frozen at whatever AutoSize produced.
    /// </summary>
    public void AdjustLayout()
    {
        if (this.LayoutHost == null || this.Parent.Parent == null)
            return;
        this.AutoSize = true;
        if (this.Parent.Height > this.Parent.Parent.Height)
        {
            this.Parent.MinimumSize = new Size(this.Width + 1, this.Parent.Parent.Height - 1);
            this.Parent.MaximumSize = new Size(this.Width + 2, this.Parent.Parent.Height);
            this.Parent.Height = this.Parent.Parent.Height;
        }
        this.MinimumSize = new Size(this.Width, this.Height);
        this.MaximumSize = new Size(this.Width, this.Height);
        int x = this.LayoutHost.ChannelLabel.Right + 2;
        this.LayoutHost.ChannelUpDown.Left = x;
        this.LayoutHost.ManualCheck.MinimumSize = this.LayoutHost.ChannelLabel.Size;
        // Everything below runs once. Repeated calls would otherwise add duplicate Paint and
        // state-change handlers.
        if (this.PaintHelper != null)
            return;
        this.PaintHelper = new CollapsibleGroupBox(this);
        this.SyncHostSize(null, null);
        this.Paint += new PaintEventHandler(this.OnPaintTitle);
        this.PaintHelper.AddStateChanged(new EventHandler(this.SyncHostSize));
        this.PaintHelper.SetTitle(ResourceStrings.GetString(23384269));
    }

    /// <summary>
    /// Copies this box's size limits onto the host. Runs once at setup and again on every collapse
    /// state change.
    /// </summary>
    private void SyncHostSize(object? sender, EventArgs? e)
    {
        this.LayoutHost.MinimumSize = this.MinimumSize;
        this.LayoutHost.MaximumSize = this.MaximumSize;
    }

    private void OnPaintTitle(object? sender, PaintEventArgs e) => this.PaintHelper.DrawTitle(e.Graphics);
}
