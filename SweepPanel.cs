/*
 * A Windows Forms panel edits a frequency sweep (start, stop, point count and dwell) and keeps
 * start and stop within ranges reported by two DeviceController instances: a sweep device that
 * receives the values and a limit device that can narrow them. The text boxes hold the working
 * values as strings. The start, stop and point setters and their Leave handlers all go through
 * ApplyLimits, which parses, clamps and writes the boxes back. RefreshState and PushToDevice use
 * the sweep device without a null check, so SetSweepDevice and SetLimitDevice are called first.
 * Results leave the panel through four events, and parse failures in Leave handlers become
 * ErrorRaised instead of exceptions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed partial class SweepPanel : UserControl
{
    /// <summary>
    /// Its base level, upper limit and correction can narrow the start/stop range in ApplyLimits.
    /// Its base level and upper limit also give the fallback text in the Start and Stop Leave
    /// handlers.
    /// </summary>
    private DeviceController limitDevice;
    /// <summary>
    /// PushToDevice writes to this device and LoadFromDevice reads from it. ApplyLimits does
    /// nothing while it is null or offline.
    /// </summary>
    private DeviceController sweepDevice;
    /// <summary>
    /// Backing delegates for the four events, changed only through the Add/Remove methods. Null
    /// means no subscribers.
    /// </summary>
    private EventHandler valueChanged;
    private EventHandler applied;
    private EventHandler limited;
    private EventHandler errorRaised;
    /// <summary>
    /// Owns the tooltip, so Dispose releases it through this container.
    /// </summary>
    private IContainer components;
    internal Button runButton;
    internal TextBox pointsBox;
    internal Label startLabel;
    internal TextBox startBox;
    internal Label unitLabel;
    internal TextBox stopBox;
    internal Label stopLabel;
    internal Button powerButton;
    private ToolTip toolTip1;
    internal TextBox dwellBox;
    internal Label dwellLabel;
    /// <summary>
    /// Hosts every other control. RefreshState disables all of its children when the sweep device
    /// is offline.
    /// </summary>
    private MultiFieldGroupBox groupBox;

    public SweepPanel() => InitializeComponent();

    public void SetLimitDevice(DeviceController device) => limitDevice = device;

    public void SetSweepDevice(DeviceController device) => sweepDevice = device;

    /// <summary>
    /// Parses with the current culture. Unlike in the Leave handlers, non-numeric text throws to
    /// the caller here.
    /// </summary>
    public double GetStartFrequency() => Convert.ToDouble(startBox.Text);

    public void SetStartFrequency(double value)
    {
        // Formats with the shared format string, matching what ApplyLimits writes back. It then
        // limits as if start were edited, so a start that has reached stop can push stop up.
        startBox.Text = value.ToString(ResourceStrings.GetString(23383947));
        ApplyLimits(true, SweepField.Start);
    }

    public double GetStopFrequency() => Convert.ToDouble(stopBox.Text);

    public void SetStopFrequency(double value)
    {
        // Limits as if stop were edited, so a stop that has fallen to start pulls start down.
        stopBox.Text = value.ToString(ResourceStrings.GetString(23383947));
        ApplyLimits(true, SweepField.Stop);
    }

    /// <summary>
    /// Convert.ToUInt16 throws on text below 0 or above 65535.
    /// </summary>
    public ushort GetPointCount() => Convert.ToUInt16(pointsBox.Text);

    public void SetPointCount(ushort value)
    {
        pointsBox.Text = value.ToString();
        // Runs the Leave handler so that a programmatic value is clamped and limited like typed
        // text. A ushort such as 65535 bypasses MaxLength 4 and is cut back to the upper bound.
        PointsBox_Leave(null, null);
    }

    /// <summary>
    /// Lock-free subscription. If another thread swaps the delegate between the read and the
    /// exchange, the loop retries with the newer value.
    /// </summary>
    public void AddValueChanged(EventHandler handler)
    {
        EventHandler current = valueChanged;
        EventHandler eventHandler;
        do
        {
            eventHandler = current;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler, handler);
            // CompareExchange returns what the field held. If that equals the snapshot, the new
            // list was stored.
            current = Interlocked.CompareExchange<EventHandler>(ref valueChanged, value, eventHandler);
        }
        while (current != eventHandler);
    }

    /// <summary>
    /// Uses the same retry loop as AddValueChanged. Delegate.Remove leaves the list unchanged when
    /// the handler is absent and yields null when the last one goes.
    /// </summary>
    public void RemoveValueChanged(EventHandler handler)
    {
        EventHandler current = valueChanged;
        EventHandler eventHandler;
        do
        {
            eventHandler = current;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref valueChanged, value, eventHandler);
        }
        while (current != eventHandler);
    }

    /// <summary>
    /// Raised only by PowerButton_Click, after the user confirms.
    /// </summary>
    private void OnValueChanged(EventArgs e)
    {
        if (valueChanged == null)
            return;
        valueChanged(this, e);
    }

    /// <summary>
    /// Same compare-and-swap pattern, for the event RunButton_Click raises.
    /// </summary>
    public void AddApplied(EventHandler handler)
    {
        EventHandler current = applied;
        EventHandler eventHandler;
        do
        {
            eventHandler = current;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref applied, value, eventHandler);
        }
        while (current != eventHandler);
    }

    public void RemoveApplied(EventHandler handler)
    {
        EventHandler current = applied;
        EventHandler eventHandler;
        do
        {
            eventHandler = current;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref applied, value, eventHandler);
        }
        while (current != eventHandler);
    }

    private void OnApplied(EventArgs e)
    {
        if (applied == null)
            return;
        applied(this, e);
    }

    /// <summary>
    /// Same compare-and-swap pattern, for the event ApplyLimits raises when it has produced values
    /// the sweep device does not yet hold.
    /// </summary>
    public void AddLimited(EventHandler handler)
    {
        EventHandler current = limited;
        EventHandler eventHandler;
        do
        {
            eventHandler = current;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref limited, value, eventHandler);
        }
        while (current != eventHandler);
    }

    public void RemoveLimited(EventHandler handler)
    {
        EventHandler current = limited;
        EventHandler eventHandler;
        do
        {
            eventHandler = current;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref limited, value, eventHandler);
        }
        while (current != eventHandler);
    }

    private void OnLimited(EventArgs e)
    {
        if (limited == null)
            return;
        limited(this, e);
    }

    /// <summary>
    /// The field is a plain EventHandler, so subscribers receive TextEventArgs typed as EventArgs
    /// and must cast it to read the message.
    /// </summary>
    private void ReportError(string message) => OnErrorRaised(new TextEventArgs(message));

    /// <summary>
    /// Same compare-and-swap pattern, for the exception text reported by the Leave handlers.
    /// </summary>
    public void AddErrorRaised(EventHandler handler)
    {
        EventHandler current = errorRaised;
        EventHandler eventHandler;
        do
        {
            eventHandler = current;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref errorRaised, value, eventHandler);
        }
        while (current != eventHandler);
    }

    public void RemoveErrorRaised(EventHandler handler)
    {
        EventHandler current = errorRaised;
        EventHandler eventHandler;
        do
        {
            eventHandler = current;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler, handler);
            current = Interlocked.CompareExchange<EventHandler>(ref errorRaised, value, eventHandler);
        }
        while (current != eventHandler);
    }

    private void OnErrorRaised(TextEventArgs e)
    {
        if (errorRaised == null)
            return;
        errorRaised(this, e);
    }

    /// <summary>
    /// Gives the group box this panel as its Layout and has it lay itself out again.
    /// </summary>
    public void BindSettings()
    {
        groupBox.Layout = this;
        groupBox.UpdateLayout();
    }

    /// <summary>
    /// The fields and the power button are enabled only while the device has no calibration. Run
    /// needs both calibration and sweep-frequency mode. Colours are refreshed last so they follow
    /// the enabled state.
    /// </summary>
    public void RefreshState()
    {
        // When the device is offline the calibration checks are skipped and every child of the
        // group box is disabled, buttons included.
        if (sweepDevice.IsDeviceOnline())
        {
            bool flag = !sweepDevice.HasCalibration();
            SetFieldsEnabled(flag);
            // Enabled is compared first, so the property is set only when it changes.
            if (powerButton.Enabled != flag)
                powerButton.Enabled = flag;
            bool enabled = sweepDevice.GetOperatingMode() == DeviceController.OperatingMode.MODE_GEN_SWEEP_FREQ && sweepDevice.HasCalibration();
            if (runButton.Enabled != enabled)
                runButton.Enabled = enabled;
        }
        else
            groupBox.SetChildrenEnabled(false);
        RefreshTextBoxColors();
    }

    /// <summary>
    /// Dwell is sent as UInt16. Its box caps it at 50000, which fits within 65535.
    /// </summary>
    public void PushToDevice()
    {
        // Start goes to ThresholdLow and stop to ThresholdMid, the same pairing LoadFromDevice
        // reads back. The boxes are sent as they stand, and no limits are applied here.
        sweepDevice.SetThresholdLow(Convert.ToDouble(startBox.Text));
        sweepDevice.SetThresholdMid(Convert.ToDouble(stopBox.Text));
        sweepDevice.SetSampleCount(Convert.ToUInt16(pointsBox.Text));
        sweepDevice.SetMaxSampleCount(Convert.ToUInt16(dwellBox.Text));
    }

    public void RefreshTextBoxColors()
    {
        // Called at the end of RefreshState. Enabled boxes are drawn white on royal blue and
        // disabled ones dark blue on light blue.
        SetTextBoxColors(startBox);
        SetTextBoxColors(stopBox);
        SetTextBoxColors(pointsBox);
        SetTextBoxColors(dwellBox);
    }

    /// <summary>
    /// Example with the limit device offline, base 0, upper 6000, 100 points: start 100 and stop
    /// 100 are not moved by the edit rule, and the final guard sets start to 99.9.
    /// </summary>
    public void ApplyAllLimits() => ApplyLimits(true, SweepField.Points);

    /// <summary>
    /// Fills all four boxes from the device and then limits them. With notify false, a refresh runs
    /// without raising Limited.
    /// </summary>
    public void LoadFromDevice(bool notify)
    {
        startBox.Text = sweepDevice.GetThresholdLow().ToString(ResourceStrings.GetString(23383947));
        stopBox.Text = sweepDevice.GetThresholdMid().ToString(ResourceStrings.GetString(23383947));
        pointsBox.Text = sweepDevice.GetSampleCount2().ToString();
        dwellBox.Text = sweepDevice.GetMaxSampleCount().ToString();
        ApplyLimits(notify, SweepField.Points);
    }

    /// <summary>
    /// Sets the group box's painter to collapsed.
    /// </summary>
    public void ShowDevicePanel() => groupBox.Painter.SetCollapsed(true);

    /// <summary>
    /// Cancel returns before anything is logged or ValueChanged is raised.
    /// </summary>
    private void PowerButton_Click(object sender, EventArgs e)
    {
        if (MessageBox.Show(ResourceStrings.GetString(23394348), ResourceStrings.GetString(23394787), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            return;
        // The request is logged through TraceLog before ValueChanged subscribers run.
        TraceLog.AppendRequest(AnalyticsEvent.SET_GEN_POWER, ResourceStrings.GetString(23393781));
        OnValueChanged(new EventArgs());
    }

    private void RunButton_Click(object sender, EventArgs e)
    {
        // Tracking is switched off before Applied subscribers run.
        sweepDevice.SendTrackingOff();
        OnApplied(new EventArgs());
    }

    /// <summary>
    /// Points are kept within 2..9999. A parse or limit failure resets the text to the default and
    /// reports the exception instead of throwing.
    /// </summary>
    private void PointsBox_Leave(object sender, EventArgs e)
    {
        try
        {
            // Parsed as Int32, so an out-of-range entry is caught before the UInt16 conversions in
            // GetPointCount and PushToDevice. Example: 1 or -5 takes the first branch and is
            // replaced by the lower resource default.
            int int32 = Convert.ToInt32(pointsBox.Text);
            if (int32 < 2)
                pointsBox.Text = ResourceStrings.GetString(23382677);
            else if (int32 > 9999)
                pointsBox.Text = ResourceStrings.GetString(23393764);
            // Limits are applied even after a reset, because the start/stop gap depends on the
            // point count.
            ApplyLimits(true, SweepField.Points);
        }
        catch (Exception ex)
        {
            // The text is restored before ReportError, so subscribers see the reset value.
            pointsBox.Text = ResourceStrings.GetString(23382677);
            ReportError(ex.ToString());
        }
    }

    private void StartBox_Leave(object sender, EventArgs e)
    {
        try
        {
            // Any exception from ApplyLimits lands here, including one from unparsable stop or
            // point text. Only the start text is replaced.
            ApplyLimits(true, SweepField.Start);
        }
        catch (Exception ex)
        {
            // Falls back to the limit device's base level when that device is online and its base
            // is above 23.438, otherwise to 23.438.
            startBox.Text = limitDevice.IsDeviceOnline() && limitDevice.GetBaseLevel() > 23.438 ? limitDevice.GetBaseLevel().ToString(ResourceStrings.GetString(23383947)) : 23.438.ToString(ResourceStrings.GetString(23383947));
            ReportError(ex.ToString());
        }
    }

    private void StopBox_Leave(object sender, EventArgs e)
    {
        try
        {
            // Any exception from ApplyLimits, whichever box caused it, replaces only the stop
            // text.
            ApplyLimits(true, SweepField.Stop);
        }
        catch (Exception ex)
        {
            // Falls back to the limit device's upper limit when that is below 6000.0, otherwise to
            // 6000.0.
            stopBox.Text = limitDevice.IsDeviceOnline() && limitDevice.GetUpperLimit() < 6000.0 ? limitDevice.GetUpperLimit().ToString(ResourceStrings.GetString(23383947)) : 6000.0.ToString(ResourceStrings.GetString(23383947));
            ReportError(ex.ToString());
        }
    }

    /// <summary>
    /// Dwell is kept within 0..50000. MaxLength 5 still allows typing up to 99999. Dwell takes no
    /// part in the frequency limits, so ApplyLimits is not called.
    /// </summary>
    private void DwellBox_Leave(object sender, EventArgs e)
    {
        try
        {
            // The first branch can only be reached by text with a minus sign, since the value is
            // parsed as Int32.
            int int32 = Convert.ToInt32(dwellBox.Text);
            if (int32 < 0)
                dwellBox.Text = ResourceStrings.GetString(23371428);
            else if (int32 > 50000)
                dwellBox.Text = ResourceStrings.GetString(23394736);
        }
        catch (Exception ex)
        {
            // The error is reported before the text is reset, the reverse of PointsBox_Leave.
            ReportError(ex.ToString());
            dwellBox.Text = ResourceStrings.GetString(23371428);
        }
    }

    /// <summary>
    /// Skips boxes already disposed, since this can run during teardown.
    /// </summary>
    private void SetTextBoxColors(TextBox textBox)
    {
        if (textBox == null || textBox.IsDisposed)
            return;
        if (textBox.Enabled)
        {
            textBox.BackColor = Color.RoyalBlue;
            textBox.ForeColor = Color.White;
        }
        else
        {
            textBox.BackColor = Color.LightBlue;
            textBox.ForeColor = Color.DarkBlue;
        }
    }

    /// <summary>
    /// The start label's state stands in for the whole group, so these controls must always be
    /// switched together. The run and power buttons are handled separately.
    /// </summary>
    private void SetFieldsEnabled(bool enabled)
    {
        // Returns early when the group is already in the requested state.
        if (startLabel.Enabled == enabled)
            return;
        startLabel.Enabled = enabled;
        stopLabel.Enabled = enabled;
        unitLabel.Enabled = enabled;
        startBox.Enabled = enabled;
        stopBox.Enabled = enabled;
        pointsBox.Enabled = enabled;
        dwellLabel.Enabled = enabled;
        dwellBox.Enabled = enabled;
    }

    /// <summary>
    /// Clamps start and stop to the sweep device's range and keeps a gap of points/1000 between
    /// them. Example: 100 points gives a gap of 0.1, so a start at or above an upper limit of 6000
    /// becomes 5999.9.
    /// </summary>
    private void ApplyLimits(
      bool notify,
      SweepField field)
    {
        // With no sweep device, or one that is offline, the typed text stays as it is and is never
        // parsed.
        if (sweepDevice == null || !sweepDevice.IsDeviceOnline())
            return;
        // Non-numeric text throws here. The Leave handlers catch this and put a default back.
        int int32 = Convert.ToInt32(pointsBox.Text);
        // Start and stop are parsed with the current culture, the same as the Get methods.
        double num1 = Convert.ToDouble(startBox.Text);
        double num2 = Convert.ToDouble(stopBox.Text);
        // The gap is points/1000 throughout, in the same units as the frequencies. Example: base
        // 1, start 0.5 becomes 1.
        if (num1 <= sweepDevice.GetBaseLevel())
            num1 = sweepDevice.GetBaseLevel();
        else if (num1 >= sweepDevice.GetUpperLimit())
            num1 = sweepDevice.GetUpperLimit() - int32 / 1000.0;
        // If start has reached stop, the field being edited wins. Editing start pushes stop up,
        // and editing stop pulls start down. Points (used by ApplyAllLimits and LoadFromDevice)
        // moves neither here.
        if (num1 >= num2 && num2 > sweepDevice.GetBaseLevel() + int32 / 1000.0)
        {
            // Example with base 0 and 100 points: start edited to 200 with stop 150 gives stop
            // 200.1. Stop edited to 150 with start 200 gives start 149.9.
            if (field == SweepField.Start)
                num2 = num1 + int32 / 1000.0;
            else if (field == SweepField.Stop)
                num1 = num2 - int32 / 1000.0;
        }
        // Example with base 0, upper 6000, 100 points: stop 7000 becomes 6000, and stop 0 becomes
        // 0.1.
        if (num2 > sweepDevice.GetUpperLimit())
            num2 = sweepDevice.GetUpperLimit();
        else if (num2 <= sweepDevice.GetBaseLevel())
            num2 = sweepDevice.GetBaseLevel() + int32 / 1000.0;
        // Final guard so that start always ends below stop by the gap.
        if (num2 <= num1)
            num1 = num2 - int32 / 1000.0;
        // The limit device can narrow the range further but never widens it past the sweep
        // device's base level.
        if (limitDevice.IsDeviceOnline())
        {
            double num3 = limitDevice.GetBaseLevel();
            // A correction of 0.001 or more shifts the lower bound. Example: limit base 10, sweep
            // base 5, correction 2: 10 is not below 7, so the bound is 10 - 2 = 8.
            if (Math.Abs(limitDevice.GetCorrection()) >= 1.0 / 1000.0)
                num3 = limitDevice.GetBaseLevel() < sweepDevice.GetBaseLevel() + limitDevice.GetCorrection() ? sweepDevice.GetBaseLevel() : limitDevice.GetBaseLevel() - limitDevice.GetCorrection();
            // After start is raised to the bound it is checked again against the sweep base. Stop
            // moves above start only if it also lay below the bound.
            if (num1 < num3)
            {
                num1 = num3;
                if (num1 < sweepDevice.GetBaseLevel())
                    num1 = sweepDevice.GetBaseLevel();
                if (num2 < num3)
                    num2 = num1 + int32 / 1000.0;
            }
            else if (num1 >= limitDevice.GetUpperLimit() - int32 / 1000.0)
            {
                // Start too close to the limit device's top: the sweep becomes the last gap below
                // that top.
                num1 = limitDevice.GetUpperLimit() - int32 / 1000.0;
                num2 = limitDevice.GetUpperLimit();
            }
            // Stop is capped to the limit device's top last, after any raise above.
            if (num2 > limitDevice.GetUpperLimit())
                num2 = limitDevice.GetUpperLimit();
        }
        // Both boxes are rewritten even when nothing changed, so their text is always normalised
        // to the shared format.
        stopBox.Text = num2.ToString(ResourceStrings.GetString(23383947));
        startBox.Text = num1.ToString(ResourceStrings.GetString(23383947));
        // Limited is raised only when notify is set, the limit device is online with a valid
        // reading, and the values differ from what the sweep device already holds.
        if (!notify || limitDevice == null || !(limitDevice.IsDeviceOnline() && limitDevice.HasValidReading()) || sweepDevice.GetSampleCount2() == int32 && sweepDevice.GetThresholdLow() == num1 && sweepDevice.GetThresholdMid() == num2)
            return;
        // Info is cleared before subscribers are told about the new limits.
        limitDevice.ClearInfo();
        OnLimited(new EventArgs());
    }

    /// <summary>
    /// Releases the tooltip through components, then lets the base class dispose the child
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and places the controls, reading their visible texts, names and font face from
    /// ResourceStrings. Boxes start in the enabled colours, and Run starts disabled until
    /// RefreshState runs. Layout is suspended while the children are added to the group box.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        toolTip1 = new ToolTip(components);
        dwellBox = new TextBox();
        runButton = new Button();
        pointsBox = new TextBox();
        powerButton = new Button();
        startBox = new TextBox();
        stopBox = new TextBox();
        groupBox = new MultiFieldGroupBox();
        dwellLabel = new Label();
        startLabel = new Label();
        stopLabel = new Label();
        unitLabel = new Label();
        groupBox.SuspendLayout();
        SuspendLayout();
        toolTip1.AutomaticDelay = 1500;
        toolTip1.AutoPopDelay = 15000;
        toolTip1.BackColor = Color.FromArgb(224, 224, 224);
        toolTip1.ForeColor = Color.Blue;
        toolTip1.InitialDelay = 500;
        toolTip1.ReshowDelay = 300;
        dwellBox.BackColor = Color.RoyalBlue;
        dwellBox.Font = new Font(ResourceStrings.GetString(23381877), 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        dwellBox.ForeColor = Color.White;
        dwellBox.Location = new Point(61, 81);
        dwellBox.MaxLength = 5;
        dwellBox.Name = ResourceStrings.GetString(23394633);
        dwellBox.Size = new Size(90, 26);
        dwellBox.TabIndex = 28;
        dwellBox.Text = ResourceStrings.GetString(23371428);
        dwellBox.TextAlign = HorizontalAlignment.Center;
        toolTip1.SetToolTip(dwellBox, ResourceStrings.GetString(23394597));
        dwellBox.WordWrap = false;
        dwellBox.Leave += new EventHandler(DwellBox_Leave);
        runButton.AutoSize = true;
        runButton.Enabled = false;
        runButton.Location = new Point(157, 50);
        runButton.Margin = new Padding(3, 0, 3, 0);
        runButton.Name = ResourceStrings.GetString(23393769);
        runButton.Size = new Size(89, 26);
        runButton.TabIndex = 13;
        runButton.Text = ResourceStrings.GetString(23393728);
        toolTip1.SetToolTip(runButton, ResourceStrings.GetString(23393727));
        runButton.UseVisualStyleBackColor = true;
        runButton.Click += new EventHandler(RunButton_Click);
        pointsBox.BackColor = Color.RoyalBlue;
        pointsBox.Font = new Font(ResourceStrings.GetString(23381877), 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        pointsBox.ForeColor = Color.White;
        pointsBox.Location = new Point(212, 80);
        pointsBox.Margin = new Padding(3, 0, 3, 0);
        pointsBox.MaxLength = 4;
        pointsBox.Name = ResourceStrings.GetString(23393684);
        pointsBox.Size = new Size(63, 26);
        pointsBox.TabIndex = 6;
        pointsBox.Text = ResourceStrings.GetString(23393655);
        pointsBox.TextAlign = HorizontalAlignment.Center;
        toolTip1.SetToolTip(pointsBox, ResourceStrings.GetString(23393663));
        pointsBox.Leave += new EventHandler(PointsBox_Leave);
        powerButton.AutoSize = true;
        powerButton.Location = new Point(157, 24);
        powerButton.Margin = new Padding(3, 0, 3, 0);
        powerButton.Name = ResourceStrings.GetString(23393611);
        powerButton.Size = new Size(142, 26);
        powerButton.TabIndex = 12;
        powerButton.Text = ResourceStrings.GetString(23394150);
        toolTip1.SetToolTip(powerButton, ResourceStrings.GetString(23393559));
        powerButton.UseVisualStyleBackColor = true;
        powerButton.Click += new EventHandler(PowerButton_Click);
        startBox.BackColor = Color.RoyalBlue;
        startBox.Font = new Font(ResourceStrings.GetString(23381877), 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        startBox.ForeColor = Color.White;
        startBox.Location = new Point(61, 24);
        startBox.Margin = new Padding(3, 0, 3, 0);
        startBox.Name = ResourceStrings.GetString(23393547);
        startBox.Size = new Size(90, 26);
        startBox.TabIndex = 1;
        startBox.Text = ResourceStrings.GetString(23393006);
        startBox.TextAlign = HorizontalAlignment.Center;
        toolTip1.SetToolTip(startBox, ResourceStrings.GetString(23392991));
        startBox.WordWrap = false;
        startBox.Leave += new EventHandler(StartBox_Leave);
        stopBox.BackColor = Color.RoyalBlue;
        stopBox.Font = new Font(ResourceStrings.GetString(23381877), 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        stopBox.ForeColor = Color.White;
        stopBox.Location = new Point(61, 49);
        stopBox.Margin = new Padding(3, 0, 3, 0);
        stopBox.Name = ResourceStrings.GetString(23392905);
        stopBox.Size = new Size(90, 26);
        stopBox.TabIndex = 3;
        stopBox.Text = ResourceStrings.GetString(23380685);
        stopBox.TextAlign = HorizontalAlignment.Center;
        toolTip1.SetToolTip(stopBox, ResourceStrings.GetString(23392877));
        stopBox.Leave += new EventHandler(StopBox_Leave);
        groupBox.AutoSize = true;
        groupBox.Controls.Add(dwellBox);
        groupBox.Controls.Add(dwellLabel);
        groupBox.Controls.Add(runButton);
        groupBox.Controls.Add(startLabel);
        groupBox.Controls.Add(pointsBox);
        groupBox.Controls.Add(powerButton);
        groupBox.Controls.Add(stopLabel);
        groupBox.Controls.Add(startBox);
        groupBox.Controls.Add(stopBox);
        groupBox.Controls.Add(unitLabel);
        groupBox.FlatStyle = FlatStyle.System;
        groupBox.Font = new Font(ResourceStrings.GetString(23383205), 8.25f);
        groupBox.Location = new Point(0, 0);
        groupBox.Margin = new Padding(0);
        groupBox.Name = ResourceStrings.GetString(23392774);
        groupBox.Padding = new Padding(0);
        groupBox.Size = new Size(302, 126);
        groupBox.TabIndex = 61;
        groupBox.TabStop = false;
        groupBox.Text = ResourceStrings.GetString(23393259);
        dwellLabel.AutoSize = true;
        dwellLabel.Font = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        dwellLabel.ForeColor = Color.DarkBlue;
        dwellLabel.Location = new Point(5, 86);
        dwellLabel.Name = ResourceStrings.GetString(23393939);
        dwellLabel.Size = new Size(50, 16);
        dwellLabel.TabIndex = 27;
        dwellLabel.Text = ResourceStrings.GetString(23393933);
        dwellLabel.TextAlign = ContentAlignment.MiddleCenter;
        startLabel.AutoSize = true;
        startLabel.Font = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        startLabel.ForeColor = Color.DarkBlue;
        startLabel.Location = new Point(5, 24);
        startLabel.Name = ResourceStrings.GetString(23393204);
        startLabel.Size = new Size(49, 16);
        startLabel.TabIndex = 1;
        startLabel.Text = ResourceStrings.GetString(23380709);
        startLabel.TextAlign = ContentAlignment.MiddleCenter;
        stopLabel.AutoSize = true;
        stopLabel.Font = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold);
        stopLabel.ForeColor = Color.DarkBlue;
        stopLabel.Location = new Point(5, 50);
        stopLabel.Name = ResourceStrings.GetString(23393194);
        stopLabel.Size = new Size(40, 16);
        stopLabel.TabIndex = 3;
        stopLabel.Text = ResourceStrings.GetString(23381087);
        stopLabel.TextAlign = ContentAlignment.MiddleCenter;
        unitLabel.AutoSize = true;
        unitLabel.Font = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold);
        unitLabel.ForeColor = Color.DarkBlue;
        unitLabel.Location = new Point(160, 85);
        unitLabel.Name = ResourceStrings.GetString(23394101);
        unitLabel.Size = new Size(46, 16);
        unitLabel.TabIndex = 11;
        unitLabel.Text = ResourceStrings.GetString(23394095);
        unitLabel.TextAlign = ContentAlignment.MiddleCenter;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        Controls.Add(groupBox);
        Margin = new Padding(0);
        Name = ResourceStrings.GetString(23393153);
        Size = new Size(302, 126);
        toolTip1.SetToolTip(this, ResourceStrings.GetString(23393122));
        groupBox.ResumeLayout(false);
        groupBox.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
