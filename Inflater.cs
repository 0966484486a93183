using Ionic;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;

public sealed class PenSettingsDialog : Form
{
    private ushort penWidth;

    private ushort widthLevel;

    private bool outlineEnabled;

    private bool fillEnabled;

    private bool dashEnabled;

    private bool shadowEnabled;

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
            checkBoxDash.CheckState = CheckState.Checked;
        }
        dashEnabled = checkBoxDash.CheckState == CheckState.Checked;
    }

    private void checkBoxShadow_CheckedChanged(object sender, EventArgs e)
    {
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

[Serializable]
internal sealed class DecompressionException : ActivationException
{
    public DecompressionException()
    {
    }

    public DecompressionException(string message) : base(message)
    {
    }

    public DecompressionException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Needed so the [Serializable] exception can be rebuilt from serialized data.
    /// </summary>
    private DecompressionException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}

internal sealed class Inflater
{
    private enum InflateMode
    {
        HEADER,

        /// <summary>
        /// The transition for mode FLAG is mode = DICT4 when a preset dictionary is flagged, else BLOCKS
        /// </summary>
        FLAG,

        /// <summary>
        /// The transition for mode DICT4 mode = DICT3;
        /// </summary>
        DICT4,

        /// <summary>
        /// The transition for mode DICT3 is mode = DICT2;
        /// </summary>
        DICT3,

        /// <summary>
        /// The transition for mode DICT2 is mode = DICT1;
        /// </summary>
        DICT2,

        /// <summary>
        /// The transition for mode DICT1 is mode = DICT0;
        /// </summary>
        DICT1,

        /// <summary>
        /// The transition for mode DICT0 is mode = BLOCKS once the dictionary is set;
        /// </summary>
        DICT0,

        /// <summary>
        /// The transition for mode BLOCKS is 
        /// if (wrapped) mode = CHECK4; else mode = DONE.
        /// </summary>
        BLOCKS,

        /// <summary>
        /// The transition for mode CHECK4 is mode = CHECK3;
        /// </summary>
        CHECK4,

        /// <summary>
        /// The transition for mode CHECK3 is mode = CHECK2;
        /// </summary>
        CHECK3,

        /// <summary>
        /// The transition for mode CHECK2 is mode = CHECK1;
        /// </summary>
        CHECK2,

        /// <summary>
        /// The transition for mode CHECK1 is mode = DONE;
        /// </summary>
        CHECK1,

        DONE,

        /// <summary>
        /// The error case, in which Inflate throws an exception.
        /// </summary>
        BAD,
    };

    private InflateMode mode;

    internal DeflateEncoder zStream;

    internal int compressionMethod;

    internal uint expectedChecksum;

    internal uint readChecksum;

    internal int syncIndex;

    internal int windowBits;

    internal InflateBlocks blocks;

    private bool wrapped = true;

    private static readonly byte[] syncMarker = new byte[] { 0, 0, 255, 255 };

    public Inflater()
    {
    }

    public Inflater(bool expectHeader)
    {
        wrapped = expectHeader;
    }

    internal bool IsWrapped()
    {
        return wrapped;
    }

    internal void SetWrapped(bool value)
    {
        wrapped = value;
    }

    internal int ResetState()
    {
        zStream.ntm = zStream.ntq = 0L;
        zStream.ntr = null;
        // A wrapped stream starts by reading the two header bytes, and a raw stream goes straight
        // to the blocks.
        mode = IsWrapped() ? InflateMode.HEADER : InflateMode.BLOCKS;
        blocks.grp();
        return 0;
    }

    internal int EndInflate()
    {
        if (blocks != null)
        {
            blocks.grr();
        }
        blocks = null;
        return 0;
    }

    internal int InitializeInflate(DeflateEncoder codec, int bits)
    {
        zStream = codec;
        zStream.ntr = null;
        blocks = null;

        // Window bits outside 8 to 15 are refused before any window is allocated.
        if (bits < 8 || bits > 15)
        {
            EndInflate();
            throw new CacheException(ResourceStrings.GetString(23386385));
        }
        windowBits = bits;

        // The Inflater itself is passed only for wrapped streams, and the window holds 1 << bits
        // bytes.
        blocks = new InflateBlocks(codec, IsWrapped() ? this : null, 1 << bits);
        ResetState();
        return 0;
    }

    internal int Inflate(DeflateStrategy flush)
    {
        if (zStream.ntj == null)
        {
            throw new CacheException(ResourceStrings.GetString(23386378));
        }

        int success = 0;
        // Stays -5 until a byte is consumed, so a call that finds no input at all returns -5. Once
        // a byte is read it becomes 0.
        int result = -5;
        int value;

        while (true)
        {
            switch (mode)
            {
                case InflateMode.HEADER:
                    if (zStream.ntl == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.ntl--;
                    zStream.ntm++;
                    compressionMethod = zStream.ntj[zStream.ntk++];
                    // The low four bits of the first header byte must be 8, otherwise the stream
                    // is rejected.
                    if ((compressionMethod & 15) != 8)
                    {
                        mode = InflateMode.BAD;
                        zStream.ntr = string.Format(ResourceStrings.GetString(23385838), compressionMethod);
                        syncIndex = 5;
                        break;
                    }
                    // The high four bits plus 8 give the window size the stream needs. It may not
                    // exceed the windowBits given to InitializeInflate, e.g. a nibble of 7 needs
                    // 15.
                    if ((compressionMethod >> 4) + 8 > windowBits)
                    {
                        mode = InflateMode.BAD;
                        zStream.ntr = string.Format(ResourceStrings.GetString(23385778), (compressionMethod >> 4) + 8);
                        syncIndex = 5;
                        break;
                    }
                    mode = InflateMode.FLAG;
                    break;

                case InflateMode.FLAG:
                    if (zStream.ntl == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.ntl--;
                    zStream.ntm++;
                    value = zStream.ntj[zStream.ntk++] & 255;
                    // The two header bytes read as a big-endian number must be a multiple of 31.
                    // Bit 5 (value 32) of the second byte says a dictionary checksum follows.
                    if (((compressionMethod << 8) + value) % 31 != 0)
                    {
                        mode = InflateMode.BAD;
                        zStream.ntr = ResourceStrings.GetString(23385746);
                        syncIndex = 5;
                        break;
                    }
                    mode = (value & 32) == 0 ? InflateMode.BLOCKS : InflateMode.DICT4;
                    break;

                case InflateMode.DICT4:
                    if (zStream.ntl == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.ntl--;
                    zStream.ntm++;
                    readChecksum = (uint)(zStream.ntj[zStream.ntk++] << 24 & 0xff000000L);
                    mode = InflateMode.DICT3;
                    break;

                case InflateMode.DICT3:
                    if (zStream.ntl == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.ntl--;
                    zStream.ntm++;
                    readChecksum += ((uint)zStream.ntj[zStream.ntk++] << 16) & 0x00ff0000u;
                    mode = InflateMode.DICT2;
                    break;

                case InflateMode.DICT2:
                    if (zStream.ntl == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.ntl--;
                    zStream.ntm++;
                    readChecksum += ((uint)zStream.ntj[zStream.ntk++] << 8) & 0x0000ff00u;
                    mode = InflateMode.DICT1;
                    break;

                case InflateMode.DICT1:
                    if (zStream.ntl == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.ntl--;
                    zStream.ntm++;
                    // The four DICT bytes form a big-endian value, most significant byte first.
                    // Returning 2 hands that value, stored in ntu, to the caller, who must call
                    // SetDictionary before inflating again, or the next Inflate fails in DICT0.
                    readChecksum += zStream.ntj[zStream.ntk++] & 0x000000ffu;
                    zStream.ntu = readChecksum;
                    mode = InflateMode.DICT0;
                    return 2;

                case InflateMode.DICT0:
                    mode = InflateMode.BAD;
                    zStream.ntr = ResourceStrings.GetString(23387457);
                    syncIndex = 0;
                    return -2;

                case InflateMode.BLOCKS:
                    result = blocks.grq(result);
                    if (result == -3)
                    {
                        mode = InflateMode.BAD;
                        syncIndex = 0;
                        break;
                    }
                    if (result == 0)
                    {
                        result = success;
                    }
                    if (result != 1)
                    {
                        return result;
                    }
                    result = success;
                    // For wrapped streams the four trailer bytes after the blocks are compared
                    // with this value in CHECK1.
                    expectedChecksum = blocks.grp();
                    if (!IsWrapped())
                    {
                        mode = InflateMode.DONE;
                        return 1;
                    }
                    mode = InflateMode.CHECK4;
                    break;

                case InflateMode.CHECK4:
                    if (zStream.ntl == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.ntl--;
                    zStream.ntm++;
                    readChecksum = (uint)(zStream.ntj[zStream.ntk++] << 24 & 0xff000000L);
                    mode = InflateMode.CHECK3;
                    break;

                case InflateMode.CHECK3:
                    if (zStream.ntl == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.ntl--;
                    zStream.ntm++;
                    readChecksum += ((uint)zStream.ntj[zStream.ntk++] << 16) & 0x00ff0000u;
                    mode = InflateMode.CHECK2;
                    break;

                case InflateMode.CHECK2:
                    if (zStream.ntl == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.ntl--;
                    zStream.ntm++;
                    readChecksum += ((uint)zStream.ntj[zStream.ntk++] << 8) & 0x0000ff00u;
                    mode = InflateMode.CHECK1;
                    break;

                case InflateMode.CHECK1:
                    if (zStream.ntl == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.ntl--;
                    zStream.ntm++;
                    readChecksum += zStream.ntj[zStream.ntk++] & 0x000000ffu;
                    if (expectedChecksum != readChecksum)
                    {
                        mode = InflateMode.BAD;
                        zStream.ntr = ResourceStrings.GetString(23385717);
                        syncIndex = 5;
                        break;
                    }
                    mode = InflateMode.DONE;
                    return 1;

                case InflateMode.DONE:
                    return 1;

                case InflateMode.BAD:
                    throw new CacheException(string.Format(ResourceStrings.GetString(23385706), zStream.ntr));

                default:
                    throw new CacheException(ResourceStrings.GetString(23386692));
            }
        }
    }

    internal int SetDictionary(byte[] dictionary)
    {
        int index = 0;
        int length = dictionary.Length;
        if (mode != InflateMode.DICT0)
        {
            throw new CacheException(ResourceStrings.GetString(23386692));
        }

        // The dictionary is accepted only if its Adler-32, started from 1, equals the value read
        // from the header. A mismatch returns -3 and stays in DICT0.
        if (Adler32.UpdateChecksum(1u, dictionary, 0, dictionary.Length) != zStream.ntu)
        {
            return -3;
        }

        zStream.ntu = Adler32.UpdateChecksum(0u, null, 0, 0);

        // Only the last (1 << windowBits) - 1 bytes fit. With windowBits 15 and a 40000-byte
        // dictionary, 32767 bytes from offset 7233 are used.
        if (length >= 1 << windowBits)
        {
            length = (1 << windowBits) - 1;
            index = dictionary.Length - length;
        }
        blocks.grs(dictionary, index, length);
        mode = InflateMode.BLOCKS;
        return 0;
    }

    /// <summary>
    /// Searches the input for the 00 00 FF FF marker, resuming from the partial match kept in
    /// syncIndex so a marker split across calls is still found. A call with no input left returns
    /// -5, and running out before a full match returns -3.
    /// </summary>
    internal int Sync()
    {
        if (mode != InflateMode.BAD)
        {
            mode = InflateMode.BAD;
            syncIndex = 0;
        }

        int remaining;
        if ((remaining = zStream.ntl) == 0)
        {
            return -5;
        }
        int position = zStream.ntk;
        int matched = syncIndex;

        while (remaining != 0 && matched < 4)
        {
            if (zStream.ntj[position] == syncMarker[matched])
            {
                matched++;
            }
            else if (zStream.ntj[position] != 0)
            {
                matched = 0;
            }
            else
            {
                // A zero that breaks the match keeps the zeros still usable. For example, 00 00 00
                // sees the third zero at matched 2 and stays at 2, while 00 00 FF 00 drops from 3
                // to 1.
                matched = 4 - matched;
            }
            position++;
            remaining--;
        }

        zStream.ntm += position - zStream.ntk;
        zStream.ntk = position;
        zStream.ntl = remaining;
        syncIndex = matched;

        if (matched != 4)
        {
            return -3;
        }
        // ResetState zeroes the in and out totals, so they are saved here and put back after it.
        long totalIn = zStream.ntm;
        long totalOut = zStream.ntq;
        ResetState();
        zStream.ntm = totalIn;
        zStream.ntq = totalOut;
        mode = InflateMode.BLOCKS;
        return 0;
    }

    internal int SyncPoint(DeflateEncoder codec)
    {
        return blocks.grt();
    }
}

internal sealed class Crc16Calculator
{
    ushort initialValue;

    ushort[] table = new ushort[256];

    /// <summary>
    /// Builds an MSB-first table for polynomial 0x1021. For example, table[1] works out to 0x1021.
    /// </summary>
    public Crc16Calculator(Crc16Seed initial)
    {
        initialValue = (ushort)initial;
        for (int i = 0; i < table.Length; i++)
        {
            ushort crc = 0;
            ushort current = (ushort)(i << 8);
            for (int bit = 0; bit < 8; bit++)
            {
                if (((crc ^ current) & 0x8000) != 0)
                {
                    crc = (ushort)((crc << 1) ^ 0x1021);
                }
                else
                {
                    crc <<= 1;
                }
                current <<= 1;
            }
            table[i] = crc;
        }
    }

    /// <summary>
    /// An empty array returns the initial value unchanged.
    /// </summary>
    public ushort ComputeChecksum(byte[] bytes)
    {
        ushort crc = initialValue;
        for (int i = 0; i < bytes.Length; i++)
        {
            crc = (ushort)((crc << 8) ^ table[(crc >> 8) ^ (0xff & bytes[i])]);
        }
        return crc;
    }

    public byte[] ComputeChecksumBytes(byte[] bytes)
    {
        // BitConverter writes the two bytes in the machine's byte order.
        return BitConverter.GetBytes(ComputeChecksum(bytes));
    }
}

internal sealed class FileTypeCriterion : FileFilterBase
{
    char kind;

    internal ComparisonOperator comparisonOperator;

    public FileTypeCriterion()
    {
    }

    internal string GetKindString()
    {
        return kind.ToString();
    }

    /// <summary>
    /// Only the single letters "D" (directory) and "F" (file) are accepted. A null value throws
    /// from Length.
    /// </summary>
    internal void SetKindString(string value)
    {
        if (value.Length != 1 || value[0] != 'D' && value[0] != 'F')
        {
            throw new ArgumentException(ResourceStrings.GetString(23366077));
        }
        kind = value[0];
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(ResourceStrings.GetString(23366029));
        builder.Append(EnumFormatter.GetDescription(comparisonOperator)).Append(' ').Append(GetKindString());
        return builder.ToString();
    }

    internal override bool Evaluate(string filename)
    {
        // Until SetKindString runs, kind is '\0' and the test checks for a file.
        bool result = kind == 'D' ? Directory.Exists(filename) : File.Exists(filename);
        // Every operator other than EqualTo inverts the result.
        if (comparisonOperator != ComparisonOperator.EqualTo)
        {
            result = !result;
        }
        return result;
    }

    internal override bool Evaluate(ArchiveEntry entry)
    {
        bool result = kind == 'D' ? entry.ofm() : !entry.ofm();
        if (comparisonOperator != ComparisonOperator.EqualTo)
        {
            result = !result;
        }
        return result;
    }
}

internal sealed class EncodedNameRecord : DispatchableMessage
{
    byte[] nameBytes;

    byte[] trailerBytes;

    SftpOpenFlags recordType;

    readonly Action<HandlePacket> handleCallback;

    Encoding encoding;

    public EncodedNameRecord(uint channelId, uint requestId, string name, Encoding nameEncoding, SftpOpenFlags type, Action<HandlePacket> onHandle, Action<ConnectionInfo> onStatus)
        : this(channelId, requestId, name, nameEncoding, type, EntryMetadata.Empty, onHandle, onStatus)
    {
    }

    private EncodedNameRecord(uint channelId, uint requestId, string name, Encoding nameEncoding, SftpOpenFlags type, EntryMetadata trailer, Action<HandlePacket> onHandle, Action<ConnectionInfo> onStatus)
        : base(channelId, requestId, onStatus)
    {
        // The encoding must be set before the name, because SetName encodes with GetEncoding.
        SetEncoding(nameEncoding);
        SetName(name);
        SetRecordType(type);
        SetTrailer(trailer);
        handleCallback = onHandle;
    }

    public override PacketKind GetKind()
    {
        return PacketKind.Open;
    }

    public string GetName()
    {
        return GetEncoding().GetString(nameBytes, 0, nameBytes.Length);
    }

    private void SetName(string value)
    {
        nameBytes = GetEncoding().GetBytes(value);
    }

    public SftpOpenFlags GetRecordType()
    {
        return recordType;
    }

    private void SetRecordType(SftpOpenFlags value)
    {
        recordType = value;
    }

    public EntryMetadata GetTrailer()
    {
        return EntryMetadata.FromBytes(trailerBytes);
    }

    private void SetTrailer(EntryMetadata value)
    {
        trailerBytes = value.ToBytes();
    }

    public Encoding GetEncoding()
    {
        return encoding;
    }

    private void SetEncoding(Encoding value)
    {
        encoding = value;
    }

    protected override int GetInitialCapacity()
    {
        // Adds 4 plus the name length and 4 plus the trailer length to the base size.
        return base.GetInitialCapacity() + 4 + nameBytes.Length + 4 + trailerBytes.Length;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        // This record is only ever written. Reading one always throws after the base fields.
        throw new NotSupportedException();
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        WriteBlob(nameBytes);
        Write((uint)GetRecordType());
        Write(trailerBytes);
    }

    public override void Dispatch(Message message)
    {
        // HandlePacket replies go to the handle callback, and every other message goes to the base
        // dispatch.
        HandlePacket handle = message as HandlePacket;
        if (handle != null)
        {
            handleCallback(handle);
            return;
        }
        base.Dispatch(message);
    }
}
