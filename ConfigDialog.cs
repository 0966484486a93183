using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Offers the update that the start-up check found: it shows what the web service answered in
/// deviceData for the given mode, and OK accepts the update.
/// </summary>
internal sealed class ConfigDialog : Form
{
    private EventHandler statusChanged;

    public ConfigDialog(DataSet deviceData, DialogHelper.DeviceMode mode)
    {
        DataGridView details = new DataGridView();
        details.Dock = DockStyle.Fill;
        details.ReadOnly = true;
        details.AllowUserToAddRows = false;
        // A null set, or one with no tables, leaves the grid empty instead of throwing.
        if (deviceData != null && deviceData.Tables.Count > 0)
        {
            details.DataSource = deviceData.Tables[0];
        }
        Button okButton = new Button();
        okButton.DialogResult = DialogResult.OK;
        okButton.Text = "OK";
        okButton.Dock = DockStyle.Right;
        Button cancelButton = new Button();
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Text = "Cancel";
        cancelButton.Dock = DockStyle.Right;
        Panel buttons = new Panel();
        buttons.Dock = DockStyle.Bottom;
        buttons.Height = 30;
        buttons.Controls.Add(okButton);
        buttons.Controls.Add(cancelButton);
        // The grid is added before the panel because docking lays out the last-added control
        // first; the Fill grid then takes only the space above the bottom panel.
        Controls.Add(details);
        Controls.Add(buttons);
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(480, 300);
        StartPosition = FormStartPosition.CenterParent;
        Text = mode.ToString();
        // FormClosed runs after the clicked button has set DialogResult, so listeners get the mode
        // followed by ": OK" or ": Cancel".
        FormClosed += (sender, e) => OnStatus(mode + ": " + DialogResult);
    }

    /// <summary>
    /// Handlers receive this dialog as sender and a TextEventArgs holding the status text.
    /// </summary>
    public void AddStatusListener(EventHandler handler)
    {
        statusChanged += handler;
    }

    private void OnStatus(string text)
    {
        statusChanged?.Invoke(this, new TextEventArgs(text));
    }
}
