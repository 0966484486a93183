/*
 * Hosts the remote screen capture settings and connects them to a capture view and up to two
 * device sessions. The host sets the sessions and the view, then calls RefreshState,
 * UpdateCountRange or ApplyCaptureSize as things change. GetActiveSession decides which session
 * those calls use, and it may restart that device. The check box and up-down handlers send changes
 * to the view's device and to the view. They also raise four events, whose add and remove methods
 * are thread-safe. The view must be set before any check box or the count changes, because those
 * handlers use it without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

using System.Management;
using SharpGL;

/// <summary>
/// Settings panel for remote screen capture. Its state lives in the check boxes and up-downs, and
/// every getter reads the control directly, so there is no separate copy to keep in sync.
/// </summary>
internal sealed class ScreenCaptureOptions : UserControl
{
    /// <summary>
    /// The preferred session, which GetActiveSession returns unless it is offline while the
    /// fallback is online.
    /// </summary>
    private DeviceController primarySession;

    /// <summary>
    /// Used only when the primary exists and is offline while this one is online.
    /// </summary>
    private DeviceController fallbackSession;

    /// <summary>
    /// Supplies the device the handlers talk to and the flags that RefreshState copies into the
    /// boxes.
    /// </summary>
    private CaptureView captureView;

    /// <summary>
    /// Null means no listeners. It changes only through the compare-exchange add and remove methods
    /// below.
    /// </summary>
    private EventHandler frameRateChanged;

    private EventHandler captureToggled;

    private EventHandler showCursorChanged;

    private EventHandler resetRequested;

    private IContainer components;

    /// <summary>
    /// Checked is the capture-on flag. Setting it in code runs the same handler as a click, so the
    /// device is told too.
    /// </summary>
    internal CheckBox CaptureCheckBox;

    internal CheckBox ShowCursorCheckBox;

    internal Button ResetButton;

    internal CheckBox HighlightCheckBox;

    internal CheckBox OverlayCheckBox;

    /// <summary>
    /// Each value change raises the frame rate event.
    /// </summary>
    internal NumericUpDown IntervalUpDown;

    /// <summary>
    /// Its value is sent to the device as a cursor index, cast to ushort.
    /// </summary>
    internal NumericUpDown CountUpDown;

    internal Label SizeLabel;

    internal Label IntervalLabel;

    internal Label CountLabel;

    /// <summary>
    /// Holds every control on the panel. ApplyCaptureSize hands it this panel for layout.
    /// </summary>
    private ResizableGroupBox groupBox;

    public ScreenCaptureOptions()
    {
        {
            // ResetState must follow InitializeComponent because it uses the controls. The capture
            // box starts unchecked, so unchecking it here raises no CheckedChanged, and with no
            // session set UpdateCountRange returns early.
            this.InitializeComponent();
            this.ResetState();
        }
    }
    /// <summary>
    /// Storing the session refreshes nothing. Call RefreshState or UpdateCountRange afterwards to
    /// apply it.
    /// </summary>
    public void SetPrimarySession(DeviceController session)
    {
        primarySession = session;
    }

    public void SetFallbackSession(DeviceController session)
    {
        fallbackSession = session;
    }

    public void SetCaptureView(CaptureView view)
    {
        captureView = view;
    }

    public bool GetCaptureEnabled()
    {
        return this.CaptureCheckBox.Checked;
    }

    public void SetCaptureEnabled(bool enabled)
    {
        this.CaptureCheckBox.Checked = enabled;
    }

    public bool GetShowCursor()
    {
        return this.ShowCursorCheckBox.Checked;
    }

    public int GetCount()
    {
        return (int)this.CountUpDown.Value;
    }

    /// <summary>
    /// NumericUpDown throws ArgumentOutOfRangeException for a value outside Minimum..Maximum. A
    /// change sends the index to the device, which may write a different value back.
    /// </summary>
    public void SetCount(int count)
    {
        this.CountUpDown.Value = count;
    }

    public int GetInterval()
    {
        return (int)this.IntervalUpDown.Value;
    }

    /// <summary>
    /// Valid values are 1..12, because InitializeComponent sets those bounds. A change raises the
    /// frame rate event.
    /// </summary>
    public void SetInterval(int interval)
    {
        this.IntervalUpDown.Value = interval;
    }

    /// <summary>
    /// Compare-exchange loop: it retries until no other thread swapped the list between the read
    /// and the write, so concurrent adds and removes never drop a handler. The other Add/Remove
    /// pairs work the same way.
    /// </summary>
    public void AddFrameRateChanged(EventHandler handler)
    {
        EventHandler eventHandler = this.frameRateChanged;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
            // CompareExchange returns the value it found. When that equals the snapshot, the swap
            // took place and the loop ends; otherwise it retries with the newer list.
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.frameRateChanged, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Removing a handler that was never added leaves the list unchanged.
    /// </summary>
    public void RemoveFrameRateChanged(EventHandler handler)
    {
        EventHandler eventHandler = this.frameRateChanged;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.frameRateChanged, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Listeners run synchronously on the calling thread, which is the UI thread for up-down
    /// changes.
    /// </summary>
    private void OnFrameRateChanged(EventArgs e)
    {
        if (this.frameRateChanged != null)
        {
            this.frameRateChanged(this, e);
        }
    }

    public void AddCaptureToggled(EventHandler handler)
    {
        EventHandler eventHandler = this.captureToggled;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.captureToggled, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    public void RemoveCaptureToggled(EventHandler handler)
    {
        EventHandler eventHandler = this.captureToggled;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.captureToggled, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Raised from the capture handler after the sweep flag is set and before the clear or close is
    /// sent.
    /// </summary>
    private void OnCaptureToggled(EventArgs e)
    {
        if (this.captureToggled != null)
        {
            this.captureToggled(this, e);
        }
    }

    public void AddShowCursorChanged(EventHandler handler)
    {
        EventHandler eventHandler = this.showCursorChanged;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.showCursorChanged, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    public void RemoveShowCursorChanged(EventHandler handler)
    {
        EventHandler eventHandler = this.showCursorChanged;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.showCursorChanged, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    private void OnShowCursorChanged(EventArgs e)
    {
        if (this.showCursorChanged != null)
        {
            this.showCursorChanged(this, e);
        }
    }

    public void AddResetRequested(EventHandler handler)
    {
        EventHandler eventHandler = this.resetRequested;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.resetRequested, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    public void RemoveResetRequested(EventHandler handler)
    {
        EventHandler eventHandler = this.resetRequested;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.resetRequested, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Raised only by the reset button. The panel resets nothing itself; listeners decide what to
    /// do.
    /// </summary>
    private void OnResetRequested(EventArgs e)
    {
        if (this.resetRequested != null)
        {
            this.resetRequested(this, e);
        }
    }

    /// <summary>
    /// Any layout exception is swallowed, so resizing never throws to the caller.
    /// </summary>
    public void ApplyCaptureSize(Size size)
    {
        try
        {
            // The panel reference is set on every call, so it is in place whenever ApplyLayout
            // runs.
            this.groupBox.layout = this;
            this.groupBox.ApplyLayout(size);
        }
        catch
        {
        }
    }

    /// <summary>
    /// The view's flags are copied into the boxes first. Capture then stays checked only if it
    /// already was, the panel is not busy and the device is online. Unchecking it here runs
    /// CaptureCheckBox_CheckedChanged, which sends the close to the device. Reset is enabled only
    /// when the max count is above 1, and the three option boxes follow the capture box's Enabled.
    /// </summary>
    public void RefreshState(bool busy)
    {
        if (this.captureView != null)
        {
            this.OverlayCheckBox.Checked = this.captureView.GetOverlay();
            this.HighlightCheckBox.Checked = this.captureView.GetHighlight();
            this.ShowCursorCheckBox.Checked = this.captureView.GetShowCursor();
        }
        DeviceController device = this.GetActiveSession();
        if (device != null)
        {
            // Example: the box is checked, busy is false and the device is online, so it stays
            // checked. If busy is true it becomes unchecked. This runs before Enabled is updated
            // below.
            this.SetCaptureEnabled(this.GetCaptureEnabled() && !busy && device.IsDeviceOnline());
            this.CaptureCheckBox.Enabled = (!busy && device.IsDeviceOnline());
            // A max count of 1 disables reset, and 2 or more enables it.
            this.ResetButton.Enabled = (device.GetLimits().PeekNextIndex() > 1);
            // These three run after CaptureCheckBox.Enabled has been updated, so they copy its new
            // value.
            this.HighlightCheckBox.Enabled = this.CaptureCheckBox.Enabled;
            this.OverlayCheckBox.Enabled = this.CaptureCheckBox.Enabled;
            this.ShowCursorCheckBox.Enabled = this.CaptureCheckBox.Enabled;
        }
    }

    /// <summary>
    /// Switches to the fallback only when the primary exists, the primary is offline and the
    /// fallback is online. With no primary it returns null. Calling it can restart the chosen
    /// device when it differs from the view's device, and then captureView must already be set.
    /// </summary>
    public DeviceController GetActiveSession()
    {
        DeviceController device = this.primarySession;
        // Cases: primary online gives the primary; primary and fallback both offline gives the
        // primary; only the primary offline with the fallback online gives the fallback.
        if (this.fallbackSession != null && this.fallbackSession.IsDeviceOnline() && this.primarySession != null && !this.primarySession.IsDeviceOnline())
        {
            device = this.fallbackSession;
        }

        // A reference comparison. When the view already holds the chosen device, no restart
        // happens.
        if (device != null && this.captureView.GetDevice() != device)
        {
            device.RestartDevice();
        }

        return device;
    }
    /// <summary>
    /// Two is taken off each dimension, e.g. a 322x242 view shows 320 and 240.
    /// </summary>
    public void UpdateSizeText()
    {
        if (this.captureView != null)
        {
            this.SizeLabel.Text = ResourceStrings.GetString(23390839) + (this.captureView.Width - 2).ToString() + ResourceStrings.GetString(23390843) + (this.captureView.Height - 2).ToString();
        }
    }

    /// <summary>
    /// With max count 10: a value above 10 is first clamped to 10, then Maximum becomes 9 and Value
    /// 9. When the max is 0 and the device is offline, the range collapses to 0..0. Each Value
    /// change raises ValueChanged and sends a cursor index to the device.
    /// </summary>
    public void UpdateCountRange()
    {
        DeviceController device = this.GetActiveSession();
        if (device == null)
        {
            return;
        }

        // The first branch runs when the device reports a nonzero max count or is online. Only a
        // zero count on an offline device takes the else branch.
        if (device.GetLimits().PeekNextIndex() != 0 || device.IsDeviceOnline())
        {
            if (device.GetLimits().PeekNextIndex() < this.CountUpDown.Value)
            {
                this.CountUpDown.Value = device.GetLimits().PeekNextIndex();
            }
            // After this branch the count always sits at its new top value, max count minus one.
            this.CountUpDown.Maximum = device.GetLimits().PeekNextIndex() - 1;
            this.CountUpDown.Value = (decimal)(device.GetLimits().PeekNextIndex() - 1);
        }
        else
        {
            // Value is set to 0 before the bounds move, so it already lies inside the collapsed
            // range.
            this.CountUpDown.Value = (decimal)0;
            this.CountUpDown.Minimum = (decimal)0;
            this.CountUpDown.Maximum = (decimal)0;
        }

    }

    /// <summary>
    /// Capture is unchecked before the count range is recomputed, so an active capture is closed
    /// first.
    /// </summary>
    public void ResetState()
    {
        SetCaptureEnabled(false);
        this.UpdateCountRange();
    }

    /// <summary>
    /// Fires for changes made in code through SetInterval as well as for user edits.
    /// </summary>
    private void IntervalUpDown_ValueChanged(object sender, EventArgs e)
    {
        this.OnFrameRateChanged(new EventArgs());
    }

    /// <summary>
    /// Uses the view's device, not GetActiveSession, so no restart happens here. With no device the
    /// event is not raised either. The sweep is switched before listeners run, and clear or close
    /// is sent after them.
    /// </summary>
    private void CaptureCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        // Uses captureView without a null check, so SetCaptureView must come before the box is
        // toggled, even by RefreshState or ResetState.
        DeviceController device = this.captureView.GetDevice();
        if (device == null)
        {
            return;
        }

        // The sweep flag follows the box's new state, true when checked.
        device.SetSweepEnabled(GetCaptureEnabled());
        this.OnCaptureToggled(new System.EventArgs());
        if (this.GetCaptureEnabled())
        {
            // The analytics event is recorded only when capture is turned on.
            TraceLog.AppendRequest(AnalyticsEvent.REMOTE_SCREEN_CAPTURE, string.Empty);
            // Turning capture on sends a clear to the device.
            device.SendClear();
        }
        else
        {
            // Turning capture off sends a close instead.
            device.SendClose();
        }
    }

    /// <summary>
    /// It also fires when RefreshState copies the view's flag into the box. Invalidate makes the
    /// view repaint with the new setting.
    /// </summary>
    private void HighlightCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        this.captureView.SetHighlight(this.HighlightCheckBox.Checked);
        this.captureView.Invalidate();
    }
    /// <summary>
    /// Unlike the highlight and overlay boxes, this does not invalidate the view. Listeners are
    /// notified instead.
    /// </summary>
    private void ShowCursorCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        // It also fires from RefreshState's copy, so listeners can be notified even when the user
        // did nothing.
        this.captureView.SetShowCursor(this.ShowCursorCheckBox.Checked);
        this.OnShowCursorChanged(new System.EventArgs());
    }

    /// <summary>
    /// Disposes the designer container only when disposing is true and it exists, then lets the
    /// base release the child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The count handler writes back the index the device kept, which re-raises ValueChanged only
    /// when the two differ. Interval is limited to 1..12 and both up-downs start at 2.
    /// </summary>
    private void InitializeComponent()
    {
        this.groupBox = new ResizableGroupBox();
        this.CaptureCheckBox = new CheckBox();
        this.OverlayCheckBox = new CheckBox();
        this.CountUpDown = new NumericUpDown();
        this.HighlightCheckBox = new CheckBox();
        this.IntervalUpDown = new NumericUpDown();
        this.ShowCursorCheckBox = new CheckBox();
        this.SizeLabel = new Label();
        this.CountLabel = new Label();
        this.IntervalLabel = new Label();
        this.ResetButton = new Button();
        this.groupBox.SuspendLayout();
        this.CountUpDown.BeginInit();
        this.IntervalUpDown.BeginInit();
        base.SuspendLayout();
        this.groupBox.AutoSize = true;
        this.groupBox.Controls.Add(this.CaptureCheckBox);
        this.groupBox.Controls.Add(this.OverlayCheckBox);
        this.groupBox.Controls.Add(this.CountUpDown);
        this.groupBox.Controls.Add(this.HighlightCheckBox);
        this.groupBox.Controls.Add(this.IntervalUpDown);
        this.groupBox.Controls.Add(this.ShowCursorCheckBox);
        this.groupBox.Controls.Add(this.SizeLabel);
        this.groupBox.Controls.Add(this.CountLabel);
        this.groupBox.Controls.Add(this.IntervalLabel);
        this.groupBox.Controls.Add(this.ResetButton);
        this.groupBox.Font = new Font(ResourceStrings.GetString(23383205), 8.25f);
        this.groupBox.Location = new Point(0, 0);
        this.groupBox.MaximumSize = new Size(369, 116);
        this.groupBox.Name = ResourceStrings.GetString(23390819);
        this.groupBox.Size = new Size(369, 116);
        this.groupBox.TabIndex = 56;
        this.groupBox.TabStop = false;
        this.groupBox.Text = ResourceStrings.GetString(23390785);
        this.CaptureCheckBox.AutoSize = true;
        this.CaptureCheckBox.Font = new Font(ResourceStrings.GetString(23383205), 8.25f, FontStyle.Bold);
        this.CaptureCheckBox.Location = new Point(9, 25);
        this.CaptureCheckBox.MinimumSize = new Size(60, 0);
        this.CaptureCheckBox.Name = ResourceStrings.GetString(23390776);
        this.CaptureCheckBox.Size = new Size(153, 17);
        this.CaptureCheckBox.TabIndex = 14;
        this.CaptureCheckBox.Text = ResourceStrings.GetString(23390740);
        this.CaptureCheckBox.UseVisualStyleBackColor = true;
        this.CaptureCheckBox.CheckedChanged += this.CaptureCheckBox_CheckedChanged;
        this.OverlayCheckBox.AutoSize = true;
        this.OverlayCheckBox.Location = new Point(250, 82);
        this.OverlayCheckBox.Name = ResourceStrings.GetString(23390728);
        this.OverlayCheckBox.Size = new Size(92, 17);
        this.OverlayCheckBox.TabIndex = 54;
        this.OverlayCheckBox.Text = ResourceStrings.GetString(23391203);
        this.OverlayCheckBox.UseVisualStyleBackColor = true;
        this.OverlayCheckBox.CheckedChanged += delegate (object sender, EventArgs e)
        {
            this.captureView.SetOverlay(OverlayCheckBox.Checked);
            this.captureView.Invalidate();
        };
        this.CountUpDown.AutoSize = true;
        this.CountUpDown.Font = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Italic, GraphicsUnit.Point, 0);
        this.CountUpDown.Location = new Point(60, 52);
        this.CountUpDown.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
        this.CountUpDown.Name = ResourceStrings.GetString(23391199);
        this.CountUpDown.Size = new Size(87, 23);
        this.CountUpDown.TabIndex = 51;
        this.CountUpDown.TextAlign = HorizontalAlignment.Center;
        this.CountUpDown.Value = new decimal(new int[] { 2, 0, 0, 0 });
        this.CountUpDown.ValueChanged += delegate (object sender, EventArgs e)
        {
            DeviceController device = this.captureView.GetDevice();
            if (device == null)
            {
                return;
            }
            device.SetCursorIndex((ushort)this.CountUpDown.Value);
            this.CountUpDown.Value = (decimal)device.GetCursorIndex();
            if (device.GetLimits().PeekNextIndex() > 0)
            {
                this.captureView.Invalidate();
            }
        };
        this.HighlightCheckBox.AutoSize = true;
        this.HighlightCheckBox.Location = new Point(250, 53);
        this.HighlightCheckBox.Name = ResourceStrings.GetString(23391178);
        this.HighlightCheckBox.Size = new Size(87, 17);
        this.HighlightCheckBox.TabIndex = 54;
        this.HighlightCheckBox.Text = ResourceStrings.GetString(23391137);
        this.HighlightCheckBox.UseVisualStyleBackColor = true;
        this.HighlightCheckBox.CheckedChanged += this.HighlightCheckBox_CheckedChanged;
        this.IntervalUpDown.AutoSize = true;
        this.IntervalUpDown.Font = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Italic, GraphicsUnit.Point, 0);
        this.IntervalUpDown.Location = new Point(60, 81);
        this.IntervalUpDown.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
        this.IntervalUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.IntervalUpDown.Name = ResourceStrings.GetString(23391134);
        this.IntervalUpDown.Size = new Size(87, 23);
        this.IntervalUpDown.TabIndex = 17;
        this.IntervalUpDown.TextAlign = HorizontalAlignment.Center;
        this.IntervalUpDown.Value = new decimal(new int[] { 2, 0, 0, 0 });
        this.IntervalUpDown.ValueChanged += this.IntervalUpDown_ValueChanged;
        this.ShowCursorCheckBox.AutoSize = true;
        this.ShowCursorCheckBox.Location = new Point(250, 38);
        this.ShowCursorCheckBox.Name = ResourceStrings.GetString(23391116);
        this.ShowCursorCheckBox.Size = new Size(86, 17);
        this.ShowCursorCheckBox.TabIndex = 54;
        this.ShowCursorCheckBox.Text = ResourceStrings.GetString(23391096);
        this.ShowCursorCheckBox.UseVisualStyleBackColor = true;
        this.ShowCursorCheckBox.CheckedChanged += this.ShowCursorCheckBox_CheckedChanged;
        this.SizeLabel.AutoSize = true;
        this.SizeLabel.Font = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.SizeLabel.Location = new Point(153, 83);
        this.SizeLabel.Name = ResourceStrings.GetString(23391062);
        this.SizeLabel.Size = new Size(82, 16);
        this.SizeLabel.TabIndex = 50;
        this.SizeLabel.Text = ResourceStrings.GetString(23391040);
        this.SizeLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.CountLabel.AutoSize = true;
        this.CountLabel.Font = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.CountLabel.Location = new Point(6, 54);
        this.CountLabel.Name = ResourceStrings.GetString(23391037);
        this.CountLabel.Size = new Size(51, 16);
        this.CountLabel.TabIndex = 52;
        this.CountLabel.Text = ResourceStrings.GetString(23391007);
        this.CountLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.IntervalLabel.AutoSize = true;
        this.IntervalLabel.Font = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.IntervalLabel.Location = new Point(6, 83);
        this.IntervalLabel.Name = ResourceStrings.GetString(23390978);
        this.IntervalLabel.Size = new Size(40, 16);
        this.IntervalLabel.TabIndex = 50;
        this.IntervalLabel.Text = ResourceStrings.GetString(23390438);
        this.IntervalLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.ResetButton.AutoSize = true;
        this.ResetButton.Location = new Point(153, 49);
        this.ResetButton.Name = ResourceStrings.GetString(23390443);
        this.ResetButton.Size = new Size(104, 26);
        this.ResetButton.TabIndex = 53;
        this.ResetButton.Text = ResourceStrings.GetString(23390401);
        this.ResetButton.UseVisualStyleBackColor = true;
        this.ResetButton.Click += delegate (object sender, EventArgs e)
        {
            this.OnResetRequested(new System.EventArgs());
        };
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.AutoSize = true;
        base.Controls.Add(this.groupBox);
        base.Name = ResourceStrings.GetString(23390396);
        base.Size = new Size(372, 119);
        this.groupBox.ResumeLayout(false);
        this.groupBox.PerformLayout();
        this.CountUpDown.EndInit();
        this.IntervalUpDown.EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
