using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// Holds the pen settings in fields. The caller sets them before showing the form and reads them
/// after it closes. Load copies them into the controls.
/// </summary>
public sealed class PenSettingsDialog : Form
{
    private ushort penWidth;

    private ushort widthLevel;

    private bool outlineEnabled;

    private bool fillEnabled;

    private bool dashEnabled;

    private bool shadowEnabled;

    /// <summary>
    /// Stored and read back as the combo index, so only the first four DashStyle values round-trip.
    /// </summary>
    private DashStyle dashStyle;

    private System.ComponentModel.IContainer components = null;

    private GroupBox groupBoxAppearance;

    private Label labelSize;

    private CheckBox checkBoxOutline;

    private CheckBox checkBoxFill;

    private GroupBox groupBoxLine;

    private CheckBox checkBoxDash;

    private CheckBox checkBoxShadow;

    private Button buttonCancel;

    private Button buttonOk;

    /// <summary>
    /// Parallel to widthNames: index i holds the width for spinner level i + 1. Both arrays must
    /// keep five entries to match the spinner range 1 to 5.
    /// </summary>
    private readonly ushort[] widthValues = new ushort[5] { 10, 12, 14, 18, 22 };

    private readonly string[] widthNames = new string[5]
    {
        ResourceStrings.GetString(23447265),
        ResourceStrings.GetString(23447248),
        ResourceStrings.GetString(23447236),
        ResourceStrings.GetString(23447223),
        ResourceStrings.GetString(23447227)
    };

    private ComboBox comboBoxDashStyle;

    private Label labelDashStyle;

    private NumericUpDown numericWidth;

    private Label labelWidthName;

    public PenSettingsDialog()
    {
        InitializeComponent();
    }

    public bool IsShadowEnabled()
    {
        return shadowEnabled;
    }

    public void SetShadowEnabled(bool value)
    {
        shadowEnabled = value;
    }

    public bool IsDashEnabled()
    {
        return dashEnabled;
    }

    public void SetDashEnabled(bool value)
    {
        dashEnabled = value;
    }

    public bool IsOutlineEnabled()
    {
        return outlineEnabled;
    }

    public void SetOutlineEnabled(bool value)
    {
        outlineEnabled = value;
    }

    public bool IsFillEnabled()
    {
        return fillEnabled;
    }

    public void SetFillEnabled(bool value)
    {
        fillEnabled = value;
    }

    public ushort GetPenWidth()
    {
        return penWidth;
    }

    public void SetPenWidth(ushort value)
    {
        penWidth = value;
    }

    public DashStyle GetDashStyle()
    {
        return dashStyle;
    }

    public void SetDashStyle(DashStyle value)
    {
        dashStyle = value;
    }

    private void PenSettingsDialog_Load(object sender, EventArgs e)
    {
        try
        {
            // If penWidth is not in widthValues, IndexOf gives -1, the cast makes 65535, and
            // indexing throws. The empty catch then skips every later step here.
            widthLevel = (ushort)Array.IndexOf(widthValues, penWidth);
            labelWidthName.Text = widthNames[widthLevel];
            // Here widthLevel is zero-based, and setting the spinner fires
            // numericWidth_ValueChanged, which stores it one-based. With penWidth 14 the index is
            // 2, the spinner shows 3, widthLevel becomes 3, and penWidth stays widthValues[2] =
            // 14.
            numericWidth.Value = widthLevel + 1;
            // The combo index is used directly as the DashStyle value, so only values 0 to 3 have
            // an item. A larger value throws, and the catch skips UpdateCheckBoxes.
            comboBoxDashStyle.SelectedIndex = (int)dashStyle;
            UpdateCheckBoxes();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Closes with DialogResult.Cancel but does not restore the fields, which the handlers have
    /// already changed.
    /// </summary>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// The fields change as the controls change, so the getters return the edited values whichever
    /// button closes the form. The button's DialogResult tells the caller which one it was.
    /// </summary>
    private void buttonOk_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void checkBoxFill_CheckedChanged(object sender, EventArgs e)
    {
        fillEnabled = checkBoxFill.CheckState == CheckState.Checked;
    }

    private void checkBoxOutline_CheckedChanged(object sender, EventArgs e)
    {
        outlineEnabled = checkBoxOutline.CheckState == CheckState.Checked;
    }

    private void checkBoxDash_CheckedChanged(object sender, EventArgs e)
    {
        // At least one of dash and shadow stays checked. Clearing dash while shadow is already
        // clear puts dash straight back on.
        if (checkBoxShadow.CheckState == CheckState.Unchecked)
        {
            // This re-enters the handler. Shadow is still clear and the box is already checked, so
            // no further event fires, and both calls set dashEnabled true.
            checkBoxDash.CheckState = CheckState.Checked;
        }
        dashEnabled = checkBoxDash.CheckState == CheckState.Checked;
    }

    private void checkBoxShadow_CheckedChanged(object sender, EventArgs e)
    {
        // This mirrors the dash rule: clearing shadow while dash is clear puts shadow straight
        // back on.
        if (checkBoxDash.CheckState == CheckState.Unchecked)
        {
            checkBoxShadow.CheckState = CheckState.Checked;
        }
        shadowEnabled = checkBoxShadow.CheckState == CheckState.Checked;
    }

    private void comboBoxDashStyle_SelectedIndexChanged(object sender, EventArgs e)
    {
        if ((int)dashStyle != comboBoxDashStyle.SelectedIndex)
        {
            dashStyle = (DashStyle)comboBoxDashStyle.SelectedIndex;
        }
    }

    private void numericWidth_ValueChanged(object sender, EventArgs e)
    {
        try
        {
            // The spinner range 1 to 5 matches the five widths, so widthLevel - 1 is always a
            // valid index.
            if ((decimal)widthLevel != numericWidth.Value)
            {
                widthLevel = (ushort)numericWidth.Value;
                penWidth = widthValues[widthLevel - 1];
                labelWidthName.Text = widthNames[widthLevel - 1];
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Setting Checked fires the CheckedChanged handlers. Shadow is set before dash, so when both
    /// fields are false, dash is forced back on and dashEnabled ends true.
    /// </summary>
    private void UpdateCheckBoxes()
    {
        checkBoxOutline.Checked = IsOutlineEnabled();
        checkBoxFill.Checked = IsFillEnabled();
        checkBoxShadow.Checked = IsShadowEnabled();
        checkBoxDash.Checked = IsDashEnabled();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        groupBoxAppearance = new GroupBox();
        labelWidthName = new Label();
        numericWidth = new NumericUpDown();
        labelSize = new Label();
        checkBoxOutline = new CheckBox();
        checkBoxFill = new CheckBox();
        groupBoxLine = new GroupBox();
        comboBoxDashStyle = new ComboBox();
        labelDashStyle = new Label();
        checkBoxDash = new CheckBox();
        checkBoxShadow = new CheckBox();
        buttonCancel = new Button();
        buttonOk = new Button();
        groupBoxAppearance.SuspendLayout();
        ((ISupportInitialize)numericWidth).BeginInit();
        groupBoxLine.SuspendLayout();
        SuspendLayout();

        groupBoxAppearance.Controls.Add(labelWidthName);
        groupBoxAppearance.Controls.Add(numericWidth);
        groupBoxAppearance.Controls.Add(labelSize);
        groupBoxAppearance.Controls.Add(checkBoxOutline);
        groupBoxAppearance.Controls.Add(checkBoxFill);
        groupBoxAppearance.Location = new Point(12, 137);
        groupBoxAppearance.Name = ResourceStrings.GetString(23447210);
        groupBoxAppearance.Size = new Size(218, 113);
        groupBoxAppearance.TabIndex = 9;
        groupBoxAppearance.TabStop = false;
        groupBoxAppearance.Text = ResourceStrings.GetString(23447173);

        labelWidthName.AutoSize = true;
        labelWidthName.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        labelWidthName.Location = new Point(116, 79);
        labelWidthName.Name = ResourceStrings.GetString(23447138);
        labelWidthName.Size = new Size(40, 13);
        labelWidthName.TabIndex = 6;
        labelWidthName.Text = ResourceStrings.GetString(23447236);

        numericWidth.AutoSize = true;
        numericWidth.Location = new Point(53, 76);
        numericWidth.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
        numericWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numericWidth.Name = ResourceStrings.GetString(23447109);
        numericWidth.Size = new Size(57, 20);
        numericWidth.TabIndex = 5;
        numericWidth.TextAlign = HorizontalAlignment.Center;
        numericWidth.Value = new decimal(new int[] { 1, 0, 0, 0 });
        numericWidth.ValueChanged += new EventHandler(numericWidth_ValueChanged);

        labelSize.AutoSize = true;
        labelSize.Font = new Font(ResourceStrings.GetString(23347808), 8.25f);
        labelSize.Location = new Point(20, 79);
        labelSize.Name = ResourceStrings.GetString(23447103);
        labelSize.Size = new Size(27, 13);
        labelSize.TabIndex = 4;
        labelSize.Text = ResourceStrings.GetString(23373268);

        checkBoxOutline.AutoSize = true;
        checkBoxOutline.Checked = true;
        checkBoxOutline.CheckState = CheckState.Checked;
        checkBoxOutline.Location = new Point(23, 26);
        checkBoxOutline.Name = ResourceStrings.GetString(23447087);
        checkBoxOutline.Size = new Size(125, 17);
        checkBoxOutline.TabIndex = 2;
        checkBoxOutline.Text = ResourceStrings.GetString(23447067);
        checkBoxOutline.UseVisualStyleBackColor = true;
        checkBoxOutline.CheckedChanged += new EventHandler(checkBoxOutline_CheckedChanged);

        checkBoxFill.AutoSize = true;
        checkBoxFill.Checked = true;
        checkBoxFill.CheckState = CheckState.Checked;
        checkBoxFill.Location = new Point(23, 51);
        checkBoxFill.Name = ResourceStrings.GetString(23447538);
        checkBoxFill.Size = new Size(130, 17);
        checkBoxFill.TabIndex = 2;
        checkBoxFill.Text = ResourceStrings.GetString(23447529);
        checkBoxFill.UseVisualStyleBackColor = true;
        checkBoxFill.CheckedChanged += new EventHandler(checkBoxFill_CheckedChanged);

        groupBoxLine.Controls.Add(comboBoxDashStyle);
        groupBoxLine.Controls.Add(labelDashStyle);
        groupBoxLine.Controls.Add(checkBoxDash);
        groupBoxLine.Controls.Add(checkBoxShadow);
        groupBoxLine.Location = new Point(12, 12);
        groupBoxLine.Name = ResourceStrings.GetString(23447501);
        groupBoxLine.Size = new Size(218, 114);
        groupBoxLine.TabIndex = 10;
        groupBoxLine.TabStop = false;
        groupBoxLine.Text = ResourceStrings.GetString(23447458);

        comboBoxDashStyle.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxDashStyle.FormattingEnabled = true;
        comboBoxDashStyle.Items.AddRange(new object[]
        {
            ResourceStrings.GetString(23447426),
            ResourceStrings.GetString(23447409),
            ResourceStrings.GetString(23447407),
            ResourceStrings.GetString(23447389)
        });
        comboBoxDashStyle.Location = new Point(81, 77);
        comboBoxDashStyle.Name = ResourceStrings.GetString(23447349);
        comboBoxDashStyle.Size = new Size(121, 21);
        comboBoxDashStyle.TabIndex = 8;
        comboBoxDashStyle.SelectedIndexChanged += new EventHandler(comboBoxDashStyle_SelectedIndexChanged);

        labelDashStyle.AutoSize = true;
        labelDashStyle.Location = new Point(18, 80);
        labelDashStyle.Name = ResourceStrings.GetString(23447339);
        labelDashStyle.Size = new Size(53, 13);
        labelDashStyle.TabIndex = 7;
        labelDashStyle.Text = ResourceStrings.GetString(23447302);

        checkBoxDash.AutoSize = true;
        checkBoxDash.Checked = true;
        checkBoxDash.CheckState = CheckState.Checked;
        checkBoxDash.Location = new Point(23, 51);
        checkBoxDash.Name = ResourceStrings.GetString(23446773);
        checkBoxDash.Size = new Size(114, 17);
        checkBoxDash.TabIndex = 2;
        checkBoxDash.Text = ResourceStrings.GetString(23446767);
        checkBoxDash.UseVisualStyleBackColor = true;
        checkBoxDash.CheckedChanged += new EventHandler(checkBoxDash_CheckedChanged);

        checkBoxShadow.AutoSize = true;
        checkBoxShadow.Checked = true;
        checkBoxShadow.CheckState = CheckState.Checked;
        checkBoxShadow.Location = new Point(23, 28);
        checkBoxShadow.Name = ResourceStrings.GetString(23446745);
        checkBoxShadow.Size = new Size(129, 17);
        checkBoxShadow.TabIndex = 2;
        checkBoxShadow.Text = ResourceStrings.GetString(23446705);
        checkBoxShadow.UseVisualStyleBackColor = true;
        checkBoxShadow.CheckedChanged += new EventHandler(checkBoxShadow_CheckedChanged);

        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.Location = new Point(129, 265);
        buttonCancel.Name = ResourceStrings.GetString(23354575);
        buttonCancel.Size = new Size(75, 23);
        buttonCancel.TabIndex = 18;
        buttonCancel.Text = ResourceStrings.GetString(23388217);
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += new EventHandler(buttonCancel_Click);

        buttonOk.DialogResult = DialogResult.OK;
        buttonOk.Location = new Point(41, 265);
        buttonOk.Name = ResourceStrings.GetString(23354652);
        buttonOk.Size = new Size(75, 23);
        buttonOk.TabIndex = 17;
        buttonOk.Text = ResourceStrings.GetString(23388226);
        buttonOk.UseVisualStyleBackColor = true;
        buttonOk.Click += new EventHandler(buttonOk_Click);

        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        ClientSize = new Size(244, 302);
        ControlBox = false;
        Controls.Add(buttonCancel);
        Controls.Add(buttonOk);
        Controls.Add(groupBoxLine);
        Controls.Add(groupBoxAppearance);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        Name = ResourceStrings.GetString(23446696);
        StartPosition = FormStartPosition.CenterScreen;
        Text = ResourceStrings.GetString(23446643);
        Load += new EventHandler(PenSettingsDialog_Load);
        groupBoxAppearance.ResumeLayout(false);
        groupBoxAppearance.PerformLayout();
        ((ISupportInitialize)numericWidth).EndInit();
        groupBoxLine.ResumeLayout(false);
        groupBoxLine.PerformLayout();
        ResumeLayout(false);
    }
}
