using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The records stored in the analyzer, one a line. Compact it sits beside the spectrum graph;
/// full it fills the settings tab. Changed is raised when the user selects another record.
/// </summary>
internal sealed class RecordList : UserControl
{
    private DeviceController device;
    private ListBox listBox;
    private int panelWidth = 162;
    private int panelHeight = 341;
    private bool compact;
    private EventHandler changed;

    public RecordList()
    {
        listBox = new ListBox();
        listBox.Dock = DockStyle.Fill;
        listBox.IntegralHeight = false;
        listBox.SelectedIndexChanged += (sender, e) => changed?.Invoke(this, EventArgs.Empty);
        Controls.Add(listBox);
    }

    public void SetPanelWidth(int width)
    {
        panelWidth = width;
    }

    public void SetPanelHeight(int height)
    {
        panelHeight = height;
    }

    /// <summary>
    /// Compact lists take half the width of the full list.
    /// </summary>
    public void SetCompact(bool value)
    {
        compact = value;
    }

    public void SetDevice(DeviceController value)
    {
        device = value;
    }

    public void AddChangedHandler(EventHandler handler)
    {
        changed += handler;
    }

    public int GetPreferredWidth()
    {
        return compact ? panelWidth / 2 : panelWidth;
    }

    public int GetPreferredHeight()
    {
        return panelHeight;
    }

    /// <summary>
    /// Lists the device's records again, keeping the selected line where it still exists.
    /// </summary>
    public void RefreshRecords()
    {
        int selected = listBox.SelectedIndex;
        listBox.BeginUpdate();
        listBox.Items.Clear();
        if (device != null)
        {
            for (ushort i = 0; i < device.GetRecordCount(); i++)
                listBox.Items.Add(device.GetRecordText(i));
        }
        listBox.EndUpdate();
        if (selected >= 0 && selected < listBox.Items.Count)
            listBox.SelectedIndex = selected;
    }
}
