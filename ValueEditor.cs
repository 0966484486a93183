/*
 * A WinForms control that edits a device's value and either a mode choice or a secondary number,
 * and writes them to a DeviceController. InitializeComponent builds the group box, labels and
 * buttons; InitializeExtraControls then adds the two text boxes and the combo box. RefreshState
 * shows either the combo box or the secondary box, depending on IsSecondaryActive, and allows
 * editing only while the device reports no calibration. Edits reach the device through
 * CommitValue, CommitPrimaryValue, PushValue or the Apply button after confirmation. Failures are
 * reported through the errorRaised event instead of being thrown. BindSource must come first,
 * because most methods read source without a null check.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
internal sealed class ValueEditor : UserControl
{
    /// <summary>
    /// Provides the limits, state and calibration that drive the control, and receives every
    /// committed value.
    /// </summary>
    private DeviceController source;

    internal TextBox ValueBox;

    internal TextBox SecondaryBox;

    internal ComboBox ChoiceBox;
    /// <summary>
    /// Read only to decide whether ResetButton is enabled.
    /// </summary>
    private DeviceController controller;
    /// <summary>
    /// These four handler fields are changed only through the matching Add and Remove methods
    /// below.
    /// </summary>
    private EventHandler valueChanged;
    private EventHandler selectionChanged;
    private EventHandler applied;
    private EventHandler errorRaised;
    private System.ComponentModel.IContainer components;
    
    /// <summary>
    /// Starts at -1 so the first real selection always raises selectionChanged; selecting the same
    /// index again raises nothing.
    /// </summary>
    private int lastSelectedIndex = -1;
    /// <summary>
    /// Parent of every edit control and label, so disabling its children disables the whole editor.
    /// </summary>
    private MultiFieldGroupBox groupBox;

    internal Button ApplyButton;

    internal Label TitleLabel;

    internal Button ResetButton;

    internal Label StatusLabel;

    internal Label CaptionLabel;
    private ToolTip toolTip;
    public ValueEditor()
    {
        // Order matters: InitializeExtraControls uses groupBox, toolTip and ResetButton.Top, which
        // InitializeComponent creates.
        InitializeComponent();
        InitializeExtraControls();
    }

    public void BindSource(DeviceController device)
    {
        source = device;
        RefreshState();
    }

    public void BindController(DeviceController device)
    {
        // RefreshState still reads source, so BindSource must have been called first.
        controller = device;
        RefreshState();
    }

    public double GetValue()
    {
        // Throws FormatException on non-numeric text; parsing follows the current culture.
        return Convert.ToDouble(ValueBox.Text);
    }

    private void InitializeExtraControls()
    {
        ValueBox = new TextBox();
        ChoiceBox = new ComboBox();
        SecondaryBox = new TextBox();
        groupBox.Controls.Add(ValueBox);
        groupBox.Controls.Add(SecondaryBox);
        groupBox.Controls.Add(ChoiceBox);
        SecondaryBox.BackColor = Color.RoyalBlue;
        SecondaryBox.Font = new Font(ResourceStrings.GetString(23381877), 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        SecondaryBox.ForeColor = Color.White;
        // Same column as ChoiceBox and roughly its row; RefreshState shows only one of the two at
        // a time.
        SecondaryBox.Location = new Point(71, ResetButton.Top);
        SecondaryBox.Name = ResourceStrings.GetString(23392126);
        SecondaryBox.Size = new Size(90, 26);
        SecondaryBox.TabIndex = 22;
        SecondaryBox.Visible = false;
        // Tag mirrors Visible; RefreshState updates both together.
        SecondaryBox.Tag = false;
        SecondaryBox.Enabled = false;
        SecondaryBox.Text = ResourceStrings.GetString(23394530);
        SecondaryBox.TextAlign = HorizontalAlignment.Center;
        toolTip.SetToolTip(SecondaryBox, ResourceStrings.GetString(23392095));
        SecondaryBox.WordWrap = false;
        SecondaryBox.Leave += new EventHandler(SecondaryBox_Leave);
        ValueBox.BackColor = Color.RoyalBlue;
        ValueBox.Font = new Font(ResourceStrings.GetString(23381877), 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
        ValueBox.ForeColor = Color.White;
        ValueBox.Location = new Point(71, 24);
        ValueBox.Name = ResourceStrings.GetString(23392031);
        ValueBox.Size = new Size(90, 26);
        ValueBox.TabIndex = 18;
        ValueBox.Text = ResourceStrings.GetString(23393006);
        ValueBox.TextAlign = HorizontalAlignment.Center;
        toolTip.SetToolTip(ValueBox, ResourceStrings.GetString(23392010));
        ValueBox.WordWrap = false;
        ValueBox.TextChanged += new EventHandler(ValueBox_TextChanged);
        // On leaving, the text is parsed, clamped to the source's limits (or the fixed defaults
        // when no source is bound), rounded to three decimals and written back. Non-numeric text
        // is reported and replaced by the minimum. valueChanged is raised even if nothing changed.
        ValueBox.Leave += delegate
        {
            double minValue = 23.438;
            double maxValue = 6000.0;
            if (source != null)
            {
                minValue = source.GetBaseLevel();
                maxValue = source.GetUpperLimit();
            }

            double value = minValue;
            try
            {
                value = Convert.ToDouble(ValueBox.Text);
            }
            catch (FormatException ex)
            {
                ReportError(ex.ToString());
                value = minValue;
            }

            if (value < minValue)
            {
                value = minValue;
            }

            if (value > maxValue)
            {
                value = maxValue;
            }

            // Example: 42.12345 becomes 42123.45, rounds to 42123, and ends as 42.123.
            value = Math.Round(value * 1000.0) / 1000.0;
            ValueBox.Text = value.ToString(ResourceStrings.GetString(23383947));
            OnValueChanged(new EventArgs());
        };
        ChoiceBox.DropDownStyle = ComboBoxStyle.DropDownList;
        ChoiceBox.FormattingEnabled = true;
        // The eight entries form two groups of four: indices 0 to 3 map to manual mode codes 0 to
        // 3, and 4 to 7 to the same codes with auto range on, matching CommitValue and
        // LoadFromSource.
        ChoiceBox.Items.AddRange(new object[8]
        {
            ResourceStrings.GetString(23393905),
            ResourceStrings.GetString(23393892),
            ResourceStrings.GetString(23393879),
            ResourceStrings.GetString(23393882),
            ResourceStrings.GetString(23393869),
            ResourceStrings.GetString(23393840),
            ResourceStrings.GetString(23393828),
            ResourceStrings.GetString(23393832)
        });
        ChoiceBox.Location = new Point(71, 55);
        ChoiceBox.Name = ResourceStrings.GetString(23391452);
        ChoiceBox.Size = new Size(90, 21);
        ChoiceBox.TabIndex = 22;
        toolTip.SetToolTip(ChoiceBox, ResourceStrings.GetString(23391410));
        ChoiceBox.SelectedIndexChanged += delegate
        {
            // Raises selectionChanged only when the index really changes.
            if (lastSelectedIndex != ChoiceBox.SelectedIndex)
            {
                lastSelectedIndex = ChoiceBox.SelectedIndex;
                OnSelectionChanged(new EventArgs());
            }
        };
    }

    public void AttachPanel()
    {
        // Passes this control to the group box as its layout before asking it to update.
        groupBox.Layout = this;
        groupBox.UpdateLayout();
    }

    public void LoadFromSource()
    {
        ValueBox.Text = source.GetThresholdHigh().ToString(ResourceStrings.GetString(23383947));
        // When the secondary box is active the mode choice is left unchanged.
        if (IsSecondaryActive())
        {
            SecondaryBox.Text = source.GetDeviation().ToString(ResourceStrings.GetString(23383595));
        }
        else if (source.IsAutoRange())
        {
            // Example: auto range with mode code 2 selects index 6.
            ChoiceBox.SelectedIndex = 4 + source.GetModeCode();
        }
        else
        {
            ChoiceBox.SelectedIndex = source.GetModeCode();
        }
    }

    public void RefreshState()
    {
        // An offline device leaves the control enabled but disables every child of the group box.
        if (!source.IsDeviceOnline())
        {
            Enabled = true;
            groupBox.SetChildrenEnabled(false);
        }
        else
        {
            StatusLabel.Enabled = true;
            TitleLabel.Enabled = true;
            CaptionLabel.Enabled = true;
            // Once online, the control itself is enabled only when the source reports an RF
            // generator.
            var flag = source.IsDeviceOnline() && source.IsRfGenerator(false);
            Enabled = flag;
            if (flag && IsSecondaryActive())
            {
                if (!SecondaryBox.Visible)
                {
                    SecondaryBox.Visible = true;
                    SecondaryBox.Tag = true;
                }

                if (ChoiceBox.Visible)
                {
                    ChoiceBox.Visible = false;
                    ChoiceBox.Tag = false;
                }
            }
            else
            {
                if (SecondaryBox.Visible)
                {
                    SecondaryBox.Visible = false;
                    SecondaryBox.Tag = false;
                }

                if (!ChoiceBox.Visible)
                {
                    ChoiceBox.Visible = true;
                    ChoiceBox.Tag = true;
                }
            }

            // Editor enabled states are updated only while the group box is enabled, and stay
            // editable only when the device has no calibration.
            if (groupBox.Enabled)
            {
                ValueBox.Enabled = !source.HasCalibration();
                if (SecondaryBox.Visible)
                {
                    SecondaryBox.Enabled = !source.HasCalibration();
                }
                else
                {
                    ChoiceBox.Enabled = !source.HasCalibration();
                }
            }

            if (source.HasCalibration())
            {
                StatusLabel.Text = ResourceStrings.GetString(23391368);
                StatusLabel.ForeColor = Color.Red;
            }
            else
            {
                StatusLabel.Text = ResourceStrings.GetString(23391334);
                StatusLabel.ForeColor = ApplyButton.ForeColor;
            }

            ApplyButton.Enabled = !source.HasCalibration();
            // Reset needs a calibration, a bound controller and an operating mode other than
            // tracking.
            ResetButton.Enabled = source.HasCalibration() && controller != null && controller.GetOperatingMode() != DeviceController.OperatingMode.MODE_TRACKING;
        }

        // Runs in both branches so colours follow the enabled states just set.
        ApplyColors();
    }

    public bool IsSecondaryActive()
    {
        // Both a target model other than MODEL_NONE and the second connection are required.
        return source.GetTargetModel() != DeviceController.DeviceModel.MODEL_NONE && source.IsConnected2();
    }

    public void RecalculateChoices()
    {
        // Reruns the choice rebuild for the current text; the handler ignores its null arguments.
        ValueBox_TextChanged(null, null);
    }

    public void PushValue()
    {
        // No error handling here: a parse failure propagates to the caller.
        source.SetAdjustedThresholdHigh(Convert.ToDouble(ValueBox.Text));
    }

    public void CommitValue()
    {
        try
        {
            if (IsSecondaryActive())
            {
                // On a parse failure the current deviation is kept, so the device is rewritten
                // with its own value after clamping.
                var value = source.GetDeviation();
                try
                {
                    value = Convert.ToDouble(SecondaryBox.Text);
                }
                catch (Exception ex)
                {
                    ReportError(ResourceStrings.GetString(23391315) + SecondaryBox.Text);
                    ReportError(ex.ToString());
                }

                bool clamped = false;
                // The value written to the device and shown in the box is the one after
                // ClampPower.
                value = source.ClampPower(value, false, out clamped);
                source.SetDeviation(value);
                SecondaryBox.Text = value.ToString(ResourceStrings.GetString(23383595));
            }
            else
            {
                // An index outside 0 to 7, such as -1 with nothing selected, writes nothing.
                switch (ChoiceBox.SelectedIndex)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        source.SetAutoRange(false);
                        source.SetModeCode(Convert.ToByte(ChoiceBox.SelectedIndex));
                        break;
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        source.SetAutoRange(true);
                        source.SetModeCode(Convert.ToByte(ChoiceBox.SelectedIndex - 4));
                        break;
                }
            }
        }
        catch (Exception ex2)
        {
            // The report includes the secondary text and whether the secondary path was active.
            ReportError(ResourceStrings.GetString(23391302) + SecondaryBox.Text + ResourceStrings.GetString(23391293) + IsSecondaryActive());
            ReportError(ex2.ToString());
        }
    }

    public void CommitPrimaryValue()
    {
        // On a parse failure the current adjusted value is written back unchanged.
        var value = source.GetAdjustedThresholdHigh();
        try
        {
            value = Convert.ToDouble(ValueBox.Text);
        }
        catch (Exception ex)
        {
            ReportError(ResourceStrings.GetString(23391315) + ValueBox.Text);
            ReportError(ex.ToString());
        }

        source.SetAdjustedThresholdHigh(value);
    }

    public void ApplyColors()
    {
        ApplyBoxColors(ValueBox);
        // SecondaryBox is recoloured only while visible.
        if (SecondaryBox.Visible)
        {
            ApplyBoxColors(SecondaryBox);
        }
    }

    /// <summary>
    /// Lock-free add: build the combined delegate from a snapshot and store it only if the field
    /// still holds that snapshot; otherwise retry with the newer value. Each Add and Remove method
    /// below follows this pattern on its own field.
    /// </summary>
    public void AddValueChanged(EventHandler handler)
    {
        EventHandler eventHandler = valueChanged;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange(ref valueChanged, value, eventHandler2);
        } while (eventHandler != eventHandler2);
    }

    public void RemoveValueChanged(EventHandler handler)
    {
        EventHandler eventHandler = valueChanged;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange(ref valueChanged, value, eventHandler2);
        } while (eventHandler != eventHandler2);
    }

    private void OnValueChanged(EventArgs e)
    {
        // Handlers run synchronously on the calling thread.
        if (valueChanged != null)
        {
            valueChanged(this, e);
        }
    }

    public void AddSelectionChanged(EventHandler handler)
    {
        EventHandler eventHandler = selectionChanged;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange(ref selectionChanged, value, eventHandler2);
        } while (eventHandler != eventHandler2);
    }

    public void RemoveSelectionChanged(EventHandler handler)
    {
        EventHandler eventHandler = selectionChanged;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange(ref selectionChanged, value, eventHandler2);
        } while (eventHandler != eventHandler2);
    }

    private void OnSelectionChanged(EventArgs e)
    {
        if (selectionChanged != null)
        {
            selectionChanged(this, e);
        }
    }

    public void AddApplied(EventHandler handler)
    {
        EventHandler eventHandler = applied;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange(ref applied, value, eventHandler2);
        } while (eventHandler != eventHandler2);
    }

    public void RemoveApplied(EventHandler handler)
    {
        EventHandler eventHandler = applied;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange(ref applied, value, eventHandler2);
        } while (eventHandler != eventHandler2);
    }

    private void OnApplied(EventArgs e)
    {
        if (applied != null)
        {
            applied(this, e);
        }
    }

    public void AddErrorRaised(EventHandler handler)
    {
        EventHandler eventHandler = errorRaised;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange(ref errorRaised, value, eventHandler2);
        } while (eventHandler != eventHandler2);
    }

    public void RemoveErrorRaised(EventHandler handler)
    {
        EventHandler eventHandler = errorRaised;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange(ref errorRaised, value, eventHandler2);
        } while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// The message travels as TextEventArgs inside a plain EventHandler, so subscribers must cast e
    /// to read it.
    /// </summary>
    private void OnErrorRaised(TextEventArgs e)
    {
        if (errorRaised != null)
        {
            errorRaised(this, e);
        }
    }

    private void SecondaryBox_Leave(object sender, EventArgs e)
    {
        CommitValue();
    }

    private void ApplyButton_Click(object sender, EventArgs e)
    {
        // Cancel leaves the device untouched.
        if (DialogResult.Cancel == MessageBox.Show(ResourceStrings.GetString(23394348), ResourceStrings.GetString(23394787), MessageBoxButtons.OKCancel))
        {
            return;
        }

        // The request is logged, then the value is written, then CommitValue runs, and applied is
        // raised last. CommitValue catches its own errors, so only a failure before it stops
        // applied.
        try
        {
            TraceLog.AppendRequest(AnalyticsEvent.SET_GEN_POWER, ResourceStrings.GetString(23391279));
            source.SetThresholdHigh(Convert.ToDouble(ValueBox.Text));
            CommitValue();
            OnApplied(new EventArgs());
        }
        catch (Exception ex)
        {
            ReportError(ex.ToString());
        }
    }

    private void ValueEditor_Load(object sender, EventArgs e)
    {
    }

    private void ValueBox_TextChanged(object sender, EventArgs e)
    {
        try
        {
            // Choices are rebuilt only for a bound, online source with calibration entries and a
            // value inside its limits.
            if (source != null && source.IsDeviceOnline())
            {
                var hardware = source.GetCalibration3();
                var foutCenter = Convert.ToDouble(ValueBox.Text);
                // Every keystroke parses the text, so partial input that is not a number is caught
                // and reported below.
                if (hardware.GetEntryCount() > 0 && foutCenter >= source.GetBaseLevel() && foutCenter <= source.GetUpperLimit())
                {
                    var array = hardware.GetStepValues(foutCenter);
                    var selectedIndex = ChoiceBox.SelectedIndex;

                    if (array != null)
                    {
                        // The list is replaced only when step values are returned; the previous
                        // index is then reapplied to whichever list remains.
                        ChoiceBox.Items.Clear();
                        foreach (var level in array)
                        {
                            ChoiceBox.Items.Add(level.ToString(ResourceStrings.GetString(23394367)) + ResourceStrings.GetString(23394342));
                        }
                    }

                    ChoiceBox.SelectedIndex = selectedIndex;
                }
            }
        }
        catch (Exception ex)
        {
            ReportError(ex.ToString());
        }
    }

    private void ReportError(string message)
    {
        OnErrorRaised(new TextEventArgs(message));
    }

    private void ApplyBoxColors(TextBox box)
    {
        // Null or disposed boxes are skipped; enabled boxes get the same colours they were created
        // with.
        if (box != null && !box.IsDisposed)
        {
            if (box.Enabled)
            {
                box.BackColor = Color.RoyalBlue;
                box.ForeColor = Color.White;
            }
            else
            {
                box.BackColor = Color.LightBlue;
                box.ForeColor = Color.DarkBlue;
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            // components owns the tool tip.
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the group box, its buttons and labels, and the tool tip, inside suspended layout so
    /// everything is laid out once at the end. ResetButton turns tracking off on the source and
    /// then raises applied.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        groupBox = new MultiFieldGroupBox();
        ApplyButton = new Button();
        TitleLabel = new Label();
        ResetButton = new Button();
        StatusLabel = new Label();
        CaptionLabel = new Label();
        toolTip = new ToolTip(components);
        groupBox.SuspendLayout();
        SuspendLayout();
        groupBox.AutoSize = true;
        groupBox.Controls.Add(ApplyButton);
        groupBox.Controls.Add(TitleLabel);
        groupBox.Controls.Add(ResetButton);
        groupBox.Controls.Add(StatusLabel);
        groupBox.Controls.Add(CaptionLabel);
        groupBox.FlatStyle = FlatStyle.System;
        groupBox.Font = new Font(ResourceStrings.GetString(23383205), 8.25f);
        groupBox.Location = new Point(0, 0);
        groupBox.Margin = new Padding(0);
        groupBox.Name = ResourceStrings.GetString(23395226);
        groupBox.Padding = new Padding(0);
        groupBox.Size = new Size(226, 116);
        groupBox.TabIndex = 0;
        groupBox.TabStop = false;
        groupBox.Text = ResourceStrings.GetString(23391254);
        ApplyButton.AutoSize = true;
        ApplyButton.Location = new Point(164, 23);
        ApplyButton.Name = ResourceStrings.GetString(23391732);
        ApplyButton.Size = new Size(53, 26);
        ApplyButton.TabIndex = 21;
        ApplyButton.Text = ResourceStrings.GetString(23391723);
        toolTip.SetToolTip(ApplyButton, ResourceStrings.GetString(23391708));
        ApplyButton.UseVisualStyleBackColor = true;
        ApplyButton.Click += new EventHandler(ApplyButton_Click);
        TitleLabel.AutoSize = true;
        TitleLabel.Font = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        TitleLabel.ForeColor = Color.DarkBlue;
        TitleLabel.Location = new Point(3, 29);
        TitleLabel.Name = ResourceStrings.GetString(23391658);
        TitleLabel.Size = new Size(64, 16);
        TitleLabel.TabIndex = 17;
        TitleLabel.Text = ResourceStrings.GetString(23391619);
        TitleLabel.TextAlign = ContentAlignment.MiddleCenter;
        ResetButton.AutoSize = true;
        ResetButton.Location = new Point(164, 52);
        ResetButton.Name = ResourceStrings.GetString(23391605);
        ResetButton.Size = new Size(39, 26);
        ResetButton.TabIndex = 20;
        ResetButton.Text = ResourceStrings.GetString(23391597);
        toolTip.SetToolTip(ResetButton, ResourceStrings.GetString(23391570));
        ResetButton.UseVisualStyleBackColor = true;
        ResetButton.Click += delegate
        {
            source.SendTrackingOff();
            OnApplied(new EventArgs());
        };
        StatusLabel.AutoSize = true;
        StatusLabel.Font = new Font(ResourceStrings.GetString(23391551), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        StatusLabel.Location = new Point(43, 80);
        StatusLabel.Name = ResourceStrings.GetString(23391529);
        StatusLabel.Size = new Size(137, 22);
        StatusLabel.TabIndex = 23;
        StatusLabel.Text = ResourceStrings.GetString(23391334);
        StatusLabel.TextAlign = ContentAlignment.MiddleCenter;
        toolTip.SetToolTip(StatusLabel, ResourceStrings.GetString(23391492));
        CaptionLabel.AutoSize = true;
        CaptionLabel.Font = new Font(ResourceStrings.GetString(23383205), 9.75f, FontStyle.Bold);
        CaptionLabel.ForeColor = Color.DarkBlue;
        CaptionLabel.Location = new Point(3, 57);
        CaptionLabel.Name = ResourceStrings.GetString(23390896);
        CaptionLabel.Size = new Size(54, 16);
        CaptionLabel.TabIndex = 19;
        CaptionLabel.Text = ResourceStrings.GetString(23390890);
        CaptionLabel.TextAlign = ContentAlignment.MiddleCenter;
        toolTip.AutomaticDelay = 1500;
        toolTip.AutoPopDelay = 15000;
        toolTip.BackColor = Color.FromArgb(224, 224, 224);
        toolTip.ForeColor = Color.Blue;
        toolTip.InitialDelay = 500;
        toolTip.ReshowDelay = 300;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        Controls.Add(groupBox);
        Margin = new Padding(0);
        Name = ResourceStrings.GetString(23390878);
        Size = new Size(226, 116);
        Load += new EventHandler(ValueEditor_Load);
        groupBox.ResumeLayout(false);
        groupBox.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
