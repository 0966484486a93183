/*
 * A Windows Forms editor for up to 100 numbered presets, each with a name, start and end frequency
 * in MHz, wide or narrow mode, top and bottom amplitude, a reference index, permanence and a step
 * index. Field editors find the row for the number box through FindPreset(0), write into it and
 * rewrite the XML file. A read sends :GLM, and OnDeviceData merges each incoming record into
 * presetData and devicePresetData. A send walks slots 1-100, skips those HasPresetChanged reports
 * unchanged, and sends :CLM records, waiting for "$~" after each one. SetDevice must run before
 * the form loads, and waitForm must be assigned before the load, send, read or close handlers run,
 * because they use both without null checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ObvaNiaClient.Properties;

/// <summary>
/// Preset editor window. Presets live in the "RFEModule" table of presetData, saved to XML after
/// each edit. devicePresetData holds what was last read from the device, so only changed presets
/// are sent.
/// </summary>
public sealed class MainForm : Form
{
    /// <summary>
    /// Used without null checks by every handler and by the Load and Shown handlers. ReleaseDevice
    /// disposes it and sets it to null, so no handler may run after that.
    /// </summary>
    private DeviceController device;
    /// <summary>
    /// Shown during long device work and hidden in finally blocks. It is also hidden just before
    /// each message box, so the box is not covered.
    /// </summary>
    internal SplashForm waitForm;
    private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
    /// <summary>
    /// The working copy: one "RFEModule" table whose rows are keyed by the Index column. Index is
    /// the preset number 1-100 taken from the number box.
    /// </summary>
    private DataSet presetData;
    /// <summary>
    /// Null until the first read. Until then HasPresetChanged finds no device row, so every named
    /// local preset with a non-zero start counts as changed and goes out on a send.
    /// </summary>
    private DataSet devicePresetData;
    /// <summary>
    /// Time of the last non-empty record during a read. The 5 s read timeout counts from here.
    /// </summary>
    private DateTime lastReceived;
    /// <summary>
    /// Set in OnFormLoad. Every field edit, read, import and reset rewrites this file with its
    /// schema.
    /// </summary>
    private string presetFilePath = string.Empty;
    /// <summary>
    /// Start folder for the import and export dialogs. After each successful dialog it is replaced
    /// by the chosen file's folder and saved to Settings.
    /// </summary>
    private string presetFolder = string.Empty;
    /// <summary>
    /// The number OnPresetNumberChanged last acted on. It is compared with the box value so a
    /// repeated ValueChanged for the same number does nothing.
    /// </summary>
    private ushort currentPresetIndex;
    /// <summary>
    /// During a send updatedCount counts acknowledged slots. During a read OnDeviceData counts
    /// merged records in it. The next four counters are reset at the start of each send; a read
    /// resets the same four.
    /// </summary>
    private ushort updatedCount;
    private ushort failedCount;
    private ushort emptyCount;
    private ushort skippedCount;
    /// <summary>
    /// Never reset. It grows with each failed model check, firmware check, read or send timeout and
    /// offline read, and UpdateInfoLabel shows it.
    /// </summary>
    private ushort errorCount;
    /// <summary>
    /// Cleared while code sets the number box or preset list, so their change handlers skip that
    /// update.
    /// </summary>
    private bool handleIndexChange = true;
    /// <summary>
    /// Cleared by RefreshPresetList while it refills and selects the list, so OnPresetSelected does
    /// not react to that rebuild.
    /// </summary>
    private bool handleSelectionChange = true;
    /// <summary>
    /// Changed only through AddStatusMessageHandler and RemoveStatusMessageHandler, which swap it
    /// with Interlocked.CompareExchange.
    /// </summary>
    private EventHandler statusMessage;
    /// <summary>
    /// Set after the first failed firmware check, so CheckFirmware opens the download page at most
    /// once per window.
    /// </summary>
    private bool upgradePageShown;
    private IContainer components;
    private ComboBox comboBoxPresets;
    private TextBox textBoxName;
    private NumericUpDown numericPresetNumber;
    private GroupBox groupBoxPresets;
    private Label labelUnitBottom;
    private Label labelUnitTop;
    private Label labelUnitEnd;
    private ComboBox comboBoxMode;
    private Label labelMode2;
    private Label labelUnitStart;
    private Label labelStep;
    private Label labelStep2;
    private ComboBox comboBoxStep;
    private Label labelPermanence;
    private TextBox textBoxPermanence;
    private Label labelReference;
    private Label labelAmpBottom;
    private ComboBox comboBoxReference;
    private TextBox textBoxAmpBottom;
    private Label labelAmpTop;
    private TextBox textBoxAmpTop;
    private Label labelEndFreq;
    private TextBox textBoxEndFreq;
    private Label labelStartFreq;
    private TextBox textBoxStartFreq;
    private Label labelName;
    private Button buttonReadFromDevice;
    private Button buttonSendToDevice;
    private Button buttonResetPreset;
    private Button buttonResetAll;
    private Button buttonExport;
    private Button buttonImport;
    private Label labelMode;
    private Label labelPresetNumber;
    private Label labelTitle;
    private Button buttonClose;
    private ToolTip toolTip;
    private Button buttonHelp;
    private Label labelInfo;
    private GroupBox groupBoxInfo;

    /// <summary>
    /// Builds and wires the controls only. device is not set yet, so none of the handlers may run
    /// before SetDevice.
    /// </summary>
    public MainForm()
    {
        InitializeComponent();
        // Opens a trace section named after the assembly and its version.
        TraceLog.BeginSection(Assembly.GetExecutingAssembly().GetName().Name + ".NET" + Assembly.GetExecutingAssembly().GetName().Version.ToString());
    }

    /// <summary>
    /// Must be called before the form loads, because OnFormLoad subscribes OnDeviceData on this
    /// controller.
    /// </summary>
    public void SetDevice(DeviceController controller)
    {
        device = controller;
    }

    /// <summary>
    /// Adds a handler without a lock. If another thread replaced statusMessage between the read and
    /// the exchange, CompareExchange returns the newer delegate and the combine is retried, so no
    /// subscription is lost.
    /// </summary>
    internal void AddStatusMessageHandler(EventHandler handler)
    {
        EventHandler current = statusMessage;
        EventHandler original;
        do
        {
            original = current;
            // Delegate.Combine returns a new delegate and leaves original unchanged, so a failed
            // exchange can be retried from the newer value.
            EventHandler combined = (EventHandler)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref statusMessage, combined, original);
        } while (current != original);
    }

    /// <summary>
    /// Same retry loop as AddStatusMessageHandler, so a removal never overwrites a concurrent
    /// change.
    /// </summary>
    internal void RemoveStatusMessageHandler(EventHandler handler)
    {
        EventHandler current = statusMessage;
        EventHandler original;
        do
        {
            original = current;
            EventHandler remaining = (EventHandler)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref statusMessage, remaining, original);
        } while (current != original);
    }

    /// <summary>
    /// Raises statusMessage with this form as sender. Nothing happens when no handler is attached.
    /// </summary>
    private void OnStatusMessage(ValueEventArgs args)
    {
        if (statusMessage != null)
        {
            statusMessage(this, args);
        }
    }

    /// <summary>
    /// Resolves the local preset file under %APPDATA% and the import/export folder. A folder
    /// setting of "." means the parent of the user's Documents folder.
    /// </summary>
    private void OnFormLoad(object sender, EventArgs e)
    {
        // The wait cursor covers folder creation and the settings lookup.
        Cursor.Current = Cursors.WaitCursor;
        try
        {
            // If APPDATA is not set, Path.Combine throws on the null. The catch below logs and
            // shows the message, and presetFilePath stays empty.
            string folder = Path.Combine(Environment.GetEnvironmentVariable("APPDATA"), "RF Explorer");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            presetFilePath = Path.Combine(folder, "RFE.PresetChannels.xml");
            if (Settings.GetInstance().FolderPresets.Equals("."))
            {
                presetFolder = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            }
            else
            {
                presetFolder = Settings.GetInstance().FolderPresets;
            }
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
            MessageBox.Show(ex.Message, "Error");
        }
        // Runs even when the path setup failed. With an empty presetFilePath, File.Exists returns
        // false and a fresh table is created, and later WriteXml calls fail into their handlers'
        // catch blocks.
        try
        {
            // Registered before any device traffic, so records arriving during a later read reach
            // OnDeviceData.
            device.AddTriggerChanged(OnDeviceData);
            // "RFE" becomes the root element name of every file WriteXml writes from this set.
            presetData = new DataSet("RFE");
            // CreatePresetTable adds the table only when no file exists, so ReadXml runs only for
            // an existing file.
            if (!File.Exists(presetFilePath))
            {
                CreatePresetTable();
            }
            if (presetData.Tables.Count == 0)
            {
                // ReadXml loads the schema stored with WriteSchema, so the columns keep their
                // UInt16, Boolean and Double types. If the file has no RFEModule table, later
                // Tables["RFEModule"] lookups return null and their handlers fail into catch
                // blocks.
                presetData.ReadXml(presetFilePath);
                // The number box starts at 1 from InitializeComponent, so preset 1 is shown if it
                // exists.
                DataRow row = FindPreset(0);
                if (row != null)
                {
                    ShowPreset(row);
                }
            }
            // A connected device is reset and paused, with fixed waits, before any preset traffic.
            // OnFormClosing resumes it.
            if (device.IsDeviceOnline())
            {
                // The two sleeps block the UI thread for about 2.1 s in total.
                Cursor.Current = Cursors.WaitCursor;
                Thread.Sleep(100);
                device.SendReset();
                device.SetPaused(true);
                Thread.Sleep(2000);
            }
            // Runs every 100 ms from now on. OnTimerTick is the handler.
            timer.Enabled = true;
            timer.Interval = 100;
            timer.Tick += OnTimerTick;
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    /// <summary>
    /// Unsubscribes first so no record is merged while closing, then resumes a paused device.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        device.RemoveTriggerChanged(OnDeviceData);
        if (device.IsDeviceOnline() && device.IsPaused())
        {
            device.SendFlag(false);
            device.SetPaused(false);
        }
    }

    /// <summary>
    /// Sends each changed slot as a :CLM record, waits for "$~" after each, then shows totals and
    /// calls OnReadClick(null, null). When the device is offline it returns before showing the wait
    /// form or disabling controls. On success the reread's EnableControls enables the controls
    /// again, and on an exception the catch does.
    /// </summary>
    private void OnSendClick(object sender, EventArgs e)
    {
        try
        {
            if (!device.IsDeviceOnline())
            {
                return;
            }
            // The wait form is shown before the controls are disabled, so the window never looks
            // idle while locked.
            waitForm.Show(this);
            Cursor.Current = Cursors.WaitCursor;
            DisableControls();
            // Outgoing record, 31 bytes. [0] is the zero-based slot. [1..13] hold an ASCII name of
            // up to 12 characters plus a zero terminator. [15..18] hold the start and [19..22] the
            // end frequency, each as a 32-bit count of thousandths of a MHz. [23] is the reference
            // index, [24] the top and [25] the bottom amplitude as signed bytes, [26] permanence,
            // [27] the wide flag, [28] the step index, [29] a fixed 66 and [30] zero. The same
            // array is reused for every slot in the loop.
            byte[] buffer = new byte[31];
            string response;
            device.ProcessReceivedData(true, out response);

            bool existsLocally = false;
            ushort retries = 0;
            // errorCount is left alone, so it keeps its total across sends and reads.
            updatedCount = 0;
            failedCount = 0;
            skippedCount = 0;
            emptyCount = 0;
            // Slots 1 to 100 are visited in order. retries is shared by all slots and reset to 0
            // only after an acknowledgement. Once a slot uses up all 20 polls, the loop ends and
            // later slots are not sent.
            for (ushort index = 1; index <= 100 && retries < 20; index++)
            {
                // Presets equal to the last device copy are not resent. Those that exist locally
                // are tallied in emptyCount.
                if (!HasPresetChanged(index, out existsLocally))
                {
                    if (existsLocally)
                    {
                        emptyCount++;
                    }
                    continue;
                }
                // Models that are not wireless take only slots 1-30. Higher slots are counted as
                // skipped.
                if (!device.IsWirelessModel() && index > 30)
                {
                    skippedCount++;
                    continue;
                }
                double startMHz = 0.0;
                double endMHz = 0.0;
                bool isWide = true;
                bool sent = false;
                // FindPreset returns null both for a missing index and for an index held by
                // several rows. Either way the slot goes out as an empty record.
                DataRow row = FindPreset(index);
                // Without a named local row the values stay 0, 0 and wide, which leads to the
                // empty-slot branch below.
                if (row != null && row["Label"] != DBNull.Value && !string.IsNullOrEmpty(row["Label"].ToString()))
                {
                    // A DBNull in any of these columns makes Convert throw. The catch below then
                    // ends the whole send, so later slots are not sent.
                    startMHz = Convert.ToDouble(row["StartMHz"]);
                    endMHz = Convert.ToDouble(row["EndMHz"]);
                    isWide = Convert.ToBoolean(row["IsWide"]);
                }
                // A zero start passes this check, but a narrow preset fails whenever no target
                // model is present.
                if (!IsFrequencyValid(startMHz, endMHz, isWide))
                {
                    failedCount++;
                    continue;
                }
                string command;
                // A zero start frequency marks an empty slot. It goes out as an all-zero record
                // carrying only the slot number.
                if (startMHz != 0.0)
                {
                    // Checks the fields that must fit single record bytes. An invalid preset is
                    // counted as failed and is not sent at all.
                    if (!IsPresetValid(row))
                    {
                        failedCount++;
                        continue;
                    }
                    // Slots are zero-based on the device, so preset 1 goes out as 0.
                    buffer[0] = Convert.ToByte(index - 1);
                    string label = row["Label"].ToString();
                    // Names are cut to 12 characters so the terminator at label.Length + 1 lands
                    // no later than byte 13, ahead of the start frequency at byte 15. ASCII
                    // encoding turns characters outside 0-127 into '?'.
                    if (label.Length > 12)
                    {
                        label = label.Substring(0, 12);
                    }
                    System.Text.Encoding.ASCII.GetBytes(label).CopyTo(buffer, 1);
                    buffer[label.Length + 1] = 0;
                    // MHz times 1000, rounded to a whole number and written in machine byte order,
                    // so 2412.5 MHz becomes 2412500. Convert.ToUInt32 throws on negative values.
                    BitConverter.GetBytes(Convert.ToUInt32(startMHz * 1000.0)).CopyTo(buffer, 15);
                    BitConverter.GetBytes(Convert.ToUInt32(endMHz * 1000.0)).CopyTo(buffer, 19);
                    // The reference is stored as the combo index 0-4, not as a dBm value.
                    ushort ampRef = Convert.ToUInt16(row["AmpRef"]);
                    buffer[23] = Convert.ToByte(ampRef);
                    double ampTop = Convert.ToDouble(row["AmpTop"]);
                    byte amplitude = 0;
                    // Negative dBm is stored as a two's-complement byte: -20 becomes 256 - 20 =
                    // 236, and -120 becomes 136. IsPresetValid limits values to -120..+35, so the
                    // result always fits a byte.
                    if (ampTop < 0.0)
                    {
                        amplitude = Convert.ToByte(256.0 + ampTop);
                    }
                    else
                    {
                        amplitude = Convert.ToByte(ampTop);
                    }
                    buffer[24] = amplitude;
                    double ampBottom = Convert.ToDouble(row["AmpBot"]);
                    if (ampBottom < 0.0)
                    {
                        amplitude = Convert.ToByte(256.0 + ampBottom);
                    }
                    else
                    {
                        amplitude = Convert.ToByte(ampBottom);
                    }
                    buffer[25] = amplitude;
                    ushort permanence = Convert.ToUInt16(row["PermSet"]);
                    buffer[26] = Convert.ToByte(permanence);
                    // Convert.ToByte turns true into 1 and false into 0.
                    buffer[27] = Convert.ToByte(isWide);
                    ushort step = Convert.ToUInt16(row["ExpStep"]);
                    buffer[28] = Convert.ToByte(step);
                    buffer[29] = 66;
                    buffer[30] = 0;
                    // Code page 28591 (ISO-8859-1) maps each byte 0-255 to the character of the
                    // same value. The binary record therefore passes through a string with no byte
                    // altered or replaced.
                    command = System.Text.Encoding.GetEncoding(28591).GetString(buffer);
                    // The command is ":CLM" followed by 31 characters, one per record byte, 35
                    // characters in all.
                    command = ":CLM" + command;
                    device.SendRaw(command);
                    sent = true;
                }
                else
                {
                    // The buffer still holds the previous slot's name, frequencies and settings.
                    // Clearing it makes the empty-slot record all zeros after the slot byte.
                    Array.Clear(buffer, 0, buffer.Length);
                    buffer[0] = Convert.ToByte(index - 1);
                    command = System.Text.Encoding.GetEncoding(28591).GetString(buffer);
                    command = ":CLM" + command;
                    device.SendRaw(command);
                    sent = true;
                }
                if (!sent)
                {
                    continue;
                }
                // Polls every 100 ms for the "$~" acknowledgement, pumping messages so the window
                // keeps repainting. Each poll counts toward the shared limit of 20, about 2 s.
                do
                {
                    Application.DoEvents();
                    Cursor.Current = Cursors.WaitCursor;
                    Thread.Sleep(100);
                    device.ProcessReceivedData(true, out response);
                    retries++;
                } while (!response.Contains("$~") && retries < 20);
                // Checked again because the poll loop ends both on an acknowledgement and on an
                // exhausted retry budget.
                if (response.Contains("$~"))
                {
                    // Success resets the retry budget for the next slot.
                    updatedCount++;
                    labelInfo.Text = "Updated " + updatedCount + " / " + comboBoxPresets.Items.Count + " presets";
                    retries = 0;
                }
                else if (retries >= 20)
                {
                    string message = "Failed to communicate with device. Please double check all the settings on this Preset Editor Window and resend the config. You can cancel to exit without sending.";
                    LogStatus("Timeout: " + message, isError: true);
                    using (ConfirmDialog dialog = new ConfirmDialog(this))
                    {
                        waitForm.Hide();
                        MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    // Counts one error per send that times out.
                    errorCount++;
                }
            }
            Cursor.Current = Cursors.Default;
            waitForm.Hide();
            // Example: 5 acknowledged, 1 failed, 3 unchanged local presets and 2 slots above 30
            // give Presets: 11. Unchanged slots with no local row add to no counter.
            string summary = "Finished updating.\n\nPresets: " + (updatedCount + failedCount + emptyCount + skippedCount) + "\n    Success: " + updatedCount + "\n    Failed: " + failedCount + "\n    Empty: " + emptyCount + "\n    Added from new version: " + skippedCount;
            LogStatus(summary, isError: false);
            using (ConfirmDialog dialog = new ConfirmDialog(this))
            {
                MessageBox.Show(summary, "Done!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            // Logs the same total the summary shows.
            TraceLog.AppendRequest(AnalyticsEvent.CONFIG_PRESETS, (updatedCount + failedCount + emptyCount + skippedCount).ToString());
            // Rereads the device so devicePresetData matches what was just written. A null
            // EventArgs suppresses the read-complete dialog.
            OnReadClick(null, null);
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
            EnableControls();
        }
        finally
        {
            // Also runs after the early offline return, which hides the wait form shown by nobody.
            waitForm.Hide();
        }
    }

    /// <summary>
    /// Requests every slot with :GLM, and OnDeviceData merges each record as it arrives. The wait
    /// ends on "$~", or when 5 s pass without a new non-empty record. lastReceived moves forward
    /// with each such record, so a long transfer does not time out while data keeps coming.
    /// </summary>
    private void OnReadClick(object sender, EventArgs e)
    {
        try
        {
            // Reset so that the final total counts only the records OnDeviceData merges in this
            // read.
            updatedCount = 0;
            failedCount = 0;
            skippedCount = 0;
            emptyCount = 0;
            waitForm.Show(this);
            Cursor.Current = Cursors.WaitCursor;
            DisableControls();
            updatedCount = 0;
            if (device.IsDeviceOnline())
            {
                string previous;
                device.ProcessReceivedData(true, out previous);
                device.SendRaw(":GLM");
                // devicePresetData must be replaced before the polling below, because OnDeviceData
                // adds each merged record to it. If no non-empty record arrives at all, the read
                // ends about 5 s after this request.
                lastReceived = DateTime.Now;
                // Clone copies the schema without rows, so the device copy holds only records
                // received in this read.
                devicePresetData = presetData.Clone();
                labelInfo.Text = "Reading presets from device...";
                bool timedOut = false;
                string response;
                while (true)
                {
                    Application.DoEvents();
                    Cursor.Current = Cursors.WaitCursor;
                    Thread.Sleep(100);
                    device.ProcessReceivedData(false, out response);
                    if (DateTime.Now - lastReceived > new TimeSpan(0, 0, 0, 5))
                    {
                        timedOut = true;
                    }
                    if (response.Contains("$~") || timedOut)
                    {
                        break;
                    }
                }
                // EnableControls enables every top-level control, send button included. The
                // branches below then set the send button's state for the outcome.
                EnableControls();
                if (response.Contains("$~"))
                {
                    // The local file is rewritten only when the read ends with "$~". On a timeout,
                    // rows already merged stay in memory only.
                    presetData.WriteXml(presetFilePath, XmlWriteMode.WriteSchema);
                    // Shows the current preset again, since the read may have overwritten its row.
                    DataRow row = FindPreset(0);
                    if (row != null)
                    {
                        ShowPreset(row);
                    }
                    // e is null when called from OnSendClick. The completion dialog and enabling
                    // the send button happen only for a user click.
                    if (e != null)
                    {
                        string message = "Read presets complete.\r\n\r\nTotal: " + updatedCount;
                        using (ConfirmDialog dialog = new ConfirmDialog(this))
                        {
                            waitForm.Hide();
                            MessageBox.Show(message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        }
                        LogStatus(message, isError: true);
                        buttonSendToDevice.Enabled = true;
                    }
                }
                else if (timedOut)
                {
                    string message = "Failed to communicate with device. Please double check all the settings on this Preset Editor Window and resend the config. You can cancel to exit without sending.";
                    LogStatus("Timeout: " + message, isError: false);
                    using (ConfirmDialog dialog = new ConfirmDialog(this))
                    {
                        waitForm.Hide();
                        MessageBox.Show(message, "Fail!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    // After a timed-out read the send button stays off until a later read
                    // completes.
                    buttonSendToDevice.Enabled = false;
                    errorCount++;
                }
                // Runs after either outcome, so the list also shows rows merged before a timeout.
                RefreshPresetList();
            }
            else
            {
                LogStatus("Cannot read channels from device. Not connected.", isError: false);
                using (ConfirmDialog dialog = new ConfirmDialog(this))
                {
                    waitForm.Hide();
                    MessageBox.Show("Please connect to an RF Explorer device before reading channels.", "Preset Editor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                EnableControls();
                // Offline, nothing was read, so sending stays unavailable.
                buttonSendToDevice.Enabled = false;
                errorCount++;
            }
            // During a read only updatedCount is raised, so this total is the number of merged
            // records.
            TraceLog.AppendRequest(AnalyticsEvent.LOAD_PRESETS, (updatedCount + failedCount + emptyCount + skippedCount).ToString());
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
            EnableControls();
        }
        finally
        {
            // Enables the form itself again, whatever the outcome.
            Enabled = true;
            waitForm.Hide();
        }
    }

    /// <summary>
    /// Merges presets from a chosen XML file into presetData by Index. Rows without a name or with
    /// a zero start in the file are skipped, and the others create or overwrite local rows. Merged
    /// rows go to the device on the next send if they differ from devicePresetData.
    /// </summary>
    private void OnImportClick(object sender, EventArgs e)
    {
        try
        {
            DataSet importData = new DataSet("RFEImport");
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
                openFileDialog.FilterIndex = 1;
                openFileDialog.RestoreDirectory = false;
                // RestoreDirectory is false, so the process's current directory follows the folder
                // chosen in the dialog.
                openFileDialog.InitialDirectory = presetFolder;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    TraceLog.AppendRequest(AnalyticsEvent.IMPORT_PRESET, string.Empty);
                    // If the file has no RFEModule table, the Select below throws on a null table.
                    // The catch then shows an Import Error and nothing is merged.
                    importData.ReadXml(openFileDialog.FileName);
                    presetFolder = Path.GetDirectoryName(openFileDialog.FileName);
                    // The folder is saved before the table is checked, so a failed import still
                    // updates the saved folder.
                    Settings.GetInstance().FolderPresets = presetFolder;
                    Settings.GetInstance().Save();
                    // Select with no filter returns every row of the imported table.
                    DataRow[] importedRows = importData.Tables["RFEModule"].Select();
                    DataRow importedRow = null;
                    ushort index = 0;
                    double startMHz = 0.0;
                    if (importedRows.Length != 0)
                    {
                        for (ushort i = 0; i < importedRows.Length; i++)
                        {
                            importedRow = importedRows[i];
                            startMHz = 0.0;
                            // Index and start are read only for named rows. Unnamed rows keep
                            // startMHz at 0 and are skipped below.
                            if (importedRow["Label"] != DBNull.Value && !string.IsNullOrEmpty(importedRow["Label"].ToString()))
                            {
                                // An index that does not fit UInt16 throws. Rows merged before it
                                // stay in memory, but the file is not rewritten, because WriteXml
                                // runs only after the loop.
                                index = Convert.ToUInt16(importedRow["Index"]);
                                startMHz = Convert.ToDouble(importedRow["StartMHz"]);
                            }
                            // Rows with zero start are not imported.
                            if (!(startMHz != 0.0))
                            {
                                continue;
                            }
                            // Matching is by Index, and an existing row is overwritten field by
                            // field.
                            DataRow row = FindPreset(index);
                            if (row == null)
                            {
                                row = presetData.Tables["RFEModule"].NewRow();
                                row["Index"] = index;
                                presetData.Tables["RFEModule"].Rows.Add(row);
                            }
                            // The typed columns convert the imported values. A value that does not
                            // convert throws and ends the import through the catch.
                            row["Label"] = importedRow["Label"];
                            row["IsWide"] = importedRow["IsWide"];
                            row["StartMHz"] = importedRow["StartMHz"];
                            row["EndMHz"] = importedRow["EndMHz"];
                            row["AmpTop"] = importedRow["AmpTop"];
                            row["AmpBot"] = importedRow["AmpBot"];
                            row["AmpRef"] = importedRow["AmpRef"];
                            row["PermSet"] = importedRow["PermSet"];
                            row["ExpStep"] = importedRow["ExpStep"];
                        }
                        // Written once, after all rows are merged.
                        presetData.WriteXml(presetFilePath, XmlWriteMode.WriteSchema);
                        RefreshPresetList();
                        // Shows the preset under the number box, which may have been overwritten
                        // by the import.
                        DataRow current = FindPreset(0);
                        if (current != null)
                        {
                            ShowPreset(current);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            using (ConfirmDialog dialog = new ConfirmDialog(this))
            {
                MessageBox.Show(ex.Message, "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    private void OnHelpClick(object sender, EventArgs e)
    {
        DialogHelper.OpenHelp("PresetEditor", this, string.Empty, true);
        TraceLog.AppendRequest(AnalyticsEvent.HELP, string.Empty);
    }

    /// <summary>
    /// Close raises FormClosing, so OnFormClosing unsubscribes and resumes the device while the
    /// wait form is showing.
    /// </summary>
    private void OnCloseClick(object sender, EventArgs e)
    {
        try
        {
            waitForm.Show(this);
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;
            Close();
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    /// <summary>
    /// Acts only when handleIndexChange is set and the number really changed. Devices online that
    /// are not wireless hold 30 presets, so higher numbers are pulled back to 30. The ValueChanged
    /// this raises finds currentPresetIndex already 30 and does nothing. A number with no row gets
    /// a default preset.
    /// </summary>
    private void OnPresetNumberChanged(object sender, EventArgs e)
    {
        try
        {
            if (handleIndexChange && currentPresetIndex != numericPresetNumber.Value)
            {
                // The box's minimum is 1 and its maximum keeps the NumericUpDown default of 100,
                // so the cast always fits 1-100.
                currentPresetIndex = (ushort)numericPresetNumber.Value;
                if (device.IsDeviceOnline() && !device.IsWirelessModel() && currentPresetIndex > 30)
                {
                    currentPresetIndex = 30;
                    numericPresetNumber.Value = 30m;
                }
                if (presetData != null)
                {
                    DataRow row = FindPreset(currentPresetIndex);
                    if (row != null)
                    {
                        ShowPreset(row);
                    }
                    else
                    {
                        // AddDefaultPreset also saves the file and fills the editors, so a number
                        // with no row gets a stored default.
                        AddDefaultPreset(currentPresetIndex);
                    }
                    RefreshPresetList();
                }
            }
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    private void OnStartFreqLeave(object sender, EventArgs e)
    {
        try
        {
            // ValidateFrequency rewrites both text boxes with clamped, six-decimal values.
            ValidateFrequency(true);
            DataRow row = FindPreset(0);
            if (row != null)
            {
                // Both edges are stored because ValidateFrequency may have moved either one. The
                // typed column parses the text into a double.
                row["StartMHz"] = textBoxStartFreq.Text;
                row["EndMHz"] = textBoxEndFreq.Text;
                // Each successful edit rewrites the whole file.
                presetData.WriteXml(presetFilePath, XmlWriteMode.WriteSchema);
            }
        }
        catch (Exception ex)
        {
            // ValidateFrequency catches its own errors. An exception here comes from the row
            // assignment: with text "abc" the validation logs and leaves the text alone, the typed
            // column rejects it, and only the box is reset to 0.000000 while the row keeps its old
            // value.
            LogStatus("Wrong frequency check: " + textBoxStartFreq.Text, isError: true);
            textBoxStartFreq.Text = 0.0.ToString("F6");
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    private void OnEndFreqLeave(object sender, EventArgs e)
    {
        try
        {
            ValidateFrequency(false);
            DataRow row = FindPreset(0);
            if (row != null)
            {
                row["EndMHz"] = textBoxEndFreq.Text;
                row["StartMHz"] = textBoxStartFreq.Text;
                presetData.WriteXml(presetFilePath, XmlWriteMode.WriteSchema);
            }
        }
        catch (Exception ex)
        {
            LogStatus("Wrong frequency check: " + textBoxEndFreq.Text, isError: true);
            // As in OnStartFreqLeave, only the box is reset, here to 6000.000000, and the row is
            // unchanged.
            textBoxEndFreq.Text = 6000.0.ToString("F6");
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    private void OnAmpTopLeave(object sender, EventArgs e)
    {
        try
        {
            ValidateAmplitude();
            DataRow row = FindPreset(0);
            if (row != null)
            {
                row["AmpTop"] = textBoxAmpTop.Text;
                row["AmpBot"] = textBoxAmpBottom.Text;
                presetData.WriteXml(presetFilePath, XmlWriteMode.WriteSchema);
            }
        }
        catch (Exception ex)
        {
            // Only the text box falls back to -20. The row keeps its previous value.
            textBoxAmpTop.Text = (-20.0).ToString("F0");
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    private void OnAmpBottomLeave(object sender, EventArgs e)
    {
        try
        {
            ValidateAmplitude();
            DataRow row = FindPreset(0);
            if (row != null)
            {
                row["AmpTop"] = textBoxAmpTop.Text;
                row["AmpBot"] = textBoxAmpBottom.Text;
                presetData.WriteXml(presetFilePath, XmlWriteMode.WriteSchema);
            }
        }
        catch (Exception ex)
        {
            // Only the text box falls back to -120. The row keeps its previous value.
            textBoxAmpBottom.Text = (-120.0).ToString("F0");
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    private void OnPermanenceLeave(object sender, EventArgs e)
    {
        try
        {
            // Non-numeric or negative text throws and falls back to 10. Other values are clamped
            // to 1-16.
            ushort permanence = Convert.ToUInt16(textBoxPermanence.Text);
            // permanence is unsigned, so only 0 reaches this branch.
            if (permanence < 1)
            {
                permanence = 1;
                textBoxPermanence.Text = permanence.ToString();
            }
            else if (permanence > 16)
            {
                permanence = 16;
                textBoxPermanence.Text = permanence.ToString();
            }
            DataRow row = FindPreset(0);
            if (row != null)
            {
                // The text holds the clamped value by now. The UInt16 column parses it, so "05" is
                // stored as 5.
                row["PermSet"] = textBoxPermanence.Text;
                presetData.WriteXml(presetFilePath, XmlWriteMode.WriteSchema);
            }
        }
        catch (Exception ex)
        {
            // The fallback of 10 is written to the box only. The row keeps its previous value.
            TextBox textBox = textBoxPermanence;
            ushort defaultPermanence = 10;
            textBox.Text = defaultPermanence.ToString();
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    /// <summary>
    /// Loads the preset picked in the list and moves the number box to it. With an empty list
    /// SelectedItem is null, and the ToString call throws into the catch.
    /// </summary>
    private void OnPresetSelected(object sender, EventArgs e)
    {
        try
        {
            if (handleSelectionChange)
            {
                // Matches the selected item's ToString text against the Label column. A
                // placeholder "PRESET n" entry finds a row only if some preset carries that exact
                // name.
                DataRow row = FindPresetByLabel(comboBoxPresets.SelectedItem.ToString());
                if (row != null)
                {
                    // handleIndexChange is off while the number is set from code, so
                    // OnPresetNumberChanged does not load the preset a second time.
                    handleIndexChange = false;
                    numericPresetNumber.Value = Convert.ToUInt16(row["Index"]);
                    currentPresetIndex = Convert.ToUInt16(row["Index"]);
                    handleIndexChange = true;
                    ShowPreset(row);
                }
                // Rebuilds the list and reselects the entry for the current number.
                // handleSelectionChange is off during that, so this handler does not run again.
                RefreshPresetList();
            }
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    private void OnStepChanged(object sender, EventArgs e)
    {
        try
        {
            DataRow row = FindPreset(0);
            if (row != null)
            {
                // Also runs when ShowPreset or AddDefaultPreset changes comboBoxStep.SelectedIndex
                // from code, and then writes the same value back and rewrites the file.
                row["ExpStep"] = comboBoxStep.SelectedIndex;
                presetData.WriteXml(presetFilePath, XmlWriteMode.WriteSchema);
            }
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    /// <summary>
    /// Stores one preset record from the device. Layout: [0] must be 36, [3] is the zero-based
    /// slot, and a zero-terminated name starts at [5]. [19..22] hold the start and [23..26] the end
    /// frequency in thousandths of a MHz. [27] is the reference index, [28] the top and [29] the
    /// bottom amplitude as signed bytes, [30] permanence, [31] the wide flag and [32] the step
    /// index.
    /// </summary>
    private void OnDeviceData(object sender, EventArgs e)
    {
        try
        {
            // Records whose first byte is not 36 are ignored, as is a null buffer.
            if (device.GetRawData() == null || device.GetRawData()[0] != 36)
            {
                return;
            }
            // Device slot 0 is preset 1.
            ushort index = Convert.ToUInt16(device.GetRawData()[3] + 1);
            string label = string.Empty;
            // Reads until the first zero byte with no length limit. Convert.ToChar maps each byte
            // to the character with the same code.
            for (ushort i = 0; device.GetRawData()[i + 5] != 0; i++)
            {
                label += Convert.ToChar(device.GetRawData()[i + 5]).ToString();
            }
            // A raw value of 433920 becomes 433.92 MHz.
            double startMHz = BitConverter.ToUInt32(device.GetRawData(), 19) / 1000.0;
            double endMHz = BitConverter.ToUInt32(device.GetRawData(), 23) / 1000.0;
            ushort ampRef = Convert.ToUInt16(device.GetRawData()[27]);
            double ampTop = Convert.ToDouble(device.GetRawData()[28]);
            // Bytes above 127 are negative dBm: 236 becomes -(256 - 236) = -20.
            if (ampTop > 127.0)
            {
                ampTop = -(256.0 - ampTop);
            }
            double ampBottom = Convert.ToDouble(device.GetRawData()[29]);
            if (ampBottom > 127.0)
            {
                ampBottom = -(256.0 - ampBottom);
            }
            ushort permanence = Convert.ToUInt16(device.GetRawData()[30]);
            // Convert.ToBoolean gives true for any non-zero byte.
            bool isWide = Convert.ToBoolean(device.GetRawData()[31]);
            ushort step = Convert.ToUInt16(device.GetRawData()[32]);
            // Records with zero start are empty slots. They add no row and do not extend the read
            // timeout.
            if (startMHz != 0.0)
            {
                DataRow row = FindPreset(index);
                if (row == null)
                {
                    row = presetData.Tables["RFEModule"].NewRow();
                    row["Index"] = index;
                    presetData.Tables["RFEModule"].Rows.Add(row);
                }
                row["IsWide"] = isWide;
                row["Label"] = label;
                row["StartMHz"] = startMHz;
                row["EndMHz"] = endMHz;
                row["AmpTop"] = ampTop;
                row["AmpBot"] = ampBottom;
                row["AmpRef"] = ampRef;
                row["PermSet"] = permanence;
                row["ExpStep"] = step;
                // The same values go into devicePresetData, so HasPresetChanged treats this slot
                // as unchanged until it is edited again.
                devicePresetData.Tables["RFEModule"].Rows.Add(row.ItemArray);
                // This count is the Total the read dialog shows.
                updatedCount++;
                lastReceived = DateTime.Now;
                device.GetRawData().Initialize();
            }
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    /// <summary>
    /// Combo indices mirror stored values. IsWide false/true selects Narrow/Wide, and AmpRef and
    /// ExpStep index the reference and step lists.
    /// </summary>
    private void ShowPreset(DataRow row)
    {
        // Convert.ToUInt16 turns false into 0 (Narrow) and true into 1 (Wide). Setting the three
        // combos raises their SelectedIndexChanged handlers when the index changes, and they write
        // the same values back to the row under the number box.
        comboBoxMode.SelectedIndex = Convert.ToUInt16(row["IsWide"]);
        textBoxName.Text = row["Label"].ToString();
        // F6 gives six decimals, so 433.92 is shown as "433.920000".
        textBoxStartFreq.Text = Convert.ToDouble(row["StartMHz"]).ToString("F6");
        textBoxEndFreq.Text = Convert.ToDouble(row["EndMHz"]).ToString("F6");
        // F0 rounds to whole dBm, so -20.4 is shown as "-20".
        textBoxAmpTop.Text = Convert.ToDouble(row["AmpTop"]).ToString("F0");
        textBoxAmpBottom.Text = Convert.ToDouble(row["AmpBot"]).ToString("F0");
        comboBoxReference.SelectedIndex = Convert.ToUInt16(row["AmpRef"]);
        textBoxPermanence.Text = Convert.ToUInt16(row["PermSet"]).ToString();
        comboBoxStep.SelectedIndex = Convert.ToUInt16(row["ExpStep"]);
    }

    /// <summary>
    /// These column names and types form the schema written with every WriteXml. Imported files
    /// must hold an "RFEModule" table with the same columns.
    /// </summary>
    private void CreatePresetTable()
    {
        try
        {
            DataTable dataTable = presetData.Tables.Add("RFEModule");
            dataTable.Columns.Add(new DataColumn("Index", Type.GetType("System.UInt16")));
            dataTable.Columns.Add(new DataColumn("Label", Type.GetType("System.String")));
            dataTable.Columns.Add(new DataColumn("IsWide", Type.GetType("System.Boolean")));
            dataTable.Columns.Add(new DataColumn("StartMHz", Type.GetType("System.Double")));
            dataTable.Columns.Add(new DataColumn("EndMHz", Type.GetType("System.Double")));
            dataTable.Columns.Add(new DataColumn("AmpTop", Type.GetType("System.Double")));
            dataTable.Columns.Add(new DataColumn("AmpBot", Type.GetType("System.Double")));
            dataTable.Columns.Add(new DataColumn("AmpRef", Type.GetType("System.UInt16")));
            dataTable.Columns.Add(new DataColumn("PermSet", Type.GetType("System.UInt16")));
            dataTable.Columns.Add(new DataColumn("ExpStep", Type.GetType("System.UInt16")));
            // Leaves a new file with one preset, numbered 1, so FindPreset(0) has a row to edit.
            AddDefaultPreset(0);
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    /// <summary>
    /// Adds, saves and shows a default row: wide, 0-6000 MHz, -20/-120 dBm, reference 0, permanence
    /// 10, step index 1. Its zero start keeps it out of the preset list and sends it to the device
    /// as an empty slot. The index is 1 for an empty table, otherwise the given non-zero index. The
    /// number box is set with handleIndexChange off.
    /// </summary>
    private void AddDefaultPreset(ushort index)
    {
        try
        {
            // NewRow does not add the row to the table, so the count below covers only earlier
            // rows.
            DataRow row = presetData.Tables["RFEModule"].NewRow();
            if (presetData.Tables["RFEModule"].Rows.Count == 0)
            {
                handleIndexChange = false;
                row["Index"] = 1;
                numericPresetNumber.Value = 1m;
                currentPresetIndex = 1;
                handleIndexChange = true;
            }
            if (index != 0)
            {
                handleIndexChange = false;
                row["Index"] = index;
                numericPresetNumber.Value = index;
                handleIndexChange = true;
            }
            // Uses the number box value, so preset 7 gets the name "PRESET 7".
            row["Label"] = "PRESET " + numericPresetNumber.Value;
            row["IsWide"] = true;
            row["StartMHz"] = 0.0;
            row["EndMHz"] = 6000.0;
            row["AmpTop"] = -20.0;
            row["AmpBot"] = -120.0;
            row["AmpRef"] = 0;
            row["PermSet"] = 10;
            row["ExpStep"] = 1;
            // The row is added before the file is written, so the saved file includes it.
            presetData.Tables["RFEModule"].Rows.Add(row);
            presetData.WriteXml(presetFilePath, XmlWriteMode.WriteSchema);
            // The mode and step combo handlers fire when the index changes here. They write into
            // the row FindPreset(0) finds, which is this new row.
            comboBoxMode.SelectedIndex = 1;
            textBoxName.Text = "PRESET " + numericPresetNumber.Value;
            textBoxStartFreq.Text = 0.0.ToString("F6");
            textBoxEndFreq.Text = 6000.0.ToString("F6");
            textBoxAmpTop.Text = (-20.0).ToString("F0");
            textBoxAmpBottom.Text = (-120.0).ToString("F0");
            comboBoxReference.SelectedIndex = 0;
            textBoxPermanence.Text = ((ushort)10).ToString();
            comboBoxStep.SelectedIndex = 1;
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    /// <summary>
    /// An index of 0 means the preset shown in the number box. A row is returned only when exactly
    /// one row has that index, so duplicates give null.
    /// </summary>
    private DataRow FindPreset(ushort index)
    {
        if (index == 0)
        {
            // A zero index is replaced by the number box value, which is always 1-100.
            index = (ushort)numericPresetNumber.Value;
        }
        DataRow result = null;
        // The UInt16 column is compared with a quoted string that DataTable converts, for example
        // "Index = '7'".
        DataRow[] rows = presetData.Tables["RFEModule"].Select("Index = '" + index + "'");
        if (rows.Length == 1)
        {
            result = rows[0];
            if (result["Label"] == DBNull.Value && string.IsNullOrEmpty(result["Label"].ToString()))
            {
                result = null;
            }
        }
        return result;
    }

    /// <summary>
    /// Single quotes are doubled so names containing ' stay valid in the filter expression. With
    /// duplicate names the first row wins.
    /// </summary>
    private DataRow FindPresetByLabel(string label)
    {
        DataRow result = null;
        DataRow[] rows = presetData.Tables["RFEModule"].Select("Label = '" + (label ?? string.Empty).Replace("'", "''") + "'");
        if (rows.Length != 0)
        {
            result = rows[0];
            if (result["Label"] == DBNull.Value && string.IsNullOrEmpty(result["Label"].ToString()))
            {
                result = null;
            }
        }
        return result;
    }

    /// <summary>
    /// Refills the list with named presets whose start is non-zero. If the current number is not
    /// among them, a placeholder "PRESET n" is inserted first and selected. handleSelectionChange
    /// is off meanwhile so OnPresetSelected does not run.
    /// </summary>
    private bool RefreshPresetList()
    {
        bool result = true;
        // Preset numbers start at 1, so 0 marks that the current number is not in the list.
        ushort selectedIndex = 0;
        ServiceEntry selectedEntry = null;
        try
        {
            comboBoxPresets.Items.Clear();
            // 0.0.ToString() gives "0", so the filter is "StartMHz <> '0'" and drops every
            // zero-start row.
            DataRow[] rows = presetData.Tables["RFEModule"].Select("StartMHz <> '" + 0.0.ToString() + "'");
            if (rows.Length != 0)
            {
                foreach (DataRow row in rows)
                {
                    if (row["Label"] != DBNull.Value && !string.IsNullOrEmpty(row["Label"].ToString()))
                    {
                        string label = row["Label"].ToString();
                        ushort index = Convert.ToUInt16(row["Index"]);
                        ServiceEntry entry = new ServiceEntry(label, index);
                        if (index == (ushort)numericPresetNumber.Value)
                        {
                            selectedIndex = index;
                            selectedEntry = entry;
                        }
                        comboBoxPresets.Items.Add(entry);
                    }
                }
            }
            if (selectedIndex > 0)
            {
                handleSelectionChange = false;
                // IndexOf finds the same ServiceEntry object that was just added.
                comboBoxPresets.SelectedIndex = comboBoxPresets.Items.IndexOf(selectedEntry);
                handleSelectionChange = true;
            }
            else
            {
                string defaultLabel = "PRESET " + numericPresetNumber.Value;
                ushort defaultIndex = (ushort)numericPresetNumber.Value;
                ServiceEntry defaultEntry = new ServiceEntry(defaultLabel, defaultIndex);
                handleSelectionChange = false;
                // Inserted first so it is the selected top entry, even though no listed row backs
                // it.
                comboBoxPresets.Items.Insert(0, defaultEntry);
                comboBoxPresets.SelectedIndex = 0;
                handleSelectionChange = true;
            }
            // The count shown there includes the placeholder entry when one was inserted.
            UpdateInfoLabel();
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
        return result;
    }

    /// <summary>
    /// Raises bottom to at least the device minimum plus offset and caps it at 10 dBm. Caps top at
    /// the device maximum plus offset, then lifts top to stay 10 dB above bottom: bottom -50 with
    /// top -45 gives top -40. A text box is rewritten only when its value moved.
    /// </summary>
    private void ValidateAmplitude()
    {
        try
        {
            // Text that is not a number throws here. The catch logs it and leaves both boxes as
            // they were.
            double bottom = Convert.ToDouble(textBoxAmpBottom.Text);
            double top = Convert.ToDouble(textBoxAmpTop.Text);
            if (bottom < device.GetMinimumAmplitude() + device.GetOffsetValue())
            {
                bottom = device.GetMinimumAmplitude() + device.GetOffsetValue();
            }
            if (top > device.GetMaximumAmplitude() + device.GetOffsetValue())
            {
                top = device.GetMaximumAmplitude() + device.GetOffsetValue();
            }
            if (bottom > 10.0)
            {
                bottom = 10.0;
            }
            if (top > device.GetMaximumAmplitude() + device.GetOffsetValue())
            {
                top = device.GetMaximumAmplitude() + device.GetOffsetValue();
            }
            if (top < bottom + 10.0)
            {
                top = bottom + 10.0;
            }
            // The boxes are parsed again, so an unchanged value keeps the user's formatting.
            if (top != Convert.ToDouble(textBoxAmpTop.Text))
            {
                textBoxAmpTop.Text = top.ToString("F0");
            }
            if (bottom != Convert.ToDouble(textBoxAmpBottom.Text))
            {
                textBoxAmpBottom.Text = bottom.ToString("F0");
            }
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    /// <summary>
    /// Clamps start and end into the band of the current mode and the span into its limits. It then
    /// rebuilds the other edge from the edited one, keeping the span. The span comes from the raw
    /// entries before either edge is clamped. Example, wide mode on MODEL_2400 (2350-2550 MHz, span
    /// 2-85): start 2500 and end 2600 give a span of 100, clamped to 85. The new end of 2585
    /// exceeds 2550, so end becomes 2550 and the result is 2500-2550.
    /// </summary>
    private void ValidateFrequency(bool startChanged)
    {
        try
        {
            // Parsed with the current culture. Text that does not parse leaves both boxes
            // untouched and is only logged.
            double startFreqMHz = Convert.ToDouble(textBoxStartFreq.Text);
            double endFreqMHz = Convert.ToDouble(textBoxEndFreq.Text);
            // Taken before clamping, so a span typed past a band edge is kept up to maxSpan.
            double spanMHz = endFreqMHz - startFreqMHz;
            bool isWide = true;
            // Mode combo index 1 is "Wide", 0 is "Narrow".
            if (comboBoxMode.SelectedIndex == 1)
            {
                isWide = true;
            }
            else
            {
                isWide = false;
            }
            // The out values come in the order maximum, minimum, minimum span, maximum span.
            GetFrequencyLimits(isWide, out var maxFreq, out var minFreq, out var minSpan, out var maxSpan);
            startFreqMHz = Math.Max(minFreq, startFreqMHz);
            startFreqMHz = Math.Min(maxFreq, startFreqMHz);
            endFreqMHz = Math.Max(minFreq, endFreqMHz);
            endFreqMHz = Math.Min(maxFreq, endFreqMHz);
            spanMHz = Math.Max(minSpan, spanMHz);
            spanMHz = Math.Min(maxSpan, spanMHz);
            // startChanged decides which edge stays put: the edited edge keeps its clamped value
            // and the other one is rebuilt.
            if (startChanged)
            {
                endFreqMHz = startFreqMHz + spanMHz;
                if (endFreqMHz > maxFreq)
                {
                    endFreqMHz = maxFreq;
                    // If clamping leaves zero span, start moves down by the span instead.
                    if (endFreqMHz == startFreqMHz)
                    {
                        startFreqMHz = endFreqMHz - spanMHz;
                    }
                }
            }
            else
            {
                // Example, wide mode on MODEL_2400 with end edited: start 2300 and end 2400 give
                // span 100, clamped to 85. Start is clamped to 2350, then rebuilt as 2400 - 85 =
                // 2315, which is below 2350, so start becomes 2350. End and start still differ, so
                // the result is 2350-2400.
                startFreqMHz = endFreqMHz - spanMHz;
                if (startFreqMHz < minFreq)
                {
                    startFreqMHz = minFreq;
                    // If clamping leaves zero span, end moves up by the span instead.
                    if (endFreqMHz == startFreqMHz)
                    {
                        endFreqMHz = startFreqMHz + spanMHz;
                    }
                }
            }
            // Both boxes are always rewritten with six decimals, even when nothing moved.
            textBoxStartFreq.Text = startFreqMHz.ToString("F6");
            textBoxEndFreq.Text = endFreqMHz.ToString("F6");
        }
        catch (Exception ex)
        {
            LogStatus("Exception: " + ex.ToString(), isError: true);
        }
    }

    /// <summary>
    /// Wide mode takes its band from GetDeviceModel, the other mode from GetTargetModel. Models not
    /// listed keep the defaults: 0.05-6100 MHz with a span of 0.112-600 MHz. In wide mode with no
    /// target model, the default span limit is 300 MHz unless the device model sets its own.
    /// </summary>
    private void GetFrequencyLimits(bool isWide, out double maxFreqMHz, out double minFreqMHz, out double minSpanMHz, out double maxSpanMHz)
    {
        maxFreqMHz = 6100.0;
        minFreqMHz = 0.05;
        minSpanMHz = 0.112;
        maxSpanMHz = 600.0;
        if (isWide)
        {
            if (device.GetTargetModel() == DeviceController.DeviceModel.MODEL_NONE)
            {
                maxSpanMHz = 300.0;
            }
            else
            {
                maxSpanMHz = 600.0;
            }
            // Device models not listed in this switch keep the defaults set above.
            switch (device.GetDeviceModel())
            {
                case DeviceController.DeviceModel.MODEL_433:
                    minFreqMHz = 420.0;
                    maxFreqMHz = 450.0;
                    maxSpanMHz = 30.0;
                    break;
                case DeviceController.DeviceModel.MODEL_868:
                    minFreqMHz = 850.0;
                    maxFreqMHz = 880.0;
                    maxSpanMHz = 30.0;
                    break;
                case DeviceController.DeviceModel.MODEL_915:
                    minFreqMHz = 900.0;
                    maxFreqMHz = 930.0;
                    maxSpanMHz = 30.0;
                    break;
                case DeviceController.DeviceModel.MODEL_WSUB1G:
                    minFreqMHz = 240.0;
                    maxFreqMHz = 960.0;
                    break;
                case DeviceController.DeviceModel.MODEL_2400:
                    minFreqMHz = 2350.0;
                    maxFreqMHz = 2550.0;
                    minSpanMHz = 2.0;
                    maxSpanMHz = 85.0;
                    break;
                case DeviceController.DeviceModel.MODEL_6G:
                    minFreqMHz = 4850.0;
                    maxFreqMHz = 6100.0;
                    minSpanMHz = 2.0;
                    break;
                case DeviceController.DeviceModel.MODEL_WSUB1G_PLUS:
                    minFreqMHz = 0.05;
                    maxFreqMHz = 960.0;
                    maxSpanMHz = 960.0;
                    break;
                case DeviceController.DeviceModel.MODEL_AUDIOPRO:
                    minFreqMHz = 15.0;
                    maxFreqMHz = 270.0;
                    maxSpanMHz = 990.0;
                    break;
                default:
                    break;
            }
            // Wide mode returns here and never uses the target model's band.
            return;
        }
        // The narrow band depends only on the target model. Target models without a case keep the
        // defaults.
        switch (device.GetTargetModel())
        {
            case DeviceController.DeviceModel.MODEL_2400:
            case DeviceController.DeviceModel.MODEL_2400_PLUS:
                minFreqMHz = 2350.0;
                maxFreqMHz = 2550.0;
                minSpanMHz = 2.0;
                maxSpanMHz = 85.0;
                break;
            case DeviceController.DeviceModel.MODEL_WSUB3G:
                minFreqMHz = 15.0;
                maxFreqMHz = 2700.0;
                maxSpanMHz = 600.0;
                break;
            case DeviceController.DeviceModel.MODEL_4G_PLUS:
                minFreqMHz = 240.0;
                maxFreqMHz = 4000.0;
                maxSpanMHz = 960.0;
                break;
            case DeviceController.DeviceModel.MODEL_6G_PLUS:
                minFreqMHz = 240.0;
                maxFreqMHz = 6100.0;
                maxSpanMHz = 960.0;
                minSpanMHz = 2.0;
                break;
        }
    }

    /// <summary>
    /// A zero start is accepted as an empty slot, except that a narrow preset is rejected when no
    /// target model is present. Otherwise start, end and span must fit GetFrequencyLimits for the
    /// preset's mode.
    /// </summary>
    private bool IsFrequencyValid(double startMHz, double endMHz, bool isWide)
    {
        if (!isWide && device.GetTargetModel() == DeviceController.DeviceModel.MODEL_NONE)
        {
            return false;
        }
        if (startMHz == 0.0)
        {
            return true;
        }
        // Example, narrow with target MODEL_2400: 2400-2480 gives span 80, within 2-85 and inside
        // 2350-2550, so it is valid. 2400-2490 gives span 90 and is rejected.
        double spanMHz = endMHz - startMHz;
        GetFrequencyLimits(isWide, out var maxFreq, out var minFreq, out var minSpan, out var maxSpan);
        if (startMHz < minFreq)
        {
            return false;
        }
        if (endMHz > maxFreq)
        {
            return false;
        }
        if (spanMHz < minSpan)
        {
            return false;
        }
        if (spanMHz > maxSpan)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks each field against what one record byte carries and the combo lists. Reference must
    /// be 0-4 for the five reference levels. Amplitudes must be -120 to +35 dBm, with top at least
    /// 10 dB above bottom. Permanence must be 1-16 s and the step index 0-2 for the three step
    /// sizes. A null row is invalid.
    /// </summary>
    private bool IsPresetValid(DataRow row)
    {
        if (row != null)
        {
            // A DBNull here makes Convert throw. The exception reaches OnSendClick's catch and
            // ends the send.
            ushort ampRef = Convert.ToUInt16(row["AmpRef"]);
            if (ampRef < 0 || ampRef > 4)
            {
                return false;
            }
            double ampTop = Convert.ToDouble(row["AmpTop"]);
            if (ampTop > 35.0 || ampTop < -120.0)
            {
                return false;
            }
            double ampBottom = Convert.ToDouble(row["AmpBot"]);
            if (ampBottom > 35.0 || ampBottom < -120.0)
            {
                return false;
            }
            // Example: top -20 and bottom -120 differ by 100 and pass. Top -45 and bottom -50
            // differ by 5 and fail.
            if (ampTop - ampBottom < 10.0)
            {
                return false;
            }
            ushort permanence = Convert.ToUInt16(row["PermSet"]);
            if (permanence < 1 || permanence > 16)
            {
                return false;
            }
            ushort step = Convert.ToUInt16(row["ExpStep"]);
            if (step < 0 || step > 2)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the local preset differs from the copy last read from the device. A local preset
    /// with zero start and no device copy counts as unchanged. existsLocally is set only after that
    /// early return. Otherwise rows are compared value by value with DataRowComparer.
    /// </summary>
    private bool HasPresetChanged(ushort index, out bool existsLocally)
    {
        existsLocally = false;
        // Null when no row or several rows have this index.
        DataRow localRow = FindPreset(index);
        DataRow deviceRow = null;
        if (devicePresetData != null)
        {
            // A device row counts only when exactly one row has this index.
            DataRow[] rows = devicePresetData.Tables["RFEModule"].Select("Index = '" + index + "'");
            if (rows.Length == 1)
            {
                deviceRow = rows[0];
            }
        }
        if (deviceRow == null && localRow != null && Convert.ToDouble(localRow["StartMHz"]) == 0.0)
        {
            return false;
        }
        if (localRow != null)
        {
            existsLocally = true;
        }
        // Example: a preset deleted locally but present on the device is reported as changed.
        // OnSendClick then finds no row, keeps start 0 and wide, and sends an empty record that
        // clears the slot.
        if (localRow == null && deviceRow != null && Convert.ToDouble(deviceRow["StartMHz"]) != 0.0)
        {
            return true;
        }
        // DataRowComparer compares the rows' values column by column, so editing any one field
        // makes the slot changed. A local row with no device row never equals null, so it also
        // counts as changed.
        if (DataRowComparer.Default.Equals(localRow, deviceRow))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The info group stays enabled so the progress text remains readable. The match is on the
    /// control name set in InitializeComponent.
    /// </summary>
    private void DisableControls()
    {
        // Only top-level controls are disabled. Their children, such as the editors inside
        // groupBoxPresets, become unusable through the parent.
        foreach (Control control in Controls)
        {
            if (!control.Name.Contains("groupBox_Info_SEC"))
            {
                control.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Only top-level controls are touched, so both device buttons come back on whatever the Shown
    /// checks decided. A child disabled on its own, such as the mode combo in the Shown handler,
    /// stays disabled.
    /// </summary>
    private void EnableControls()
    {
        foreach (object item in Controls)
        {
            ((Control)item).Enabled = true;
        }
    }

    private void UpdateInfoLabel()
    {
        string text = string.Empty;
        // The text depends only on whether the device is online at this moment.
        text = ((!device.IsDeviceOnline()) ? "Preset channels (PC mode)" : "Preset channels (Both, device connected)");
        // The count includes a placeholder entry if one was inserted, and errorCount is the number
        // shown after "Updated".
        labelInfo.Text = text + ": " + comboBoxPresets.Items.Count + " (Updated: " + errorCount + ")";
    }

    /// <summary>
    /// Shows the warning on every failed check but opens the download page only once per window.
    /// </summary>
    private bool CheckFirmware(double version)
    {
        if (!device.IsFirmwareAtLeast(version))
        {
            using (ConfirmDialog dialog = new ConfirmDialog(this))
            {
                waitForm.Hide();
                MessageBox.Show("Failed RFE version verifications. Available functions are limited. Please upgrade to V" + version + " or contact your sales for more information", "Firmware version", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            if (!upgradePageShown)
            {
                // Process.Start passes the address to the shell, which opens it in the default
                // handler.
                Process.Start("http://www.rf-explorer.com/software");
            }
            // Set after the first failure even when the page was already opened, so later failures
            // only show the warning.
            upgradePageShown = true;
            LogStatus("Exception: RFE firmware version verification failed. Expected: " + version + ", Found: " + device.GetFirmwareVersion(), isError: false);
            return false;
        }
        return true;
    }

    private void OnTimerTick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Exceptions are swallowed so teardown continues, and device is nulled after disposal.
    /// </summary>
    internal void ReleaseDevice()
    {
        try
        {
            if (waitForm != null)
            {
                waitForm.HideSplash();
            }
            if (device != null)
            {
                device.Dispose();
                device = null;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Wraps the message in ValueEventArgs and raises statusMessage.
    /// </summary>
    private void LogStatus(string message, bool isError)
    {
        OnStatusMessage(new ValueEventArgs(message));
    }

    /// <summary>
    /// Disposing components also disposes the ToolTip created with it in InitializeComponent.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Both device buttons start disabled. The Shown handler enables buttonReadFromDevice only
    /// after the model and firmware checks pass, and a completed read enables buttonSendToDevice.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        this.comboBoxPresets = new System.Windows.Forms.ComboBox();
        this.textBoxName = new System.Windows.Forms.TextBox();
        this.numericPresetNumber = new System.Windows.Forms.NumericUpDown();
        this.groupBoxPresets = new System.Windows.Forms.GroupBox();
        this.labelUnitBottom = new System.Windows.Forms.Label();
        this.labelUnitTop = new System.Windows.Forms.Label();
        this.labelUnitEnd = new System.Windows.Forms.Label();
        this.comboBoxMode = new System.Windows.Forms.ComboBox();
        this.labelMode = new System.Windows.Forms.Label();
        this.labelMode2 = new System.Windows.Forms.Label();
        this.labelUnitStart = new System.Windows.Forms.Label();
        this.labelStep = new System.Windows.Forms.Label();
        this.labelStep2 = new System.Windows.Forms.Label();
        this.comboBoxStep = new System.Windows.Forms.ComboBox();
        this.labelPermanence = new System.Windows.Forms.Label();
        this.textBoxPermanence = new System.Windows.Forms.TextBox();
        this.labelReference = new System.Windows.Forms.Label();
        this.labelAmpBottom = new System.Windows.Forms.Label();
        this.comboBoxReference = new System.Windows.Forms.ComboBox();
        this.textBoxAmpBottom = new System.Windows.Forms.TextBox();
        this.labelAmpTop = new System.Windows.Forms.Label();
        this.textBoxAmpTop = new System.Windows.Forms.TextBox();
        this.labelEndFreq = new System.Windows.Forms.Label();
        this.textBoxEndFreq = new System.Windows.Forms.TextBox();
        this.labelStartFreq = new System.Windows.Forms.Label();
        this.textBoxStartFreq = new System.Windows.Forms.TextBox();
        this.labelName = new System.Windows.Forms.Label();
        this.buttonReadFromDevice = new System.Windows.Forms.Button();
        this.buttonSendToDevice = new System.Windows.Forms.Button();
        this.buttonResetPreset = new System.Windows.Forms.Button();
        this.buttonResetAll = new System.Windows.Forms.Button();
        this.buttonExport = new System.Windows.Forms.Button();
        this.buttonImport = new System.Windows.Forms.Button();
        this.labelPresetNumber = new System.Windows.Forms.Label();
        this.labelTitle = new System.Windows.Forms.Label();
        this.buttonClose = new System.Windows.Forms.Button();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.buttonHelp = new System.Windows.Forms.Button();
        this.labelInfo = new System.Windows.Forms.Label();
        this.groupBoxInfo = new System.Windows.Forms.GroupBox();
        this.numericPresetNumber.BeginInit();
        this.groupBoxPresets.SuspendLayout();
        this.groupBoxInfo.SuspendLayout();
        this.SuspendLayout();
        this.comboBoxPresets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxPresets.Font = new System.Drawing.Font("Arial", 9F);
        this.comboBoxPresets.FormattingEnabled = true;
        this.comboBoxPresets.Location = new System.Drawing.Point(155, 47);
        this.comboBoxPresets.Name = "comboBox_PresetCHs";
        this.comboBoxPresets.Size = new System.Drawing.Size(174, 22);
        this.comboBoxPresets.TabIndex = 0;
        this.toolTip.SetToolTip(this.comboBoxPresets, "A preset is only visible here if it has valid start frequency.\r\n\r\nFor example, preset 1 can be a duplicated channel of your 130-960 MHz module, and you want to hide it, so you empty the channel start frequency, this name will disappear from the selection box.");
        this.comboBoxPresets.SelectedIndexChanged += OnPresetSelected;
        this.textBoxName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.textBoxName.Location = new System.Drawing.Point(127, 62);
        this.textBoxName.MaxLength = 12;
        this.textBoxName.Name = "textBox_CHName";
        this.textBoxName.Size = new System.Drawing.Size(151, 22);
        this.textBoxName.TabIndex = 1;
        this.textBoxName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.textBoxName, "Edit new preset name");
        this.textBoxName.Leave += delegate(object sender, System.EventArgs e)
        {
            try
            {
                System.Data.DataRow row = FindPreset(0);
                if (row != null)
                {
                    row["Label"] = textBoxName.Text;
                    RefreshPresetList();
                    presetData.WriteXml(presetFilePath, System.Data.XmlWriteMode.WriteSchema);
                }
            }
            catch (System.Exception ex)
            {
                LogStatus("Exception: " + ex.ToString(), true);
            }
        };
        this.numericPresetNumber.Font = new System.Drawing.Font("Arial", 9F);
        this.numericPresetNumber.Location = new System.Drawing.Point(79, 47);
        this.numericPresetNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        this.numericPresetNumber.Name = "numUpDown_PresetCHNo";
        this.numericPresetNumber.Size = new System.Drawing.Size(69, 22);
        this.numericPresetNumber.TabIndex = 2;
        this.numericPresetNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.numericPresetNumber, "Valid entries here are pre-defined valid presets that can be changed by device menu");
        this.numericPresetNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
        this.numericPresetNumber.ValueChanged += OnPresetNumberChanged;
        this.groupBoxPresets.Controls.Add(this.labelUnitBottom);
        this.groupBoxPresets.Controls.Add(this.labelUnitTop);
        this.groupBoxPresets.Controls.Add(this.labelUnitEnd);
        this.groupBoxPresets.Controls.Add(this.comboBoxMode);
        this.groupBoxPresets.Controls.Add(this.labelMode);
        this.groupBoxPresets.Controls.Add(this.labelMode2);
        this.groupBoxPresets.Controls.Add(this.labelUnitStart);
        this.groupBoxPresets.Controls.Add(this.labelStep);
        this.groupBoxPresets.Controls.Add(this.labelStep2);
        this.groupBoxPresets.Controls.Add(this.comboBoxStep);
        this.groupBoxPresets.Controls.Add(this.labelPermanence);
        this.groupBoxPresets.Controls.Add(this.textBoxPermanence);
        this.groupBoxPresets.Controls.Add(this.labelReference);
        this.groupBoxPresets.Controls.Add(this.labelAmpBottom);
        this.groupBoxPresets.Controls.Add(this.comboBoxReference);
        this.groupBoxPresets.Controls.Add(this.textBoxAmpBottom);
        this.groupBoxPresets.Controls.Add(this.labelAmpTop);
        this.groupBoxPresets.Controls.Add(this.textBoxAmpTop);
        this.groupBoxPresets.Controls.Add(this.labelEndFreq);
        this.groupBoxPresets.Controls.Add(this.textBoxEndFreq);
        this.groupBoxPresets.Controls.Add(this.labelStartFreq);
        this.groupBoxPresets.Controls.Add(this.textBoxStartFreq);
        this.groupBoxPresets.Controls.Add(this.labelName);
        this.groupBoxPresets.Controls.Add(this.textBoxName);
        this.groupBoxPresets.Font = new System.Drawing.Font("Arial", 9F);
        this.groupBoxPresets.Location = new System.Drawing.Point(28, 85);
        this.groupBoxPresets.Name = "groupBox_PresetChannels";
        this.groupBoxPresets.Size = new System.Drawing.Size(302, 302);
        this.groupBoxPresets.TabIndex = 3;
        this.groupBoxPresets.TabStop = false;
        this.groupBoxPresets.Text = "Preset Channels";
        this.labelUnitBottom.AutoSize = true;
        this.labelUnitBottom.Location = new System.Drawing.Point(245, 177);
        this.labelUnitBottom.Name = "label_Unit2";
        this.labelUnitBottom.Size = new System.Drawing.Size(31, 14);
        this.labelUnitBottom.TabIndex = 16;
        this.labelUnitBottom.Text = "dBm";
        this.labelUnitTop.AutoSize = true;
        this.labelUnitTop.Location = new System.Drawing.Point(245, 149);
        this.labelUnitTop.Name = "label_Unit3";
        this.labelUnitTop.Size = new System.Drawing.Size(31, 14);
        this.labelUnitTop.TabIndex = 16;
        this.labelUnitTop.Text = "dBm";
        this.labelUnitEnd.AutoSize = true;
        this.labelUnitEnd.Location = new System.Drawing.Point(248, 122);
        this.labelUnitEnd.Name = "label_Unit0";
        this.labelUnitEnd.Size = new System.Drawing.Size(29, 14);
        this.labelUnitEnd.TabIndex = 16;
        this.labelUnitEnd.Text = "MHz";
        this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxMode.Font = new System.Drawing.Font("Arial", 8.25F);
        this.comboBoxMode.FormattingEnabled = true;
        this.comboBoxMode.Items.AddRange(new object[] { "Narrow", "Wide" });
        this.comboBoxMode.Location = new System.Drawing.Point(127, 33);
        this.comboBoxMode.Name = "comboBox_WideNarrow";
        this.comboBoxMode.Size = new System.Drawing.Size(150, 21);
        this.comboBoxMode.TabIndex = 0;
        this.toolTip.SetToolTip(this.comboBoxMode, "A preset is only visible here if it has valid start frequency.\r\n\r\nFor example, preset 1 can be a duplicated channel of your 130-960 MHz module, and you want to hide it, so you empty the channel start frequency, this name will disappear from the selection box.");
        this.comboBoxMode.SelectedIndexChanged += delegate(object sender, System.EventArgs e)
        {
            try
            {
                System.Data.DataRow row = FindPreset(0);
                if (row != null)
                {
                    row["IsWide"] = comboBoxMode.SelectedIndex;
                    presetData.WriteXml(presetFilePath, System.Data.XmlWriteMode.WriteSchema);
                }
            }
            catch (System.Exception ex)
            {
                LogStatus("Exception: " + ex.ToString(), true);
            }
        };
        this.labelMode.AutoSize = true;
        this.labelMode.Location = new System.Drawing.Point(3, 37);
        this.labelMode.Name = "label_WideNarrow";
        this.labelMode.Size = new System.Drawing.Size(87, 14);
        this.labelMode.TabIndex = 11;
        this.labelMode.Text = "Mode (SA/Sniffer)";
        this.toolTip.SetToolTip(this.labelMode, "A preset is only visible here if it has valid start frequency.\r\n\r\nFor example, preset 1 can be a duplicated channel of your 130-960 MHz module, and you want to hide it, so you empty the channel start frequency, this name will disappear from the selection box.");
        this.labelMode2.AutoSize = true;
        this.labelMode2.Location = new System.Drawing.Point(6, 37);
        this.labelMode2.Name = "label_WideNarrow";
        this.labelMode2.Size = new System.Drawing.Size(87, 14);
        this.labelMode2.TabIndex = 11;
        this.labelMode2.Text = "Mode (SA/Sniffer)";
        this.labelUnitStart.AutoSize = true;
        this.labelUnitStart.Location = new System.Drawing.Point(248, 94);
        this.labelUnitStart.Name = "label_Unit1";
        this.labelUnitStart.Size = new System.Drawing.Size(29, 14);
        this.labelUnitStart.TabIndex = 16;
        this.labelUnitStart.Text = "MHz";
        this.labelStep.AutoSize = true;
        this.labelStep.Location = new System.Drawing.Point(3, 262);
        this.labelStep.Name = "label_Step";
        this.labelStep.Size = new System.Drawing.Size(77, 14);
        this.labelStep.TabIndex = 15;
        this.labelStep.Text = "Expansion step";
        this.toolTip.SetToolTip(this.labelStep, "Setting your track generator generation step to 0.5 MHz step will result in your stored resolution being 0.5MHz.");
        this.labelStep2.AutoSize = true;
        this.labelStep2.Location = new System.Drawing.Point(7, 262);
        this.labelStep2.Name = "label45";
        this.labelStep2.Size = new System.Drawing.Size(77, 14);
        this.labelStep2.TabIndex = 15;
        this.labelStep2.Text = "Expansion step";
        this.comboBoxStep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxStep.FormattingEnabled = true;
        this.comboBoxStep.Items.AddRange(new object[] { "0.1 MHz", "0.5 MHz", "1.0 MHz" });
        this.comboBoxStep.Location = new System.Drawing.Point(127, 258);
        this.comboBoxStep.Name = "comboBox_Step";
        this.comboBoxStep.Size = new System.Drawing.Size(151, 22);
        this.comboBoxStep.TabIndex = 14;
        this.toolTip.SetToolTip(this.comboBoxStep, "Setting your track generator generation step to 0.5 MHz step will result in your stored resolution being 0.5MHz.");
        this.comboBoxStep.SelectedIndexChanged += OnStepChanged;
        this.labelPermanence.AutoSize = true;
        this.labelPermanence.Location = new System.Drawing.Point(3, 234);
        this.labelPermanence.Name = "label_PermSet";
        this.labelPermanence.Size = new System.Drawing.Size(115, 14);
        this.labelPermanence.TabIndex = 13;
        this.labelPermanence.Text = "Permanence (sec.) [1-16]";
        this.toolTip.SetToolTip(this.labelPermanence, "Validated range is between 1 and 16 seconds.\r\n\r\nThis will be shared by SA and Sniffer mode, that is why range has been updated from original one which was up to 10.");
        this.textBoxPermanence.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.textBoxPermanence.Location = new System.Drawing.Point(127, 230);
        this.textBoxPermanence.MaxLength = 2;
        this.textBoxPermanence.Name = "textBox_PermSet";
        this.textBoxPermanence.Size = new System.Drawing.Size(150, 22);
        this.textBoxPermanence.TabIndex = 12;
        this.textBoxPermanence.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.textBoxPermanence, "Validated range is between 1 and 16 seconds.\r\n\r\nThis will be shared by SA and Sniffer mode, that is why range has been updated from original one which was up to 10.");
        this.textBoxPermanence.Leave += OnPermanenceLeave;
        this.labelReference.AutoSize = true;
        this.labelReference.Location = new System.Drawing.Point(3, 204);
        this.labelReference.Name = "label54";
        this.labelReference.Size = new System.Drawing.Size(93, 14);
        this.labelReference.TabIndex = 11;
        this.labelReference.Text = "Reference (dBm)";
        this.toolTip.SetToolTip(this.labelReference, "Values between: -64 and +35 dBm\r\n\r\nThis is not permanent, and will change whenever you use the AMP buttons on device Analyzer.");
        this.labelAmpBottom.AutoSize = true;
        this.labelAmpBottom.Location = new System.Drawing.Point(3, 177);
        this.labelAmpBottom.Name = "label_AmpBot";
        this.labelAmpBottom.Size = new System.Drawing.Size(107, 14);
        this.labelAmpBottom.TabIndex = 10;
        this.labelAmpBottom.Text = "Amplitude Bot (dBm)";
        this.toolTip.SetToolTip(this.labelAmpBottom, "Values between: -100 and +35 dBm");
        this.comboBoxReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxReference.FormattingEnabled = true;
        this.comboBoxReference.Items.AddRange(new object[] { "-64", "-54", "-44", "-34", "-24" });
        this.comboBoxReference.Location = new System.Drawing.Point(127, 201);
        this.comboBoxReference.Name = "comboBox_RefLevel";
        this.comboBoxReference.Size = new System.Drawing.Size(151, 22);
        this.comboBoxReference.TabIndex = 0;
        this.toolTip.SetToolTip(this.comboBoxReference, "Values between: -64 and +35 dBm\r\n\r\nThis is not permanent, and will change whenever you use the AMP buttons on device Analyzer.");
        this.comboBoxReference.SelectedIndexChanged += delegate(object sender, System.EventArgs e)
        {
            try
            {
                System.Data.DataRow row = FindPreset(0);
                if (row != null)
                {
                    row["AmpRef"] = comboBoxReference.SelectedIndex;
                    presetData.WriteXml(presetFilePath, System.Data.XmlWriteMode.WriteSchema);
                }
            }
            catch (System.Exception ex)
            {
                LogStatus("Exception: " + ex.ToString(), true);
            }
        };
        this.textBoxAmpBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.textBoxAmpBottom.Location = new System.Drawing.Point(127, 173);
        this.textBoxAmpBottom.MaxLength = 7;
        this.textBoxAmpBottom.Name = "textBox_AmpBot";
        this.textBoxAmpBottom.Size = new System.Drawing.Size(114, 22);
        this.textBoxAmpBottom.TabIndex = 9;
        this.textBoxAmpBottom.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.textBoxAmpBottom, "Values between: -100 and +35 dBm");
        this.textBoxAmpBottom.Leave += OnAmpBottomLeave;
        this.labelAmpTop.AutoSize = true;
        this.labelAmpTop.Location = new System.Drawing.Point(3, 149);
        this.labelAmpTop.Name = "label_Amp Top";
        this.labelAmpTop.Size = new System.Drawing.Size(88, 14);
        this.labelAmpTop.TabIndex = 8;
        this.labelAmpTop.Text = "Amplitude Top(dBm)";
        this.toolTip.SetToolTip(this.labelAmpTop, "Values between: -99 and +35 dBm");
        this.textBoxAmpTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.textBoxAmpTop.Location = new System.Drawing.Point(127, 145);
        this.textBoxAmpTop.MaxLength = 7;
        this.textBoxAmpTop.Name = "textBox_AmpTop";
        this.textBoxAmpTop.Size = new System.Drawing.Size(114, 22);
        this.textBoxAmpTop.TabIndex = 7;
        this.textBoxAmpTop.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.textBoxAmpTop, "Values between: -99 and +35 dBm");
        this.textBoxAmpTop.Leave += OnAmpTopLeave;
        this.labelEndFreq.AutoSize = true;
        this.labelEndFreq.Location = new System.Drawing.Point(3, 122);
        this.labelEndFreq.Name = "label_EndFreq";
        this.labelEndFreq.Size = new System.Drawing.Size(94, 14);
        this.labelEndFreq.TabIndex = 6;
        this.labelEndFreq.Text = "End frequency (MHz)";
        this.toolTip.SetToolTip(this.labelEndFreq, "Only the number and dot characters \".\" are valid, everything else will be ignored");
        this.textBoxEndFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.textBoxEndFreq.Location = new System.Drawing.Point(127, 118);
        this.textBoxEndFreq.MaxLength = 11;
        this.textBoxEndFreq.Name = "textBox_EndFreq";
        this.textBoxEndFreq.Size = new System.Drawing.Size(114, 22);
        this.textBoxEndFreq.TabIndex = 5;
        this.textBoxEndFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.textBoxEndFreq, "Only the number and dot characters \".\" are valid, everything else will be ignored");
        this.textBoxEndFreq.Leave += OnEndFreqLeave;
        this.labelStartFreq.AutoSize = true;
        this.labelStartFreq.Location = new System.Drawing.Point(3, 94);
        this.labelStartFreq.Name = "label_StartFreq";
        this.labelStartFreq.Size = new System.Drawing.Size(95, 14);
        this.labelStartFreq.TabIndex = 4;
        this.labelStartFreq.Text = "Start frequency (MHz)";
        this.toolTip.SetToolTip(this.labelStartFreq, "Only the number and dot characters \".\" are valid, everything else will be ignored");
        this.textBoxStartFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.textBoxStartFreq.Location = new System.Drawing.Point(127, 90);
        this.textBoxStartFreq.MaxLength = 11;
        this.textBoxStartFreq.Name = "textBox_StartFreq";
        this.textBoxStartFreq.Size = new System.Drawing.Size(114, 22);
        this.textBoxStartFreq.TabIndex = 3;
        this.textBoxStartFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTip.SetToolTip(this.textBoxStartFreq, "Only the number and dot characters \".\" are valid, everything else will be ignored");
        this.textBoxStartFreq.Leave += OnStartFreqLeave;
        this.labelName.AutoSize = true;
        this.labelName.Location = new System.Drawing.Point(3, 66);
        this.labelName.Name = "label_CHName";
        this.labelName.Size = new System.Drawing.Size(97, 14);
        this.labelName.TabIndex = 2;
        this.labelName.Text = "Preset channel name*";
        this.toolTip.SetToolTip(this.labelName, "Edit new preset name");
        this.buttonReadFromDevice.Enabled = false;
        this.buttonReadFromDevice.Location = new System.Drawing.Point(355, 47);
        this.buttonReadFromDevice.Name = "button_RFEConfig";
        this.buttonReadFromDevice.Size = new System.Drawing.Size(105, 69);
        this.buttonReadFromDevice.TabIndex = 4;
        this.buttonReadFromDevice.Text = "Send Presets to RF Explorer";
        this.toolTip.SetToolTip(this.buttonReadFromDevice, resources.GetString("button_RFEConfig.ToolTip"));
        this.buttonReadFromDevice.UseVisualStyleBackColor = true;
        this.buttonReadFromDevice.Click += OnReadClick;
        this.buttonSendToDevice.Enabled = false;
        this.buttonSendToDevice.Location = new System.Drawing.Point(355, 123);
        this.buttonSendToDevice.Name = "button_RFGenCfg";
        this.buttonSendToDevice.Size = new System.Drawing.Size(105, 69);
        this.buttonSendToDevice.TabIndex = 4;
        this.buttonSendToDevice.Text = "Read Presets from RF Explorer";
        this.toolTip.SetToolTip(this.buttonSendToDevice, resources.GetString("button_RFGenCfg.ToolTip"));
        this.buttonSendToDevice.UseVisualStyleBackColor = true;
        this.buttonSendToDevice.Click += OnSendClick;
        this.buttonResetPreset.Location = new System.Drawing.Point(355, 297);
        this.buttonResetPreset.Name = "button_ResetCH";
        this.buttonResetPreset.Size = new System.Drawing.Size(105, 43);
        this.buttonResetPreset.TabIndex = 4;
        this.buttonResetPreset.Text = "Reset this preset";
        this.toolTip.SetToolTip(this.buttonResetPreset, resources.GetString("button_ResetCH.ToolTip"));
        this.buttonResetPreset.UseVisualStyleBackColor = true;
        this.buttonResetPreset.Click += delegate(object sender, System.EventArgs e)
        {
            try
            {
                using (ConfirmDialog dialog = new ConfirmDialog(this))
                {
                    if (MessageBox.Show("Please confirm you want to delete preset named: " + Environment.NewLine + " \"" + comboBoxPresets.SelectedItem.ToString() + "\"." + Environment.NewLine + "Please confirm your action.", "Confirm your action", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        TraceLog.AppendRequest(AnalyticsEvent.RESET_PRESET, string.Empty);
                        System.Data.DataRow row = FindPreset(0);
                        if (row != null)
                        {
                            row.Delete();
                            LogStatus("Preset " + comboBoxPresets.SelectedItem.ToString() + " deleted.", isError: false);
                            ushort index = (ushort)numericPresetNumber.Value;
                            AddDefaultPreset(index);
                            RefreshPresetList();
                        }
                        else
                        {
                            LogStatus("Preset not found.", isError: false);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogStatus("Exception: " + ex.ToString(), true);
            }
        };
        this.buttonResetAll.Location = new System.Drawing.Point(355, 347);
        this.buttonResetAll.Name = "button_ResetAllCH";
        this.buttonResetAll.Size = new System.Drawing.Size(105, 43);
        this.buttonResetAll.TabIndex = 4;
        this.buttonResetAll.Text = "Reset All";
        this.toolTip.SetToolTip(this.buttonResetAll, resources.GetString("button_ResetAllCH.ToolTip"));
        this.buttonResetAll.UseVisualStyleBackColor = true;
        this.buttonResetAll.Click += delegate(object sender, System.EventArgs e)
        {
            try
            {
                using (ConfirmDialog dialog = new ConfirmDialog(this))
                {
                    if (MessageBox.Show("This will erase all stored channels and replace them with default ones." + Environment.NewLine + "Please confirm your action.", "Confirm your action", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                    {
                        TraceLog.AppendRequest(AnalyticsEvent.RESET_ALL_PRESET, string.Empty);
                        presetData.Tables["RFEModule"].Clear();
                        LogStatus("All preset deleted.", isError: true);
                        AddDefaultPreset(0);
                        RefreshPresetList();
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogStatus("Exception: " + ex.ToString(), true);
            }
        };
        this.buttonExport.Location = new System.Drawing.Point(355, 198);
        this.buttonExport.Name = "button_Export";
        this.buttonExport.Size = new System.Drawing.Size(105, 43);
        this.buttonExport.TabIndex = 4;
        this.buttonExport.Text = "Export Presets to File";
        this.toolTip.SetToolTip(this.buttonExport, resources.GetString("button_Export.ToolTip"));
        this.buttonExport.UseVisualStyleBackColor = true;
        this.buttonExport.Click += delegate(object sender, System.EventArgs e)
        {
            try
            {
                using (System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog())
                {
                    saveFileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
                    saveFileDialog.FilterIndex = 1;
                    saveFileDialog.RestoreDirectory = false;
                    saveFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(presetFilePath);
                    saveFileDialog.InitialDirectory = presetFolder;
                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        TraceLog.AppendRequest(AnalyticsEvent.EXPORT_PRESET, string.Empty);
                        presetFolder = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);
                        ObvaNiaClient.Properties.Settings.GetInstance().FolderPresets = presetFolder;
                        ObvaNiaClient.Properties.Settings.GetInstance().Save();
                        presetData.WriteXml(saveFileDialog.FileName, System.Data.XmlWriteMode.WriteSchema);
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogStatus("Exception: " + ex.ToString(), true);
                using (ConfirmDialog dialog = new ConfirmDialog(this))
                {
                    MessageBox.Show(ex.Message, "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        };
        this.buttonImport.Location = new System.Drawing.Point(355, 248);
        this.buttonImport.Name = "button_Import";
        this.buttonImport.Size = new System.Drawing.Size(105, 43);
        this.buttonImport.TabIndex = 4;
        this.buttonImport.Text = "Import Presets from File";
        this.toolTip.SetToolTip(this.buttonImport, "Please use the tables provided in the RF Explorer User Manual to map the presets use case by use case, as mapping varies depending on version and installed modules.");
        this.buttonImport.UseVisualStyleBackColor = true;
        this.buttonImport.Click += OnImportClick;
        this.labelPresetNumber.AutoSize = true;
        this.labelPresetNumber.Location = new System.Drawing.Point(31, 50);
        this.labelPresetNumber.Name = "label52";
        this.labelPresetNumber.Size = new System.Drawing.Size(42, 14);
        this.labelPresetNumber.TabIndex = 11;
        this.labelPresetNumber.Text = "Preset#";
        this.toolTip.SetToolTip(this.labelPresetNumber, "Valid entries here are pre-defined valid presets that can be changed by device menu");
        this.labelTitle.AutoSize = true;
        this.labelTitle.Location = new System.Drawing.Point(24, 10);
        this.labelTitle.Name = "label_Title";
        this.labelTitle.Size = new System.Drawing.Size(321, 28);
        this.labelTitle.TabIndex = 11;
        this.labelTitle.Text = "In this window, you can configure all 100 preset channels for\r\nyour RF Explorer by either creating new preset channels\r\nor importing existing preset channels from a file.";
        this.buttonClose.Location = new System.Drawing.Point(355, 430);
        this.buttonClose.Name = "button_Close";
        this.buttonClose.Size = new System.Drawing.Size(105, 25);
        this.buttonClose.TabIndex = 4;
        this.buttonClose.Text = "Close";
        this.toolTip.SetToolTip(this.buttonClose, "Close Preset editor window");
        this.buttonClose.UseVisualStyleBackColor = true;
        this.buttonClose.Click += OnCloseClick;
        this.toolTip.AutomaticDelay = 1500;
        this.toolTip.AutoPopDelay = 15000;
        this.toolTip.InitialDelay = 500;
        this.toolTip.ReshowDelay = 300;
        this.buttonHelp.Location = new System.Drawing.Point(355, 399);
        this.buttonHelp.Name = "button_Help";
        this.buttonHelp.Size = new System.Drawing.Size(105, 25);
        this.buttonHelp.TabIndex = 4;
        this.buttonHelp.Text = "Help";
        this.toolTip.SetToolTip(this.buttonHelp, "Help with available utilities in the software");
        this.buttonHelp.UseVisualStyleBackColor = true;
        this.buttonHelp.Click += OnHelpClick;
        this.labelInfo.AutoSize = true;
        this.labelInfo.Location = new System.Drawing.Point(7, 18);
        this.labelInfo.Name = "label_ConfigIt";
        this.labelInfo.Size = new System.Drawing.Size(61, 14);
        this.labelInfo.TabIndex = 12;
        this.labelInfo.Text = "Config it";
        this.groupBoxInfo.Controls.Add(this.labelInfo);
        this.groupBoxInfo.Location = new System.Drawing.Point(28, 393);
        this.groupBoxInfo.Name = "groupBox_Info_SEC";
        this.groupBoxInfo.Size = new System.Drawing.Size(302, 62);
        this.groupBoxInfo.TabIndex = 13;
        this.groupBoxInfo.TabStop = false;
        this.groupBoxInfo.Text = "Info";
        base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        base.AutoSize = true;
        base.ClientSize = new System.Drawing.Size(488, 467);
        base.Controls.Add(this.groupBoxInfo);
        base.Controls.Add(this.buttonHelp);
        base.Controls.Add(this.buttonClose);
        base.Controls.Add(this.buttonResetAll);
        base.Controls.Add(this.buttonResetPreset);
        base.Controls.Add(this.buttonSendToDevice);
        base.Controls.Add(this.buttonImport);
        base.Controls.Add(this.labelTitle);
        base.Controls.Add(this.labelPresetNumber);
        base.Controls.Add(this.buttonExport);
        base.Controls.Add(this.buttonReadFromDevice);
        base.Controls.Add(this.groupBoxPresets);
        base.Controls.Add(this.numericPresetNumber);
        base.Controls.Add(this.comboBoxPresets);
        base.Font = new System.Drawing.Font("Arial", 9F);
        base.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "FormPresetsEdit";
        base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Preset Editor - C# V1.12 SEC";
        base.FormClosing += OnFormClosing;
        base.Load += OnFormLoad;
        base.Shown += delegate(object sender, System.EventArgs e)
        {
            try
            {
                numericPresetNumber.Focus();
                if (device.IsDeviceOnline())
                {
                    Cursor.Current = Cursors.WaitCursor;
                    string response;
                    device.ProcessReceivedData(true, out response);
                    if (device.GetDeviceModel() == DeviceController.DeviceModel.MODEL_NONE)
                    {
                        comboBoxMode.SelectedIndex = 0;
                        comboBoxMode.Enabled = false;
                    }
                    else if (device.GetTargetModel() == DeviceController.DeviceModel.MODEL_NONE)
                    {
                        comboBoxMode.SelectedIndex = 1;
                        comboBoxMode.Enabled = false;
                    }
                    if (device.GetDeviceModel() == DeviceController.DeviceModel.MODEL_RFGEN || (device.GetDeviceModel() == DeviceController.DeviceModel.MODEL_NONE && device.GetTargetModel() == DeviceController.DeviceModel.MODEL_NONE))
                    {
                        waitForm.Hide();
                        string message = "You are not connected to a valid RF module.\nYour model is: " + device.GetDeviceModel() + "\n" + Environment.NewLine + "Please connect to a supported device or plug your Main or Expansion module for correct operation.";
                        LogStatus("Timeout: " + message, isError: false);
                        using (ConfirmDialog dialog = new ConfirmDialog(this))
                        {
                            MessageBox.Show(message, "Preset Editor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        errorCount++;
                    }
                    else if (!device.IsWirelessModel() && device.GetTargetModel() == DeviceController.DeviceModel.MODEL_NONE)
                    {
                        waitForm.Hide();
                        string message = "This function is not supported by your current model\nModel connected: " + device.GetDeviceModel() + "\n\nPlease connect to a supported device or plug your Main or Expansion module for correct operation.";
                        LogStatus("Timeout: " + message, isError: false);
                        using (ConfirmDialog dialog = new ConfirmDialog(this))
                        {
                            MessageBox.Show(message, "Preset Editor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        errorCount++;
                    }
                    else if (!CheckFirmware(1.26))
                    {
                        errorCount++;
                    }
                    else if (device.IsWirelessModel() && !CheckFirmware(3.06))
                    {
                        errorCount++;
                    }
                    else
                    {
                        LogStatus("Ready to work!", isError: false);
                        buttonReadFromDevice.Enabled = true;
                    }
                }
                RefreshPresetList();
            }
            catch (System.Exception ex)
            {
                LogStatus("Exception: " + ex.ToString(), true);
            }
            finally
            {
                numericPresetNumber.Focus();
                waitForm.Hide();
                Cursor.Current = Cursors.Default;
            }
        };
        this.numericPresetNumber.EndInit();
        this.groupBoxPresets.ResumeLayout(false);
        this.groupBoxPresets.PerformLayout();
        this.groupBoxInfo.ResumeLayout(false);
        this.groupBoxInfo.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
