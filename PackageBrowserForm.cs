/*
 * Dialog that fetches a device list from a web service, shows firmware details for the highlighted
 * device and, on Download, gathers details for every checked device into a list that the caller
 * reads back. Each details request returns a binary package that TryReadPackage checks against a
 * header marker and a CRC, XOR-decodes with a shared key and gunzips into newline-separated text.
 * Failures do not escape the handlers: full text goes to the error log exposed by GetErrorLog, and
 * a short message goes to the red status label. The handlers share one wait dialog, and each one
 * disposes it only if that call created it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

public sealed class PackageBrowserForm : Form
{
    /// <summary>
    /// Created in OnFormLoad, so it is null until the form has loaded; each entry is the
    /// List&lt;string&gt; of one device's details.
    /// </summary>
    private ArrayList collectedItems;
    private string errorLog = string.Empty;
    /// <summary>
    /// Set on a successful selection; while empty, OnDeviceItemCheck keeps Download disabled.
    /// </summary>
    private string modelName = string.Empty;
    private IContainer components;
    private WaitDialog waitDialog;
    private Label titleLabel;
    private Button cancelButton;
    private Button downloadButton;
    private TextBox descriptionTextBox;
    private Label descriptionLabel;
    private Label modelNameLabel;
    private Label firmwareVersionLabel;
    private CheckedListBox deviceListBox;
    private Label firmwareDateLabel;
    private Label statusLabel;
    private GroupBox detailsGroupBox;

    public PackageBrowserForm() => this.InitializeComponent();

    public ArrayList GetCollectedItems() => this.collectedItems;

    public string GetErrorLog() => this.errorLog;

    private void OnFormLoad(object sender, EventArgs e)
    {
        this.collectedItems = new ArrayList();
        // Marks that this call created the wait dialog, so only this call closes and disposes it.
        bool flag = false;
        if (this.waitDialog == null)
        {
            this.waitDialog = new WaitDialog();
            flag = true;
        }
        try
        {
            this.waitDialog.Show((IWin32Window)this);
            this.waitDialog.Visible = false;
            this.ResetDetails();
            List<string> devices;
            // On failure the list stays empty and the status label keeps the error text
            // TryGetDeviceList put there.
            if (!this.TryGetDeviceList(out devices))
                return;
            foreach (string str in devices)
                this.deviceListBox.Items.Add((object)new DisplayName(str));
            this.statusLabel.Text = string.Empty;
            this.errorLog = string.Empty;
            // This raises SelectedIndexChanged and loads details for the first item of the sorted
            // list; with no devices it throws, and the catch below logs it.
            this.deviceListBox.SelectedIndex = 0;
        }
        catch (Exception ex)
        {
            this.errorLog = this.errorLog + "Error occurred: " + ex.ToString() + Environment.NewLine;
        }
        finally
        {
            // The non-short-circuit & gives the same result as && here.
            if (this.waitDialog != null & flag)
            {
                this.waitDialog.Close();
                this.waitDialog.Dispose();
                this.waitDialog = null;
            }
        }
    }

    private void OnSelectedDeviceChanged(object sender, EventArgs e)
    {
        bool flag1 = false;
        bool flag2 = false;
        if (this.waitDialog == null)
        {
            this.waitDialog = new WaitDialog();
            flag2 = true;
        }
        if (sender != null)
        {
            try
            {
                this.waitDialog.Show((IWin32Window)this);
                this.waitDialog.Visible = false;
                List<string> details;
                // The list holds DisplayName wrappers; the request uses the unwrapped text.
                if (this.TryGetFirmwareDetails(((DisplayName)this.deviceListBox.SelectedItem).GetOriginalName(), out details))
                {
                    // Indices follow TryGetFirmwareDetails, which drops the fourth non-empty line,
                    // so details[3] is the fifth line of the decoded text.
                    this.modelName = details[0];
                    this.modelNameLabel.Text = "Device Model Name:   " + this.modelName;
                    this.descriptionTextBox.Text = details[1];
                    this.firmwareVersionLabel.Text = "Firmware Version:    " + details[2];
                    this.firmwareDateLabel.Text = "Firmware Date:      " + details[3];
                    this.statusLabel.Text = string.Empty;
                    flag1 = true;
                }
                else if (!this.statusLabel.Text.Contains("Error: "))
                    this.statusLabel.Text = "Could not read firmware details";
            }
            catch (Exception ex)
            {
                this.errorLog = this.errorLog + "Error occurred: " + ex.ToString() + Environment.NewLine;
            }
            finally
            {
                // Any failure, thrown or returned, clears the details panel.
                if (!flag1)
                    this.ResetDetails();
                if (this.waitDialog != null & flag2)
                {
                    this.waitDialog.Close();
                    this.waitDialog.Dispose();
                    this.waitDialog = null;
                }
            }
        }
    }

    private void OnDeviceItemCheck(
      object sender,
      ItemCheckEventArgs e)
    {
        // ItemCheck fires before the state changes, so CheckedItems.Count excludes the pending
        // change; with two checked, checking a third gives 3.
        int num = this.deviceListBox.CheckedItems.Count;
        if (e.NewValue == CheckState.Checked)
            ++num;
        if (e.NewValue == CheckState.Unchecked)
            --num;
        this.downloadButton.Enabled = num > 0;
        if (string.IsNullOrEmpty(this.modelName))
            this.downloadButton.Enabled = false;
        // When the count would reach 10, the pending check is turned into Unchecked, so at most
        // nine items stay checked.
        if (num < 10)
            return;
        e.NewValue = CheckState.Unchecked;
    }

    private void OnCancelClick(object sender, EventArgs e) => this.Close();

    private void OnDownloadClick(object sender, EventArgs e)
    {
        bool flag = false;
        // A new dialog is always made here and always disposed in the finally block.
        this.waitDialog = new WaitDialog();
        try
        {
            this.waitDialog.Show((IWin32Window)this);
            this.waitDialog.Visible = false;
            // Details are fetched again for each checked device, and every success is appended to
            // the collected items.
            foreach (DisplayName item in this.deviceListBox.CheckedItems)
            {
                List<string> details;
                if (this.TryGetFirmwareDetails(item.GetOriginalName(), out details))
                {
                    this.collectedItems.Add((object)details);
                    flag = true;
                }
                else if (!this.statusLabel.Text.Contains("Error: "))
                    this.statusLabel.Text = "Could not read firmware details";
            }
        }
        catch (Exception ex)
        {
            this.errorLog = this.errorLog + "Error occurred: " + ex.ToString() + Environment.NewLine;
        }
        finally
        {
            this.waitDialog.Close();
            this.waitDialog.Dispose();
            this.waitDialog = null;
        }
        using (ConfirmDialog confirmDialog = new ConfirmDialog(this))
        {
            // The success message appears if at least one fetch succeeded and shows the number of
            // checked items.
            if (flag)
                MessageBox.Show(ResourceStrings.GetString(23430798) + this.deviceListBox.CheckedItems.Count.ToString() + ResourceStrings.GetString(23445945), ResourceStrings.GetString(23445901), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                MessageBox.Show("Error obtaining details for the selected device(s), please select again valid device(s) and retry", "Download Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    private bool TryGetDeviceList(out List<string> devices)
    {
        bool flag = true;
        devices = new List<string>();
        try
        {
            using (HttpWebResponse response = (HttpWebResponse)WebRequest.Create("https://api.device-portal.example/api/Version/Get?osType=3&softwareType=1&engCode=").GetResponse())
            {
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                {
                    string input = streamReader.ReadToEnd();
                    // Matches a brace-delimited object with a name, a three-digit
                    // firmwareCurrentVersion and a firmwareCurrentDate made of digits and slashes.
                    Regex regex = new Regex("{[^{]*?\"name\"[\\D][a-zA-z\\s+]+\", \"firmwareCurrentVersion\"[\\D][0-9]{3}\", \"firmwareCurrentDate\"[\\D][0-9/]+\"}");
                    MatchCollection matchCollection = regex.Matches(input);
                    if (matchCollection.Count > 0)
                    {
                        foreach (Match match in matchCollection)
                        {
                            if (match.Success)
                            {
                                // The whole matched object text is stored, not just the name.
                                string str = match.Groups["0"].ToString();
                                // Keeps only objects whose text contains a fixed product name.
                                if (str.Contains("RF Explorer"))
                                    devices.Add(str);
                            }
                        }
                    }
                }
            }
        }
        catch (WebException ex)
        {
            // Double quotes become dots, and the label is cut to 70 characters to fit the dialog.
            this.statusLabel.Text = "Error: " + ex.Message.ToString().Replace("\"", ".");
            if (this.statusLabel.Text.Length > 70)
                this.statusLabel.Text = this.statusLabel.Text.Substring(0, 70);
            this.errorLog = this.errorLog + "Error occurred: " + ex.ToString().Replace("\"", ".") + Environment.NewLine;
            flag = false;
        }
        catch (Exception ex)
        {
            this.errorLog = this.errorLog + "Error occurred: " + ex.ToString() + Environment.NewLine;
            flag = false;
        }
        return flag;
    }

    private bool TryGetFirmwareDetails(string deviceName, out List<string> details)
    {
        details = new List<string>();
        bool flag1 = true;
        try
        {
            // The device text is appended to the query string as given.
            using (HttpWebResponse response = (HttpWebResponse)WebRequest.Create("https://api.device-portal.example/api/Version/Get?osType=3&softwareType=1&engCode=" + deviceName).GetResponse())
            {
                using (BinaryReader binaryReader = new BinaryReader(response.GetResponseStream()))
                {
                    byte[] data = null;
                    string error = string.Empty;
                    flag1 = this.TryReadPackage(binaryReader, deviceName, PageEditorForm.XorKey, out data, out error);
                    if (flag1 && data != null)
                    {
                        string str = Encoding.Default.GetString(data);
                        string[] separator = new string[1]
                        {
                            Environment.NewLine
                        };
                        // Empty lines are removed before counting, so the skipped index counts
                        // non-empty lines only.
                        string[] strArray = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                        int num = 0;
                        foreach (string str1 in strArray)
                        {
                            // The fourth line is dropped: lines A, B, C, D, E give details A, B,
                            // C, E.
                            if (3 != num)
                                details.Add(str1);
                            ++num;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(error))
                            this.errorLog += error;
                    }
                }
            }
        }
        catch (WebException ex)
        {
            this.statusLabel.Text = "Error: " + ex.Message.ToString().Replace("\"", ".");
            if (this.statusLabel.Text.Length > 70)
                this.statusLabel.Text = this.statusLabel.Text.Substring(0, 70);
            this.errorLog = this.errorLog + "Error occurred: " + ex.ToString().Replace("\"", ".") + Environment.NewLine;
            flag1 = false;
        }
        catch (Exception ex)
        {
            this.errorLog = this.errorLog + "Error occurred: " + ex.ToString() + Environment.NewLine;
            flag1 = false;
        }
        return flag1;
    }

    private string GetHeaderMarker() => PageEditorForm.HeaderMarker;

    /// <summary>
    /// Restores the label prefixes and placeholder text shown when no details are loaded.
    /// </summary>
    private void ResetDetails()
    {
        this.modelNameLabel.Text = "Device Model Name:   ";
        this.descriptionTextBox.Text = "No details available";
        this.firmwareVersionLabel.Text = "Firmware Version:    ";
        this.firmwareDateLabel.Text = "Firmware Date:      ";
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the controls and wires the handlers; Download starts disabled and the device list
    /// is sorted.
    /// </summary>
    private void InitializeComponent()
    {
        this.titleLabel = new Label();
        this.cancelButton = new Button();
        this.downloadButton = new Button();
        this.descriptionTextBox = new TextBox();
        this.descriptionLabel = new Label();
        this.modelNameLabel = new Label();
        this.firmwareVersionLabel = new Label();
        this.deviceListBox = new CheckedListBox();
        this.firmwareDateLabel = new Label();
        this.statusLabel = new Label();
        this.detailsGroupBox = new GroupBox();
        this.detailsGroupBox.SuspendLayout();
        this.SuspendLayout();
        this.titleLabel.AutoSize = true;
        this.titleLabel.Location = new Point(17, 12);
        this.titleLabel.Margin = new Padding(2, 0, 2, 0);
        this.titleLabel.Name = "label1";
        this.titleLabel.Size = new Size(163, 13);
        this.titleLabel.TabIndex = 16;
        this.titleLabel.Text = "Please select RF Explorer devices";
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(468, 231);
        this.cancelButton.Name = "btnCancel";
        this.cancelButton.Size = new Size(75, 23);
        this.cancelButton.TabIndex = 14;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new EventHandler(this.OnCancelClick);
        this.downloadButton.Enabled = false;
        this.downloadButton.Location = new Point(387, 231);
        this.downloadButton.Name = "btnDownload";
        this.downloadButton.Size = new Size(75, 23);
        this.downloadButton.TabIndex = 13;
        this.downloadButton.Text = "Download";
        this.downloadButton.UseVisualStyleBackColor = true;
        this.downloadButton.Click += new EventHandler(this.OnDownloadClick);
        this.descriptionTextBox.Location = new Point(11, 74);
        this.descriptionTextBox.Multiline = true;
        this.descriptionTextBox.Name = "txtDescription";
        this.descriptionTextBox.ReadOnly = true;
        this.descriptionTextBox.Size = new Size(265, 69);
        this.descriptionTextBox.TabIndex = 27;
        this.descriptionTextBox.Text = "No details available";
        this.descriptionLabel.AutoSize = true;
        this.descriptionLabel.Location = new Point(11, 56);
        this.descriptionLabel.Name = "lblDescription";
        this.descriptionLabel.Size = new Size(60, 13);
        this.descriptionLabel.TabIndex = 22;
        this.descriptionLabel.Text = "Firmware Version:     ";
        this.modelNameLabel.AutoSize = true;
        this.modelNameLabel.Location = new Point(11, 28);
        this.modelNameLabel.Name = "lblModelName";
        this.modelNameLabel.Size = new Size(101, 13);
        this.modelNameLabel.TabIndex = 20;
        this.modelNameLabel.Text = "Device Model Name:    ";
        this.firmwareVersionLabel.AutoSize = true;
        this.firmwareVersionLabel.Location = new Point(11, 156);
        this.firmwareVersionLabel.Name = "lblFirmwareVersion";
        this.firmwareVersionLabel.Size = new Size(89, 13);
        this.firmwareVersionLabel.TabIndex = 19;
        this.firmwareVersionLabel.Text = "Device Model Name:    ";
        this.deviceListBox.FormattingEnabled = true;
        this.deviceListBox.IntegralHeight = false;
        this.deviceListBox.Location = new Point(17, 28);
        this.deviceListBox.Name = "lstDevices";
        this.deviceListBox.Size = new Size(225, 192);
        this.deviceListBox.Sorted = true;
        this.deviceListBox.TabIndex = 17;
        this.deviceListBox.ItemCheck += new ItemCheckEventHandler(this.OnDeviceItemCheck);
        this.deviceListBox.SelectedIndexChanged += new EventHandler(this.OnSelectedDeviceChanged);
        this.firmwareDateLabel.AutoSize = true;
        this.firmwareDateLabel.Location = new Point(11, 181);
        this.firmwareDateLabel.Name = "lblFirmwareDate";
        this.firmwareDateLabel.Size = new Size(50, 13);
        this.firmwareDateLabel.TabIndex = 28;
        this.firmwareDateLabel.Text = "Firmware Date:     ";
        this.statusLabel.AutoSize = true;
        this.statusLabel.ForeColor = Color.Red;
        this.statusLabel.Location = new Point(17, 236);
        this.statusLabel.Name = "lblStatus";
        this.statusLabel.Size = new Size(49, 13);
        this.statusLabel.TabIndex = 20;
        this.statusLabel.Text = ResourceStrings.GetString(23461795);
        this.detailsGroupBox.Controls.Add((Control)this.modelNameLabel);
        this.detailsGroupBox.Controls.Add((Control)this.firmwareDateLabel);
        this.detailsGroupBox.Controls.Add((Control)this.descriptionTextBox);
        this.detailsGroupBox.Controls.Add((Control)this.firmwareVersionLabel);
        this.detailsGroupBox.Controls.Add((Control)this.descriptionLabel);
        this.detailsGroupBox.Location = new Point(248, 12);
        this.detailsGroupBox.Name = "grpDetails";
        this.detailsGroupBox.Size = new Size(295, 208);
        this.detailsGroupBox.TabIndex = 29;
        this.detailsGroupBox.TabStop = false;
        this.detailsGroupBox.Text = "Firmware Version Details";
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.AutoSize = true;
        this.CancelButton = (IButtonControl)this.cancelButton;
        this.ClientSize = new Size(556, 266);
        this.Controls.Add((Control)this.detailsGroupBox);
        this.Controls.Add((Control)this.statusLabel);
        this.Controls.Add((Control)this.deviceListBox);
        this.Controls.Add((Control)this.titleLabel);
        this.Controls.Add((Control)this.cancelButton);
        this.Controls.Add((Control)this.downloadButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Form3";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Download Firmware";
        this.Load += new EventHandler(this.OnFormLoad);
        this.detailsGroupBox.ResumeLayout(false);
        this.detailsGroupBox.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private bool TryReadPackage(
      BinaryReader reader,
      string source,
      string key,
      out byte[] data,
      out string error)
    {
        data = null;
        error = string.Empty;
        // A stream shorter than 7 bytes yields fewer bytes, which fails the comparison.
        byte[] bytes = reader.ReadBytes(7);
        if (Encoding.ASCII.GetString(bytes) != this.GetHeaderMarker())
        {
            error = "Incorrect header extracted from " + source + Environment.NewLine;
            return false;
        }
        // The two bytes after the header are compared with the CRC-16 of the payload.
        byte[] checksum = reader.ReadBytes(2);
        Crc16 crc = new Crc16();
        // At most 25000 bytes are read; anything after that is ignored and not covered by the CRC
        // check.
        byte[] payload = reader.ReadBytes(25000);
        if (!ByteArrayEquality.AreEqual(crc.ComputeChecksumBytes(payload), checksum))
        {
            error = "Error: Incorrect CRC on key information received from " + source + Environment.NewLine;
            return false;
        }
        int keyIndex = 0;
        int dataIndex = 0;
        byte[] decoded = new byte[payload.Length];
        foreach (byte value in payload)
        {
            // The key repeats cyclically: with a 3-character key, bytes 0, 3, 6 use key[0]. A key
            // character above 255 makes Convert.ToByte throw.
            decoded[dataIndex] = (byte)(value ^ Convert.ToByte(key[keyIndex]));
            ++dataIndex;
            ++keyIndex;
            if (keyIndex >= key.Length)
                keyIndex = 0;
        }
        using (MemoryStream stream = new MemoryStream(decoded))
        {
            using (GZipStream gzipStream = new GZipStream(stream, CompressionMode.Decompress))
            {
                byte[] buffer = new byte[102400];
                // A single Read call fills at most 102400 bytes, and the result is trimmed to the
                // count actually read; corrupt gzip data throws here and the caller's catch logs
                // it.
                int count = gzipStream.Read(buffer, 0, buffer.Length);
                if (count > 0)
                {
                    data = new byte[count];
                    Array.Copy(buffer, data, count);
                }
                else
                {
                    error = "Empty data extracted from " + Environment.NewLine;
                    return false;
                }
            }
        }
        return true;
    }
}
