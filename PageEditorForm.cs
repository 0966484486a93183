using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using Label = System.Windows.Forms.Label;

/// <summary>
/// Editor of the ten channel slots of the spectrum graph. Each slot shows one channel group of
/// the channel data (the groups table and their channels); the slot's group name is kept in the
/// selected preset's row. OK writes the choices into that row; LoadChannelPanes builds each
/// slot's bars from its group's channels.
/// </summary>
internal sealed class PageEditorForm : Form
{
    /// <summary>
    /// Key and header marker of the channel packages that the package browser downloads. They
    /// are not in the source, so no package is read.
    /// </summary>
    public static readonly string XorKey = string.Empty;
    public static readonly string HeaderMarker = string.Empty;

    private DataSet pagesData;
    private DataSet slotData;
    private HistogramBar[] panes;
    private string dataFilePath = string.Empty;
    private string selectedName = string.Empty;
    private bool confirmed;
    private ComboBox[] slotBoxes = new ComboBox[10];
    private EventHandler statusChanged;

    public PageEditorForm()
    {
        TableLayoutPanel layout = new TableLayoutPanel();
        layout.Dock = DockStyle.Fill;
        layout.ColumnCount = 2;
        layout.RowCount = 11;
        for (int i = 0; i < slotBoxes.Length; i++)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Text = (i + 1).ToString();
            slotBoxes[i] = new ComboBox();
            slotBoxes[i].Width = 220;
            layout.Controls.Add(label, 0, i);
            layout.Controls.Add(slotBoxes[i], 1, i);
        }
        Button okButton = new Button();
        okButton.Text = "OK";
        okButton.Click += OnOkClick;
        Button cancelButton = new Button();
        cancelButton.Text = "Cancel";
        cancelButton.DialogResult = DialogResult.Cancel;
        layout.Controls.Add(okButton, 0, 10);
        layout.Controls.Add(cancelButton, 1, 10);
        Controls.Add(layout);
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(300, 330);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        Load += OnFormLoad;
    }

    public void AddStatusChanged(EventHandler handler)
    {
        statusChanged += handler;
    }

    public void SetPagesData(DataSet value)
    {
        pagesData = value;
    }

    public void SetSlotData(DataSet value)
    {
        slotData = value;
    }

    public void SetPanes(HistogramBar[] value)
    {
        panes = value;
    }

    public void SetDataFilePath(string value)
    {
        dataFilePath = value;
    }

    public void SetSelectedName(string value)
    {
        selectedName = value;
    }

    public bool IsConfirmed()
    {
        return confirmed;
    }

    public void ResetConfirmed()
    {
        confirmed = false;
    }

    /// <summary>
    /// Gives every slot its group from the selected preset's row and the bars of that group's
    /// channels, at each channel's frequency.
    /// </summary>
    public void LoadChannelPanes()
    {
        DataRow slotRow = GetSlotRow();
        DataTable groups = pagesData == null ? null : pagesData.Tables[ResourceStrings.GetString(23460623)];
        DataTable channels = pagesData == null ? null : pagesData.Tables[ResourceStrings.GetString(23460063)];
        if (slotRow == null || panes == null)
            return;
        for (int i = 0; i < panes.Length && i < 10; i++)
        {
            string group = slotRow[ResourceStrings.GetString(23460623) + (i + 1).ToString()].ToString();
            panes[i].SetCategory(group);
            List<string> labels = new List<string>();
            PointPairList points = new PointPairList();
            if (groups != null && channels != null && !string.IsNullOrEmpty(group))
            {
                foreach (DataRow groupRow in groups.Rows)
                {
                    if (groupRow[ResourceStrings.GetString(23373310)].ToString() != group)
                        continue;
                    foreach (DataRow channel in channels.Rows)
                    {
                        if (channel[ResourceStrings.GetString(23459356)].Equals(groupRow[ResourceStrings.GetString(23450766)]))
                        {
                            labels.Add(channel[ResourceStrings.GetString(23373310)].ToString());
                            points.Add(Convert.ToDouble(channel[ResourceStrings.GetString(23460025)]), 0d);
                        }
                    }
                }
            }
            panes[i].RebuildBars(labels, points, Color.LightGray, FillType.Solid, false);
        }
        OnStatus("Channel slots loaded for " + selectedName);
    }

    private DataRow GetSlotRow()
    {
        DataTable table = slotData == null ? null : slotData.Tables[ResourceStrings.GetString(23460642)];
        if (table == null)
            return null;
        DataRow[] rows = table.Select(ResourceStrings.GetString(23460636) + selectedName.Replace("'", "''") + ResourceStrings.GetString(23370254));
        return rows.Length > 0 ? rows[0] : null;
    }

    /// <summary>
    /// Offers the groups of the channel data in every slot, each slot showing its current group.
    /// </summary>
    private void OnFormLoad(object sender, EventArgs e)
    {
        DataRow slotRow = GetSlotRow();
        DataTable groups = pagesData == null ? null : pagesData.Tables[ResourceStrings.GetString(23460623)];
        for (int i = 0; i < slotBoxes.Length; i++)
        {
            slotBoxes[i].Items.Clear();
            slotBoxes[i].Items.Add(string.Empty);
            if (groups != null)
            {
                foreach (DataRow groupRow in groups.Rows)
                    slotBoxes[i].Items.Add(groupRow[ResourceStrings.GetString(23373310)].ToString());
            }
            slotBoxes[i].Text = slotRow == null ? string.Empty : slotRow[ResourceStrings.GetString(23460623) + (i + 1).ToString()].ToString();
        }
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        DataRow slotRow = GetSlotRow();
        if (slotRow != null)
        {
            for (int i = 0; i < slotBoxes.Length; i++)
                slotRow[ResourceStrings.GetString(23460623) + (i + 1).ToString()] = slotBoxes[i].Text;
        }
        confirmed = true;
        DialogResult = DialogResult.OK;
        Close();
    }

    private void OnStatus(string text)
    {
        statusChanged?.Invoke(this, new TextEventArgs(text));
    }
}
