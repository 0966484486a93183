using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Settings of the sniffer view: the channel whose capture is shown, the manual mode switch, the
/// sample rate and the sample range kept by the plot's zoom.
/// </summary>
internal sealed class SnifferSettingsPanel : UserControl
{
    internal Label ChannelLabel;
    internal NumericUpDown ChannelUpDown;
    internal CheckBox ManualCheck;
    internal TextBox RateBox;
    private AutoSizeGroupBox groupBox;
    private ushort filterStart;
    private ushort filterEnd;
    private EventHandler indexChanged;

    public SnifferSettingsPanel()
    {
        groupBox = new AutoSizeGroupBox();
        ChannelLabel = new Label();
        ChannelUpDown = new NumericUpDown();
        ManualCheck = new CheckBox();
        RateBox = new TextBox();
        ChannelLabel.AutoSize = true;
        ChannelLabel.Location = new Point(6, 24);
        ChannelUpDown.Location = new Point(60, 22);
        ChannelUpDown.Size = new Size(60, 22);
        ChannelUpDown.ValueChanged += (sender, e) => indexChanged?.Invoke(this, EventArgs.Empty);
        ManualCheck.Location = new Point(6, 50);
        RateBox.Location = new Point(60, 76);
        RateBox.Size = new Size(60, 22);
        groupBox.Controls.Add(ChannelLabel);
        groupBox.Controls.Add(ChannelUpDown);
        groupBox.Controls.Add(ManualCheck);
        groupBox.Controls.Add(RateBox);
        groupBox.AutoSize = true;
        groupBox.LayoutHost = this;
        Controls.Add(groupBox);
        AutoSize = true;
    }

    public ushort GetChannel()
    {
        return (ushort)ChannelUpDown.Value;
    }

    public void AddIndexChanged(EventHandler handler)
    {
        indexChanged += handler;
    }

    /// <summary>
    /// The sample rate typed by the user, in samples per second.
    /// </summary>
    public double ParseRate()
    {
        return Convert.ToDouble(RateBox.Text);
    }

    /// <summary>
    /// Keeps the range of sample steps that the plot shows.
    /// </summary>
    public void ApplyFilter(ushort start, ushort end)
    {
        filterStart = start;
        filterEnd = end;
    }
}
