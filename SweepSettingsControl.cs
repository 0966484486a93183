/*
 * A Windows Forms panel lets the user edit a sweep's start, stop, center and span, plus lower and
 * upper level limits, and keeps these boxes consistent with limits read from an attached
 * DeviceController. Each Leave handler parses the box the user just left, clamps it against
 * controller limits, and rewrites all four frequency boxes from the result. The public setters
 * write one box, call the matching handler, then call PushLimits, which converts the boxes to
 * device units and sends one raw command string through SendConfiguration. AttachModel must run
 * first: most methods do nothing while the controller is null, but ResetRange and the Apply button
 * use it unchecked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

/// <summary>
/// All box values are kept as text and parsed again on each use, so the TextBoxes themselves are
/// the only copy of the pending settings.
/// </summary>
internal sealed class SweepSettingsControl : System.Windows.Forms.UserControl
{
    //Data Members
    private DeviceController controller;
    /// <summary>
    /// Subscribers added through AddApplied; raised after the Apply button has written both level
    /// limits to the controller.
    /// </summary>
    private System.EventHandler appliedHandler;
    /// <summary>
    /// Subscribers added through AddError; each receives a TextEventArgs holding an exception's
    /// ToString text.
    /// </summary>
    private System.EventHandler errorHandler;
    /// <summary>
    /// Owns the tooltip, so Dispose releases it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Holds every label, box and button; RegisterHost and ShowPanel reach its layout and overlay
    /// members.
    /// </summary>
    private LayoutGroupBox2 groupBox;
    internal System.Windows.Forms.Button resetButton;
    internal System.Windows.Forms.Button applyButton;
    internal System.Windows.Forms.Label spanLabel;
    internal System.Windows.Forms.TextBox spanBox;
    internal System.Windows.Forms.TextBox stopBox;
    internal System.Windows.Forms.TextBox upperBox;
    internal System.Windows.Forms.Label stopLabel;
    internal System.Windows.Forms.TextBox lowerBox;
    internal System.Windows.Forms.Label lowerLabel;
    internal System.Windows.Forms.Label upperLabel;
    internal System.Windows.Forms.Label centerLabel;
    internal System.Windows.Forms.TextBox startBox;
    internal System.Windows.Forms.Label startLabel;
    internal System.Windows.Forms.TextBox centerBox;
    private System.Windows.Forms.ToolTip toolTip;

    public SweepSettingsControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Replaces any earlier controller without detaching anything from it.
    /// </summary>
    public void AttachModel(DeviceController a)
    {
        controller = a;
    }

    public double GetSpan()
    {
        return Convert.ToDouble(spanBox.Text);
    }

    /// <summary>
    /// OnSpanLeave clamps the new span and moves the center if needed before the result is pushed
    /// to the device.
    /// </summary>
    public void SetSpan(double a)
    {
        spanBox.Text = a.ToString();
        OnSpanLeave(null, null);
        PushLimits();
    }

    public double GetStart()
    {
        return Convert.ToDouble(startBox.Text);
    }

    /// <summary>
    /// The controller is updated first; if its stop then lies above the adjusted upper limit, start
    /// is pulled back to that limit minus the bin width. OnStopLeave then keeps the stop box fixed
    /// and derives start from it, so the final start can differ from the argument.
    /// </summary>
    public void SetStart(double a)
    {
        if (controller != null)
        {
            controller.SetStartFrequency(a);
            if (controller.GetStopFrequency() > controller.GetAdjustedUpperLimit())
            {
                controller.SetStartFrequency(controller.GetAdjustedUpperLimit() - controller.GetBinWidth());
            }

            startBox.Text = controller.GetStartFrequency().ToString(ResourceStrings.GetString(23383947));
            stopBox.Text = controller.GetStopFrequency().ToString(ResourceStrings.GetString(23383947));

            OnStopLeave(null, null);
            PushLimits();
        }
    }

    /// <summary>
    /// OnCenterLeave keeps the new center inside the range and shrinks the current span to fit
    /// before pushing.
    /// </summary>
    public void SetCenter(double a)
    {
        centerBox.Text = a.ToString();
        OnCenterLeave(null, null);
        PushLimits();
    }

    public Size GetCenterBoxSize()
    {
        return centerBox.Size;
    }

    /// <summary>
    /// Lock-free add: read the delegate, combine, and swap only if the field still holds what was
    /// read; if another thread changed it meanwhile, retry with the newer value.
    /// </summary>
    public void AddApplied(EventHandler a)
    {
        EventHandler eventHandler = appliedHandler;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            var value = (EventHandler)Delegate.Combine(eventHandler2, a);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref appliedHandler, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Same compare-and-swap retry loop as AddApplied, using Delegate.Remove; removing a handler
    /// that was never added leaves the list unchanged.
    /// </summary>
    public void RemoveApplied(EventHandler a)
    {
        EventHandler eventHandler = appliedHandler;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            var value = (EventHandler)Delegate.Remove(eventHandler2, a);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref appliedHandler, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    private void OnApplied(EventArgs a)
    {
        if (appliedHandler != null)
        {
            appliedHandler(this, a);
        }
    }

    /// <summary>
    /// The handlers are typed EventHandler, so a subscriber must cast the EventArgs to
    /// TextEventArgs to read the message.
    /// </summary>
    private void RaiseError(string a)
    {
        OnError(new TextEventArgs(a));
    }

    public void AddError(EventHandler a)
    {
        EventHandler eventHandler = errorHandler;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            var value = (EventHandler)Delegate.Combine(eventHandler2, a);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref errorHandler, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    public void RemoveError(EventHandler a)
    {
        EventHandler eventHandler = errorHandler;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            var value = (EventHandler)Delegate.Remove(eventHandler2, a);
            eventHandler = System.Threading.Interlocked.CompareExchange(ref errorHandler, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    private void OnError(TextEventArgs a)
    {
        if (errorHandler != null)
        {
            errorHandler(this, a);
        }
    }

    /// <summary>
    /// Any exception from the layout step is swallowed, so a failure here leaves the layout
    /// unchanged without notice.
    /// </summary>
    public void RegisterHost()
    {
        try
        {
            groupBox.controlLayout = this;
            groupBox.AdjustLayout();
        }
        catch
        {
        }
    }

    /// <summary>
    /// The argument chooses whether the boxes are reloaded from the controller before recoloring;
    /// controls are enabled only while the device is online. All exceptions are swallowed.
    /// </summary>
    public void RefreshState(bool a)
    {
        try
        {
            if (controller != null)
            {
                groupBox.SetControlsEnabled(controller.IsDeviceOnline());
                if (a)
                {
                    LoadFromModel();
                }

                UpdateBoxColors(lowerBox);
                UpdateBoxColors(centerBox);
                UpdateBoxColors(stopBox);
                UpdateBoxColors(spanBox);
                UpdateBoxColors(upperBox);
                UpdateBoxColors(startBox);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Sends nothing while offline. Start and stop have the controller correction subtracted; the
    /// levels are converted from the display unit, then offset and gain offset are subtracted.
    /// Parse or send failures are reported through the error event rather than thrown.
    /// </summary>
    public void PushLimits()
    {
        try
        {
            if (controller != null && controller.IsDeviceOnline())
            {
                // The upper level is passed before the lower level, matching SendConfiguration's
                // third and fourth parameters.
                SendConfiguration(Convert.ToDouble(startBox.Text) - controller.GetCorrection(), Convert.ToDouble(stopBox.Text) - controller.GetCorrection(), FromDisplayUnit(upperBox.Text) - controller.GetOffsetValue() - controller.GetGainOffset(), FromDisplayUnit(lowerBox.Text) - controller.GetOffsetValue() - controller.GetGainOffset());
            }
        }
        catch (Exception e)
        {
            RaiseError(e.ToString());
        }
    }

    /// <summary>
    /// Requires an attached controller. When the start is 0.0, the stop box gets the bin width
    /// instead of the stop value; OnStartLeave then fixes start and derives stop, center and span
    /// before pushing.
    /// </summary>
    public void ResetRange()
    {
        startBox.Text = controller.GetStartFrequency().ToString(ResourceStrings.GetString(23383947));
        if (controller.GetStartFrequency() == 0.0)
        {
            stopBox.Text = controller.GetBinWidth().ToString(ResourceStrings.GetString(23383947));
        }
        else
        {
            stopBox.Text = controller.GetStopFrequency().ToString(ResourceStrings.GetString(23383947));
        }

        OnStartLeave(null, null);
        PushLimits();
    }

    /// <summary>
    /// Arguments are in the controller's base unit and are shown in the current display unit;
    /// OnAmplitudeLeave then clamps them, but nothing is pushed with PushLimits here.
    /// </summary>
    public void SetPowerLimits(double a, double b)
    {
        lowerBox.Text = FormatLevel(a);
        upperBox.Text = FormatLevel(b);
        OnAmplitudeLeave(null, null);
    }

    /// <summary>
    /// Sets the overlay's collapsed state to true.
    /// </summary>
    public void ShowPanel()
    {
        groupBox.overlay.SetCollapsed(true);
    }

    /// <summary>
    /// Only refills the boxes from the controller; nothing is sent to the device.
    /// </summary>
    private void OnResetClick(object a, EventArgs b)
    {
        LoadFromModel();
    }

    /// <summary>
    /// Start is held fixed and stop is recomputed from it. Example with adjusted level 0, adjusted
    /// upper limit 100, peak level 1, min level 50: start 10 and stop 80 give span 70, capped to
    /// 50, so stop becomes 60 and center 35.
    /// </summary>
    private void OnStartLeave(object a, EventArgs b)
    {
        if (controller != null)
        {
            try
            {
                double num = Convert.ToDouble(startBox.Text);
                num = Math.Max(controller.GetAdjustedLevel(), num);
                num = Math.Min(controller.GetAdjustedUpperLimit() - controller.GetPeakLevel(), num);
                double num2 = Convert.ToDouble(stopBox.Text);
                num2 = Math.Max(controller.GetAdjustedLevel() + controller.GetPeakLevel(), num2);
                num2 = Math.Min(controller.GetAdjustedUpperLimit(), num2);
                double num3 = num2 - num;
                num3 = Math.Max(controller.GetPeakLevel(), num3);
                // The upper span cap is applied last, so if GetMinLevel is below GetPeakLevel the
                // span ends at GetMinLevel.
                num3 = Math.Min(controller.GetMinLevel(), num3);
                num2 = num + num3;
                startBox.Text = num.ToString(ResourceStrings.GetString(23383947));
                stopBox.Text = num2.ToString(ResourceStrings.GetString(23383947));
                centerBox.Text = (num + num3 / 2.0).ToString(ResourceStrings.GetString(23383947));
                spanBox.Text = num3.ToString(ResourceStrings.GetString(23383947));
            }
            catch (Exception e)
            {
                RaiseError(e.ToString());
            }
        }
    }

    /// <summary>
    /// Mirror of OnStartLeave that holds stop fixed and moves start: with the same limits, start 10
    /// and stop 80 give span 50, so start becomes 30 and center 55.
    /// </summary>
    private void OnStopLeave(object a, EventArgs b)
    {
        if (controller != null)
        {
            try
            {
                double num = Convert.ToDouble(startBox.Text);
                num = Math.Max(controller.GetAdjustedLevel(), num);
                num = Math.Min(controller.GetAdjustedUpperLimit() - controller.GetPeakLevel(), num);
                double num2 = Convert.ToDouble(stopBox.Text);
                num2 = Math.Max(controller.GetAdjustedLevel() + controller.GetPeakLevel(), num2);
                num2 = Math.Min(controller.GetAdjustedUpperLimit(), num2);
                double num3 = num2 - num;
                num3 = Math.Max(controller.GetPeakLevel(), num3);
                num3 = Math.Min(controller.GetMinLevel(), num3);
                num = num2 - num3;
                startBox.Text = num.ToString(ResourceStrings.GetString(23383947));
                stopBox.Text = num2.ToString(ResourceStrings.GetString(23383947));
                centerBox.Text = (num + num3 / 2.0).ToString(ResourceStrings.GetString(23383947));
                spanBox.Text = num3.ToString(ResourceStrings.GetString(23383947));
            }
            catch (Exception e)
            {
                RaiseError(e.ToString());
            }
        }
    }

    /// <summary>
    /// The center is first kept at least half a peak level away from each end, then the span is
    /// shrunk rather than the center moved. Example with range 0 to 100: center 90 and span 40
    /// would reach 110, so span becomes 20, start 80, stop 100.
    /// </summary>
    private void OnCenterLeave(object a, EventArgs b)
    {
        try
        {
            if (controller != null)
            {
                double num = Convert.ToDouble(centerBox.Text);
                if (num > controller.GetAdjustedUpperLimit() - controller.GetPeakLevel() / 2.0)
                {
                    num = controller.GetAdjustedUpperLimit() - controller.GetPeakLevel() / 2.0;
                }

                if (num < controller.GetAdjustedLevel() + controller.GetPeakLevel() / 2.0)
                {
                    num = controller.GetAdjustedLevel() + controller.GetPeakLevel() / 2.0;
                }

                double num2 = Convert.ToDouble(spanBox.Text);
                if (num - num2 / 2.0 < controller.GetAdjustedLevel())
                {
                    num2 = (num - controller.GetAdjustedLevel()) * 2.0;
                }

                if (num + num2 / 2.0 > controller.GetAdjustedUpperLimit())
                {
                    num2 = (controller.GetAdjustedUpperLimit() - num) * 2.0;
                }

                spanBox.Text = num2.ToString(ResourceStrings.GetString(23383947));
                centerBox.Text = num.ToString(ResourceStrings.GetString(23383947));
                double num3 = num - num2 / 2.0;
                startBox.Text = num3.ToString(ResourceStrings.GetString(23383947));
                stopBox.Text = (num3 + num2).ToString(ResourceStrings.GetString(23383947));
            }
        }
        catch (Exception e)
        {
            RaiseError(e.ToString());
        }
    }

    /// <summary>
    /// Unlike OnCenterLeave, the span is kept and the center moves. Example with range 0 to 100:
    /// span 30 and center 5 would start at -10, so center becomes 15, giving start 0 and stop 30.
    /// </summary>
    private void OnSpanLeave(object a, EventArgs b)
    {
        if (controller != null)
        {
            try
            {
                double num = Convert.ToDouble(spanBox.Text);
                num = Math.Max(controller.GetPeakLevel(), num);
                num = Math.Min(controller.GetMinLevel(), num);
                double num2 = Convert.ToDouble(centerBox.Text);
                if (num2 - num / 2.0 < controller.GetAdjustedLevel())
                {
                    num2 = controller.GetAdjustedLevel() + num / 2.0;
                }

                if (num2 + num / 2.0 > controller.GetAdjustedUpperLimit())
                {
                    num2 = controller.GetAdjustedUpperLimit() - num / 2.0;
                }

                spanBox.Text = num.ToString(ResourceStrings.GetString(23383947));
                centerBox.Text = num2.ToString(ResourceStrings.GetString(23383947));
                double num3 = num2 - num / 2.0;
                startBox.Text = num3.ToString(ResourceStrings.GetString(23383947));
                stopBox.Text = (num3 + num).ToString(ResourceStrings.GetString(23383947));
            }
            catch (Exception e)
            {
                RaiseError(e.ToString());
            }
        }
    }

    /// <summary>
    /// Both levels are parsed from the display unit, then clamped: lower to at least minimum
    /// amplitude plus offset and at most 10, upper to at most maximum amplitude plus offset, then
    /// upper to at least lower plus 10. The last rule runs after the maximum cap, so it wins: lower
    /// 5 and upper 8 give upper 15.
    /// </summary>
    private void OnAmplitudeLeave(object a, EventArgs b)
    {
        if (controller != null)
        {
            try
            {
                bool flag = false;
                double num = Convert.ToDouble(lowerBox.Text);
                double num2 = Convert.ToDouble(upperBox.Text);
                num2 = FromDisplayUnit(num2);
                num = FromDisplayUnit(num);
                if (num < controller.GetMinimumAmplitude() + controller.GetOffsetValue())
                {
                    num = controller.GetMinimumAmplitude() + controller.GetOffsetValue();
                    flag = true;
                }

                if (num2 > controller.GetMaximumAmplitude() + controller.GetOffsetValue())
                {
                    num2 = controller.GetMaximumAmplitude() + controller.GetOffsetValue();
                    flag = true;
                }

                if (num > 10.0)
                {
                    num = 10.0;
                    flag = true;
                }

                if (num2 > controller.GetMaximumAmplitude() + controller.GetOffsetValue())
                {
                    num2 = controller.GetMaximumAmplitude() + controller.GetOffsetValue();
                    flag = true;
                }

                if (num2 < num + 10.0)
                {
                    num2 = num + 10.0;
                    flag = true;
                }

                lowerBox.Text = FormatLevel(num);
                upperBox.Text = FormatLevel(num2);
                // The controller is updated here only when a value was clamped; values already in
                // range reach it through the Apply button.
                if (flag)
                {
                    TraceLog.AppendRequest(AnalyticsEvent.SET_AMP, string.Empty);
                    controller.SetReferenceWithScale(num2);
                    controller.SetAdjustedWithScale(num);
                }
            }
            catch (Exception e)
            {
                RaiseError(e.ToString());
            }
        }
    }

    /// <summary>
    /// The online colors match the ones set in InitializeComponent; offline boxes get lighter
    /// colors.
    /// </summary>
    private void UpdateBoxColors(TextBox a)
    {
        if (controller.IsDeviceOnline())
        {
            a.BackColor = Color.RoyalBlue;
            a.ForeColor = Color.White;
        }
        else
        {
            a.BackColor = Color.LightBlue;
            a.ForeColor = Color.DarkBlue;
        }
    }

    /// <summary>
    /// Parameters are start, stop, upper level and lower level after PushLimits' corrections. Start
    /// is raised to the base level, stop capped at the upper limit, upper level capped at 35 and
    /// lower level floored at -120 before conversion.
    /// </summary>
    private void SendConfiguration(double a, double b, double g, double r)
    {
        if (a < controller.GetBaseLevel())
        {
            a = controller.GetBaseLevel();
        }

        if (b > controller.GetUpperLimit())
        {
            b = controller.GetUpperLimit();
        }

        if (g > 35.0)
        {
            g = 35.0;
        }

        if (r < -120.0)
        {
            r = -120.0;
        }

        // Multiplying by 1000 and casting truncates toward zero, so a start of 1.2345 becomes
        // 1234.
        uint num = (uint)(a * 1000.0);
        uint num2 = (uint)(b * 1000.0);
        // Levels are truncated to whole numbers, so -45.7 becomes -45.
        short num3 = (short)g;
        short num4 = (short)r;
        string text = string.Empty;
        // Non-negative and negative values use different format strings.
        if (num3 >= 0)
        {
            text = num3.ToString(ResourceStrings.GetString(23382279));
        }
        else
        {
            text = num3.ToString(ResourceStrings.GetString(23382286));
        }

        string text2 = string.Empty;
        if (num4 >= 0)
        {
            text2 = num4.ToString(ResourceStrings.GetString(23382279));
        }
        else
        {
            text2 = num4.ToString(ResourceStrings.GetString(23382286));
        }

        string text3 = ResourceStrings.GetString(23381749) + num.ToString(ResourceStrings.GetString(23381753)) + ResourceStrings.GetString(23381728) + num2.ToString(ResourceStrings.GetString(23381753)) + ResourceStrings.GetString(23381728) + text + ResourceStrings.GetString(23381728) + text2;
        controller.SendRaw(text3);
        // Blocks the calling thread, the UI thread when reached from a Leave handler or setter,
        // for half a second after every send.
        System.Threading.Thread.Sleep(500);
    }

    /// <summary>
    /// Copies controller values straight into the boxes without clamping; the center box takes the
    /// marker value and the span box the bin width.
    /// </summary>
    private void LoadFromModel()
    {
        lowerBox.Text = FormatLevel(controller.GetAdjustedWithScale());
        upperBox.Text = FormatLevel(controller.GetReferenceWithScale());
        startBox.Text = controller.GetStartFrequency().ToString(ResourceStrings.GetString(23383947));
        stopBox.Text = controller.GetStopFrequency().ToString(ResourceStrings.GetString(23383947));
        centerBox.Text = controller.GetMarkerFrequency().ToString(ResourceStrings.GetString(23383947));
        spanBox.Text = controller.GetBinWidth().ToString(ResourceStrings.GetString(23383947));
    }

    /// <summary>
    /// Any unit not listed leaves the result at 0.0.
    /// </summary>
    private double ToDisplayUnit(double a)
    {
        double result = 0.0;
        switch (controller.GetPowerUnit())
        {
            case DeviceController.LevelUnit.dBm:
                result = a;
                break;
            case DeviceController.LevelUnit.dBuV:
                result = DeviceController.DbmToDbuV(a);
                break;
            case DeviceController.LevelUnit.Watt:
                result = DeviceController.DbmToWatt(a);
                break;
        }

        return result;
    }

    /// <summary>
    /// Inverse of ToDisplayUnit; an unlisted unit also yields 0.0, which then counts as a valid
    /// level.
    /// </summary>
    private double FromDisplayUnit(double a)
    {
        double result = 0.0;
        switch (controller.GetPowerUnit())
        {
            case DeviceController.LevelUnit.dBm:
                result = a;
                break;
            case DeviceController.LevelUnit.dBuV:
                result = DeviceController.DbuVToDbm(a);
                break;
            case DeviceController.LevelUnit.Watt:
                result = DeviceController.WattToDbm(a);
                break;
        }

        return result;
    }

    private double FromDisplayUnit(string a)
    {
        return FromDisplayUnit(Convert.ToDouble(a));
    }

    /// <summary>
    /// Watt values get their own format string; every other unit shares one.
    /// </summary>
    private string GetNumberFormat()
    {
        if (DeviceController.LevelUnit.Watt == controller.GetPowerUnit())
        {
            return ResourceStrings.GetString(23381736);
        }

        return ResourceStrings.GetString(23381727);
    }

    private string FormatLevel(double a)
    {
        return ToDisplayUnit(a).ToString(GetNumberFormat());
    }

    /// <summary>
    /// Standard dispose pattern: managed components are released only when called with true.
    /// </summary>
    protected override void Dispose(bool a)
    {
        if (a && components != null)
        {
            components.Dispose();
        }

        base.Dispose(a);
    }

    /// <summary>
    /// Builds and places all child controls, sets tooltips and wires each box's Leave event to its
    /// handler. The Apply button writes both level boxes to the controller and raises the applied
    /// event, without calling PushLimits.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        toolTip = new System.Windows.Forms.ToolTip(components);
        groupBox = new LayoutGroupBox2();
        resetButton = new System.Windows.Forms.Button();
        applyButton = new System.Windows.Forms.Button();
        spanLabel = new System.Windows.Forms.Label();
        spanBox = new System.Windows.Forms.TextBox();
        stopBox = new System.Windows.Forms.TextBox();
        upperBox = new System.Windows.Forms.TextBox();
        stopLabel = new System.Windows.Forms.Label();
        lowerBox = new System.Windows.Forms.TextBox();
        lowerLabel = new System.Windows.Forms.Label();
        upperLabel = new System.Windows.Forms.Label();
        centerLabel = new System.Windows.Forms.Label();
        startBox = new System.Windows.Forms.TextBox();
        startLabel = new System.Windows.Forms.Label();
        centerBox = new System.Windows.Forms.TextBox();
        groupBox.SuspendLayout();
        SuspendLayout();

        toolTip.AutomaticDelay = 1500;
        toolTip.AutoPopDelay = 15000;
        toolTip.BackColor = Color.FromArgb(224, 224, 224);
        toolTip.ForeColor = Color.Blue;
        toolTip.InitialDelay = 500;
        toolTip.ReshowDelay = 300;

        groupBox.AutoSize = true;
        groupBox.Controls.Add(resetButton);
        groupBox.Controls.Add(applyButton);
        groupBox.Controls.Add(spanLabel);
        groupBox.Controls.Add(spanBox);
        groupBox.Controls.Add(stopBox);
        groupBox.Controls.Add(upperBox);
        groupBox.Controls.Add(stopLabel);
        groupBox.Controls.Add(lowerBox);
        groupBox.Controls.Add(lowerLabel);
        groupBox.Controls.Add(upperLabel);
        groupBox.Controls.Add(centerLabel);
        groupBox.Controls.Add(startBox);
        groupBox.Controls.Add(startLabel);
        groupBox.Controls.Add(centerBox);
        groupBox.FlatStyle = FlatStyle.System;
        groupBox.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25f);
        groupBox.Location = new System.Drawing.Point(0, 0);
        groupBox.Margin = new System.Windows.Forms.Padding(0);
        groupBox.Name = ResourceStrings.GetString(23381700);
        groupBox.Padding = new System.Windows.Forms.Padding(0);
        groupBox.Size = new Size(390, 116);
        groupBox.TabIndex = 48;
        groupBox.TabStop = false;
        groupBox.Text = ResourceStrings.GetString(23381695);

        resetButton.AutoSize = true;
        resetButton.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25f);
        resetButton.Location = new Point(326, 76);
        resetButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
        resetButton.MinimumSize = new Size(58, 26);
        resetButton.Name = ResourceStrings.GetString(23381643);
        resetButton.Size = new Size(58, 26);
        resetButton.TabIndex = 27;
        resetButton.Text = ResourceStrings.GetString(23381608);
        toolTip.SetToolTip(resetButton, ResourceStrings.GetString(23381596));
        resetButton.UseVisualStyleBackColor = true;
        resetButton.Click += OnResetClick;

        applyButton.AutoSize = true;
        applyButton.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25f);
        applyButton.Location = new Point(326, 19);
        applyButton.Name = ResourceStrings.GetString(23382005);
        applyButton.Size = new Size(58, 55);
        applyButton.TabIndex = 26;
        applyButton.Text = ResourceStrings.GetString(23381999);
        toolTip.SetToolTip(applyButton, ResourceStrings.GetString(23381972));
        applyButton.UseVisualStyleBackColor = true;
        applyButton.Click += (object a, EventArgs b) =>
        {
            controller.SetReferenceWithScale(FromDisplayUnit(upperBox.Text));
            controller.SetAdjustedWithScale(FromDisplayUnit(lowerBox.Text));
            OnApplied(new System.EventArgs());
            return;
        };

        spanLabel.AutoSize = true;
        spanLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold);
        spanLabel.ForeColor = Color.DarkBlue;
        spanLabel.Location = new Point(179, 25);
        spanLabel.Name = ResourceStrings.GetString(23381932);
        spanLabel.Size = new Size(42, 16);
        spanLabel.TabIndex = 20;
        spanLabel.Text = ResourceStrings.GetString(23381888);
        spanLabel.TextAlign = ContentAlignment.MiddleCenter;

        spanBox.BackColor = Color.RoyalBlue;
        spanBox.Font = new Font(ResourceStrings.GetString(23381877), 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        spanBox.ForeColor = Color.White;
        spanBox.Location = new Point(225, 20);
        spanBox.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
        spanBox.Name = ResourceStrings.GetString(23381861);
        spanBox.Size = new Size(98, 26);
        spanBox.TabIndex = 16;
        spanBox.Text = ResourceStrings.GetString(23381851);
        spanBox.TextAlign = HorizontalAlignment.Center;
        toolTip.SetToolTip(spanBox, ResourceStrings.GetString(23381839));
        spanBox.Leave += OnSpanLeave;

        stopBox.BackColor = Color.RoyalBlue;
        stopBox.Font = new Font(ResourceStrings.GetString(23381877), 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        stopBox.ForeColor = Color.White;
        stopBox.Location = new Point(225, 48);
        stopBox.Name = ResourceStrings.GetString(23381795);
        stopBox.Size = new Size(98, 26);
        stopBox.TabIndex = 19;
        stopBox.Text = ResourceStrings.GetString(23381786);
        stopBox.TextAlign = HorizontalAlignment.Center;
        toolTip.SetToolTip(stopBox, ResourceStrings.GetString(23381771));
        stopBox.Leave += OnStopLeave;

        upperBox.BackColor = Color.RoyalBlue;
        upperBox.Font = new Font(ResourceStrings.GetString(23381877), 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        upperBox.ForeColor = Color.White;
        upperBox.Location = new Point(225, 76);
        upperBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
        upperBox.Name = ResourceStrings.GetString(23381195);
        upperBox.Size = new Size(98, 26);
        upperBox.TabIndex = 21;
        upperBox.Text = ResourceStrings.GetString(23381165);
        upperBox.TextAlign = HorizontalAlignment.Center;
        toolTip.SetToolTip(upperBox, ResourceStrings.GetString(23381139));
        upperBox.Leave += OnAmplitudeLeave;

        stopLabel.AutoSize = true;
        stopLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold);
        stopLabel.ForeColor = Color.DarkBlue;
        stopLabel.Location = new Point(179, 53);
        stopLabel.Name = ResourceStrings.GetString(23381114);
        stopLabel.Size = new Size(40, 16);
        stopLabel.TabIndex = 23;
        stopLabel.Text = ResourceStrings.GetString(23381087);
        stopLabel.TextAlign = ContentAlignment.MiddleCenter;

        lowerBox.BackColor = Color.RoyalBlue;
        lowerBox.Font = new Font(ResourceStrings.GetString(23381877), 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        lowerBox.ForeColor = Color.White;
        lowerBox.Location = new Point(66, 76);
        lowerBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
        lowerBox.Name = ResourceStrings.GetString(23381060);
        lowerBox.Size = new Size(105, 26);
        lowerBox.TabIndex = 22;
        lowerBox.Text = ResourceStrings.GetString(23381027);
        lowerBox.TextAlign = HorizontalAlignment.Center;
        toolTip.SetToolTip(lowerBox, ResourceStrings.GetString(23381032));
        lowerBox.Leave += OnAmplitudeLeave;

        lowerLabel.AutoSize = true;
        lowerLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold);
        lowerLabel.ForeColor = Color.DarkBlue;
        lowerLabel.Location = new Point(3, 81);
        lowerLabel.Name = ResourceStrings.GetString(23381500);
        lowerLabel.Size = new Size(59, 16);
        lowerLabel.TabIndex = 25;
        lowerLabel.Text = ResourceStrings.GetString(23381465);
        lowerLabel.TextAlign = ContentAlignment.MiddleCenter;

        upperLabel.AutoSize = true;
        upperLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold);
        upperLabel.ForeColor = Color.DarkBlue;
        upperLabel.Location = new Point(179, 81);
        upperLabel.Name = ResourceStrings.GetString(23381452);
        upperLabel.Size = new Size(32, 16);
        upperLabel.TabIndex = 24;
        upperLabel.Text = ResourceStrings.GetString(23381420);
        upperLabel.TextAlign = ContentAlignment.MiddleCenter;

        centerLabel.AutoSize = true;
        centerLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        centerLabel.ForeColor = Color.DarkBlue;
        centerLabel.Location = new Point(3, 25);
        centerLabel.Name = ResourceStrings.GetString(23381394);
        centerLabel.Size = new Size(54, 16);
        centerLabel.TabIndex = 14;
        centerLabel.Text = ResourceStrings.GetString(23381364);
        centerLabel.TextAlign = ContentAlignment.MiddleCenter;

        startBox.BackColor = Color.RoyalBlue;
        startBox.Font = new Font(ResourceStrings.GetString(23381877), 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        startBox.ForeColor = Color.White;
        startBox.Location = new Point(66, 48);
        startBox.Name = ResourceStrings.GetString(23381351);
        startBox.Size = new Size(105, 26);
        startBox.TabIndex = 17;
        startBox.Text = ResourceStrings.GetString(23381340);
        startBox.TextAlign = HorizontalAlignment.Center;
        toolTip.SetToolTip(startBox, ResourceStrings.GetString(23381325));
        startBox.Leave += OnStartLeave;

        startLabel.AutoSize = true;
        startLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold);
        startLabel.ForeColor = Color.DarkBlue;
        startLabel.Location = new Point(3, 53);
        startLabel.Name = ResourceStrings.GetString(23381250);
        startLabel.Size = new Size(49, 16);
        startLabel.TabIndex = 18;
        startLabel.Text = ResourceStrings.GetString(23380709);
        startLabel.TextAlign = ContentAlignment.MiddleCenter;

        centerBox.BackColor = Color.RoyalBlue;
        centerBox.Font = new Font(ResourceStrings.GetString(23381877), 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        centerBox.ForeColor = Color.White;

        centerBox.Location = new Point(66, 20);
        centerBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
        centerBox.MinimumSize = new Size(98, 26);
        centerBox.Name = ResourceStrings.GetString(23380713);
        centerBox.Size = new Size(105, 26);
        centerBox.TabIndex = 15;
        centerBox.Text = ResourceStrings.GetString(23380685);
        centerBox.TextAlign = HorizontalAlignment.Center;
        toolTip.SetToolTip(centerBox, ResourceStrings.GetString(23380670));
        centerBox.WordWrap = false;
        centerBox.Leave += OnCenterLeave;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        Controls.Add(groupBox);
        Margin = new System.Windows.Forms.Padding(0);
        Name = ResourceStrings.GetString(23380606);
        Size = new Size(390, 116);
        groupBox.ResumeLayout(false);
        groupBox.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
