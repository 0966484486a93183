using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Lets the user pick one of the serial ports the wizard found; OK returns the choice.
/// </summary>
internal sealed class PortSelectionForm : Form
{
    private ListBox portList;
    private Button okButton;
    private Button cancelButton;

    public PortSelectionForm(List<string> ports)
    {
        portList = new ListBox();
        portList.Dock = DockStyle.Top;
        portList.Height = 120;
        portList.Items.AddRange(ports.ToArray());
        if (portList.Items.Count > 0)
            portList.SelectedIndex = 0;
        portList.DoubleClick += (sender, e) => { DialogResult = DialogResult.OK; };
        okButton = new Button();
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new Point(60, 128);
        okButton.Text = "OK";
        cancelButton = new Button();
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(150, 128);
        cancelButton.Text = "Cancel";
        Controls.Add(portList);
        Controls.Add(okButton);
        Controls.Add(cancelButton);
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(280, 160);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
    }

    /// <summary>
    /// The chosen port name, or an empty string when none is selected.
    /// </summary>
    public string GetSelectedPort()
    {
        return portList.SelectedItem == null ? string.Empty : portList.SelectedItem.ToString();
    }
}
