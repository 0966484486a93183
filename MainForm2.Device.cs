/*
 * Runs the device connection check and builds and drives the tracking tab of the main form.
 * StartWorker runs RunWorker on its own thread, which tries a software update check and then a
 * firmware check; the outcome is left in deviceMode, connectSucceeded and currentStatus2, and
 * ShowUpdateDialog later reads deviceMode to pick the dialog to open. The event handlers react to
 * sweep, scan and message events from the analyzer and dataState controllers by logging,
 * autosaving, switching tabs and refreshing the views. BuildTrackingTab must run before
 * BuildTrackingGraph, because the second one uses the chart created by the first and ends the
 * layout suspension the first one started. The curves draw from the pointsNinth and historyData
 * list fields, so clearing those lists empties the chart.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ZedGraph;

public sealed partial class MainForm2 : Form
{
    /// <summary>
    /// Starts RunWorker on a new thread. workerThread stays non-null until RunWorker's finally
    /// block clears it.
    /// </summary>
    private void StartWorker()
    {
        ThreadStart initAction = new ThreadStart(RunWorker);
        workerThread = new Thread(initAction);
        workerThread.Start();
    }
    /// <summary>
    /// Tries the software update check first and looks for firmware only when that check did not
    /// succeed. Every message is appended to currentStatus2, so earlier text survives later steps.
    /// </summary>
    private void RunWorker()
    {
        try
        {
            ConnectDevice();
            if (!connectSucceeded)
            {
                DetectFirmware();
            }
            return;
        }
        catch (Exception ex)
        {
            // Any exception from either check is appended with its full stack text, and both
            // deviceMode and connectSucceeded are reset.
            currentStatus2 = currentStatus2 + ResourceStrings.GetString(23415781) + ex.ToString() + Environment.NewLine;
            deviceMode = DialogHelper.DeviceMode.NONE;
            connectSucceeded = false;
            return;
        }
        finally
        {
            // Runs on every exit path, normal or exceptional. The thread field is cleared and
            // messagePending is raised so the accumulated currentStatus2 text can be picked up.
            workerThread = null;
            messagePending = true;
        }
    }
    /// <summary>
    /// Arguments are evaluated left to right, so BuildStartupMessage sets deviceMode to
    /// RFEWIN_SOFTWARE before CheckSoftwareUpdate runs. The mode keeps that value even when the
    /// check fails, until DetectFirmware overwrites it.
    /// </summary>
    private void ConnectDevice()
    {
        connectSucceeded = DialogHelper.CheckSoftwareUpdate(deviceData, BuildStartupMessage(), GetAppVersion());
        if (!string.IsNullOrEmpty(DialogHelper.StatusMessages.LastError)) { currentStatus2 = currentStatus2 + DialogHelper.StatusMessages.LastError + Environment.NewLine; }
        if (connectSucceeded)
        {
            deviceMode = DialogHelper.DeviceMode.RFEWIN_SOFTWARE;
        }
    }
    /// <summary>
    /// Sets deviceMode to FIRMWARE when FindFirmwareUpdate returns true and to NONE otherwise. Any
    /// text it returns through the out parameter is appended to currentStatus2.
    /// </summary>
    private void DetectFirmware()
    {
        string text = string.Empty;
        deviceMode = DialogHelper.FindFirmwareUpdate(out text) ? DialogHelper.DeviceMode.FIRMWARE : DialogHelper.DeviceMode.NONE;
        if (!string.IsNullOrEmpty(text)) { currentStatus2 = currentStatus2 + text + Environment.NewLine; }
    }
    /// <summary>
    /// Runs three stages in order: prepare, download, then load the downloaded package into
    /// Activation. A failure at any stage leaves connectSucceeded false, and the final deviceMode
    /// is derived only from connectSucceeded. A failed download adds no message of its own, so only
    /// LastError reports it.
    /// </summary>
    private void ConnectAndVerify()
    {
        if (DialogHelper.PrepareFirmwareUpdate(deviceData, GetConnectStatus(), analyzer.GetFirmwareVersion()))
        {
            connectSucceeded = DialogHelper.DownloadFirmware();
            if (connectSucceeded)
            {
                // The device is attached to Activation before the package loads.
                // ShowUpdateDialog's finally block detaches it again with SetDevice(null).
                Activation.SetDevice(analyzer);
                Activation.LoadPackage(DialogHelper.StatusMessages.FirmwareData, false);
                if (!Activation.IsLoaded())
                {
                    LogMessage(ResourceStrings.GetString(23334436), true);
                    connectSucceeded = false;
                }
            }
        }
        else
        {
            LogMessage(ResourceStrings.GetString(23415759), true);
            connectSucceeded = false;
        }
        // LastError is logged whether the stages succeeded or failed.
        if (!string.IsNullOrEmpty(DialogHelper.StatusMessages.LastError))
        {
            LogMessage(DialogHelper.StatusMessages.LastError, true);
        }
        deviceMode = connectSucceeded ? DialogHelper.DeviceMode.FIRMWARE : DialogHelper.DeviceMode.NONE;
    }
    /// <summary>
    /// Picks one of four resource status strings based on the analyzer's device type. It returns an
    /// empty string when there is no analyzer.
    /// </summary>
    private string GetConnectStatus()
    {
        string text = string.Empty;
        if (analyzer == null)
        {
            return text;
        }
        if (analyzer.IsNotRfGenerator(false))
        {
            // The installed-module test comes before the wireless test, so a device that passes
            // both gets the first string.
            if (analyzer.IsRfModuleInstalled())
            {
                text = ResourceStrings.GetString(23335454);
            }
            else if (analyzer.IsWirelessModel())
            {
                text = ResourceStrings.GetString(23335471);
            }
            else
            {
                text = ResourceStrings.GetString(23335484);
            }
        }
        else
        {
            text = ResourceStrings.GetString(23335435);
        }
        return text;
    }
    /// <summary>
    /// Returns the two resource strings concatenated. As a side effect it sets deviceMode, which
    /// ConnectDevice relies on.
    /// </summary>
    private string BuildStartupMessage()
    {
        string text = ResourceStrings.GetString(23347595);
        deviceMode = DialogHelper.DeviceMode.RFEWIN_SOFTWARE;
        return text + ResourceStrings.GetString(23415726);
    }
    private Version GetAppVersion()
    {
        return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
    }
    /// <summary>
    /// Opens the dialog that matches deviceMode. It returns true when the config dialog closes with
    /// OK, or after the firmware wizard closes whatever its outcome. In any other mode it logs the
    /// mode and returns false. An exception is logged, and result keeps whatever value it had
    /// reached.
    /// </summary>
    private bool ShowUpdateDialog(DiagnosticReporter reporter)
    {
        bool result = false;
        try
        {
            if (deviceMode == DialogHelper.DeviceMode.RFEWIN_SOFTWARE)
            {
                using (ConfigDialog dialog = new ConfigDialog(deviceData, deviceMode))
                {
                    dialog.AddStatusListener(new EventHandler(OnErrorMessage));
                    result = (dialog.ShowDialog(this) == DialogResult.OK);
                    LogMessage(deviceMode.ToString() + ResourceStrings.GetString(23415685) + result.ToString(), true);
                }
            }
            else if (deviceMode == DialogHelper.DeviceMode.FIRMWARE)
            {
                TraceLog.AppendRequest(AnalyticsEvent.UPDATE_FW, string.Empty);
                // A COMSpeed setting that is not numeric makes Convert.ToInt32 throw, and the
                // catch below handles it.
                int intCOMSpeedUpdate = Convert.ToInt32(ObvaNiaClient.Properties.Settings.GetInstance().COMSpeed);
                // dialogOpen is false only while the wizard is shown. The finally block sets it
                // back to true.
                dialogOpen = false;
                using (UpgradeWizardForm wizard = new UpgradeWizardForm(string.Empty, analyzer, deviceData, intCOMSpeedUpdate))
                {
                    wizard.SetConfigStore(reporter);
                    wizard.AddStatusListener(new EventHandler(OnErrorMessage));
                    wizard.ShowDialog(this);
                    // Set without checking ShowDialog's return, so closing the wizard in any way
                    // counts as success.
                    result = true;
                    LogMessage(deviceMode.ToString() + ResourceStrings.GetString(23415662), true);
                }
            }
            else
            {
                LogMessage(ResourceStrings.GetString(23415626) + deviceMode.ToString(), true);
            }
        }
        catch (Exception ex)
        {
            LogMessage(ResourceStrings.GetString(23415596) + ex.ToString(), true);
        }
        finally
        {
            // Runs for both dialog branches and for the no-mode branch.
            Activation.SetDevice(null);
            dialogOpen = true;
        }
        return result;
    }
    /// <summary>
    /// Finds the left panel control whose name is a resource key. Its text becomes a prefix plus
    /// the gain setting, with one resource substring removed.
    /// </summary>
    private void UpdateModeLabel(object sender, EventArgs e)
    {
        leftPanel.Controls[ResourceStrings.GetString(23396820)].Text = ResourceStrings.GetString(23396659) + analyzer.GetGainSetting().ToString().Replace(ResourceStrings.GetString(23333388), string.Empty);
        UpdateStatusBar();
    }
    private void OnSweepComplete(object sender, EventArgs e)
    {
        // Runs only when a model is present and the start frequency is below zero. It logs the
        // frequency range and the correction; a correction whose magnitude is above 0.001 (for
        // example 0.5 or -0.01) is then reset to 0 and a message box is shown.
        if (analyzer.GetCurrentModel() != DeviceController.DeviceModel.MODEL_NONE && 0.0 > analyzer.GetStartFrequency())
        {
            LogMessage(ResourceStrings.GetString(23415561) + analyzer.GetStartFrequency().ToString() + ResourceStrings.GetString(23414978) + analyzer.GetStopFrequency().ToString() + ResourceStrings.GetString(23414960) + analyzer.GetCorrection().ToString() + ResourceStrings.GetString(23449600), false);
            if (Math.Abs(analyzer.GetCorrection()) > 0.001)
            {
                analyzer.SetCorrection(0.0);
                using (ConfirmDialog confirmDialog = new ConfirmDialog(this))
                {
                    MessageBox.Show(ResourceStrings.GetString(23414956));
                }
            }
        }
        // Autosaves once. The checks are that the menu item is checked, there is no current file
        // name, the device is not a generator, and the secondary trace has at least one version.
        // Because currentFileName is filled here, later sweeps skip this block until the name is
        // cleared.
        if (this.autoSaveItem.Checked && this.currentFileName.Length == 0 && analyzer.IsNotRfGenerator(false) && analyzer.GetSecondaryTrace().GetNextVersion() > 0u)
        {
            this.currentFileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.NONE);
            this.SaveRfeFile(this.currentFileName, true);
            this.LogMessage(ResourceStrings.GetString(23414843) + this.currentFileName, false);
        }
        // These steps run on every call, before the calibration check can return early.
        RunAdjustmentPulse();
        ClearMeasurements();
        primaryGraph.GraphPane.GraphObjList.Clear();
        // For a calibrated analyzer nothing beyond the clearing above runs.
        if (analyzer.GetIsCalibrated())
        {
            return;
        }
        // This branch handles every operating mode except tracking.
        if (analyzer.GetOperatingMode() != DeviceController.OperatingMode.MODE_TRACKING)
        {
            if (analyzer.GetOperatingMode() == DeviceController.OperatingMode.MODE_WIFI_ANALYZER)
            {
                TraceLog.AppendRequest(AnalyticsEvent.WIFI_MODE, string.Empty);
                analyzer.SetCorrection(0.0);
                this.LogMessage(ResourceStrings.GetString(23414789), false);
                RefreshDisplay();
                // The Wi-Fi analyzer mode needs at least 100 samples: a count of 40 is raised to
                // 100, and 250 is left unchanged.
                if (configuration.GetSampleCount() < 100)
                {
                    configuration.SetSampleCount(100);
                }
            }
            UpdateButtonStatus();
            if (this.frequencyMarkers.Count > 0)
            {
                // Markers are shifted by the offset value plus the gain offset, for example 2 + 3
                // = 5. An empty marker list is skipped.
                this.frequencyMarkers.ApplyOffset(analyzer.GetOffsetValue() + analyzer.GetGainOffset());
            }
            ApplyDeviceSettings();
            this.UpdatePortControls();
            // Leaves the settings tab for the graph tab; any other selected tab stays.
            if (this.mainTabs.SelectedTab == this.PageSettingsTab)
            {
                this.mainTabs.SelectedTab = this.graphTab;
            }
            this.UpdateInfoPanel(this.leftPanel, this.analyzer);
            this.UpdateLayout();
            if (this.router.IsBroadcastEnabled())
            {
                this.ShowRawResponse();
            }
            this.chartRefresher2.ApplyAllLimits();
            this.LogMessage(ResourceStrings.GetString(23415239) + this.analyzer.GetCorrection().ToString() + ResourceStrings.GetString(23449600), false);
            this.LogMessage(ResourceStrings.GetString(23415230) + this.analyzer.GetOffsetValue().ToString() + ResourceStrings.GetString(23460523), false);
            return;
        }
        // Tracking mode: shows the analyzer tab and updates the action bar from the calibration
        // state.
        if (this.mainTabs.SelectedTab != this.analyzerTab)
        {
            this.mainTabs.SelectedTab = this.analyzerTab;
        }
        this.actionBar.UpdateButtonStates(this.dataState.HasCalibration());
        this.logger.RefreshState();
    }
    /// <summary>
    /// Makes sure at least one of the five display items stays checked by checking
    /// PrintPreviewMenuItem when all are off.
    /// </summary>
    private void EnsureModeChecked()
    {
        if (!this.PrintPreviewMenuItem.Checked && !this.HelpMenuItem.Checked && !this.ChartGridMenuItem.Checked && !this.SettingsMenuItem.Checked && !this.AboutMenuItem.Checked)
        {
            this.PrintPreviewMenuItem.Checked = true;
        }
    }
    private void OnTrackingUpdate(object sender, EventArgs e)
    {
        // Looks up the newest sample at GetNextVersion() - 1. When the next version is 0u, this
        // unsigned subtraction wraps to uint.MaxValue in an unchecked context.
        if (this.analyzer.GetSecondaryTrace().GetSample(this.analyzer.GetSecondaryTrace().GetNextVersion() - 1u) != null)
        {
            this.peakLabel.Text = this.analyzer.GetProductName();
            this.EnsureModeChecked();
            this.configuration.RegisterSweep();
            if (this.graphsReady)
            {
                // Adds a Clone() of the trace maximum rather than the trace's own object, and only
                // once graphsReady is set.
                this.markerController.Add(this.analyzer.GetSecondaryTrace().GetMaximum().Clone());
            }
            if (this.router.IsBroadcastEnabled())
            {
                this.ShowRawResponse();
            }
        }
    }
    private void OnScanData(object sender, EventArgs e)
    {
        // A sender that is not a DeviceController makes this cast throw InvalidCastException.
        DeviceController device = (DeviceController)sender;
        if (device.GetLimits().GetPage(device.GetCursorIndex()) != null)
        {
            this.bufferManager.UpdateCountRange();
            // The display is redrawn only for cursor index 1; other indexes update only the count
            // range and the data page.
            if (device.GetCursorIndex() == 1)
            {
                this.RefreshDisplay();
            }
            if (this.mainTabs.SelectedTab == this.PageDataTab)
            {
                this.PageDataTab.Invalidate();
            }
            // Turns capture on the first time data arrives, and leaves it on after that.
            if (!this.bufferManager.GetCaptureEnabled())
            {
                this.bufferManager.SetCaptureEnabled(true);
            }
        }
    }
    /// <summary>
    /// Packs the characters into a ulong, first character in the lowest byte. For example, "AB"
    /// gives 65 + (66 &lt;&lt; 8) = 16961. The number is returned twice, once with a resource
    /// format and once in plain decimal, between resource text. A character above 255 makes
    /// Convert.ToByte throw; the error is logged and an empty string is returned. From the ninth
    /// character on, C# masks the shift count to its low six bits, so a shift of 64 acts as 0.
    /// </summary>
    private string FormatHexValue(string value)
    {
        string result = string.Empty;
        ulong num = 0uL;
        try
        {
            int shift = 0;
            foreach (char c in value)
            {
                num += (ulong)Convert.ToByte(c) << (shift * 8);
                shift++;
            }
            result = ResourceStrings.GetString(23435104) + num.ToString(ResourceStrings.GetString(23355478)) + ResourceStrings.GetString(23366184) + num.ToString();
        }
        catch (Exception ex)
        {
            LogMessage(ex.Message, true);
        }
        return result;
    }
    /// <summary>
    /// Takes the text from either event-args type; any other type leaves it empty. Routing: the
    /// first prefix drops two characters and logs the packed number flagged; the second prefix
    /// drops six characters and logs flagged; the third prefix logs the full text flagged; anything
    /// else is logged unflagged.
    /// </summary>
    private void OnMessageReceived(object sender, EventArgs e)
    {
        string text = string.Empty;
        try
        {
            if (e is ValueEventArgs)
            {
                text = ((ValueEventArgs)e).GetValue();
            }
            else if (e is TextEventArgs)
            {
                text = ((TextEventArgs)e).GetText();
            }
            if ((text.Length > 2) && (text.StartsWith(ResourceStrings.GetString(23415189))))
            {
                LogMessage(ResourceStrings.GetString(23415196) + FormatHexValue(text.Substring(2, text.Length - 2)), true);
            }
            else if (((text.Length > 6) && text.StartsWith(ResourceStrings.GetString(23415180))) || text.StartsWith(ResourceStrings.GetString(23415167)))
            {
                if (text.StartsWith(ResourceStrings.GetString(23415180)))
                {
                    text = text.Substring(6);
                }
                LogMessage(text, true);
            }
            else
            {
                LogMessage(text, false);
            }
            // Checked on every message: broadcast is switched off once more than 15 seconds have
            // passed since lastMarkerTime. At 20 s it is turned off; at 10 s it stays on.
            if (router.IsBroadcastEnabled() && (DateTime.Now - lastMarkerTime > new TimeSpan(0, 0, 15)))
            {
                router.SetBroadcastEnabled(false);
            }
        }
        catch (Exception ex)
        {
            LogMessage(ex.ToString(), true);
        }
    }
    /// <summary>
    /// The sweep start index is reset only for a wireless device that is not a generator, where
    /// IsFirmwareAtLeast(3.1) is true and IsFirmwareAtLeast(3.16) is false. Other firmware values
    /// leave it unchanged.
    /// </summary>
    private void OnAutoSweep(object sender, EventArgs e)
    {
        if (analyzer.IsNotRfGenerator(false) && analyzer.IsWirelessModel() && analyzer.IsFirmwareAtLeast(3.1))
        {
            if (analyzer.IsFirmwareAtLeast(3.16))
            {
                return;
            }
            ResetSweepStartIndex();
        }
    }
    /// <summary>
    /// Clears dataState's port, resets the buffers and rebinds the connection to the new active
    /// session before redrawing.
    /// </summary>
    private void OnModeReset(object sender, EventArgs e)
    {
        this.dataState.SetSelectedPort(null);
        this.generatorTracker.RefreshPorts();
        this.bufferManager.ResetState();
        this.deviceConnection.SetSession(this.bufferManager.GetActiveSession());
        this.RefreshDisplay();
        this.UpdatePortControls();
        this.UpdateLayout();
        // Clears the connected state and hides the start button only while the worker is running
        // and the mode is not RFEWIN_SOFTWARE.
        if (this.connectSucceeded && this.isWorkerRunning && this.deviceMode != DialogHelper.DeviceMode.RFEWIN_SOFTWARE)
        {
            this.connectSucceeded = false;
            this.StartButton.Visible = false;
        }
    }
    private void OnTrackStart(object sender, EventArgs e)
    {
        // Copies the analyzer's port into dataState, so the tracking side follows the analyzer's
        // connection.
        this.dataState.SetSelectedPort(this.analyzer.GetPortName());
        this.generatorTracker.RefreshPorts();
        this.UpdatePortControls();
        this.UpdatePortControls();
        this.isPrinting = false;
        // A correction with magnitude of at least 0.001 gets an init command and sets isPrinting.
        // A smaller one, such as 0.0005, sends the configuration at once instead.
        if (Math.Abs(this.analyzer.GetCorrection()) >= 0.001)
        {
            this.analyzer.SendInit();
            this.isPrinting = true;
        }
        else
        {
            this.OnSendConfiguration(null, null);
        }
        this.bufferManager.ResetState();
        this.deviceConnection.SetSession(this.bufferManager.GetActiveSession());
        this.explorerTracker.ShowConnected();
        this.lastRefreshTime = System.DateTime.Now;
    }
    private void OnUnusedA(object sender, EventArgs e)
    {
    }
    private void OnUnusedB(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// When the analyzer is a generator, this closes its port and passes false to
    /// ValidateSweepRange; otherwise it passes true. selectedIndex grows on every call, so the
    /// dataState port-closing branch can run only on the first call.
    /// </summary>
    private void OnSweepToggle(object sender, EventArgs e)
    {
        bool flag = true;
        if (this.analyzer.IsRfGenerator(false))
        {
            flag = false;
            this.LogMessage(ResourceStrings.GetString(23415143), false);
            this.analyzer.ClosePort(true);
            this.explorerTracker.ShowDisconnected();
            if (!this.dataState.IsDeviceOnline())
            {
                this.generatorTracker.ScanPorts();
                this.generatorTracker.RemovePort(this.analyzer.GetPortName());
                this.generatorTracker.UpdateControls();
            }
            else if (!this.dataState.IsRfGenerator(true) && this.selectedIndex == 0)
            {
                this.LogMessage(ResourceStrings.GetString(23414521), false);
                this.dataState.ClosePort(true);
                this.explorerTracker.RemovePort(this.dataState.GetPortName());
                this.explorerTracker.UpdateControls();
                this.generatorTracker.UpdateControls();
            }
        }
        else if (this.analyzer.GetOperatingMode() != DeviceController.OperatingMode.MODE_SNIFFER)
        {
            this.mainTabs.SelectedTab = this.graphTab;
        }
        this.selectedIndex++;
        this.ValidateSweepRange(flag);
        this.UpdateButtonStatus();
    }
    private void OnTimestampStatus(object sender, EventArgs e)
    {
        // Reads the newest primary sample the same way OnTrackingUpdate does, then logs the
        // current time in a resource format.
        Sample sample = this.analyzer.GetPrimaryTrace().GetSample(this.analyzer.GetPrimaryTrace().GetNextVersion() - 1u);
        this.LogMessage(System.DateTime.Now.ToString(ResourceStrings.GetString(23413991)), false);
        if (sample != null && this.router.IsBroadcastEnabled())
        {
            this.ShowRawResponse();
        }
    }
    /// <summary>
    /// The sender is cast to OptionsPanel; a wrong type throws and is logged. The active control's
    /// text is compared with resource keys. Each match copies one cached option into its menu item
    /// and calls that item's handler, and the five display items also report trace visibility.
    /// Unmatched text is logged, and the graphs are redrawn in every case once a panel with text is
    /// found.
    /// </summary>
    private void OnMenuSelected(object sender, EventArgs e)
    {
        OptionsPanel panel = null;
        try
        {
            panel = (OptionsPanel)sender;
            if (panel != null && panel.ActiveControl != null && panel.ActiveControl.Text != null)
            {
                string text = panel.ActiveControl.Text;
                if (text == ResourceStrings.GetString(23389669))
                {
                    this.FilterClearMenuItem.Checked = this.cache.GetLeftOption5();
                    this.OnTraceOptionChanged(null, null);
                }
                else if (text == ResourceStrings.GetString(23389499))
                {
                    this.ReportShareMenuItem.Checked = this.cache.GetLeftOption3();
                    this.OnDeviceStateChanged(null, null);
                }
                else if (text == ResourceStrings.GetString(23395656))
                {
                    this.ChartGridMenuItem.Checked = this.cache.GetRightOption4();
                    this.OnDisplayOptionChanged(null, null);
                    this.ReportTraceVisibility(false);
                }
                else if (text == ResourceStrings.GetString(23395669))
                {
                    this.HelpMenuItem.Checked = this.cache.GetRightOption3();
                    this.OnDisplayOptionChanged(null, null);
                    this.ReportTraceVisibility(false);
                }
                else if (text == ResourceStrings.GetString(23395698))
                {
                    this.PrintPreviewMenuItem.Checked = this.cache.GetRightOption1();
                    this.OnDisplayOptionChanged(null, null);
                    this.ReportTraceVisibility(false);
                }
                else if (text == ResourceStrings.GetString(23395683))
                {
                    this.SettingsMenuItem.Checked = this.cache.GetRightOption2();
                    this.OnDisplayOptionChanged(null, null);
                    this.ReportTraceVisibility(false);
                }
                else if (text == ResourceStrings.GetString(23395654))
                {
                    this.AboutMenuItem.Checked = this.cache.GetRightOption5();
                    this.OnDisplayOptionChanged(null, null);
                    this.ReportTraceVisibility(false);
                }
                else if (text == ResourceStrings.GetString(23388810))
                {
                    this.ToolsCalibrateMenuItem.Checked = this.cache.GetLeftOption1();
                    this.OnSweepStopRequested(null, null);
                }
                else if (text == ResourceStrings.GetString(23388887))
                {
                    this.ToolsOptionsMenuItem.Checked = this.cache.GetLeftOption2();
                    this.OnSweepStateChanged(null, null);
                }
                else if (text == ResourceStrings.GetString(23389571))
                {
                    this.ReportEmailMenuItem.Checked = this.cache.GetLeftOption4();
                    this.OnDeviceModeChanged(null, null);
                }
                else
                {
                    string text2 = ResourceStrings.GetString(23413972) + panel.ActiveControl.Text;
                    this.LogMessage(text2, false);
                }
                this.RefreshGraphs();
            }
        }
        catch (Exception ex)
        {
            this.LogMessage(ex.ToString(), false);
        }
    }
    private void OnUnusedC(object sender, EventArgs e)
    {
    }
    private void OnUnusedD(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Enables the channel menu and refreshes the port and tracking views. Exceptions are logged,
    /// not rethrown.
    /// </summary>
    private void OnStartSweepClick(object sender, EventArgs e)
    {
        try
        {
            this.UpdateChannelMenu(true);
            this.UpdatePortControls();
            this.RefreshTrackingView();
            this.explorerSweep.RefreshView();
        }
        catch (Exception ex)
        {
            this.LogMessage(ex.ToString(), false);
        }
    }
    /// <summary>
    /// Counterpart of OnStartSweepClick: disables the channel menu and refreshes the generator
    /// views.
    /// </summary>
    private void OnStopSweepClick(object sender, EventArgs e)
    {
        try
        {
            this.UpdateChannelMenu(false);
            this.UpdateButtonStatus();
            this.RefreshGraphs();
            this.generatorSweep.RefreshView();
        }
        catch (Exception ex)
        {
            this.LogMessage(ex.ToString(), false);
        }
    }
    private void OnUnusedE(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Mirrors OnSweepToggle with the roles of dataState and analyzer swapped. It passes true to
    /// ValidateSweepRange only when dataState was the one closed.
    /// </summary>
    private void OnTrackToggle(object sender, EventArgs e)
    {
        bool flag = false;
        if (this.dataState.IsNotRfGenerator(false))
        {
            flag = true;
            this.LogMessage(ResourceStrings.GetString(23414521), false);
            this.dataState.ClosePort(true);
            this.generatorTracker.ShowDisconnected();
            if (!this.analyzer.IsDeviceOnline())
            {
                this.explorerTracker.RemovePort(this.dataState.GetPortName());
                this.explorerTracker.UpdateControls();
            }
            else if (!this.analyzer.IsNotRfGenerator(true))
            {
                this.LogMessage(ResourceStrings.GetString(23415143), false);
                this.analyzer.ClosePort(true);
                this.generatorTracker.RemovePort(this.analyzer.GetPortName());
                this.generatorTracker.UpdateControls();
                this.explorerTracker.UpdateControls();
            }
        }
        else if (this.analyzer.GetCandidatePorts().Length == 2 && !this.analyzer.IsDeviceOnline())
        {
            this.explorerTracker.UpdateControls();
        }
        else
        {
            this.mainTabs.SelectedTab = this.analyzerTab;
        }
        this.RefreshDisplay();
        this.ValidateSweepRange(flag);
        this.RefreshAllViews();
    }
    /// <summary>
    /// Limits are applied only after chartRefresher2 has reloaded its values from the device.
    /// </summary>
    private void OnRefreshClick(object sender, EventArgs e)
    {
        this.RefreshDisplay();
        this.RefreshAllViews();
        this.chartRefresher2.LoadFromDevice(true);
        this.logger.LoadFromSource();
        this.chartRefresher2.ApplyAllLimits();
        this.calibrationControl.LoadFromModel();
    }
    /// <summary>
    /// Does nothing when there is no analyzer. Otherwise it clears the analyzer's port and info and
    /// rebinds the session.
    /// </summary>
    private void OnResetClick(object sender, EventArgs e)
    {
        if (analyzer != null)
        {
            this.analyzer.SetSelectedPort(null);
            this.analyzer.ClearInfo();
            this.explorerTracker.RefreshPorts();
            this.RefreshDisplay();
            this.RefreshAllViews();
            this.bufferManager.ResetState();
            this.deviceConnection.SetSession(this.bufferManager.GetActiveSession());
        }
    }
    private void OnLoadTrackClick(object sender, EventArgs e)
    {
        this.analyzer.SetSelectedPort(this.dataState.GetPortName());
        this.explorerTracker.ScanPorts();
        this.explorerTracker.RefreshPorts();
        this.UpdatePortControls();
        this.deviceConnection.SetSession(this.bufferManager.GetActiveSession());
        this.generatorTracker.ShowConnected();
    }
    /// <summary>
    /// Unlike OnMessageReceived, the six-character strip happens whenever the prefix matches, but
    /// the flag needs more than six characters. A text of exactly six characters becomes empty and
    /// is logged unflagged after the leading resource text.
    /// </summary>
    private void OnDataMessage(object sender, EventArgs e)
    {
        string text = string.Empty;
        try
        {
            if (e is ValueEventArgs)
            {
                text = ((ValueEventArgs)e).GetValue();
            }
            else if (e is TextEventArgs)
            {
                text = ((TextEventArgs)e).GetText();
            }
            bool flag = text.Length > 6 && text.StartsWith(ResourceStrings.GetString(23415180));
            if (text.StartsWith(ResourceStrings.GetString(23415180)))
            {
                text = text.Substring(6);
            }
            text = ResourceStrings.GetString(23413921) + text;
            this.LogMessage(text, flag);
        }
        catch (Exception ex)
        {
            this.LogMessage(ex.ToString(), true);
        }
    }
    private void OnReportClick(object sender, EventArgs e)
    {
        this.logger.CommitPrimaryValue();
        this.calibrationControl.UpdateStepOptions();
    }
    /// <summary>
    /// Does nothing unless both controllers exist and the analyzer holds a valid reading.
    /// </summary>
    private void OnStopTrack(object sender, EventArgs e)
    {
        if (this.analyzer != null && this.dataState != null && this.analyzer.HasValidReading())
        {
            this.analyzer.ClearInfo();
            this.RefreshAllViews();
        }
    }
    /// <summary>
    /// The sender is cast to ValueEditor; a wrong type throws and is logged. Text starting with the
    /// first key clears all tracking data and sends a range report. Text equal to the second key
    /// only hides the overlay and redraws.
    /// </summary>
    private void OnToolbarClick(object sender, EventArgs e)
    {
        ValueEditor editor = null;
        try
        {
            editor = (ValueEditor)sender;
            if (editor != null && editor.ActiveControl != null)
            {
                if (editor.ActiveControl.Text.StartsWith(ResourceStrings.GetString(23413906)))
                {
                    this.ClearMeasurements();
                    this.ClearTrackingData();
                    this.HideHintLabel();
                    this.dataState.SendRangeReport();
                    UpdateTrackingAxis(true);
                    // The adjusted low threshold is logged, both raw and calibrated, only when the
                    // editor's secondary input is not active.
                    if (!editor.IsSecondaryActive())
                    {
                        this.LogMessage(ResourceStrings.GetString(23413894) + this.dataState.GetAdjustedThresholdLow().ToString(ResourceStrings.GetString(23383947)) + ResourceStrings.GetString(23413897) + this.dataState.ConvertWithCalibration(this.dataState.GetAdjustedThresholdLow()).ToString() + ResourceStrings.GetString(23394342), false);
                    }
                    // Blocks the UI thread for 500 ms, then processes queued window messages
                    // before the views are redrawn.
                    Thread.Sleep(500);
                    System.Windows.Forms.Application.DoEvents();
                    this.RefreshAllViews();
                }
                else if (editor.ActiveControl.Text == ResourceStrings.GetString(23391597))
                {
                    this.HideHintLabel();
                    this.RefreshAllViews();
                    this.UpdateTrackingAxis(true);
                }
            }
        }
        catch (Exception ex)
        {
            this.LogMessage(ex.ToString(), false);
        }
    }
    /// <summary>
    /// Logs the text from either event-args type unflagged. Any other type logs an empty string.
    /// </summary>
    private void OnLogMessage(object sender, EventArgs e)
    {
        try
        {
            string text = string.Empty;
            if (e is ValueEventArgs)
            {
                text = ((ValueEventArgs)e).GetValue();
            }
            else if (e is TextEventArgs)
            {
                text = ((TextEventArgs)e).GetText();
            }
            this.LogMessage(text, false);
        }
        catch (Exception ex)
        {
            this.LogMessage(ex.ToString(), true);
        }
    }
    /// <summary>
    /// Same as OnLogMessage but logs flagged. The update dialog and wizard subscribe it as their
    /// status listener.
    /// </summary>
    private void OnErrorMessage(object sender, EventArgs e)
    {
        try
        {
            string text = string.Empty;
            if (e is ValueEventArgs)
            {
                text = ((ValueEventArgs)e).GetValue();
            }
            else if (e is TextEventArgs)
            {
                text = ((TextEventArgs)e).GetText();
            }
            this.LogMessage(text, true);
        }
        catch (Exception ex)
        {
            this.LogMessage(ex.ToString(), true);
        }
    }
    /// <summary>
    /// Creates the tracking tab and its chart and leaves the tab's layout suspended.
    /// BuildTrackingGraph resumes it, so it must be called afterwards.
    /// </summary>
    private void BuildTrackingTab()
    {
        this.analyzerTab = new TabPage();
        this.analyzerTab.SuspendLayout();
        this.mainTabs.Controls.Add(this.analyzerTab);
        this.analyzerTab.Location = new System.Drawing.Point(4, 26);
        this.analyzerTab.Name = ResourceStrings.GetString(23413844);
        this.analyzerTab.Padding = new System.Windows.Forms.Padding(3);
        this.analyzerTab.Size = new System.Drawing.Size(1084, 510);
        this.analyzerTab.TabIndex = 1;
        this.analyzerTab.Text = ResourceStrings.GetString(23335391);
        this.analyzerTab.UseVisualStyleBackColor = true;
        this.analyzerTab.Enter += new EventHandler(this.OnTrackingTabEnter);
        this.secondaryGraph = new ZedGraphControl();
        this.analyzerTab.Controls.Add(this.secondaryGraph);
    }
    private void OnTrackingTabEnter(object sender, EventArgs e)
    {
        TraceLog.AppendRequest(AnalyticsEvent.SIGNAL_GEN_MODE, string.Empty);
        UpdateChannelMenu(true);
        UpdateLayout();
    }
    /// <summary>
    /// Sets the label color from the calibration state. RefreshAllViews calls UpdateTrackingStatus
    /// right after this, and the color set there is the one that remains.
    /// </summary>
    private void RefreshTrackingLabel()
    {
        if (this.dataState.HasCalibration())
        {
            this.trackingLabel.FontSpec.FontColor = Color.DarkRed;
        }
        else
        {
            this.trackingLabel.FontSpec.FontColor = Color.DarkGray;
        }
        this.chartRefresher2.RefreshState();
        this.calibrationControl.UpdateState();
        this.actionBar.UpdateButtonStates(this.dataState.HasCalibration());
        this.logger.RefreshState();
    }
    /// <summary>
    /// The action bar is enabled only when dataState is online and reports a generator, and the
    /// analyzer is also online.
    /// </summary>
    private void RefreshAllViews()
    {
        bool flag = this.dataState.IsDeviceOnline() && this.dataState.IsRfGenerator(false);
        this.UpdateInfoPanel(this.bottomPanel, this.dataState);
        this.UpdatePortControls();
        this.actionBar.Enabled = (flag && this.analyzer.IsDeviceOnline());
        this.chartRefresher2.RefreshTextBoxColors();
        this.calibrationControl.RefreshTextColors();
        this.logger.ApplyColors();
        this.explorerSweep.UpdateHighlights();
        this.RefreshTrackingLabel();
        this.UpdateTrackingStatus();
    }
    /// <summary>
    /// Commits the full value and pushes the chart settings before sending tracking data.
    /// OnRestartTracking instead commits only the primary value and sends a status report.
    /// </summary>
    private void OnStartTracking(object sender, EventArgs e)
    {
        this.ClearMeasurements();
        this.ClearTrackingData();
        this.HideHintLabel();
        this.logger.CommitValue();
        this.chartRefresher2.PushToDevice();
        this.dataState.SendTrackingData(false);
        UpdateTrackingAxis(true);
        this.RefreshAllViews();
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
    private void OnRestartTracking(object sender, EventArgs e)
    {
        this.ClearMeasurements();
        this.ClearTrackingData();
        this.HideHintLabel();
        this.logger.CommitPrimaryValue();
        this.dataState.SendStatusReport();
        UpdateTrackingAxis(true);
        this.RefreshAllViews();
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
    private void OnResetTrack(object sender, EventArgs e)
    {
        this.HideHintLabel();
        this.RefreshAllViews();
        UpdateTrackingAxis(true);
    }
    private void OnRedrawA(object sender, EventArgs e)
    {
        this.RefreshAllViews();
    }
    private void OnRedrawB(object sender, EventArgs e)
    {
        this.RefreshAllViews();
    }
    /// <summary>
    /// Empties both curve lists only while the analyzer tab is selected, then redraws the line with
    /// the current scale.
    /// </summary>
    private void OnTrackingTabShown(object sender, EventArgs e)
    {
        try
        {
            if (this.mainTabs.SelectedTab == this.analyzerTab)
            {
                this.historyData.Clear();
                this.pointsNinth.Clear();
                this.UpdateTrackingLine(false);
                this.RefreshTrackingView();
            }
        }
        catch (Exception ex)
        {
            LogMessage(ex.ToString(), true);
        }
    }
    /// <summary>
    /// The Y axis title follows the channel the action bar selects, after it makes sure a channel
    /// is chosen.
    /// </summary>
    private void UpdateTrackingLine(bool restoreScale)
    {
        this.actionBar.EnsureChannelSelected(restoreScale);
        string text = this.actionBar.GetSelectedChannel();
        this.secondaryGraph.GraphPane.YAxis.Title.Text = text;
        this.secondaryGraph.Refresh();
    }
    /// <summary>
    /// Sets up the tracking chart. Two marker curves draw from FrequencyMarkerList fields, and two
    /// line curves draw from pointsNinth and historyData. The curves read from these list fields,
    /// so later clears and adds to the lists change what is drawn.
    /// </summary>
    private void BuildTrackingGraph()
    {
        this.secondaryGraph.IsShowPointValues = true;
        this.secondaryGraph.PanButtons = System.Windows.Forms.MouseButtons.Left;
        this.secondaryGraph.IsEnableHPan = true;
        this.secondaryGraph.IsAntiAlias = true;
        this.secondaryGraph.Location = new System.Drawing.Point(8, 257);
        this.secondaryGraph.Name = ResourceStrings.GetString(23413827);
        this.secondaryGraph.PanModifierKeys = System.Windows.Forms.Keys.Shift;
        // Zero scroll ranges, so horizontal panning has no extra space past the data.
        this.secondaryGraph.ScrollGrace = 0.0;
        this.secondaryGraph.ScrollMaxX = 0.0;
        this.secondaryGraph.ScrollMaxY = 0.0;
        this.secondaryGraph.ScrollMaxY2 = 0.0;
        this.secondaryGraph.ScrollMinX = 0.0;
        this.secondaryGraph.ScrollMinY = 0.0;
        this.secondaryGraph.ScrollMinY2 = 0.0;
        this.secondaryGraph.Size = new System.Drawing.Size(123, 54);
        this.secondaryGraph.TabIndex = 49;
        this.secondaryGraph.TabStop = false;
        this.secondaryGraph.IsPrintKeepAspectRatio = true;
        this.secondaryGraph.Visible = true;
        this.secondaryGraph.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(this.AddChartMenuItems);
        this.secondaryGraph.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(this.OnGraphContextMenuBuilding);
        GraphPane pane = this.secondaryGraph.GraphPane;
        this.labelCursor = new FrequencyMarkerList();
        this.labelHover = new FrequencyMarkerList();
        this.curveCursor = pane.AddCurve(ResourceStrings.GetString(23403573), this.labelCursor, System.Drawing.Color.Magenta, SymbolType.Circle);
        this.curveCursor.Line.Width = 1f;
        this.curveBand = pane.AddCurve(ResourceStrings.GetString(23403557), this.labelHover, System.Drawing.Color.DarkMagenta, SymbolType.Circle);
        this.curveBand.Line.Width = 1f;
        this.pointsNinth = new PointPairList();
        this.curveHigh = pane.AddCurve(ResourceStrings.GetString(23395698), this.pointsNinth, System.Drawing.Color.Blue, SymbolType.None);
        this.curveHigh.Line.Width = 1f;
        this.curveHigh.Line.SmoothTension = 0.2f;
        this.historyData = new PointPairList();
        this.curveReference = pane.AddCurve(ResourceStrings.GetString(23395683), this.historyData, System.Drawing.Color.DarkRed, SymbolType.None);
        this.curveReference.Line.Width = 4f;
        this.curveReference.Line.SmoothTension = 0.3f;
        // Affects only the four curves added so far; curves added later by graphDrawer keep their
        // own settings.
        foreach (CurveItem current in pane.CurveList)
        {
            current.IsSelectable = false;
            current.Label.IsVisible = false;
        }
        pane.XAxis.Title.IsVisible = true;
        pane.XAxis.Title.Text = ResourceStrings.GetString(23403947);
        pane.XAxis.Scale.MinAuto = true;
        pane.XAxis.Scale.MaxAuto = true;
        pane.XAxis.Type = ZedGraph.AxisType.Linear;
        pane.Margin.Right = 20f;
        pane.Margin.Top = -5f;
        this.secondaryGraph.IsShowContextMenu = true;
        pane.XAxis.MajorGrid.IsVisible = true;
        pane.XAxis.Type = ZedGraph.AxisType.Linear;
        pane.YAxis.Title.IsVisible = true;
        pane.YAxis.MajorTic.IsOpposite = false;
        pane.YAxis.MinorTic.IsOpposite = false;
        pane.YAxis.MajorGrid.IsVisible = true;
        pane.YAxis.MajorGrid.IsZeroLine = false;
        pane.YAxis.Scale.Align = AlignP.Inside;
        this.UpdateTrackingLine(true);
        pane.Title.Text = ResourceStrings.GetString(23393026);
        this.secondaryGraph.IsShowContextMenu = true;
        // The tooltip shows X and Y with resource formats. Channel index 2 uses a different Y
        // format and has no trailing suffix.
        this.secondaryGraph.PointValueEvent += new ZedGraphControl.PointValueHandler((graph, graphPane, curve, index) =>
        {
            PointPair point = curve[index];
            if (this.actionBar.GetChannelIndex() != 2)
            {
                return point.X.ToString(ResourceStrings.GetString(23383947)) + ResourceStrings.GetString(23400802) + point.Y.ToString(ResourceStrings.GetString(23394367)) + ResourceStrings.GetString(23414199);
            }
            return point.X.ToString(ResourceStrings.GetString(23383947)) + ResourceStrings.GetString(23400802) + point.Y.ToString(ResourceStrings.GetString(23383595));
        });
        this.secondaryGraph.ZoomEvent += new ZedGraphControl.ZoomEventHandler(this.OnGraphScaleChanged);
        // Placed at chart fraction (0.01, 0.02), top-left and clipped to the chart.
        // UpdateTrackingStatus later sets its text and color.
        this.trackingLabel = new TextObj(ResourceStrings.GetString(23413809), 0.01, 0.02, CoordType.ChartFraction, ZedGraph.AlignH.Center, ZedGraph.AlignV.Center);
        this.trackingLabel.IsClippedToChartRect = true;
        this.trackingLabel.FontSpec.FontColor = Color.DarkGray;
        this.trackingLabel.Location.AlignH = AlignH.Left;
        this.trackingLabel.Location.AlignV = AlignV.Top;
        this.trackingLabel.FontSpec.IsBold = false;
        this.trackingLabel.FontSpec.Size = 10f;
        this.trackingLabel.FontSpec.Border.IsVisible = false;
        this.trackingLabel.FontSpec.Fill.IsVisible = false;
        this.trackingLabel.FontSpec.StringAlignment = StringAlignment.Near;
        this.trackingLabel.FontSpec.IsDropShadow = true;
        this.trackingLabel.FontSpec.DropShadowOffset = 0.1f;
        this.trackingLabel.FontSpec.DropShadowColor = Color.LightBlue;
        this.trackingLabel.FontSpec.Family = ResourceStrings.GetString(23383205);
        pane.GraphObjList.Add(this.trackingLabel);
        // Centered at (0.5, 0.5) and hidden at first. ShowHintLabel and HideHintLabel toggle it.
        this.footerLabel = new TextObj(ResourceStrings.GetString(23413789), 0.5, 0.5, CoordType.ChartFraction, ZedGraph.AlignH.Center, ZedGraph.AlignV.Center);
        this.footerLabel.Location.AlignH = AlignH.Center;
        this.footerLabel.Location.AlignV = AlignV.Center;
        this.footerLabel.FontSpec.Size = 20f;
        this.footerLabel.FontSpec.FontColor = Color.DarkRed;
        this.footerLabel.FontSpec.IsDropShadow = true;
        this.footerLabel.FontSpec.DropShadowOffset = 0.05f;
        this.footerLabel.IsVisible = false;
        pane.GraphObjList.Add(this.footerLabel);
        // Sits just below the tracking label at 0.08 and starts hidden. OnExportSeries hides it.
        this.hintLabel = new TextObj(ResourceStrings.GetString(23414227), 0.01, 0.08, CoordType.ChartFraction, ZedGraph.AlignH.Center, ZedGraph.AlignV.Center);
        this.hintLabel.IsClippedToChartRect = true;
        this.hintLabel.FontSpec.FontColor = Color.DarkBlue;
        this.hintLabel.Location.AlignH = AlignH.Left;
        this.hintLabel.Location.AlignV = AlignV.Top;
        this.hintLabel.FontSpec.IsBold = false;
        this.hintLabel.FontSpec.Size = 8f;
        this.hintLabel.FontSpec.Border.IsVisible = false;
        this.hintLabel.FontSpec.Fill.IsVisible = false;
        this.hintLabel.FontSpec.StringAlignment = StringAlignment.Near;
        this.hintLabel.FontSpec.IsDropShadow = true;
        this.hintLabel.FontSpec.DropShadowColor = Color.LightBlue;
        this.hintLabel.FontSpec.DropShadowOffset = 0.1f;
        this.hintLabel.FontSpec.Family = ResourceStrings.GetString(23383205);
        this.hintLabel.IsVisible = false;
        pane.GraphObjList.Add(this.hintLabel);
        // Ends the layout suspension started in BuildTrackingTab.
        this.analyzerTab.ResumeLayout(false);
        this.analyzerTab.PerformLayout();
        // Added after the loop above, so these curves are not made unselectable or hidden from the
        // legend.
        this.graphDrawer.AddCurvesTo(pane);
    }
    private void OnUnusedF(object sender, EventArgs e)
    {
    }
    private void OnUnusedG(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Resets the primary trace and empties both line curves and their backing lists, then repaints
    /// at once.
    /// </summary>
    private void ClearTrackingData()
    {
        this.analyzer.GetPrimaryTrace().Reset();
        this.curveHigh.Clear();
        this.pointsNinth.Clear();
        this.curveReference.Clear();
        this.historyData.Clear();
        this.secondaryGraph.Refresh();
    }
    /// <summary>
    /// On Cancel it returns before anything is cleared. Otherwise it starts sniffing with the
    /// action bar's point count, or 0 when the count is not enabled.
    /// </summary>
    private void OnEraseSweep(object sender, EventArgs e)
    {
        using (ConfirmDialog confirmDialog = new ConfirmDialog(this))
        {
            if (System.Windows.Forms.DialogResult.Cancel == System.Windows.Forms.MessageBox.Show(ResourceStrings.GetString(23414205), ResourceStrings.GetString(23393026), System.Windows.Forms.MessageBoxButtons.OKCancel))
            {
                return;
            }
        }
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        this.ClearTrackingData();
        this.ClearMeasurements();
        this.HideHintLabel();
        this.analyzer.SetParent(this.dataState);
        if (this.actionBar.GetEnableCheck())
        {
            this.analyzer.SetPointCount(this.actionBar.GetCount());
        }
        else
        {
            this.analyzer.SetPointCount(0);
        }
        this.chartRefresher2.PushToDevice();
        this.logger.CommitValue();
        this.analyzer.StartSniffing(false);
        System.Windows.Forms.Application.DoEvents();
        this.RefreshDisplay();
        this.RefreshTrackingLabel();
        this.UpdateTrackingStatus();
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
    /// <summary>
    /// Stops sniffing and hides both overlays and the hint label.
    /// </summary>
    private void OnExportSeries(object sender, EventArgs e)
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        this.HideHintLabel();
        this.analyzer.StopSniffing();
        this.RefreshTrackingLabel();
        this.hintLabel.IsVisible = false;
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
    /// <summary>
    /// Saves a screenshot under a chosen name. The chosen folder becomes exportFolder and is shown
    /// in FilterHeightBox. The dialog is disposed in the finally block, and errors are shown in a
    /// message box.
    /// </summary>
    private void OnSaveDataAs(object sender, EventArgs e)
    {
        try
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            try
            {
                saveFileDialog.Filter = ResourceStrings.GetString(23400081);
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = false;
                saveFileDialog.InitialDirectory = this.exportFolder;
                saveFileDialog.FileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.SCREENSHOT);
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.SaveScreenshot(saveFileDialog.FileName);
                    this.exportFolder = Path.GetDirectoryName(saveFileDialog.FileName);
                    this.FilterHeightBox.Text = this.exportFolder;
                }
            }
            finally
            {
                if (saveFileDialog != null) { ((IDisposable)saveFileDialog).Dispose(); }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }
    /// <summary>
    /// Same flow as OnSaveDataAs, but writes record data with its own filter and default name.
    /// </summary>
    private void OnSaveReportAs(object sender, EventArgs e)
    {
        try
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            try
            {
                saveFileDialog.Filter = ResourceStrings.GetString(23414159);
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = false;
                saveFileDialog.InitialDirectory = this.exportFolder;
                saveFileDialog.FileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.RECORD_DATA);
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.SaveRecordData(saveFileDialog.FileName);
                    this.exportFolder = Path.GetDirectoryName(saveFileDialog.FileName);
                    this.FilterHeightBox.Text = this.exportFolder;
                }
            }
            finally
            {
                if (saveFileDialog != null) { ((IDisposable)saveFileDialog).Dispose(); }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }
    /// <summary>
    /// Three states: offline shows dark gray, calibrated shows bold red, and online but
    /// uncalibrated shows dark blue.
    /// </summary>
    private void UpdateTrackingStatus()
    {
        if (!this.dataState.IsDeviceOnline())
        {
            this.trackingLabel.Text = ResourceStrings.GetString(23413809);
            this.trackingLabel.FontSpec.FontColor = Color.DarkGray;
            this.trackingLabel.FontSpec.IsBold = false;
        }
        else if (this.dataState.HasCalibration())
        {
            this.trackingLabel.Text = ResourceStrings.GetString(23414081);
            this.trackingLabel.FontSpec.FontColor = Color.Red;
            this.trackingLabel.FontSpec.IsBold = true;
        }
        else
        {
            this.trackingLabel.Text = ResourceStrings.GetString(23414079);
            this.trackingLabel.FontSpec.FontColor = Color.DarkBlue;
            this.trackingLabel.FontSpec.IsBold = false;
        }
        this.secondaryGraph.Invalidate();
    }
    /// <summary>
    /// Hides footerLabel, not hintLabel, and repaints at once.
    /// </summary>
    private void HideHintLabel()
    {
        this.footerLabel.IsVisible = false;
        this.secondaryGraph.Refresh();
    }
    private void ShowHintLabel()
    {
        this.footerLabel.IsVisible = true;
        this.secondaryGraph.Refresh();
    }
}
