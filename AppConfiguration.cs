using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The sweep playback panel of the graph tab: which stored sweep is shown (the newest one while
/// live), how many sweeps the average and min/max traces take, and how many sweeps are kept.
/// LiveSelected, PositionChanged and RefreshRequested tell the window what the user changed; a new
/// position also asks for a refresh, so that the sweep there is drawn.
/// </summary>
internal sealed class AppConfiguration : UserControl
{
    private DeviceController device;
    private GroupBox groupBox;
    private NumericUpDown positionBox;
    private NumericUpDown averageBox;
    private NumericUpDown sampleBox;
    private Button liveButton;
    private Label countLabel;
    private EventHandler liveSelected;
    private EventHandler positionChanged;
    private EventHandler refreshRequested;

    public AppConfiguration()
    {
        groupBox = new GroupBox();
        positionBox = new NumericUpDown();
        averageBox = new NumericUpDown();
        sampleBox = new NumericUpDown();
        liveButton = new Button();
        countLabel = new Label();
        positionBox.Location = new Point(6, 20);
        positionBox.Size = new Size(80, 22);
        positionBox.Maximum = 0;
        positionBox.ValueChanged += (sender, e) =>
        {
            positionChanged?.Invoke(this, EventArgs.Empty);
            refreshRequested?.Invoke(this, EventArgs.Empty);
        };
        averageBox.Location = new Point(6, 48);
        averageBox.Size = new Size(80, 22);
        averageBox.Minimum = 1;
        averageBox.Maximum = 1000;
        averageBox.Value = 10;
        averageBox.ValueChanged += (sender, e) => refreshRequested?.Invoke(this, EventArgs.Empty);
        sampleBox.Location = new Point(6, 76);
        sampleBox.Size = new Size(80, 22);
        sampleBox.Minimum = 1;
        sampleBox.Maximum = 100000;
        sampleBox.Value = 10;
        liveButton.Location = new Point(92, 19);
        liveButton.Size = new Size(50, 24);
        liveButton.Text = "Live";
        liveButton.Click += OnLiveClick;
        countLabel.AutoSize = true;
        countLabel.Location = new Point(92, 50);
        groupBox.Controls.Add(positionBox);
        groupBox.Controls.Add(averageBox);
        groupBox.Controls.Add(sampleBox);
        groupBox.Controls.Add(liveButton);
        groupBox.Controls.Add(countLabel);
        groupBox.Location = new Point(0, 0);
        groupBox.Size = new Size(150, 110);
        Controls.Add(groupBox);
        Size = new Size(152, 112);
    }

    public void SetDevice(DeviceController value)
    {
        device = value;
    }

    public void AddLiveSelected(EventHandler handler)
    {
        liveSelected += handler;
    }

    public void AddPositionChanged(EventHandler handler)
    {
        positionChanged += handler;
    }

    public void AddRefreshRequested(EventHandler handler)
    {
        refreshRequested += handler;
    }

    /// <summary>
    /// Fits the group box to the height the option bar gave the panel.
    /// </summary>
    public void AttachToHost()
    {
        groupBox.Height = Height;
        UpdateState();
    }

    /// <summary>
    /// Index of the sweep shown.
    /// </summary>
    public uint GetSweepCount()
    {
        return (uint)positionBox.Value;
    }

    public void SetSweepIndex(uint index)
    {
        positionBox.Value = Math.Min(index, (uint)positionBox.Maximum);
    }

    /// <summary>
    /// Number of sweeps before the shown one that the average, min and max traces take.
    /// </summary>
    public uint GetAverageCount()
    {
        return (uint)averageBox.Value;
    }

    public void SetAverageCount(ushort count)
    {
        averageBox.Value = Math.Max(averageBox.Minimum, Math.Min(averageBox.Maximum, count));
    }

    /// <summary>
    /// Number of sweeps kept for the waterfall and the channel readings.
    /// </summary>
    public int GetSampleCount()
    {
        return (int)sampleBox.Value;
    }

    public void SetSampleCount(int count)
    {
        sampleBox.Value = Math.Max(sampleBox.Minimum, Math.Min(sampleBox.Maximum, count));
    }

    /// <summary>
    /// The position can be moved through the stored sweeps only while the device is paused.
    /// </summary>
    public void UpdateState()
    {
        uint count = device == null ? 0u : device.GetSecondaryTrace().GetNextVersion();
        positionBox.Maximum = count > 0u ? count - 1u : 0u;
        positionBox.Enabled = device != null && device.IsPaused();
        countLabel.Text = count.ToString();
    }

    /// <summary>
    /// After a file is loaded the newest of its sweeps is shown.
    /// </summary>
    public void Reload()
    {
        UpdateState();
        positionBox.Value = positionBox.Maximum;
    }

    /// <summary>
    /// A new live sweep: while live the newest sweep is shown.
    /// </summary>
    public void RegisterSweep()
    {
        UpdateState();
        if (device != null && !device.IsPaused())
            positionBox.Value = positionBox.Maximum;
    }

    private void OnLiveClick(object sender, EventArgs e)
    {
        if (device != null)
            device.SetPaused(false);
        Reload();
        liveSelected?.Invoke(this, EventArgs.Empty);
    }
}
