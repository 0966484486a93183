/*
 * Edits the per-page settings held in a CurveSet through a panel of WinForms controls, where
 * PageNumber picks the row that the marker, link, offset and value controls show and change. Each
 * change handler first compares its control with curves and acts only when they disagree, so code
 * that copies curves into the controls, such as RefreshView and OnPageNumberChanged, does not
 * write the same data back. Data changes raise valuesChanged, a page switch raises pageChanged,
 * and parse failures raise errorRaised with the exception text. The Enter and Leave handlers share
 * isEditing, which keeps refreshes from overwriting text being typed. SetHost should come before
 * ConfigureHost and before any value is edited, since the averaging list and value clamping both
 * read host.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

/// <summary>
/// Pages 1 to 10 map to rows 0 to 9 of curves (page - 1). Page 1 has no editable value and is the
/// only page with an averaging choice. Other pages can follow another page chosen in LinkNumber, at
/// an offset.
/// </summary>
internal sealed class PageEditor : System.Windows.Forms.UserControl {
    /// <summary>
    /// Set by the Enter handlers of ValueTextBox, OffsetTextBox and AveragingBox and cleared by
    /// their Leave handlers, so one flag covers all three; RefreshView and UpdateLinkControls read
    /// it.
    /// </summary>
    private bool isEditing = false;
    /// <summary>
    /// Read as a list index. ConfigureHost sets it to Average for a generator host,
    /// OnAveragingSelected copies the selected index into it, and RefreshView copies it back into
    /// AveragingBox on page 1.
    /// </summary>
    public DeviceController.MeasurementSource CurrentAveraging;
    private CurveSet curves;
    /// <summary>
    /// Null until SetHost. While it is null, OnValueLeave stores values unclamped and ConfigureHost
    /// keeps all five averaging entries.
    /// </summary>
    private DeviceController host;

    /// <summary>
    /// Backing fields for the three events, changed only through the Add and Remove methods; each
    /// raiser checks for null because no handler need be attached.
    /// </summary>
    private event System.EventHandler pageChanged;
    private event System.EventHandler valuesChanged;
    private event System.EventHandler errorRaised;

    private System.ComponentModel.IContainer components;
    internal System.Windows.Forms.Label ValueLabel;
    internal System.Windows.Forms.TextBox ValueTextBox;
    internal System.Windows.Forms.NumericUpDown PageNumber;
    internal System.Windows.Forms.CheckBox MarkerCheck;
    internal System.Windows.Forms.ComboBox AveragingBox;
    internal System.Windows.Forms.Label PageLabel;
    internal System.Windows.Forms.Label AveragingLabel;
    /// <summary>
    /// Parent of every editing control; ConfigureHost sets its Layout and calls its UpdateLayout.
    /// </summary>
    private MultiFieldGroupBox groupPanel;
    private System.Windows.Forms.ToolTip toolTip;
    internal System.Windows.Forms.TextBox OffsetTextBox;
    internal System.Windows.Forms.Label OffsetLabel;
    internal System.Windows.Forms.NumericUpDown LinkNumber;
    internal System.Windows.Forms.CheckBox LinkCheck;
    internal System.Windows.Forms.CheckBox OffsetCheck;

    public PageEditor(CurveSet curveSet) {
        // InitializeComponent assigns each control's starting value before attaching its handler,
        // so no handler runs while curves is still null.
        this.InitializeComponent();
        this.curves = curveSet;
    }

    public CurveSet GetPageData() {
        return this.curves;
    }

    /// <summary>
    /// ConfigureHost reads the controller for generator detection, and OnValueLeave reads it on
    /// each edit for the value limits, so this call has to come first.
    /// </summary>
    public void SetHost(DeviceController controller) {
        this.host = controller;
    }

    /// <summary>
    /// Sends an outside value through ValueTextBox, so OnValueLeave parses and clamps it exactly
    /// like typed input.
    /// </summary>
    public void CommitEntry(string value) {
        ushort page = Convert.ToUInt16(this.PageNumber.Value);
        // A page with the fixed-offset option on takes its value from its target, and page 1 has
        // no value, so both are refused with a message.
        if (!this.curves.HasRowStyle((ushort) (page - 1))) {
            if (page > 1) {
                this.ValueTextBox.Text = value;
                // Entering a value also marks a page that is not shown as shown.
                if (!this.IsMarked(page)) {
                    this.curves.ShowRow((ushort) (unchecked((int) page) - 1));
                }
                // Null arguments force the store and valuesChanged even when the value is
                // unchanged.
                this.OnValueLeave(null, null);
                return;
            }
            MessageBox.Show(ResourceStrings.GetString(23396147), ResourceStrings.GetString(23395520));
            return;
        }
        MessageBox.Show(ResourceStrings.GetString(23395506), ResourceStrings.GetString(23395520));
    }

    /// <summary>
    /// Delegate.Combine appends the handler, so adding the same handler twice makes it run twice
    /// until it is removed twice.
    /// </summary>
    public void AddPageChanged(System.EventHandler handler) {
        this.pageChanged = (System.EventHandler) Delegate.Combine(this.pageChanged, handler);
    }

    public void RemovePageChanged(System.EventHandler handler) {
        this.pageChanged = (System.EventHandler) Delegate.Remove(this.pageChanged, handler);
    }

    /// <summary>
    /// Raised only at the end of OnPageNumberChanged, after the controls show the new page.
    /// </summary>
    private void OnPageChanged(System.EventArgs e) {
        if (this.pageChanged != null) {
            this.pageChanged(this, e);
        }
    }

    public void AddValuesChanged(System.EventHandler handler) {
        this.valuesChanged = (System.EventHandler) Delegate.Combine(this.valuesChanged, handler);
    }

    public void RemoveValuesChanged(System.EventHandler handler) {
        this.valuesChanged = (System.EventHandler) Delegate.Remove(this.valuesChanged, handler);
    }

    private void OnValuesChanged(System.EventArgs e) {
        if (this.valuesChanged != null) {
            this.valuesChanged(this, e);
        }
    }

    /// <summary>
    /// Wraps the text so OnErrorRaised can carry it; the callers here pass the full exception text
    /// from ToString.
    /// </summary>
    private void RaiseError(string message) {
        this.OnErrorRaised(new TextEventArgs(message));
    }

    public void AddErrorRaised(System.EventHandler handler) {
        this.errorRaised = (System.EventHandler) Delegate.Combine(this.errorRaised, handler);
    }

    public void RemoveErrorRaised(System.EventHandler handler) {
        this.errorRaised = (System.EventHandler) Delegate.Remove(this.errorRaised, handler);
    }

    /// <summary>
    /// Handlers receive TextEventArgs carrying the message and must cast e to read it.
    /// </summary>
    private void OnErrorRaised(TextEventArgs e) {
        if (this.errorRaised != null) {
            this.errorRaised(this, e);
        }
    }

    public void ConfigureHost() {
        try {
            this.groupPanel.Layout = this;
            // Without a host, or with a host that is not a generator, only the layout steps run
            // and CurrentAveraging is left as it is.
            if (this.host != null && this.host.IsRfGenerator(false)) {
                // Only list indexes 0 and 1 remain after the removals, so Average's numeric value
                // has to be 0 or 1, or RefreshView's SelectedIndex write fails.
                this.CurrentAveraging = DeviceController.MeasurementSource.Average;
                // A generator keeps only the first two of the five averaging entries. Index 2 is
                // removed three times because later items shift down. A second call finds two
                // entries, throws on the first RemoveAt, and the empty catch then skips
                // groupPanel.UpdateLayout().
                this.AveragingBox.Items.RemoveAt(2);
                this.AveragingBox.Items.RemoveAt(2);
                this.AveragingBox.Items.RemoveAt(2);
            }
            this.groupPanel.UpdateLayout();
        }
        catch {
        }
    }

    /// <summary>
    /// Copies the current page's state from curves into the controls, then lets UpdateLinkControls
    /// and UpdateHighlights settle enabling and colors. UpdateLinkControls can still change curves:
    /// it clears the page's link when LinkCheck is off.
    /// </summary>
    public void RefreshView() {
        ushort page = Convert.ToUInt16(this.PageNumber.Value);
        // Controls are assigned only when they differ from curves. Their changed handlers compare
        // with curves first, so these writes only sync the display.
        if (this.MarkerCheck.Checked != this.curves.IsAnySelected((ushort) (unchecked((int) page) - 1))) {
            this.MarkerCheck.Checked = this.curves.IsAnySelected((ushort) (unchecked((int) page) - 1));
        }
        if (this.LinkCheck.Checked != this.curves.HasAnyLabel((ushort) (unchecked((int) page) - 1))) {
            this.LinkCheck.Checked = this.curves.HasAnyLabel((ushort) (unchecked((int) page) - 1));
            // The target number is refreshed only in this branch, that is, only when the link
            // state itself differed.
            ushort linkTarget = (ushort) (this.curves.GetRowStep((ushort) (unchecked((int) page) - 1)) + 1);
            if ((decimal) linkTarget != this.LinkNumber.Value) {
                this.LinkNumber.Value = (decimal) linkTarget;
            }
        }
        // While a text box or the averaging list has focus, its content is not overwritten here.
        if (!this.isEditing) {
            if (page > 1) {
                if (this.ValueTextBox != null && !this.ValueTextBox.IsDisposed) {
                    if (this.ValueTextBox.Text != this.curves.GetFirstValue((ushort) (unchecked((int) page) - 1)).ToString(ResourceStrings.GetString(23395451))) {
                        this.ValueTextBox.Text = this.curves.GetFirstValue((ushort) (unchecked((int) page) - 1)).ToString(ResourceStrings.GetString(23383947));
                    }
                }
            } else if (this.AveragingBox.SelectedIndex != (int) this.CurrentAveraging) {
                this.AveragingBox.SelectedIndex = (int) this.CurrentAveraging;
            }
        }
        this.UpdateLinkControls(page);
        this.UpdateHighlights();
    }

    /// <summary>
    /// Takes a 1-based page; in an unchecked context page 0 becomes row 65535 through the ushort
    /// cast.
    /// </summary>
    public bool IsMarked(ushort page) {
        return this.curves.IsAnySelected((ushort) (unchecked((int) page) - 1));
    }

    /// <summary>
    /// Moves each shown, linked page with the fixed-offset option on to its target's value plus its
    /// stored spacing.
    /// </summary>
    public void RecalculateTotals() {
        // Raises no event itself. OnValueLeave calls it after storing a value and then raises
        // valuesChanged.
        for (ushort page = 1; page <= 10; page = unchecked((ushort) (page + 1))) {
            ushort linkTarget = (ushort) (this.curves.GetRowStep((ushort) (unchecked((int) page) - 1)) + 1);
            if (this.curves.HasRowStyle((ushort) (unchecked((int) page) - 1)) && this.curves.IsAnySelected((ushort) (unchecked((int) page) - 1)) && this.curves.HasAnyLabel((ushort) (unchecked((int) page) - 1))) {
                double spacing = this.curves.GetRowSpacing((ushort) (unchecked((int) page) - 1));
                // A zero spacing leaves the page unchanged here.
                if (spacing != 0.0) {
                    // Example: target value 1000.0 and spacing -25.0 give 975.0. Pages run 1 to 10
                    // in a single pass, so a page following a higher-numbered page that itself
                    // follows another takes that page's value before it is updated.
                    double newValue = this.curves.GetFirstValue((ushort) (unchecked((int) linkTarget) - 1)) + spacing;
                    if (newValue != this.curves.GetFirstValue((ushort) (unchecked((int) page) - 1))) {
                        this.curves.SetRowValue((ushort) (unchecked((int) page) - 1), newValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only Enabled decides the colors, so this has to run after any change to a box's Enabled
    /// state, as RefreshView and the change handlers here do.
    /// </summary>
    public void UpdateHighlights() {
        this.ApplyTextBoxColors(this.ValueTextBox);
        this.ApplyTextBoxColors(this.OffsetTextBox);
    }

    /// <summary>
    /// Runs whenever PageNumber changes, whether by user or code. It sets which controls are
    /// enabled for the new page, copies that page's state from curves, rewrites the offset text,
    /// and only then raises pageChanged.
    /// </summary>
    private void OnPageNumberChanged(object sender, System.EventArgs e) {
        ushort page = Convert.ToUInt16(this.PageNumber.Value);
        ushort linkTarget = (ushort) (this.curves.GetRowStep((ushort) (unchecked((int) page) - 1)) + 1);
        this.ValueTextBox.Enabled = (page != 1);
        this.ValueLabel.Enabled = (page != 1);
        this.AveragingBox.Enabled = (page == 1);
        this.AveragingLabel.Enabled = (page == 1);
        if (page != 1) {
            if (this.ValueTextBox.Text != this.curves.GetFirstValue((ushort) (unchecked((int) page) - 1)).ToString(ResourceStrings.GetString(23395451))) {
                this.ValueTextBox.Text = this.curves.GetFirstValue((ushort) (unchecked((int) page) - 1)).ToString(ResourceStrings.GetString(23395451));
            }
            // Assigning Checked runs OnOffsetCheckChanged, which now finds box and curves equal
            // and changes nothing.
            if (this.OffsetCheck.Checked != this.curves.HasRowStyle((ushort) (unchecked((int) page) - 1))) {
                this.OffsetCheck.Checked = this.curves.HasRowStyle((ushort) (unchecked((int) page) - 1));
            }
        }
        if (this.MarkerCheck.Checked != this.curves.IsAnySelected((ushort) (unchecked((int) page) - 1))) {
            this.MarkerCheck.Checked = this.curves.IsAnySelected((ushort) (unchecked((int) page) - 1));
        }
        // Assigning Checked runs OnLinkCheckChanged, which finds box and curves equal and only
        // updates highlights.
        if (this.LinkCheck.Checked != this.curves.HasAnyLabel((ushort) (unchecked((int) page) - 1))) {
            this.LinkCheck.Checked = this.curves.HasAnyLabel((ushort) (unchecked((int) page) - 1));
        }
        if (this.LinkNumber.Value != (decimal) linkTarget) {
            this.FindLinkTarget(page, (int) linkTarget, true);
            // This runs OnLinkNumberChanged, which finds the row step already naming this number
            // and changes nothing in curves.
            this.LinkNumber.Value = (decimal) linkTarget;
        }
        // Unlike UpdateLinkControls, this branch does not clear the page's link in curves when
        // LinkCheck is off.
        if (this.LinkCheck.Checked) {
            this.LinkNumber.Enabled = true;
            this.OffsetTextBox.Enabled = (page > 1);
            this.OffsetLabel.Enabled = (page > 1);
            this.OffsetCheck.Enabled = (page > 1);
        }
        else {
            this.LinkNumber.Enabled = false;
            this.OffsetTextBox.Enabled = false;
            this.OffsetLabel.Enabled = false;
            this.OffsetCheck.Enabled = false;
        }
        // With fromValues true only OffsetTextBox changes, holding this page's value minus its
        // target's. This is computed even on page 1, where the box stays disabled.
        this.SyncOffset(page, true);
        this.UpdateHighlights();
        this.OnPageChanged(new System.EventArgs());
    }

    private void OnLinkNumberChanged(object sender, System.EventArgs e) {
        ushort linkTarget = Convert.ToUInt16(this.LinkNumber.Value);
        ushort page = Convert.ToUInt16(this.PageNumber.Value);
        // ValueChanged also fires when code sets LinkNumber.Value. If the row step already names
        // that number, only the highlight update runs.
        if (linkTarget != this.curves.GetRowStep((ushort) (unchecked((int) page) - 1)) + 1) {
            // The search runs forward when the up-down's text is below the new number and backward
            // otherwise. When no page qualifies (found is 0), that text's number is put back.
            ushort previous = Convert.ToUInt16(((UpDownBase) sender).Text);
            ushort found = this.FindLinkTarget(page, (int) linkTarget, previous < linkTarget);
            // With the link off, the chosen number is only kept in LinkNumber; OnLinkCheckChanged
            // reads it when the link is switched on.
            if (this.LinkCheck.Checked && found != 0) {
                this.curves.ShowRow((ushort) (unchecked((int) linkTarget) - 1));
                this.curves.SetRowStyle((ushort) (unchecked((int) page) - 1), (ushort) (unchecked((int) found) - 1));
            }
            if (found == 0) {
                found = previous;
            }
            if ((decimal) found != this.LinkNumber.Value) {
                // Assigning the value re-enters this handler. When the link was stored above, the
                // row step now matches, so the nested call only updates highlights.
                this.LinkNumber.Value = (decimal) found;
            }
            // Example: this page at 1050.0, now following a page at 900.0, shows an offset of 150.
            this.SyncOffset(page, true);
            this.OnValuesChanged(new System.EventArgs());
        }
        this.UpdateHighlights();
    }

    private void OnMarkerCheckChanged(object sender, System.EventArgs e) {
        ushort page = Convert.ToUInt16(this.PageNumber.Value);
        // Acts only when the box and curves disagree, so RefreshView syncing the box from curves
        // logs no analytics event and raises no valuesChanged.
        if (this.curves.IsAnySelected((ushort) (unchecked((int) page) - 1)) != this.MarkerCheck.Checked) {
            if (this.MarkerCheck.Checked) {
                TraceLog.AppendRequest(AnalyticsEvent.ADD_MARKER, string.Empty);
                this.curves.ShowRow((ushort) (unchecked((int) page) - 1));
            }
            else {
                TraceLog.AppendRequest(AnalyticsEvent.DEL_MARKER, string.Empty);
                this.curves.HideRow((ushort) (unchecked((int) page) - 1));
                // Only curves changes for those pages; their check boxes are synced again when
                // OnPageNumberChanged makes one of them current.
                for (ushort other = 1; other <= 10; other = unchecked((ushort) (other + 1))) {
                    // Unchecking also removes the link of every page that follows this one.
                    if (this.curves.HasAnyLabel((ushort) (unchecked((int) other) - 1)) && (ushort) (unchecked((int) page) - 1) == this.curves.GetRowStep((ushort) (unchecked((int) other) - 1))) {
                        this.curves.ClearRowStyle((ushort) (unchecked((int) other) - 1));
                    }
                }
            }
            this.OnValuesChanged(new System.EventArgs());
        }
        this.UpdateHighlights();
    }

    private void OnLinkCheckChanged(object sender, System.EventArgs e) {
        ushort linkTarget = Convert.ToUInt16(this.LinkNumber.Value);
        ushort page = Convert.ToUInt16(this.PageNumber.Value);
        if (this.curves.HasAnyLabel((ushort) (unchecked((int) page) - 1)) != this.LinkCheck.Checked) {
            // Both switching on and switching off search forward from LinkNumber's current number
            // for a page this one may follow.
            ushort found = this.FindLinkTarget(page, (int) linkTarget, true);
            if (found != 0) {
                this.curves.SetRowStyle((ushort) (unchecked((int) page) - 1), (ushort) (unchecked((int) found) - 1));
                if ((decimal) found != this.LinkNumber.Value) {
                    this.LinkNumber.Value = (decimal) found;
                }
                else {
                    this.curves.ShowRow((ushort) (unchecked((int) linkTarget) - 1));
                }
            }
            else {
                // Unchecking re-enters this handler, which finds box and curves agreeing and only
                // updates highlights; this outer call still goes on to raise valuesChanged.
                this.LinkCheck.Checked = false;
            }
            // When the box was unchecked, UpdateLinkControls calls ClearRowStyle, so the page ends
            // without its link even though SetRowStyle ran above.
            this.UpdateLinkControls(page);
            this.OnValuesChanged(new System.EventArgs());
        }
        this.UpdateHighlights();
    }

    private void OnOffsetCheckChanged(object sender, System.EventArgs e) {
        ushort page = Convert.ToUInt16(this.PageNumber.Value);
        if (this.curves.HasRowStyle((ushort) (unchecked((int) page) - 1)) != this.OffsetCheck.Checked) {
            if (this.OffsetCheck.Checked) {
                // Turning the option on stores the offset box's current text as the spacing that
                // RecalculateTotals later adds to the target's value.
                this.curves.EnableRowLine((ushort) (unchecked((int) page) - 1));
                double offset = Convert.ToDouble(this.OffsetTextBox.Text);
                this.curves.SetRowSpacing((ushort) (unchecked((int) page) - 1), offset);
            }
            else {
                this.curves.DisableRowLine((ushort) (unchecked((int) page) - 1));
            }
            this.OnValuesChanged(new System.EventArgs());
        }
    }

    /// <summary>
    /// The flag is shared with both text boxes, so while the list has focus RefreshView leaves the
    /// value text alone as well.
    /// </summary>
    private void OnAveragingEnter(object sender, System.EventArgs e) {
        this.isEditing = true;
    }

    private void OnAveragingLeave(object sender, System.EventArgs e) {
        this.isEditing = false;
    }

    private void OnAveragingSelected(object sender, System.EventArgs e) {
        // RefreshView's write of SelectedIndex from CurrentAveraging lands here with equal values,
        // so no valuesChanged follows it.
        if ((int) this.CurrentAveraging != this.AveragingBox.SelectedIndex) {
            // The enum's numeric values serve as list indexes, so their order must match the
            // AveragingBox entries, including after ConfigureHost removes three.
            this.CurrentAveraging = (DeviceController.MeasurementSource) this.AveragingBox.SelectedIndex;
            this.OnValuesChanged(new System.EventArgs());
        }
    }

    private void OnValueEnter(object sender, System.EventArgs e) {
        this.isEditing = true;
    }

    private void OnValueLeave(object sender, System.EventArgs e) {
        ushort page = Convert.ToUInt16(this.PageNumber.Value);
        double value = 0.0;
        this.isEditing = false;
        // Page 1 has no value, so leaving there only clears isEditing.
        if (page > 1) {
            try {
                value = Convert.ToDouble(this.ValueTextBox.Text);
                // When host is null neither branch runs and the parsed value is stored unclamped.
                if (this.host != null && this.host.IsRfGenerator(false)) {
                    // Max is applied before Min, so a value below the range becomes the lower
                    // bound and one above becomes the upper. Example: 5 becomes 23.438 and 7000
                    // becomes 6000.0.
                    value = Math.Max(23.438, value);
                    value = Math.Min(6000.0, value);
                }
                else if (this.host != null) {
                    // Example: host limits of 100.0 and 3000.0 turn 50 into 100.0 and 4000 into
                    // 3000.0.
                    value = Math.Max(this.host.GetAdjustedLevel(), value);
                    value = Math.Min(this.host.GetAdjustedUpperLimit(), value);
                }
            }
            catch (Exception ex) {
                // Any exception in the block, such as text that does not parse, stores 1000.0 and
                // reports the exception text.
                value = 1000.0;
                this.RaiseError(ex.ToString());
            }
            // A null sender and null e mark a call from CommitEntry or OnOffsetLeave. In that case
            // the value is stored and valuesChanged is raised even when it equals the stored one.
            if (value != this.curves.GetFirstValue((ushort) (unchecked((int) page) - 1)) || sender == null && e == null) {
                this.curves.SetRowValue((ushort) (unchecked((int) page) - 1), value);
                // Runs after the store, so pages that follow this one with the fixed-offset option
                // on pick up the new value in the same pass.
                this.RecalculateTotals();
                this.OnValuesChanged(new System.EventArgs());
            }
            // With the fixed-offset option on (HasRowStyle) and the page shown and linked, this
            // puts the value back to the target's value plus the offset text, so a typed value on
            // such a page does not stick. Otherwise it only rewrites the offset text from the two
            // values.
            this.SyncOffset(page, false);
        }
    }

    private void OnOffsetEnter(object sender, System.EventArgs e) {
        this.isEditing = true;
    }

    private void OnOffsetLeave(object sender, System.EventArgs e) {
        ushort page = Convert.ToUInt16(this.PageNumber.Value);
        ushort linkTarget = (ushort) (this.curves.GetRowStep((ushort) (unchecked((int) page) - 1)) + 1);
        double offset = 0.0;
        this.isEditing = false;
        try {
            offset = Convert.ToDouble(this.OffsetTextBox.Text);
            // The offset is clamped to ±10000. Text that does not parse becomes -10.0 and is
            // reported through errorRaised.
            if (offset > 10000.0) {
                offset = 10000.0;
            }
            else if (offset < -10000.0) {
                offset = -10000.0;
            }
        }
        catch (Exception ex) {
            offset = -10.0;
            this.RaiseError(ex.ToString());
        }
        double newValue = this.curves.GetFirstValue((ushort) (unchecked((int) linkTarget) - 1)) + offset;
        // When the sum equals the stored value the whole block is skipped, so neither RefreshView
        // nor the offset sync runs.
        if (newValue != this.curves.GetFirstValue((ushort) (unchecked((int) page) - 1))) {
            this.curves.SetRowValue((ushort) (unchecked((int) page) - 1), newValue);
            // RefreshView must run before OnValueLeave. It writes the new value into ValueTextBox
            // (isEditing was cleared above), and OnValueLeave reads it from there and clamps it to
            // the device range. Example with the fixed-offset option off: target 1000.0 and offset
            // 50 give 1050.0, and an upper limit of 1040.0 leaves 1040.0 stored.
            this.RefreshView();
            this.SyncOffset(page, false);
            this.OnValueLeave(null, null);
        }
    }

    private void PageEditor_Load(object sender, System.EventArgs e) {
    }

    private void UpdateLinkControls(ushort page) {
        Convert.ToUInt16(this.LinkNumber.Value);
        if (this.LinkCheck.Checked) {
            this.LinkNumber.Enabled = true;
            this.OffsetTextBox.Enabled = (page > 1);
            this.OffsetCheck.Enabled = (page > 1);
            this.OffsetLabel.Enabled = (page > 1);
            if (this.OffsetCheck.Checked != this.curves.HasRowStyle((ushort) (unchecked((int) page) - 1))) {
                this.OffsetCheck.Checked = this.curves.HasRowStyle((ushort) (unchecked((int) page) - 1));
            }
            // While any box has focus, the offset text is left as typed; page 1 gets no offset
            // text here.
            if (!this.isEditing && page > 1) {
                this.SyncOffset(page, true);
                return;
            }
        }
        else {
            // Unchecking the link clears the page's link in curves. Clearing OffsetCheck then runs
            // OnOffsetCheckChanged.
            this.curves.ClearRowStyle((ushort) (unchecked((int) page) - 1));
            this.LinkNumber.Enabled = false;
            this.OffsetTextBox.Enabled = false;
            this.OffsetLabel.Enabled = false;
            if (System.Windows.Forms.CheckState.Checked == this.OffsetCheck.CheckState) {
                this.OffsetCheck.CheckState = System.Windows.Forms.CheckState.Unchecked;
            }
            this.OffsetCheck.Enabled = false;
        }
    }

    /// <summary>
    /// Keeps OffsetTextBox and the page's value consistent in one of two directions, chosen by
    /// fromValues and the fixed-offset option. With the option on but the page hidden or unlinked,
    /// it does nothing.
    /// </summary>
    private void SyncOffset(ushort page, bool fromValues) {
        ushort linkTarget = (ushort) (this.curves.GetRowStep((ushort) (unchecked((int) page) - 1)) + 1);
        if (fromValues || !this.curves.HasRowStyle((ushort) (unchecked((int) page) - 1))) {
            // Example: this page at 1050.0 and its target at 1000.0 give an offset text of 50 in
            // the resource format.
            double difference = this.curves.GetFirstValue((ushort) (unchecked((int) page) - 1)) - this.curves.GetFirstValue((ushort) (unchecked((int) linkTarget) - 1));
            this.OffsetTextBox.Text = difference.ToString(ResourceStrings.GetString(23395436));
            return;
        }
        // Example: offset text 25 with the target at 1000.0 stores a spacing of 25.0 and a value
        // of 1025.0.
        if (this.curves.IsAnySelected((ushort) (unchecked((int) page) - 1)) && this.curves.HasAnyLabel((ushort) (unchecked((int) page) - 1))) {
            double offset = Convert.ToDouble(this.OffsetTextBox.Text);
            this.curves.SetRowSpacing((ushort) (unchecked((int) page) - 1), offset);
            double newValue = this.curves.GetFirstValue((ushort) (unchecked((int) linkTarget) - 1)) + offset;
            if (newValue != this.curves.GetFirstValue((ushort) (unchecked((int) page) - 1))) {
                this.curves.SetRowValue((ushort) (unchecked((int) page) - 1), newValue);
            }
        }
    }

    /// <summary>
    /// candidate must be 1 to 10 on entry, because it indexes curves as candidate - 1; it is an int
    /// so it can step to 0 or 11 before wrapping.
    /// </summary>
    private ushort FindLinkTarget(ushort page, int candidate, bool forward) {
        ushort result = 0;
        // Tries up to nine candidates in one direction, skipping this page and wrapping between 10
        // and 1. Returns 0 when none qualifies. Example: page 10, candidate 9, forward tries 9,
        // then 1 (10 is skipped and 11 wraps), then 2.
        for (ushort attempt = 1; attempt < 10; attempt = unchecked((ushort) (attempt + 1))) {
            // A candidate qualifies if it is not this page and does not itself follow this page,
            // so two pages never follow each other directly. Longer loops are not checked.
            if ((this.curves.HasAnyLabel((ushort) (candidate - 1)) && (ushort) (unchecked((int) page) - 1) != this.curves.GetRowStep((ushort) (candidate - 1))) || !this.curves.HasAnyLabel((ushort) (candidate - 1))) {
                if (candidate != (int) page) {
                    result = (ushort) candidate;
                    break;
                }
            }
            if (forward) {
                candidate++;
                if (candidate == (int) page) {
                    candidate++;
                }
                if (candidate >= 11) {
                    candidate = 1;
                }
            }
            else {
                // Example: page 1, candidate 2, backward tries 2, then 10 (1 is skipped and 0
                // wraps).
                candidate--;
                if (candidate == (int) page) {
                    candidate--;
                }
                if (candidate <= 0) {
                    candidate = 10;
                }
            }
        }
        return result;
    }

    //Textbox color as related with its enabled/disabled status as a derived control for color management in the TextBoxes
    private void ApplyTextBoxColors(System.Windows.Forms.TextBox textBox) {
        if (textBox != null && !textBox.IsDisposed) {
            if (textBox.Enabled) {
                textBox.BackColor = System.Drawing.Color.RoyalBlue;
                textBox.ForeColor = System.Drawing.Color.White;
                return;
            }
            textBox.BackColor = System.Drawing.Color.LightBlue;
            textBox.ForeColor = System.Drawing.Color.DarkBlue;
        }
    }

    /// <summary>
    /// components owns only the tooltip; the base class disposes the child controls through its
    /// Controls collection.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// PageNumber and LinkNumber are limited to 1 through 10 here, which keeps each page - 1 index
    /// used with curves within rows 0 to 9. Texts, names and fonts are looked up from
    /// ResourceStrings by number.
    /// </summary>
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.OffsetTextBox = new System.Windows.Forms.TextBox();
        this.LinkNumber = new System.Windows.Forms.NumericUpDown();
        this.LinkCheck = new System.Windows.Forms.CheckBox();
        this.AveragingBox = new System.Windows.Forms.ComboBox();
        this.ValueTextBox = new System.Windows.Forms.TextBox();
        this.MarkerCheck = new System.Windows.Forms.CheckBox();
        this.PageNumber = new System.Windows.Forms.NumericUpDown();
        this.OffsetCheck = new System.Windows.Forms.CheckBox();
        this.groupPanel = new MultiFieldGroupBox();
        this.OffsetLabel = new System.Windows.Forms.Label();
        this.AveragingLabel = new System.Windows.Forms.Label();
        this.ValueLabel = new System.Windows.Forms.Label();
        this.PageLabel = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize) this.LinkNumber).BeginInit();
        ((System.ComponentModel.ISupportInitialize) this.PageNumber).BeginInit();
        this.groupPanel.SuspendLayout();
        base.SuspendLayout();
        this.toolTip.AutomaticDelay = 1500;
        this.toolTip.AutoPopDelay = 15000;
        this.toolTip.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
        this.toolTip.ForeColor = System.Drawing.Color.Blue;
        this.toolTip.InitialDelay = 500;
        this.toolTip.ReshowDelay = 300;
        this.OffsetTextBox.BackColor = System.Drawing.Color.RoyalBlue;
        this.OffsetTextBox.Enabled = false;
        this.OffsetTextBox.Font = new System.Drawing.Font(ResourceStrings.GetString(23381877), 14.25f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
        this.OffsetTextBox.ForeColor = System.Drawing.Color.White;
        this.OffsetTextBox.Location = new System.Drawing.Point(313, 57);
        this.OffsetTextBox.Margin = new System.Windows.Forms.Padding(4);
        this.OffsetTextBox.MaxLength = 20;
        this.OffsetTextBox.MinimumSize = new System.Drawing.Size(65, 26);
        this.OffsetTextBox.Name = ResourceStrings.GetString(23395422);
        this.OffsetTextBox.Size = new System.Drawing.Size(101, 31);
        this.OffsetTextBox.TabIndex = 10;
        this.OffsetTextBox.Text = ResourceStrings.GetString(23395406);
        this.OffsetTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.OffsetTextBox, ResourceStrings.GetString(23395391));
        this.OffsetTextBox.WordWrap = false;
        this.OffsetTextBox.Enter += new System.EventHandler(this.OnOffsetEnter);
        this.OffsetTextBox.Leave += new System.EventHandler(this.OnOffsetLeave);
        this.LinkNumber.AutoSize = true;
        this.LinkNumber.Enabled = false;
        this.LinkNumber.Location = new System.Drawing.Point(357, 25);
        this.LinkNumber.Margin = new System.Windows.Forms.Padding(4);
        this.LinkNumber.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
        this.LinkNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.LinkNumber.Name = ResourceStrings.GetString(23395340);
        this.LinkNumber.Size = new System.Drawing.Size(59, 22);
        this.LinkNumber.TabIndex = 8;
        this.LinkNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.LinkNumber, ResourceStrings.GetString(23395808));
        this.LinkNumber.Value = new decimal(new int[] { 2, 0, 0, 0 });
        this.LinkNumber.ValueChanged += new System.EventHandler(this.OnLinkNumberChanged);
        this.LinkCheck.AutoSize = true;
        this.LinkCheck.Location = new System.Drawing.Point(240, 28);
        this.LinkCheck.Margin = new System.Windows.Forms.Padding(4);
        this.LinkCheck.Name = ResourceStrings.GetString(23395778);
        this.LinkCheck.Size = new System.Drawing.Size(111, 21);
        this.LinkCheck.TabIndex = 7;
        this.LinkCheck.Text = ResourceStrings.GetString(23395770);
        this.toolTip.SetToolTip(this.LinkCheck, ResourceStrings.GetString(23395735));
        this.LinkCheck.UseVisualStyleBackColor = true;
        this.LinkCheck.CheckedChanged += new System.EventHandler(this.OnLinkCheckChanged);
        this.AveragingBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.AveragingBox.FormattingEnabled = true;
        this.AveragingBox.Items.AddRange(new object[] { ResourceStrings.GetString(23395698), ResourceStrings.GetString(23395683), ResourceStrings.GetString(23395669), ResourceStrings.GetString(23395654), ResourceStrings.GetString(23395656) });
        this.AveragingBox.Location = new System.Drawing.Point(83, 96);
        this.AveragingBox.Margin = new System.Windows.Forms.Padding(4);
        this.AveragingBox.Name = ResourceStrings.GetString(23395641);
        this.AveragingBox.Size = new System.Drawing.Size(139, 24);
        this.AveragingBox.TabIndex = 6;
        this.toolTip.SetToolTip(this.AveragingBox, ResourceStrings.GetString(23395606));
        this.AveragingBox.SelectedIndexChanged += new System.EventHandler(this.OnAveragingSelected);
        this.AveragingBox.Enter += new System.EventHandler(this.OnAveragingEnter);
        this.AveragingBox.Leave += new System.EventHandler(this.OnAveragingLeave);
        this.ValueTextBox.BackColor = System.Drawing.Color.RoyalBlue;
        this.ValueTextBox.Enabled = false;
        this.ValueTextBox.Font = new System.Drawing.Font(ResourceStrings.GetString(23381877), 14.25f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
        this.ValueTextBox.ForeColor = System.Drawing.Color.White;
        this.ValueTextBox.Location = new System.Drawing.Point(83, 57);
        this.ValueTextBox.Margin = new System.Windows.Forms.Padding(4);
        this.ValueTextBox.MinimumSize = new System.Drawing.Size(129, 26);
        this.ValueTextBox.Name = ResourceStrings.GetString(23395064);
        this.ValueTextBox.Size = new System.Drawing.Size(139, 31);
        this.ValueTextBox.TabIndex = 4;
        this.ValueTextBox.Text = ResourceStrings.GetString(23395028);
        this.ValueTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.ValueTextBox, ResourceStrings.GetString(23395013));
        this.ValueTextBox.WordWrap = false;
        this.ValueTextBox.Enter += new System.EventHandler(this.OnValueEnter);
        this.ValueTextBox.Leave += new System.EventHandler(this.OnValueLeave);
        this.MarkerCheck.AutoSize = true;
        this.MarkerCheck.Checked = true;
        this.MarkerCheck.CheckState = System.Windows.Forms.CheckState.Checked;
        this.MarkerCheck.Location = new System.Drawing.Point(145, 28);
        this.MarkerCheck.Margin = new System.Windows.Forms.Padding(4);
        this.MarkerCheck.Name = ResourceStrings.GetString(23394983);
        this.MarkerCheck.Size = new System.Drawing.Size(82, 21);
        this.MarkerCheck.TabIndex = 2;
        this.MarkerCheck.Text = ResourceStrings.GetString(23394964);
        this.toolTip.SetToolTip(this.MarkerCheck, ResourceStrings.GetString(23394950));
        this.MarkerCheck.UseVisualStyleBackColor = true;
        this.MarkerCheck.CheckStateChanged += new System.EventHandler(this.OnMarkerCheckChanged);
        this.PageNumber.AutoSize = true;
        this.PageNumber.Location = new System.Drawing.Point(79, 26);
        this.PageNumber.Margin = new System.Windows.Forms.Padding(4);
        this.PageNumber.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
        this.PageNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.PageNumber.Name = ResourceStrings.GetString(23394927);
        this.PageNumber.Size = new System.Drawing.Size(59, 22);
        this.PageNumber.TabIndex = 0;
        this.PageNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.PageNumber, ResourceStrings.GetString(23394907));
        this.PageNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.PageNumber.ValueChanged += new System.EventHandler(this.OnPageNumberChanged);
        this.OffsetCheck.AutoSize = true;
        this.OffsetCheck.Location = new System.Drawing.Point(240, 98);
        this.OffsetCheck.Margin = new System.Windows.Forms.Padding(4);
        this.OffsetCheck.Name = ResourceStrings.GetString(23395314);
        this.OffsetCheck.Size = new System.Drawing.Size(189, 21);
        this.OffsetCheck.TabIndex = 11;
        this.OffsetCheck.Text = ResourceStrings.GetString(23395281);
        this.toolTip.SetToolTip(this.OffsetCheck, ResourceStrings.GetString(23395251));
        this.OffsetCheck.UseVisualStyleBackColor = true;
        this.OffsetCheck.CheckedChanged += new System.EventHandler(this.OnOffsetCheckChanged);
        this.groupPanel.AutoSize = true;
        this.groupPanel.Controls.Add(this.OffsetCheck);
        this.groupPanel.Controls.Add(this.OffsetTextBox);
        this.groupPanel.Controls.Add(this.OffsetLabel);
        this.groupPanel.Controls.Add(this.LinkNumber);
        this.groupPanel.Controls.Add(this.LinkCheck);
        this.groupPanel.Controls.Add(this.AveragingBox);
        this.groupPanel.Controls.Add(this.AveragingLabel);
        this.groupPanel.Controls.Add(this.ValueLabel);
        this.groupPanel.Controls.Add(this.ValueTextBox);
        this.groupPanel.Controls.Add(this.MarkerCheck);
        this.groupPanel.Controls.Add(this.PageLabel);
        this.groupPanel.Controls.Add(this.PageNumber);
        this.groupPanel.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.groupPanel.Location = new System.Drawing.Point(0, 0);
        this.groupPanel.Margin = new System.Windows.Forms.Padding(0);
        this.groupPanel.Name = ResourceStrings.GetString(23395226);
        this.groupPanel.Padding = new System.Windows.Forms.Padding(0);
        this.groupPanel.Size = new System.Drawing.Size(433, 143);
        this.groupPanel.TabIndex = 0;
        this.groupPanel.TabStop = false;
        this.groupPanel.Text = ResourceStrings.GetString(23395520);
        this.OffsetLabel.AutoSize = true;
        this.OffsetLabel.Enabled = false;
        this.OffsetLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.OffsetLabel.ForeColor = System.Drawing.Color.DarkBlue;
        this.OffsetLabel.Location = new System.Drawing.Point(236, 64);
        this.OffsetLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.OffsetLabel.Name = ResourceStrings.GetString(23395189);
        this.OffsetLabel.Size = new System.Drawing.Size(74, 21);
        this.OffsetLabel.TabIndex = 9;
        this.OffsetLabel.Text = ResourceStrings.GetString(23395171);
        this.OffsetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.AveragingLabel.AutoSize = true;
        this.AveragingLabel.Location = new System.Drawing.Point(13, 100);
        this.AveragingLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.AveragingLabel.Name = ResourceStrings.GetString(23395158);
        this.AveragingLabel.Size = new System.Drawing.Size(44, 17);
        this.AveragingLabel.TabIndex = 5;
        this.AveragingLabel.Text = ResourceStrings.GetString(23395141);
        this.ValueLabel.AutoSize = true;
        this.ValueLabel.Enabled = false;
        this.ValueLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.ValueLabel.ForeColor = System.Drawing.Color.DarkBlue;
        this.ValueLabel.Location = new System.Drawing.Point(13, 63);
        this.ValueLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.ValueLabel.Name = ResourceStrings.GetString(23381394);
        this.ValueLabel.Size = new System.Drawing.Size(55, 21);
        this.ValueLabel.TabIndex = 3;
        this.ValueLabel.Text = ResourceStrings.GetString(23384239);
        this.ValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.PageLabel.AutoSize = true;
        this.PageLabel.Location = new System.Drawing.Point(4, 30);
        this.PageLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.PageLabel.Name = ResourceStrings.GetString(23395145);
        this.PageLabel.Size = new System.Drawing.Size(69, 17);
        this.PageLabel.TabIndex = 1;
        this.PageLabel.Text = ResourceStrings.GetString(23395109);
        base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.AutoSize = true;
        base.Controls.Add(this.groupPanel);
        base.Margin = new System.Windows.Forms.Padding(0);
        base.MinimumSize = new System.Drawing.Size(236, 143);
        base.Name = ResourceStrings.GetString(23395093);
        base.Size = new System.Drawing.Size(433, 148);
        base.Load += new System.EventHandler(this.PageEditor_Load);
        ((System.ComponentModel.ISupportInitialize) this.LinkNumber).EndInit();
        ((System.ComponentModel.ISupportInitialize) this.PageNumber).EndInit();
        this.groupPanel.ResumeLayout(false);
        this.groupPanel.PerformLayout();
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
