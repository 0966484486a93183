/*
 * A WinForms user control that edits a device's sweep settings in one of two modes chosen by
 * UsesLimitBoxes: numeric start and stop limits typed into text boxes, or two eight-entry combo
 * selections that map to a range code and a unit code plus two flags. SetModel must run before
 * anything else touches the device, because UpdateState, LoadFromModel and the commit path use it
 * without a null check. LoadFromModel copies device values into the controls, UpdateState decides
 * which pair of controls is shown and enabled, and CommitPowerSetting writes the controls back
 * through ApplySettingsToDevice when the start button is confirmed or a limit box loses focus.
 * Outcomes leave through three handler lists (applied, cleared and error), each changed with a
 * lock-free compare-and-swap loop. StartButton_Click and the focus-leave handlers catch
 * exceptions, and all but StepsBox_Leave pass them to the error list.
 */
#pragma warning disable

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

/// <summary>
/// Control to manage Sweep Configuration
/// </summary>
internal sealed class SweepControl : System.Windows.Forms.UserControl {
    /// <summary>
    /// Start value is shown in TextBox
    /// </summary>
    internal System.Windows.Forms.TextBox UpperLimitBox;
    /// <summary>
    /// Stop value is shown in TextBox
    /// </summary>
    internal TextBox LowerLimitBox;
    /// <summary>
    /// Device whose settings are edited
    /// </summary>
    private DeviceController device;
    /// <summary>
    /// Invocation list behind AddApplied and RemoveApplied; OnApplied calls it only after a
    /// confirmed, successful commit.
    /// </summary>
    private EventHandler applied;
    /// <summary>
    /// Invocation list behind AddCleared and RemoveCleared, raised by the reset button after
    /// tracking is switched off on the device.
    /// </summary>
    private EventHandler cleared;
    /// <summary>
    /// Invocation list behind AddError and RemoveError; its handlers receive a TextEventArgs passed
    /// as plain EventArgs and must cast it to read the message.
    /// </summary>
    private EventHandler error;
    /// <summary>
    /// Container of the control's components
    /// </summary>
    private IContainer components;
    /// <summary>
    /// Parent of every child control, including the two limit boxes that InitializeLimitBoxes adds
    /// after the designer code has run.
    /// </summary>
    private LayoutGroupBox groupBox;
    /// <summary>
    /// Holds the device's maximum sample count as text; CommitPowerSetting parses it as UInt16, so
    /// text that is not a whole number from 0 to 65535 throws there.
    /// </summary>
    internal TextBox PowerBox;
    internal Label PowerLabel;
    /// <summary>
    /// Selection of the stop value
    /// </summary>
    internal System.Windows.Forms.ComboBox LowerCombo;
    /// <summary>
    /// Label of the stop value selection
    /// </summary>
    internal System.Windows.Forms.Label LowerLabel;
    /// <summary>
    /// Applies the settings to the device
    /// </summary>
    internal System.Windows.Forms.Button StartButton;
    /// <summary>
    /// Enabled and disabled together with the other editing controls in SetEditingEnabled.
    /// </summary>
    internal Label StepsLabel;
    /// <summary>
    /// Editable only in limit mode. In combo mode it is read-only and shows the difference between
    /// the two combo indexes.
    /// </summary>
    internal TextBox StepsBox;
    /// <summary>
    /// Stops the sweep on the device
    /// </summary>
    internal System.Windows.Forms.Button ResetButton;
    /// <summary>
    /// Selection of the start value
    /// </summary>
    internal System.Windows.Forms.ComboBox UpperCombo;
    /// <summary>
    /// Label of the start value selection
    /// </summary>
    internal System.Windows.Forms.Label UpperLabel;
    /// <summary>
    /// Created inside components, so Dispose releases it through that container.
    /// </summary>
    private ToolTip toolTip;

    /// <summary>
    /// Initializes a new instance of the <see cref="SweepControl"/> class.
    /// </summary>
    public SweepControl() {
        // InitializeLimitBoxes reads UpperCombo, LowerCombo, StartButton, ResetButton, toolTip and
        // groupBox, which exist only after InitializeComponent has run, so this order must be
        // kept.
        InitializeComponent();
        InitializeLimitBoxes();
    }

    /// <summary>
    /// Sets the device handled by the GUI-object.
    /// </summary>
    /// <param name="controller">The device to be referred to.</param>
    public void SetModel(DeviceController controller) {
        // Stored without a null check, and UpdateState below dereferences it at once, so a null
        // controller throws here.
        device = controller;
        // Brings visibility and enabled states in line with the new device but does not load its
        // values; LoadFromModel does that.
        UpdateState();
    }

    /// <summary>
    /// Initializes the dynamic GUI-components.
    /// </summary>
    private void InitializeLimitBoxes() {
        // Both limit boxes take the place and size of the combos they replace. This one sits at
        // the upper combo's left edge and the start button's top (61, 22 with the designer
        // layout), and the lower one sits at (61, 51). UpdateState shows one pair or the other,
        // never both.
        UpperLimitBox = new System.Windows.Forms.TextBox();
        UpperLimitBox.BackColor = System.Drawing.Color.RoyalBlue;
        UpperLimitBox.Font = new System.Drawing.Font(ResourceStrings.GetString(23381877), 14.25f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
        UpperLimitBox.ForeColor = System.Drawing.Color.White;
        UpperLimitBox.Location = new System.Drawing.Point(UpperCombo.Left, StartButton.Top);
        UpperLimitBox.Name = ResourceStrings.GetString(23395086);
        UpperLimitBox.Size = UpperCombo.Size;
        UpperLimitBox.TabIndex = 22;
        UpperLimitBox.Visible = false;
        // Tag is false here; SetEditingEnabled sets it to true when it enables the box and back to
        // false when it disables it.
        UpperLimitBox.Tag = false;
        UpperLimitBox.Text = ResourceStrings.GetString(23394530);
        UpperLimitBox.TextAlign = HorizontalAlignment.Center;
        this.toolTip.SetToolTip(UpperLimitBox, ResourceStrings.GetString(23394517));
        UpperLimitBox.WordWrap = false;
        // Leaving either limit box commits all settings to the device, not just the value in that
        // box.
        UpperLimitBox.Leave += new System.EventHandler(this.LimitBox_Leave);
        LowerLimitBox = new System.Windows.Forms.TextBox();
        LowerLimitBox.BackColor = System.Drawing.Color.RoyalBlue;
        LowerLimitBox.Font = new System.Drawing.Font(ResourceStrings.GetString(23381877), 14.25f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
        LowerLimitBox.ForeColor = System.Drawing.Color.White;
        LowerLimitBox.Location = new System.Drawing.Point(LowerCombo.Left, ResetButton.Top);
        LowerLimitBox.Name = ResourceStrings.GetString(23394463);
        LowerLimitBox.Size = LowerCombo.Size;
        LowerLimitBox.TabIndex = 22;
        LowerLimitBox.Visible = false;
        LowerLimitBox.Tag = false;
        LowerLimitBox.Text = ResourceStrings.GetString(23394530);
        LowerLimitBox.TextAlign = HorizontalAlignment.Center;
        this.toolTip.SetToolTip(LowerLimitBox, ResourceStrings.GetString(23394420));
        LowerLimitBox.WordWrap = false;
        LowerLimitBox.Leave += new System.EventHandler(this.LimitBox_Leave);
        groupBox.Controls.Add(this.UpperLimitBox);
        groupBox.Controls.Add(this.LowerLimitBox);
    }

    /// <summary>
    /// Attaches a new event handler to our settings applied event.
    /// </summary>
    public void AddApplied(System.EventHandler handler) {
        // Lock-free add. It reads the list, builds the combined delegate, and swaps it in only if
        // the field still holds the list that was read. If another thread changed the field in the
        // meantime, CompareExchange returns that newer list and the loop retries on it, so no
        // concurrent addition is lost.
        EventHandler updated;
        EventHandler current = this.applied;
        System.EventHandler original;
        do {
            original = current;
            updated = (EventHandler)System.Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.applied, updated, original);
        }
        while ((object)current != (object)original);
    }

    /// <summary>
    /// Detaches an event handler from our settings applied event.
    /// </summary>
    public void RemoveApplied(System.EventHandler handler) {
        // Same compare-and-swap retry as AddApplied, using Delegate.Remove. Removing a handler
        // that is not in the list leaves the list as it was.
        EventHandler updated;
        EventHandler current = this.applied;
        System.EventHandler original;
        do {
            original = current;
            updated = (EventHandler)System.Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.applied, updated, original);
        }
        while ((object)current != (object)original);
    }

    /// <summary>
    /// Fires our settings applied event.
    /// </summary>
    private void OnApplied(System.EventArgs e) {
        if ((this.applied != null)) {
            this.applied(this, e);
        }
    }

    /// <summary>
    /// Attaches a new event handler to our cleared event.
    /// </summary>
    public void AddCleared(System.EventHandler handler) {
        EventHandler updated;
        EventHandler current = this.cleared;
        System.EventHandler original;
        do {
            original = current;
            updated = (EventHandler)System.Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.cleared, updated, original);
        }
        while ((object)current != (object)original);
    }

    /// <summary>
    /// Detaches an event handler from our cleared event.
    /// </summary>
    public void RemoveCleared(System.EventHandler handler) {
        EventHandler updated;
        EventHandler current = this.cleared;
        System.EventHandler original;
        do {
            original = current;
            updated = (EventHandler)System.Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.cleared, updated, original);
        }
        while ((object)current != (object)original);
    }

    /// <summary>
    /// Fires our cleared event.
    /// </summary>
    private void OnCleared(System.EventArgs e) {
        if ((this.cleared != null)) {
            this.cleared(this, e);
        }
    }

    /// <summary>
    /// Attaches a new event handler to our error messages event.
    /// </summary>
    public void AddError(System.EventHandler handler) {
        // Same compare-and-swap pattern, here for the error list that ReportError raises.
        EventHandler updated;
        EventHandler current = this.error;
        System.EventHandler original;
        do {
            original = current;
            updated = (EventHandler)System.Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.error, updated, original);
        }
        while ((object)current != (object)original);
    }

    /// <summary>
    /// Detaches an event handler from our error messages event.
    /// </summary>
    public void RemoveError(System.EventHandler handler) {
        EventHandler updated;
        EventHandler current = this.error;
        System.EventHandler original;
        do {
            original = current;
            updated = (EventHandler)System.Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.error, updated, original);
        }
        while ((object)current != (object)original);
    }

    /// <summary>
    /// Fires our error messages event.
    /// </summary>
    private void OnError(TextEventArgs e) {
        if ((this.error != null)) {
            this.error(this, e);
        }
    }

    /// <summary>
    /// Attaches this control to its group box and updates the layout.
    /// </summary>
    public void Attach() {
        // Hands this control to the group box's own layout logic, then asks the group box to lay
        // itself out again.
        groupBox.layoutPanel = this;
        groupBox.UpdateLayout();
    }

    /// <summary>
    /// Defines whether the start and stop text boxes are used
    /// </summary>
    /// <returns>True if start/stop values are shown</returns>
    private bool UsesLimitBoxes() {
        // True only when a target model is set and the device reports a connection. This single
        // test picks between text limits and combo selections across UpdateState, LoadFromModel,
        // UpdateStepOptions, SetEditingEnabled, StepsBox_Leave and ApplySettingsToDevice.
        return (this.device.GetTargetModel() != DeviceController.DeviceModel.MODEL_NONE) && this.device.IsConnected2();
    }

    /// <summary>
    /// Updates the GUI's configuration by reference to the hardware's.
    /// </summary>
    public void UpdateState() {
        // Offline, every child of the group box is disabled and visibility is left as it was.
        // Online, the pair of controls that matches the mode is shown and the other pair is
        // hidden.
        if (this.device.IsDeviceOnline()) {
            if (UsesLimitBoxes()) {
                if (this.UpperCombo.Visible) {
                    this.UpperCombo.Visible = false;
                    this.LowerCombo.Visible = false;
                }
                if (!this.UpperLimitBox.Visible) {
                    this.UpperLimitBox.Visible = true;
                    this.LowerLimitBox.Visible = true;
                }
            } else {
                if (!this.UpperCombo.Visible) {
                    this.UpperCombo.Visible = true;
                    this.LowerCombo.Visible = true;
                }
                if (this.UpperLimitBox.Visible) {
                    this.UpperLimitBox.Visible = false;
                    this.LowerLimitBox.Visible = false;
                }
            }
            // Editing, and the start button, are allowed only while the device has no calibration.
            bool editable = !this.device.HasCalibration();
            SetEditingEnabled(editable);
            if ((this.StartButton.Enabled != editable)) {
                this.StartButton.Enabled = editable;
            }
            // Reset is enabled only in the amplitude-sweep generator mode and only with a
            // calibration present, so it is never enabled while the start button is.
            bool canReset = ((device.GetOperatingMode() == DeviceController.OperatingMode.MODE_GEN_SWEEP_AMP) 
                        && this.device.HasCalibration());
            if ((this.ResetButton.Enabled != canReset)) {
                this.ResetButton.Enabled = canReset;
            }
        } else {
            groupBox.SetChildrenEnabled(false);
        }
        // Runs in both branches, so the text box colours always follow the enabled states just
        // set.
        RefreshTextColors();
    }

    /// <summary>
    /// Refreshes the visual appearance of the GUI.
    /// </summary>
    public void RefreshTextColors() {
        ApplyTextBoxColors(this.StepsBox);
        ApplyTextBoxColors(this.PowerBox);
        // Hidden limit boxes keep whatever colours they had before.
        if (this.UpperLimitBox.Visible) {
            ApplyTextBoxColors(this.UpperLimitBox);
            ApplyTextBoxColors(this.LowerLimitBox);
        }
    }

    /// <summary>
    /// Updates the GUI with the device's settings.
    /// </summary>
    public void LoadFromModel() {
        // The sample count is loaded in both modes; only the limit or combo fields depend on the
        // mode.
        PowerBox.Text = this.device.GetMaxSampleCount().ToString();
        if (UsesLimitBoxes()) {
            this.UpperLimitBox.Text = this.device.GetSpread().ToString(ResourceStrings.GetString(23383595));
            this.LowerLimitBox.Text = this.device.GetSpreadFactor().ToString(ResourceStrings.GetString(23383595));
            // Passing -1 makes CalculateSteps use the device's own step size instead of a
            // requested count.
            this.StepsBox.Text = this.CalculateSteps(-1).ToString();
        } else {
            if (device.IsLocked2()) {
                // Combo indexes 0–3 stand for the range code with the lock flag off, and 4–7 for
                // the same codes with the flag on. ApplySettingsToDevice decodes them the same
                // way, so the two must change together. Setting SelectedIndex fires
                // UpperCombo_SelectedIndexChanged, which may also move LowerCombo.
                this.UpperCombo.SelectedIndex = 4 + this.device.GetRangeCode();
            } else {
                this.UpperCombo.SelectedIndex = this.device.GetRangeCode();
            }
            // Same 0–3 / 4–7 layout for the unit code and the calibration flag. This assignment
            // fires LowerCombo_SelectedIndexChanged, which may pull UpperCombo down.
            if (device.IsCalibrated2()) {
                this.LowerCombo.SelectedIndex = 4 + this.device.GetUnitCode();
            } else {
                this.LowerCombo.SelectedIndex = this.device.GetUnitCode();
            }
            UpdateStepOptions();
        }
    }

    /// <summary>
    /// Fills the selections with the values of the device's calibration table.
    /// </summary>
    public void UpdateStepOptions() {
        try {
            if ((this.device != null) && this.device.IsDeviceOnline() && UsesLimitBoxes()) {
                CalibrationTable table = this.device.GetCalibration3();
                double level = this.device.GetAdjustedThresholdHigh();
                // The combos are rebuilt only when the calibration table has entries and the
                // adjusted high threshold lies within the device's base level and upper limit,
                // inclusive.
                if ((table.GetEntryCount() > 0 && level >= this.device.GetBaseLevel() && level <= this.device.GetUpperLimit())) {
                    // Clearing the items resets the selections, so both indexes are saved first
                    // and restored after the lists are filled again.
                    int startIndex = this.UpperCombo.SelectedIndex;
                    int stopIndex = this.LowerCombo.SelectedIndex;
                    double[] values = table.GetStepValues(level);
                    if (values != null) {
                        this.UpperCombo.Items.Clear();
                        this.LowerCombo.Items.Clear();
                        foreach (double value in values) {
                            this.UpperCombo.Items.Add(value.ToString(ResourceStrings.GetString(23394367)) + ResourceStrings.GetString(23394342));
                            this.LowerCombo.Items.Add(value.ToString(ResourceStrings.GetString(23394367)) + ResourceStrings.GetString(23394342));
                        }
                    }
                    // If the new step list is shorter than the saved index, this assignment
                    // throws; the catch below reports the exception on the error list.
                    this.UpperCombo.SelectedIndex = startIndex;
                    this.LowerCombo.SelectedIndex = stopIndex;
                }
            }
        } catch (System.Exception ex) {
            ReportError(ex.ToString());
        }
    }

    /// <summary>
    /// Configures the hardware in accordance with the GUI's attributes.
    /// </summary>
    public void CommitPowerSetting() {
        // Device limits or codes are written first. A bad sample count therefore throws only after
        // those settings have already reached the device.
        ApplySettingsToDevice();
        this.device.SetMaxSampleCount(System.Convert.ToUInt16(this.PowerBox.Text));
    }

    /// <summary>
    /// Fires an error message event.
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReportError(string message) {
        this.OnError(new TextEventArgs(message));
    }

    /// <summary>
    /// Sends the set GEN Power command after confirmation.
    /// </summary>
    /// <param name="sender">The object from which the Call is made.</param>
    /// <param name="e">Ignored.</param>
    private void StartButton_Click(object sender, System.EventArgs e) {
        // Nothing is logged or sent unless the user confirms with OK.
        if ((System.Windows.Forms.DialogResult.Cancel == System.Windows.Forms.MessageBox.Show(ResourceStrings.GetString(23394348), ResourceStrings.GetString(23394787), System.Windows.Forms.MessageBoxButtons.OKCancel))) {
            return;
        }
        try {
            TraceLog.AppendRequest(AnalyticsEvent.SET_GEN_POWER, ResourceStrings.GetString(23394752));
            this.CommitPowerSetting();
            // Applied handlers run only if the commit above did not throw.
            this.OnApplied(new System.EventArgs());
        } catch (System.Exception ex) {
            this.ReportError(ex.ToString());
        }
    }

    /// <summary>
    /// Invoked when the power box leaves focus.
    /// </summary>
    /// <param name="sender">The object from which the Call is made.</param>
    /// <param name="e">Ignored.</param>
    private void PowerBox_Leave(object sender, System.EventArgs e) {
        try {
            // The box accepts up to five characters. A negative value is replaced with the default
            // text, a value above 50000 with a second resource text, and text that is not a number
            // is reported and replaced with the default.
            int level = System.Convert.ToInt32(this.PowerBox.Text);
            if (level < 0) {
                this.PowerBox.Text = ResourceStrings.GetString(23371428);
            } else {
                if (level > 50000) {
                    this.PowerBox.Text = ResourceStrings.GetString(23394736);
                }
            }
        } catch (System.Exception ex) {
            this.ReportError(ex.ToString());
            this.PowerBox.Text = ResourceStrings.GetString(23371428);
        }
    }

    /// <summary>
    /// Occurs when the stop selection is changed.
    /// </summary>
    /// <param name="sender">The object from which the Call is made.</param>
    /// <param name="e">Ignored.</param>
    private void LowerCombo_SelectedIndexChanged(object sender, System.EventArgs e) {
        // Index 0 is not allowed as a stop selection and is moved to 1. That assignment re-enters
        // this handler with index 1.
        if ((this.LowerCombo.SelectedIndex == 0)) {
            this.LowerCombo.SelectedIndex = (this.LowerCombo.SelectedIndex + 1);
        }
        // Keeps the start index strictly below the stop index. For example, with start at 3 and
        // stop changed to 2, start becomes 1 and the steps box shows 1.
        if ((this.LowerCombo.SelectedIndex <= this.UpperCombo.SelectedIndex)) {
            this.UpperCombo.SelectedIndex = (this.LowerCombo.SelectedIndex - 1);
        }
        int sweepRange = (this.LowerCombo.SelectedIndex - this.UpperCombo.SelectedIndex);
        this.StepsBox.Text = sweepRange.ToString();
    }

    /// <summary>
    /// Occurs when the start selection is changed.
    /// </summary>
    /// <param name="sender">The object from which the Call is made.</param>
    /// <param name="e">Ignored.</param>
    private void UpperCombo_SelectedIndexChanged(object sender, System.EventArgs e) {
        // The last entry, index 7, is not allowed as a start selection and is moved to 6, which
        // always leaves room for a stop index above it.
        if ((this.UpperCombo.SelectedIndex == 7)) {
            this.UpperCombo.SelectedIndex = (this.UpperCombo.SelectedIndex - 1);
        }
        // Pushes the stop index above the start index. For example, with stop at 4 and start
        // changed to 5, stop becomes 6 and the steps box shows 1.
        if ((this.UpperCombo.SelectedIndex >= this.LowerCombo.SelectedIndex)) {
            this.LowerCombo.SelectedIndex = (this.UpperCombo.SelectedIndex + 1);
        }
        int range = (this.LowerCombo.SelectedIndex - this.UpperCombo.SelectedIndex);
        this.StepsBox.Text = range.ToString();
    }

    /// <summary>
    /// Changes the access to configuration controls.
    /// </summary>
    /// <param name="enabled">True to allow access, or otherwise.</param>
    private void SetEditingEnabled(bool enabled) {
        // UpperLabel's state stands in for the whole group of labels, the steps box and the power
        // box, which are switched only when it differs.
        if ((this.UpperLabel.Enabled != enabled)) {
            this.UpperLabel.Enabled = enabled;
            this.LowerLabel.Enabled = enabled;
            this.StepsLabel.Enabled = enabled;
            this.StepsBox.Enabled = enabled;
            this.PowerLabel.Enabled = enabled;
            this.PowerBox.Enabled = enabled;
        }
        // In limit mode the step count can be typed and the combos are forced off. In combo mode
        // the step count is derived from the combos, so the box becomes read-only and the limit
        // boxes are forced off.
        if (UsesLimitBoxes()) {
            if (StepsBox.ReadOnly) {
                StepsBox.ReadOnly = false;
            }
            if ((this.UpperLimitBox.Enabled != enabled)) {
                this.UpperLimitBox.Enabled = enabled;
                this.LowerLimitBox.Enabled = enabled;
                this.UpperLimitBox.Tag = true;
                this.LowerLimitBox.Tag = true;
            }
            if (this.UpperCombo.Enabled) {
                this.UpperCombo.Enabled = false;
                this.LowerCombo.Enabled = false;
                this.UpperCombo.Tag = false;
                this.LowerCombo.Tag = false;
            }
        } else {
            if (!StepsBox.ReadOnly) {
                StepsBox.ReadOnly = true;
            }
            if ((this.UpperCombo.Enabled != enabled)) {
                this.UpperCombo.Enabled = enabled;
                this.LowerCombo.Enabled = enabled;
                this.UpperCombo.Tag = true;
                this.LowerCombo.Tag = true;
            }
            if (this.UpperLimitBox.Enabled) {
                this.UpperLimitBox.Enabled = false;
                this.LowerLimitBox.Enabled = false;
                this.UpperLimitBox.Tag = false;
                this.LowerLimitBox.Tag = false;
            }
        }
    }

    /// <summary>
    /// Sets the properties of a TextBox dynamically depending whether edition is currently allowed.
    /// </summary>
    /// <param name="box">The target text box</param>
    private void ApplyTextBoxColors(System.Windows.Forms.TextBox box) {
        // Enabled boxes get RoyalBlue on White, disabled ones LightBlue on DarkBlue. A null or
        // disposed box is skipped.
        if (((box != null) && !box.IsDisposed)) {
            if (box.Enabled) {
                box.BackColor = System.Drawing.Color.RoyalBlue;
                box.ForeColor = System.Drawing.Color.White;
            } else {
                box.BackColor = System.Drawing.Color.LightBlue;
                box.ForeColor = System.Drawing.Color.DarkBlue;
            }
        }
    }

    /// <summary>
    /// Calculates the number of steps between the start and stop values.
    /// </summary>
    /// <param name="steps">The requested number of steps, or a non-positive value to use the device's step size.</param>
    /// <returns>The resulting number of steps.</returns>
    private int CalculateSteps(int steps) {
        // The span runs from the start limit (spread) to the stop limit (spread factor).
        double span = device.GetSpreadFactor() - device.GetSpread();
        double stepSize = device.GetVariance();
        // A positive request sets the step size to span / steps. Otherwise the device's variance
        // is used as the step size.
        if (steps > 0) {
            stepSize = span / steps;
        }
        // The count comes from the normalized step size, so it can differ from the request. With a
        // span of 10 and 3 steps requested: 3.333 normalizes to 3.25, and 10 / 3.25 rounds to 3.
        // With 7 requested: 1.4286 normalizes to 1.5, and 10 / 1.5 ≈ 6.67 rounds to 7.
        return (short)System.Math.Round(span / NormalizeStepSize(stepSize));
    }

    /// <summary>
    /// Limits the step size and rounds its fraction to quarters.
    /// </summary>
    /// <param name="stepSize">The step size.</param>
    /// <returns>The normalized step size.</returns>
    private double NormalizeStepSize(double stepSize) {
        // The step size is clamped to the range 0.25 to 60.
        if (stepSize < 0.25) {
            stepSize = 0.25;
        }
        if (stepSize > 60d) {
            stepSize = 60f;
        }
        double fraction = System.Math.Abs(stepSize - System.Math.Truncate(stepSize));
        // A fraction of 0.01 or more is rounded to the nearest quarter; a smaller fraction is kept
        // as it is. For example, 2.6 gives 2.5 (0.6 × 4 = 2.4, which rounds to 2), 2.9 gives 3.0
        // (3.6 rounds to 4, so the quarter count becomes 1.0), and 2.005 stays 2.005.
        if ((fraction >= 0.01)) {
            fraction = System.Math.Round(4 * fraction);
            fraction = fraction / 4;
        }
        stepSize = System.Math.Truncate(stepSize) + fraction;
        return stepSize;
    }

    /// <summary>
    /// Recalculates the number of steps when the steps box loses focus.
    /// </summary>
    /// <param name="sender">The object from which the Call is made.</param>
    /// <param name="e">Ignored.</param>
    private void StepsBox_Leave(object sender, System.EventArgs e) {
        // Only limit mode recalculates. The typed count is replaced by the count the normalized
        // step size actually yields. Text that cannot be parsed as a short is silently ignored and
        // left in the box.
        if (UsesLimitBoxes()) {
            try {
                short q = System.Convert.ToInt16(this.StepsBox.Text.Trim());
                int swhs = this.CalculateSteps(q);
                this.StepsBox.Text = swhs.ToString();
            } catch {
            }
        }
    }

    /// <summary>
    /// Commits the settings when a limit box loses focus.
    /// </summary>
    /// <param name="sender">The object from which the Call is made.</param>
    /// <param name="e">Ignored.</param>
    private void LimitBox_Leave(object sender, System.EventArgs e) {
        try {
            // Commits every setting, including the sample count. An error such as a bad power box
            // value is reported rather than thrown.
            this.CommitPowerSetting();
        } catch (System.Exception ex) {
            this.ReportError(ex.ToString());
        }
    }

    /// <summary>
    /// Configures the device in accordance with the settings provided within the GUI.
    /// </summary>
    private void ApplySettingsToDevice() {
        if (this.UsesLimitBoxes()) {
            // If the text cannot be parsed, the device's current limit is kept. Two error messages
            // are raised, one with the bad text and one with the exception.
            double start = this.device.GetSpread();
            try {
                start = System.Convert.ToDouble(this.UpperLimitBox.Text);
            } catch (System.Exception ex) {
                this.ReportError(ResourceStrings.GetString(23394724) + this.UpperLimitBox.Text);
                this.ReportError(ex.ToString());
            }
            double stop = this.device.GetSpreadFactor();
            try {
                stop = System.Convert.ToDouble(this.LowerLimitBox.Text);
            } catch (System.Exception ex) {
                this.ReportError(ResourceStrings.GetString(23394705) + this.LowerLimitBox.Text);
                this.ReportError(ex.ToString());
            }
            bool clamped = false;
            // Both limits are passed through the device's clamp first. A stop limit of -60 or
            // below is then raised to -59, and the start limit is forced at least 1 below the stop
            // limit; for example, start -20 and stop -30 become start -31 and stop -30.
            start = this.device.ClampPower(start, false, out clamped);
            stop = this.device.ClampPower(stop, false, out clamped);
            if ((stop <= -60)) {
                stop = -59;
            }
            if ((start >= stop)) {
                start = (stop - 1);
            }
            this.device.SetSpread(start);
            this.device.SetSpreadFactor(stop);
            // The limits are already stored on the device before this parse, so non-numeric text
            // in the steps box throws with the new limits in place. A count of 0 makes span /
            // steps infinite, which NormalizeStepSize clamps to 60.
            double steps = System.Convert.ToDouble(this.StepsBox.Text.Trim());
            this.device.SetVariance(this.NormalizeStepSize((this.device.GetSpreadFactor() - this.device.GetSpread()) / steps));
            // Writes the clamped values back, so the boxes show what the device now holds.
            this.UpperLimitBox.Text = start.ToString(ResourceStrings.GetString(23383595));
            this.LowerLimitBox.Text = stop.ToString(ResourceStrings.GetString(23383595));
        } else {
            // Reverses the encoding used in LoadFromModel: indexes 0–3 clear the lock flag and 4–7
            // set it, and the range code is the index modulo the group of four. An index outside
            // 0–7, such as -1 with nothing selected, changes nothing.
            switch (this.UpperCombo.SelectedIndex) {
            case 0:
            case 1:
            case 2:
            case 3:
                this.device.SetLocked(false);
                this.device.SetRangeCode(System.Convert.ToByte(this.UpperCombo.SelectedIndex));
                break;
            case 4:
            case 5:
            case 6:
            case 7:
                this.device.SetLocked(true);
                this.device.SetRangeCode((System.Convert.ToByte((this.UpperCombo.SelectedIndex - 4))));
                break;
            }
            // Same decoding for the stop combo, with the calibration flag and the unit code.
            switch (this.LowerCombo.SelectedIndex) {
            case 0:
            case 1:
            case 2:
            case 3:
                this.device.SetCalibrated2(false);
                this.device.SetUnitCode(System.Convert.ToByte(this.LowerCombo.SelectedIndex));
                break;
            case 4:
            case 5:
            case 6:
            case 7:
                this.device.SetCalibrated2(true);
                this.device.SetUnitCode((System.Convert.ToByte((this.LowerCombo.SelectedIndex - 4))));
                break;
            }
        }
    }

    protected override void Dispose(bool disposing) {
        // The components container owns the tooltip. Child controls are released by the base class
        // call that follows.
        if (((disposing && (this.components != null)))) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Statically initializes the control.
    /// </summary>
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(SweepControl));
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.groupBox = new LayoutGroupBox();
        this.PowerBox = new System.Windows.Forms.TextBox();
        this.PowerLabel = new System.Windows.Forms.Label();
        this.LowerCombo = new System.Windows.Forms.ComboBox();
        this.LowerLabel = new System.Windows.Forms.Label();
        this.StartButton = new System.Windows.Forms.Button();
        this.StepsLabel = new System.Windows.Forms.Label();
        this.StepsBox = new System.Windows.Forms.TextBox();
        this.ResetButton = new System.Windows.Forms.Button();
        this.UpperCombo = new System.Windows.Forms.ComboBox();
        this.UpperLabel = new System.Windows.Forms.Label();
        this.groupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // toolTip
        // 
        this.toolTip.AutomaticDelay = 1500;
        this.toolTip.AutoPopDelay = 15000;
        this.toolTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        this.toolTip.ForeColor = System.Drawing.Color.Blue;
        this.toolTip.InitialDelay = 500;
        this.toolTip.ReshowDelay = 300;
        // 
        // groupBox
        // 
        this.groupBox.AutoSize = true;
        this.groupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.groupBox.Controls.Add(this.PowerBox);
        this.groupBox.Controls.Add(this.PowerLabel);
        this.groupBox.Controls.Add(this.LowerCombo);
        this.groupBox.Controls.Add(this.LowerLabel);
        this.groupBox.Controls.Add(this.StartButton);
        this.groupBox.Controls.Add(this.StepsLabel);
        this.groupBox.Controls.Add(this.StepsBox);
        this.groupBox.Controls.Add(this.ResetButton);
        this.groupBox.Controls.Add(this.UpperCombo);
        this.groupBox.Controls.Add(this.UpperLabel);
        this.groupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.groupBox.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25f);
        this.groupBox.Location = new System.Drawing.Point(0, 0);
        this.groupBox.Margin = new System.Windows.Forms.Padding(0);
        this.groupBox.Name = ResourceStrings.GetString(23395226);
        this.groupBox.Padding = new System.Windows.Forms.Padding(0);
        this.groupBox.Size = new System.Drawing.Size(282, 126);
        this.groupBox.TabIndex = 0;
        this.groupBox.TabStop = false;
        this.groupBox.Text = ResourceStrings.GetString(23394703);
        this.toolTip.SetToolTip(this.groupBox, ResourceStrings.GetString(23394664));
        // 
        // PowerBox
        // 
        this.PowerBox.BackColor = System.Drawing.Color.RoyalBlue;
        this.PowerBox.Font = new System.Drawing.Font(ResourceStrings.GetString(23381877), 14.25f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.PowerBox.ForeColor = System.Drawing.Color.White;
        this.PowerBox.Location = new System.Drawing.Point(61, 81);
        this.PowerBox.MaxLength = 5;
        this.PowerBox.Name = ResourceStrings.GetString(23394633);
        this.PowerBox.Size = new System.Drawing.Size(90, 26);
        this.PowerBox.TabIndex = 46;
        this.PowerBox.Text = ResourceStrings.GetString(23371428);
        this.PowerBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.PowerBox, ResourceStrings.GetString(23394597));
        this.PowerBox.WordWrap = false;
        this.PowerBox.Leave += new System.EventHandler(this.PowerBox_Leave);
        // 
        // PowerLabel
        // 
        this.PowerLabel.AutoSize = true;
        this.PowerLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.PowerLabel.ForeColor = System.Drawing.Color.DarkBlue;
        this.PowerLabel.Location = new System.Drawing.Point(5, 87);
        this.PowerLabel.Name = ResourceStrings.GetString(23393939);
        this.PowerLabel.Size = new System.Drawing.Size(50, 16);
        this.PowerLabel.TabIndex = 45;
        this.PowerLabel.Text = ResourceStrings.GetString(23393933);
        this.PowerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // LowerCombo
        // 
        this.LowerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.LowerCombo.FormattingEnabled = true;
        this.LowerCombo.Items.AddRange(new object[] {
            ResourceStrings.GetString(23393905),
            ResourceStrings.GetString(23393892),
            ResourceStrings.GetString(23393879),
            ResourceStrings.GetString(23393882),
            ResourceStrings.GetString(23393869),
            ResourceStrings.GetString(23393840),
            ResourceStrings.GetString(23393828),
            ResourceStrings.GetString(23393832)});
        this.LowerCombo.Location = new System.Drawing.Point(61, 49);
        this.LowerCombo.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
        this.LowerCombo.Name = ResourceStrings.GetString(23393821);
        this.LowerCombo.Size = new System.Drawing.Size(90, 21);
        this.LowerCombo.TabIndex = 44;
        this.toolTip.SetToolTip(this.LowerCombo, ResourceStrings.GetString(23394289));
        this.LowerCombo.SelectedIndexChanged += new System.EventHandler(this.LowerCombo_SelectedIndexChanged);
        // 
        // LowerLabel
        // 
        this.LowerLabel.AutoSize = true;
        this.LowerLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, System.Drawing.FontStyle.Bold);
        this.LowerLabel.ForeColor = System.Drawing.Color.DarkBlue;
        this.LowerLabel.Location = new System.Drawing.Point(5, 50);
        this.LowerLabel.Name = ResourceStrings.GetString(23394213);
        this.LowerLabel.Size = new System.Drawing.Size(40, 16);
        this.LowerLabel.TabIndex = 43;
        this.LowerLabel.Text = ResourceStrings.GetString(23381087);
        this.LowerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // StartButton
        // 
        this.StartButton.AutoSize = true;
        this.StartButton.Location = new System.Drawing.Point(161, 22);
        this.StartButton.Name = ResourceStrings.GetString(23394203);
        this.StartButton.Size = new System.Drawing.Size(118, 26);
        this.StartButton.TabIndex = 41;
        this.StartButton.Text = ResourceStrings.GetString(23394150);
        this.toolTip.SetToolTip(this.StartButton, ResourceStrings.GetString(23394129));
        this.StartButton.UseVisualStyleBackColor = true;
        this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
        // 
        // StepsLabel
        // 
        this.StepsLabel.AutoSize = true;
        this.StepsLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.StepsLabel.ForeColor = System.Drawing.Color.DarkBlue;
        this.StepsLabel.Location = new System.Drawing.Point(158, 89);
        this.StepsLabel.Name = ResourceStrings.GetString(23394101);
        this.StepsLabel.Size = new System.Drawing.Size(46, 16);
        this.StepsLabel.TabIndex = 37;
        this.StepsLabel.Text = ResourceStrings.GetString(23394095);
        this.StepsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // StepsBox
        // 
        this.StepsBox.BackColor = System.Drawing.Color.RoyalBlue;
        this.StepsBox.Font = new System.Drawing.Font(ResourceStrings.GetString(23381877), 14.25f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.StepsBox.ForeColor = System.Drawing.Color.White;
        this.StepsBox.Location = new System.Drawing.Point(210, 83);
        this.StepsBox.MaxLength = 3;
        this.StepsBox.Name = ResourceStrings.GetString(23394067);
        this.StepsBox.ReadOnly = true;
        this.StepsBox.Size = new System.Drawing.Size(63, 26);
        this.StepsBox.TabIndex = 38;
        this.StepsBox.Text = ResourceStrings.GetString(23382677);
        this.StepsBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.StepsBox, res.GetString(ResourceStrings.GetString(23394063)));
        this.StepsBox.WordWrap = false;
        this.StepsBox.Leave += new System.EventHandler(this.StepsBox_Leave);
        // 
        // ResetButton
        // 
        this.ResetButton.AutoSize = true;
        this.ResetButton.Enabled = false;
        this.ResetButton.Location = new System.Drawing.Point(161, 51);
        this.ResetButton.Name = ResourceStrings.GetString(23393507);
        this.ResetButton.Size = new System.Drawing.Size(89, 26);
        this.ResetButton.TabIndex = 40;
        this.ResetButton.Text = ResourceStrings.GetString(23393487);
        this.toolTip.SetToolTip(this.ResetButton, ResourceStrings.GetString(23393470));
        this.ResetButton.UseVisualStyleBackColor = true;
        this.ResetButton.Click += new System.EventHandler((sender, e) => {
            this.device.SendTrackingOff();
            OnCleared(new System.EventArgs());
            return;
        });
        // 
        // UpperCombo
        // 
        this.UpperCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.UpperCombo.FormattingEnabled = true;
        this.UpperCombo.Items.AddRange(new object[] {
            ResourceStrings.GetString(23393905),
            ResourceStrings.GetString(23393892),
            ResourceStrings.GetString(23393879),
            ResourceStrings.GetString(23393882),
            ResourceStrings.GetString(23393869),
            ResourceStrings.GetString(23393840),
            ResourceStrings.GetString(23393828),
            ResourceStrings.GetString(23393832)});
        this.UpperCombo.Location = new System.Drawing.Point(61, 24);
        this.UpperCombo.Name = ResourceStrings.GetString(23393430);
        this.UpperCombo.Size = new System.Drawing.Size(90, 21);
        this.UpperCombo.TabIndex = 42;
        this.toolTip.SetToolTip(this.UpperCombo, ResourceStrings.GetString(23393417));
        this.UpperCombo.SelectedIndexChanged += new System.EventHandler(this.UpperCombo_SelectedIndexChanged);
        // 
        // UpperLabel
        // 
        this.UpperLabel.AutoSize = true;
        this.UpperLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, System.Drawing.FontStyle.Bold);
        this.UpperLabel.ForeColor = System.Drawing.Color.DarkBlue;
        this.UpperLabel.Location = new System.Drawing.Point(5, 24);
        this.UpperLabel.Name = ResourceStrings.GetString(23393342);
        this.UpperLabel.Size = new System.Drawing.Size(49, 16);
        this.UpperLabel.TabIndex = 39;
        this.UpperLabel.Text = ResourceStrings.GetString(23380709);
        this.UpperLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // SweepControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.Controls.Add(this.groupBox);
        this.Margin = new System.Windows.Forms.Padding(0);
        this.Name = ResourceStrings.GetString(23393299);
        this.Size = new System.Drawing.Size(282, 130);
        this.groupBox.ResumeLayout(false);
        this.groupBox.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
