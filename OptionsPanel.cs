using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The graph options bar: five display options on the left (fill, smoothing, thick lines, grid,
/// second axis grid) and the five traces on the right (realtime, average, max peak, max hold,
/// min). Any change raises OptionChanged with the panel as sender; its ActiveControl is the box
/// that changed.
/// </summary>
internal sealed class OptionsPanel : UserControl
{
    private GroupBox groupBox;
    private CheckBox[] leftOptions = new CheckBox[5];
    private CheckBox[] rightOptions = new CheckBox[5];
    private EventHandler optionChanged;

    public OptionsPanel()
    {
        int[] leftTexts = { 23388810, 23388887, 23389499, 23389571, 23389669 };
        int[] rightTexts = { 23395698, 23395683, 23395669, 23395656, 23395654 };
        groupBox = new GroupBox();
        groupBox.Location = new Point(0, 0);
        groupBox.Size = new Size(220, 116);
        for (int i = 0; i < 5; i++)
        {
            leftOptions[i] = NewOption(ResourceStrings.GetString(leftTexts[i]), new Point(6, 16 + i * 19));
            rightOptions[i] = NewOption(ResourceStrings.GetString(rightTexts[i]), new Point(112, 16 + i * 19));
        }
        Controls.Add(groupBox);
        Size = new Size(222, 118);
    }

    private CheckBox NewOption(string text, Point location)
    {
        CheckBox option = new CheckBox();
        option.AutoSize = true;
        option.Location = location;
        option.Text = text;
        option.CheckedChanged += (sender, e) =>
        {
            ActiveControl = (Control)sender;
            optionChanged?.Invoke(this, EventArgs.Empty);
        };
        groupBox.Controls.Add(option);
        return option;
    }

    public void AddOptionChangedHandler(EventHandler handler)
    {
        optionChanged += handler;
    }

    /// <summary>
    /// Fits the group box to the height the option bar gave the panel.
    /// </summary>
    public void AttachToHost()
    {
        groupBox.Height = Height;
    }

    public bool GetLeftOption1() { return leftOptions[0].Checked; }
    public void SetLeftOption1(bool value) { leftOptions[0].Checked = value; }
    public bool GetLeftOption2() { return leftOptions[1].Checked; }
    public void SetLeftOption2(bool value) { leftOptions[1].Checked = value; }
    public bool GetLeftOption3() { return leftOptions[2].Checked; }
    public void SetLeftOption3(bool value) { leftOptions[2].Checked = value; }
    public bool GetLeftOption4() { return leftOptions[3].Checked; }
    public void SetLeftOption4(bool value) { leftOptions[3].Checked = value; }
    public bool GetLeftOption5() { return leftOptions[4].Checked; }
    public void SetLeftOption5(bool value) { leftOptions[4].Checked = value; }
    public bool GetRightOption1() { return rightOptions[0].Checked; }
    public void SetRightOption1(bool value) { rightOptions[0].Checked = value; }
    public bool GetRightOption2() { return rightOptions[1].Checked; }
    public void SetRightOption2(bool value) { rightOptions[1].Checked = value; }
    public bool GetRightOption3() { return rightOptions[2].Checked; }
    public void SetRightOption3(bool value) { rightOptions[2].Checked = value; }
    public bool GetRightOption4() { return rightOptions[3].Checked; }
    public void SetRightOption4(bool value) { rightOptions[3].Checked = value; }
    public bool GetRightOption5() { return rightOptions[4].Checked; }
    public void SetRightOption5(bool value) { rightOptions[4].Checked = value; }
}
