using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The port panel of one device: the serial ports it may be on, and Connect and Disconnect
/// buttons that open and close the device's port. OpenRequested and CloseRequested tell the
/// window after the port was opened or closed.
/// </summary>
internal sealed class MarkerPanel : UserControl
{
    private DeviceController device;
    private GroupBox groupBox;
    private ComboBox portBox;
    private Button connectButton;
    private Button disconnectButton;
    private Label stateLabel;
    private string[] ports = new string[0];
    private EventHandler openRequested;
    private EventHandler closeRequested;

    public MarkerPanel()
    {
        groupBox = new GroupBox();
        portBox = new ComboBox();
        connectButton = new Button();
        disconnectButton = new Button();
        stateLabel = new Label();
        portBox.DropDownStyle = ComboBoxStyle.DropDownList;
        portBox.Location = new Point(6, 22);
        portBox.Size = new Size(110, 24);
        portBox.SelectedIndexChanged += (sender, e) => UpdateControls();
        connectButton.Location = new Point(6, 50);
        connectButton.Size = new Size(52, 26);
        connectButton.Text = "Connect";
        connectButton.Click += OnConnectClick;
        disconnectButton.Location = new Point(64, 50);
        disconnectButton.Size = new Size(52, 26);
        disconnectButton.Text = "Disconnect";
        disconnectButton.Click += OnDisconnectClick;
        stateLabel.AutoSize = true;
        stateLabel.Location = new Point(6, 80);
        groupBox.Controls.Add(portBox);
        groupBox.Controls.Add(connectButton);
        groupBox.Controls.Add(disconnectButton);
        groupBox.Controls.Add(stateLabel);
        groupBox.Location = new Point(0, 0);
        groupBox.Size = new Size(124, 104);
        Controls.Add(groupBox);
        Size = new Size(126, 106);
    }

    public void SetDevice(DeviceController value)
    {
        device = value;
    }

    public void SetCaption(string text)
    {
        groupBox.Text = text;
    }

    public void AddOpenRequested(EventHandler handler)
    {
        openRequested += handler;
    }

    public void AddCloseRequested(EventHandler handler)
    {
        closeRequested += handler;
    }

    /// <summary>
    /// Fits the group box to the panel's height once the layout has sized the panel.
    /// </summary>
    public void UpdateLayout()
    {
        groupBox.Height = Height;
        ScanPorts();
        RefreshPorts();
    }

    /// <summary>
    /// Asks the device to scan for the ports it may be on.
    /// </summary>
    public void ScanPorts()
    {
        if (device != null)
        {
            device.AutoDetectPort(false);
            ports = device.GetCandidatePorts() ?? new string[0];
        }
    }

    /// <summary>
    /// Lists the scanned ports, keeping the device's own port selected.
    /// </summary>
    public void RefreshPorts()
    {
        portBox.Items.Clear();
        portBox.Items.AddRange(ports);
        if (device != null && !string.IsNullOrEmpty(device.GetPortName()) && portBox.Items.Contains(device.GetPortName()))
            portBox.SelectedItem = device.GetPortName();
        else if (portBox.Items.Count > 0)
            portBox.SelectedIndex = 0;
        UpdateControls();
    }

    /// <summary>
    /// A port taken by the other device is not offered here.
    /// </summary>
    public void RemovePort(string portName)
    {
        portBox.Items.Remove(portName);
        if (portBox.SelectedIndex < 0 && portBox.Items.Count > 0)
            portBox.SelectedIndex = 0;
    }

    public void UpdateControls()
    {
        bool online = device != null && device.IsDeviceOnline();
        portBox.Enabled = !online;
        connectButton.Enabled = !online && portBox.SelectedItem != null;
        disconnectButton.Enabled = online;
    }

    public void ShowConnected()
    {
        stateLabel.Text = device.GetPortName();
        stateLabel.ForeColor = Color.DarkGreen;
        UpdateControls();
    }

    public void ShowDisconnected()
    {
        stateLabel.Text = string.Empty;
        UpdateControls();
    }

    /// <summary>
    /// Closes the device's port, telling the device first.
    /// </summary>
    public void Disconnect()
    {
        if (device != null && device.IsDeviceOnline())
            device.ClosePort(true);
        ShowDisconnected();
        closeRequested?.Invoke(this, EventArgs.Empty);
    }

    private void OnConnectClick(object sender, EventArgs e)
    {
        if (device == null || portBox.SelectedItem == null)
            return;
        Cursor.Current = Cursors.WaitCursor;
        // -1 keeps the baud rate the device controller set up for its model.
        device.OpenPort(portBox.SelectedItem.ToString(), -1, false, false);
        UpdateControls();
        openRequested?.Invoke(this, EventArgs.Empty);
        Cursor.Current = Cursors.Default;
    }

    private void OnDisconnectClick(object sender, EventArgs e)
    {
        Disconnect();
    }
}
