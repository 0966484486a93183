/*
 * Handles the main window's menus, toolbar items and dialogs, and keeps them in step with two
 * device controllers: analyzer, and dataState, which acts as a second device. Refresh routines
 * work out each item's enabled and checked state from device queries. Dialog handlers pause the
 * refresh timer and the GL canvas rendering while a modal window is open, and restore both in
 * finally blocks. BuildChannelMenu must run before UpdateChannelMenu or SyncChannelMenuChecks,
 * because they index the arrays and submenu positions it creates. Whether graphTab or analyzerTab
 * is selected decides which sweep or curve set an action changes. UpdateInfoPanel depends on
 * topPanel and rightPanel from CreateInfoPanels for its width matching.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

public sealed partial class MainForm2 : Form
{
    /// <summary>
    /// Recomputes menu state from live device queries. For each radio-like group, every check is
    /// cleared before exactly one is set. A group's checks are only touched while the group is
    /// enabled, so a disabled group keeps its earlier checks.
    /// </summary>
    private void RefreshControlStates(object sender, EventArgs e)
    {
        this.notesNewMenuItem.Enabled = this.analyzer.IsDeviceOnline() && this.analyzer.SupportsHighResolution();
        if (this.notesNewMenuItem.Enabled)
        {
            this.notesCutMenuItem.Checked = false;
            this.notesRedoMenuItem.Checked = false;
            this.notesUndoMenuItem.Checked = false;
            this.notesCloseMenuItem.Checked = false;
            this.notesOpenMenuItem.Checked = false;
            // The thresholds are tested from highest to lowest, so only the first one that matches
            // wins. For example, 1500 fails the 2048 test and passes the 1024 test, so the redo
            // item is checked; 600 checks the undo item; 112 or less falls through to the open
            // item.
            if (this.analyzer.GetChannelNumber() > 2048)
            {
                this.notesCutMenuItem.Checked = true;
            }
            else if (this.analyzer.GetChannelNumber() > 1024)
            {
                this.notesRedoMenuItem.Checked = true;
            }
            else if (this.analyzer.GetChannelNumber() > 512)
            {
                this.notesUndoMenuItem.Checked = true;
            }
            else if (this.analyzer.GetChannelNumber() > 112)
            {
                this.notesCloseMenuItem.Checked = true;
            }
            else
            {
                this.notesOpenMenuItem.Checked = true;
            }
        }
        // ChartExport.Checked is set even when the item is disabled and is the inverse of
        // IsConnected2. ChartPrint.Checked copies IsConnected2, but only while ChartPrint is
        // enabled, so the two items act as a pair of alternatives.
        this.ChartExportMenuItem.Enabled = (this.analyzer.IsDeviceOnline() && this.analyzer.GetDeviceModel() != DeviceController.DeviceModel.MODEL_NONE);
        this.ReportMenuItem.Enabled = this.analyzer.IsDeviceOnline();
        // This reads ReportMenuItem.Checked as the user last left it; the code here only changes
        // that item's enabled state, never its check.
        this.ReportPrintMenuItem.Enabled = (this.analyzer.IsDeviceOnline() && this.ReportMenuItem.Checked);
        this.ChartExportMenuItem.Checked = !this.analyzer.IsConnected2();
        this.ChartPrintMenuItem.Enabled = (this.analyzer.IsDeviceOnline() && this.analyzer.GetTargetModel() != DeviceController.DeviceModel.MODEL_NONE);
        if (this.ChartPrintMenuItem.Enabled)
        {
            this.ChartPrintMenuItem.Checked = this.analyzer.IsConnected2();
        }
        // Unlike the other items, this one is enabled when either device is online, not just the
        // analyzer.
        this.trayOpenMenuItem.Enabled = (this.analyzer.IsDeviceOnline() || this.dataState.IsDeviceOnline());
        // The correction is compared against a 0.001 tolerance rather than tested for exact zero,
        // because it is a double. The item also needs a channel number of 111 or lower.
        this.ChartAxisMenuItem.Enabled = (Math.Abs(this.analyzer.GetCorrection()) < 0.001 && this.analyzer.GetChannelNumber() <= 111);
        this.trayExitMenuItem.Enabled = (this.analyzer.IsDeviceOnline() && this.analyzer.SupportsGainSetting());
        if (this.trayExitMenuItem.Enabled)
        {
            this.trayPauseMenuItem.Checked = false;
            this.trayResumeMenuItem.Checked = false;
            this.trayRestartMenuItem.Checked = false;
            // On a HighBandPlus model, the restart item gets a different label and the resume item
            // is disabled, so only two of the three gain choices can be picked.
            bool flag = this.analyzer.IsDeviceOnline() && this.analyzer.IsHighBandPlusModel();
            this.trayRestartMenuItem.Text = (flag ? ResourceStrings.GetString(23398841) : ResourceStrings.GetString(23398856));
            this.trayResumeMenuItem.Enabled = !flag;
            // Both LNA settings map to the restart item. An unrecognised gain value is logged and
            // shown as the pause item, so the group still has one item checked.
            switch (this.analyzer.GetGainSetting())
            {
                case DeviceController.ConnectionKind.Direct:
                    this.trayPauseMenuItem.Checked = true;
                    break;
                case DeviceController.ConnectionKind.Attenuator_30dB:
                    this.trayResumeMenuItem.Checked = true;
                    break;
                case DeviceController.ConnectionKind.LNA_25dB:
                case DeviceController.ConnectionKind.LNA_12dB:
                    this.trayRestartMenuItem.Checked = true;
                    break;
                default:
                    this.LogMessage(ResourceStrings.GetString(23398826), false);
                    this.trayPauseMenuItem.Checked = true;
                    break;
            }
        }
        // flag2 first holds the online state alone, which is all toolbarHelp needs. It is then
        // narrowed for toolbarOpen by a firmware minimum: 3.06 on wireless models, or a target
        // model plus 1.26 on the others. When offline, both items are disabled.
        bool flag2 = true;
        flag2 = this.analyzer.IsDeviceOnline();
        this.toolbarHelpMenuItem.Enabled = flag2;
        if (flag2)
        {
            if (this.analyzer.IsWirelessModel())
            {
                flag2 = this.analyzer.IsFirmwareAtLeast(3.06);
            }
            else
            {
                flag2 = (this.analyzer.GetTargetModel() != DeviceController.DeviceModel.MODEL_NONE && this.analyzer.IsFirmwareAtLeast(1.26));
            }
        }
        this.toolbarOpenMenuItem.Enabled = flag2;
    }

    private void OnScanClick(object sender, EventArgs e)
    {
        this.analyzer.OnReserved();
    }

    /// <summary>
    /// Records an analytics HELP entry, then passes a resource string to Process.Start. The next
    /// five handlers follow the same pattern, each with its own pair of resource strings.
    /// </summary>
    private void ShowHelpTopicOne(object sender, EventArgs e)
    {
        TraceLog.AppendRequest(AnalyticsEvent.HELP, ResourceStrings.GetString(23449298));
        Process.Start(ResourceStrings.GetString(23398771));
    }

    private void ShowHelpTopicTwo(object sender, EventArgs e)
    {
        TraceLog.AppendRequest(AnalyticsEvent.HELP, ResourceStrings.GetString(23398746));
        Process.Start(ResourceStrings.GetString(23398711));
    }

    private void ShowHelpTopicThree(object sender, EventArgs e)
    {
        TraceLog.AppendRequest(AnalyticsEvent.HELP, ResourceStrings.GetString(23398083));
        Process.Start(ResourceStrings.GetString(23398079));
    }

    private void ShowHelpTopicFour(object sender, EventArgs e)
    {
        TraceLog.AppendRequest(AnalyticsEvent.HELP, ResourceStrings.GetString(23397964));
        Process.Start(ResourceStrings.GetString(23397947));
    }

    private void ShowHelpTopicFive(object sender, EventArgs e)
    {
        TraceLog.AppendRequest(AnalyticsEvent.HELP, ResourceStrings.GetString(23397900));
        Process.Start(ResourceStrings.GetString(23398396));
    }

    private void ShowHelpTopicSix(object sender, EventArgs e)
    {
        TraceLog.AppendRequest(AnalyticsEvent.HELP, ResourceStrings.GetString(23398339));
        Process.Start(ResourceStrings.GetString(23398323));
    }

    /// <summary>
    /// Fills markerController with 100 synthetic samples and does nothing unless graphsReady is
    /// set. The controller is reset first so earlier samples are gone, and the adjusted and
    /// reference scales are pinned to -100 and -10 before any data is added.
    /// </summary>
    private void RunTestSweep()
    {
        if (this.graphsReady)
        {
            this.markerController.Reset();
            this.analyzer.SetAdjustedWithScale(-100.0);
            this.analyzer.SetReferenceWithScale(-10.0);
            for (ushort num = 0; num < 100; num += 1)
            {
                // Every sample is built with the same constructor arguments; its point count, read
                // back just below, limits the inner loop.
                Sample sample = new Sample(100.0, 0.0892857164144516, 112);
                this.markerController.Add(sample);
                for (ushort num2 = 0; num2 < sample.GetPointCount(); num2 += 1)
                {
                    // The rules are applied in order and a later match overwrites an earlier one.
                    // For example, in sample 3, point 48 first gets -40 (48 is a multiple of 12)
                    // and then -50 (sample below 50, point between 36 and 49). Point 0 gets -40,
                    // and point 5 keeps -30.
                    float num3 = -100f;
                    if (num2 == 5)
                    {
                        num3 = -30f;
                    }
                    if (num2 % 12 == 0)
                    {
                        num3 = -40f;
                    }
                    if (num < 50 && num2 > 35 && num2 < 50)
                    {
                        num3 = -50f;
                    }
                    // Point 65 is raised only in samples whose index ends in 0 to 4, so this peak
                    // appears in alternating blocks of five samples.
                    if (num % 10 < 5 && num2 == 65)
                    {
                        num3 = -30f;
                    }
                    sample.SetAmplitude(num2, num3);
                }
                // The 10 ms pause per sample means a run takes at least about one second on the
                // calling thread.
                Thread.Sleep(10);
            }
            // Graph settings are refreshed once, after all 100 samples are in, rather than once
            // per sample.
            this.UpdateGraphSettings();
        }
    }

    private void OnRunSweepClick(object sender, EventArgs e)
    {
        this.RunTestSweep();
    }

    /// <summary>
    /// Stops the refresh timer and both canvases from rendering while the modal preset window is
    /// open. The finally block turns them back on whether the dialog closes normally or throws.
    /// </summary>
    private void OpenPresetManager(object sender, EventArgs e)
    {
        try
        {
            TraceLog.AppendRequest(AnalyticsEvent.GET_PRESET_MGR, string.Empty);
            this.RefreshTimer.Enabled = false;
            this.pageCanvas.GetGlCanvas().SetRendering(false);
            this.previewCanvas.GetGlCanvas().SetRendering(false);
            // The dialog receives ViewState as its waitForm and the shared analyzer, and its
            // status messages are routed to OnErrorMessage on this form.
            MainForm presetManager = new MainForm();
            presetManager.waitForm = this.ViewState;
            presetManager.SetDevice(this.analyzer);
            presetManager.AddStatusMessageHandler(new EventHandler(this.OnErrorMessage));
            presetManager.StartPosition = FormStartPosition.CenterScreen;
            // ShowDialog blocks until the window closes, so the finally block runs only after the
            // user is done.
            presetManager.ShowDialog();
        }
        catch (Exception ex)
        {
            this.LogMessage(ex.ToString(), true);
        }
        finally
        {
            this.RefreshTimer.Enabled = true;
            this.pageCanvas.GetGlCanvas().SetRendering(true);
            this.previewCanvas.GetGlCanvas().SetRendering(true);
        }
    }

    /// <summary>
    /// Shows the reusable dataSink dialog. Canvas rendering is paused only when graphsReady is set
    /// and pageCanvas exists; the same test in finally restores it, so pausing and resuming are
    /// paired.
    /// </summary>
    private void OpenAddEntryDialog(object sender, EventArgs e)
    {
        try
        {
            if (this.graphsReady && this.pageCanvas != null)
            {
                this.pageCanvas.GetGlCanvas().SetRendering(false);
                this.previewCanvas.GetGlCanvas().SetRendering(false);
            }
            this.RefreshTimer.Enabled = false;
            // Setting Owner on each call ties the reused dialog to this form before it is shown.
            this.dataSink.Owner = this;
            this.dataSink.ShowDialog();
            if (this.dataSink.IsConfirmed())
            {
                TraceLog.AppendRequest(AnalyticsEvent.ADD_RS, string.Empty);
                // Confirming empties all ten channel slots before the graphs and slot views are
                // redrawn.
                for (ushort num = 0; num < 10; num += 1)
                {
                    this.channelSlots[(int)num].Clear();
                }
                // Clears the confirmation read above once the slots have been emptied.
                this.dataSink.ResetConfirmed();
                this.RefreshGraphs();
                this.RefreshDataSlots();
            }
        }
        catch (Exception ex)
        {
            this.LogMessage(ResourceStrings.GetString(23337533) + ex.ToString(), true);
        }
        finally
        {
            if (this.graphsReady && this.pageCanvas != null)
            {
                this.pageCanvas.GetGlCanvas().SetRendering(true);
                this.previewCanvas.GetGlCanvas().SetRendering(true);
            }
            this.RefreshTimer.Enabled = true;
        }
    }

    /// <summary>
    /// Builds a two-table DataSet, with an auto-increment key column in each table, links the
    /// tables by a relation, and writes it as XML together with its schema. Any failure, such as a
    /// type name that does not resolve or a table name already in the set, is caught and only the
    /// exception message is logged.
    /// </summary>
    private void ExportDataSetSchema()
    {
        try
        {
            DataTable dataTable = this.exportDataSet.Tables.Add(ResourceStrings.GetString(23460623));
            dataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23450766), Type.GetType(ResourceStrings.GetString(23401591))));
            dataTable.Columns[ResourceStrings.GetString(23450766)].AutoIncrement = true;
            dataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23373310), Type.GetType(ResourceStrings.GetString(23360258))));
            dataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23451702), Type.GetType(ResourceStrings.GetString(23360258))));
            dataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23459967), Type.GetType(ResourceStrings.GetString(23450922))));
            dataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23460091), Type.GetType(ResourceStrings.GetString(23450353))));
            dataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23460075), Type.GetType(ResourceStrings.GetString(23450922))));
            dataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23459986), Type.GetType(ResourceStrings.GetString(23401591))));
            dataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23459435), Type.GetType(ResourceStrings.GetString(23450922))));
            dataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23459422), Type.GetType(ResourceStrings.GetString(23450922))));
            DataTable dataTable2 = this.exportDataSet.Tables.Add(ResourceStrings.GetString(23460063));
            dataTable2.Columns.Add(new DataColumn(ResourceStrings.GetString(23450766), Type.GetType(ResourceStrings.GetString(23397669))));
            dataTable2.Columns[ResourceStrings.GetString(23450766)].AutoIncrement = true;
            dataTable2.Columns.Add(new DataColumn(ResourceStrings.GetString(23373310), Type.GetType(ResourceStrings.GetString(23360258))));
            dataTable2.Columns.Add(new DataColumn(ResourceStrings.GetString(23459356), Type.GetType(ResourceStrings.GetString(23401591))));
            dataTable2.Columns.Add(new DataColumn(ResourceStrings.GetString(23460025), Type.GetType(ResourceStrings.GetString(23450353))));
            // By default this Relations.Add overload also creates a unique constraint on the
            // parent key and a foreign key on the child column. Both columns get their type from
            // the same resource type name, which the relation needs.
            this.exportDataSet.Relations.Add(ResourceStrings.GetString(23397649), this.exportDataSet.Tables[ResourceStrings.GetString(23460623)].Columns[ResourceStrings.GetString(23450766)], this.exportDataSet.Tables[ResourceStrings.GetString(23460063)].Columns[ResourceStrings.GetString(23459356)]);
            // WriteSchema mode puts the schema inline, so a reader can rebuild the column types
            // and the relation from the file alone.
            this.exportDataSet.WriteXml(this.lastStatus, XmlWriteMode.WriteSchema);
        }
        catch (Exception ex)
        {
            this.LogMessage(ResourceStrings.GetString(23337533) + ex.Message.ToString(), false);
        }
    }

    /// <summary>
    /// Logs the analyzer's last raw message in readable form. The message is cleared before the
    /// empty check, so an empty message is cleared too and no message is logged twice.
    /// </summary>
    private void ShowRawResponse()
    {
        string lastMessage = this.analyzer.GetLastMessage2();
        this.analyzer.ClearLastMessage();
        if (string.IsNullOrEmpty(lastMessage))
        {
            return;
        }
        string message = string.Empty;
        char c = ' ';
        string s = lastMessage;
        for (int i = 0; i < s.Length; i++)
        {
            char c2 = s[i];
            byte code = Convert.ToByte(c2);
            // Control characters and anything above '}' (so '~' as well) are written as a prefix,
            // the formatted byte value and a suffix. All other characters are copied unchanged.
            if (code < 32 || c2 > '}')
            {
                message = message + ResourceStrings.GetString(23397108) + code.ToString(ResourceStrings.GetString(23361005)) + ResourceStrings.GetString(23342233);
            }
            else
            {
                message += c2;
            }
            // c holds the previous character. When a CR is followed by an LF, both are escaped and
            // then a real newline is added. For example, "A\r\n" logs A, the escaped 13, the
            // escaped 10, and a line break.
            if (c == '\r' && c2 == '\n')
            {
                message += Environment.NewLine;
            }
            c = c2;
        }
        this.LogMessage(message, false);
    }

    /// <summary>
    /// Builds ten numbered submenus under SummaryMenuItem. Each has a checkable show item, stored
    /// in channelMenuItems. Submenus 2 to 10 also get a value text box, stored in recentTextBoxes;
    /// slot 0 of that array stays null. Submenu 1 instead gets five mode items, so its dropdown
    /// holds the show item at index 0 and the mode items at indexes 1 to 5.
    /// </summary>
    private void BuildChannelMenu()
    {
        this.channelMenuItems = new ToolStripMenuItem[10];
        this.recentTextBoxes = new ToolStripTextBox[10];
        for (ushort num = 0; num < 10; num += 1)
        {
            ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem((num + 1).ToString());
            // The text box name is a resource prefix plus the 1-based number.
            // OnChannelTextLostFocus strips the same prefix to recover the number, so the two must
            // stay in step.
            toolStripMenuItem.Name = ResourceStrings.GetString(23397114) + (num + 1).ToString();
            toolStripMenuItem.Size = new Size(152, 22);
            this.SummaryMenuItem.DropDownItems.Add(toolStripMenuItem);
            ToolStripMenuItem showItem = new ToolStripMenuItem(ResourceStrings.GetString(23397087));
            showItem.Name = toolStripMenuItem.Name + ResourceStrings.GetString(23397066);
            showItem.ToolTipText = ResourceStrings.GetString(23397052);
            showItem.CheckOnClick = true;
            showItem.Click += this.OnChannelMenuClick;
            toolStripMenuItem.DropDownItems.Add(showItem);
            this.channelMenuItems[(int)num] = showItem;
            ToolStripTextBox value;
            if (num != 0)
            {
                value = new ToolStripTextBox
                {
                    MaxLength = 12,
                    Name = ResourceStrings.GetString(23397006) + (num + 1).ToString(),
                    BorderStyle = BorderStyle.Fixed3D,
                    ToolTipText = ResourceStrings.GetString(23396961)
                };
                value.LostFocus += this.OnChannelTextLostFocus;
                toolStripMenuItem.DropDownItems.Add(value);
                this.recentTextBoxes[(int)num] = value;
            }
            else
            {
                // Each time submenu 1 opens, its mode checks are synced and items 3 to 5 (mode
                // tags 2 to 4) are disabled while the analyzer tab is selected.
                toolStripMenuItem.DropDownOpening += delegate(object sender, EventArgs e)
                {
                    ToolStripMenuItem toolStripMenuItem2 = (ToolStripMenuItem)sender;
                    bool flag = object.ReferenceEquals(this.mainTabs.SelectedTab, this.analyzerTab);
                    this.SyncChannelMenuChecks();
                    toolStripMenuItem2.DropDownItems[3].Enabled = !flag;
                    toolStripMenuItem2.DropDownItems[4].Enabled = !flag;
                    toolStripMenuItem2.DropDownItems[5].Enabled = !flag;
                };
                for (int i = 0; i < 5; i++)
                {
                    // The Tag holds the loop index 0 to 4. The index is cast to MeasurementSource
                    // for the label and read back on click. CheckOnClick is off, so these checks
                    // are set only by SyncChannelMenuChecks.
                    ToolStripMenuItem toolStripMenuItem3 = new ToolStripMenuItem(ResourceStrings.GetString(23397366) + ((DeviceController.MeasurementSource)i).ToString() + ResourceStrings.GetString(23397369));
                    toolStripMenuItem3.Name = ResourceStrings.GetString(23397357) + ((DeviceController.MeasurementSource)i).ToString();
                    toolStripMenuItem3.ToolTipText = ResourceStrings.GetString(23397336);
                    toolStripMenuItem3.CheckOnClick = false;
                    toolStripMenuItem3.Tag = i;
                    toolStripMenuItem3.Click += this.OnModeMenuItemClick;
                    toolStripMenuItem.DropDownItems.Add(toolStripMenuItem3);
                }
            }
        }
        // Fills the new items once from whichever curve set the current tab uses.
        UpdateChannelMenu(this.mainTabs.SelectedTab == analyzerTab);
    }

    /// <summary>
    /// Switches the averaging source of the active tab's sweep to the clicked item's Tag. It also
    /// forces the channel 1 show item on, so the chosen mode is visible.
    /// </summary>
    private void OnModeMenuItemClick(object sender, EventArgs e)
    {
        ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
        ((ToolStripMenuItem)((ToolStripMenuItem)SummaryMenuItem.DropDownItems[0]).DropDownItems[0]).Checked = true;
        // On graphTab the generator sweep is changed and the graphs are redrawn; on any other tab
        // the explorer sweep and tracking view are used.
        if (object.ReferenceEquals(this.mainTabs.SelectedTab, this.graphTab))
        {
            this.generatorSweep.CurrentAveraging = (DeviceController.MeasurementSource)toolStripMenuItem.Tag;
            this.SyncChannelMenuChecks();
            this.UpdateGraphTabSettings();
            this.RefreshGraphs();
            this.generatorSweep.RefreshView();
            return;
        }
        this.explorerSweep.CurrentAveraging = (DeviceController.MeasurementSource)toolStripMenuItem.Tag;
        this.SyncChannelMenuChecks();
        this.UpdateGraphTabSettings();
        this.RefreshTrackingView();
        this.explorerSweep.RefreshView();
    }

    /// <summary>
    /// By the time Click fires, CheckOnClick has already toggled the show item, so this only pushes
    /// the new state into settings and redraws the active tab.
    /// </summary>
    private void OnChannelMenuClick(object sender, EventArgs e)
    {
        if (object.ReferenceEquals(this.mainTabs.SelectedTab, this.graphTab))
        {
            this.UpdateGraphTabSettings();
            this.RefreshGraphs();
            this.generatorSweep.RefreshView();
            return;
        }
        this.UpdateGraphTabSettings();
        this.RefreshTrackingView();
        this.explorerSweep.RefreshView();
    }

    /// <summary>
    /// Saves an edited channel value when its text box loses focus. The curve set is graphDrawer on
    /// the analyzer tab and mainSignal otherwise. Text that fails to parse is caught and logged
    /// twice: once as the message, and once in full with the second flag set.
    /// </summary>
    private void OnChannelTextLostFocus(object sender, EventArgs e)
    {
        try
        {
            CurveSet curveSet = null;
            if (object.ReferenceEquals(this.mainTabs.SelectedTab, this.analyzerTab))
            {
                curveSet = this.graphDrawer;
            }
            else
            {
                curveSet = this.mainSignal;
            }
            ToolStripTextBox toolStripTextBox = (ToolStripTextBox)sender;
            double value = Convert.ToDouble(toolStripTextBox.Text.Replace(ResourceStrings.GetString(23397259), string.Empty).Replace(ResourceStrings.GetString(23366184), string.Empty));
            // The 1-based slot number comes from the control's name. A box named with the prefix
            // and 4 gives 4, which updates row 3.
            ushort value2 = Convert.ToUInt16(toolStripTextBox.Name.Replace(ResourceStrings.GetString(23397006), string.Empty));
            // Slot 1 has no text box, so only numbers from 2 up are accepted.
            if (value2 > 1)
            {
                curveSet.SetRowValue((ushort)(value2 - 1), value);
                curveSet.ShowRow((ushort)(value2 - 1));
                if (object.ReferenceEquals(this.mainTabs.SelectedTab, this.analyzerTab))
                {
                    // UpdateChannelMenu then rewrites every text box from the curve set, so the
                    // edited box shows the stored value in the standard format.
                    this.UpdateChannelMenu(true);
                    this.UpdateGraphTabSettings();
                    this.RefreshTrackingView();
                    this.explorerSweep.RefreshView();
                }
                else
                {
                    this.UpdateChannelMenu(false);
                    this.UpdateGraphTabSettings();
                    this.RefreshGraphs();
                    this.generatorSweep.RefreshView();
                }
            }
        }
        catch (Exception ex)
        {
            this.LogMessage(ex.Message, false);
            this.LogMessage(ex.ToString(), true);
        }
    }

    /// <summary>
    /// Copies curve-set state into the menu. Each show item is checked when any entry of its slot
    /// is selected, and slots 2 to 10 display their first value. Slot 0 has no text box, so it
    /// syncs the mode checks instead.
    /// </summary>
    private void UpdateChannelMenu(bool isAnalyzerTab)
    {
        CurveSet curveSet = null;
        if (isAnalyzerTab)
        {
            curveSet = this.graphDrawer;
        }
        else
        {
            curveSet = this.mainSignal;
        }
        for (ushort num = 0; num < 10; num += 1)
        {
            this.channelMenuItems[(int)num].Checked = curveSet.IsAnySelected(num);
            if (num > 0)
            {
                this.recentTextBoxes[(int)num].Text = curveSet.GetFirstValue(num).ToString(ResourceStrings.GetString(23397233));
            }
            else
            {
                this.SyncChannelMenuChecks();
            }
        }
    }

    /// <summary>
    /// Opens the settings dialog; the using block disposes it. The handler is set and settings are
    /// loaded before the devices and mode are passed in.
    /// </summary>
    private void OpenSettingsDialog(object sender, EventArgs e)
    {
        try
        {
            using (SettingsForm2 settingsForm = new SettingsForm2())
            {
                settingsForm.SetMessageHandler(new EventHandler(this.OnErrorMessage));
                settingsForm.LoadSettings();
                settingsForm.SetAnalyzer(this.analyzer);
                settingsForm.SetGenerator(this.dataState);
                settingsForm.SetAnalyzerMode(this.autoRefresh);
                if (settingsForm.ShowDialog() == DialogResult.OK)
                {
                    // Tracking is turned off on the generator after any OK, whether or not the
                    // mode changed. Cancel skips this step and the save below.
                    this.dataState.SendTrackingOff();
                    if (settingsForm.IsModeChanged())
                    {
                        // The mode is recomputed from the generator's correction, with near-zero
                        // (below 0.001) selecting autoRefresh. It is then pushed to both devices'
                        // label setting before the panels are rebuilt.
                        this.autoRefresh = (Math.Abs(this.dataState.GetCorrection()) < 0.001);
                        this.analyzer.SetShowLabels(this.autoRefresh);
                        this.dataState.SetShowLabels(this.autoRefresh);
                        this.RefreshPanelsForMode();
                        if (this.analyzer.HasValidReading())
                        {
                            this.analyzer.ClearInfo();
                            this.RefreshAllViews();
                        }
                    }
                    this.SaveSettings();
                }
            }
        }
        catch (Exception ex)
        {
            this.LogMessage(ex.ToString(), false);
        }
    }

    /// <summary>
    /// Brings tracking and the info panels in line with autoRefresh. isPrinting records whether
    /// tracking was started here, so repeated calls do not resend start or stop commands.
    /// </summary>
    private void RefreshPanelsForMode()
    {
        if (this.autoRefresh)
        {
            this.TaskQueue.ResetRange();
            if (!this.ChartAxisMenuItem.Checked)
            {
                // With ChartAxis unchecked, a correction under 0.001 while tracking stops it, and
                // a correction of 0.001 or more while idle starts it with SendInit. In any other
                // case nothing is sent.
                if (Math.Abs(this.analyzer.GetCorrection()) < 0.001 && this.isPrinting)
                {
                    this.OnTrackingStopClick(null, null);
                    this.isPrinting = false;
                }
                else if (Math.Abs(this.analyzer.GetCorrection()) >= 0.001 && !this.isPrinting)
                {
                    this.analyzer.SendInit();
                    this.isPrinting = true;
                }
            }
            this.UpdateInfoPanel(this.leftPanel, this.analyzer);
        }
        else
        {
            // Leaving auto-refresh stops any tracking this code started before the generator panel
            // is refreshed.
            if (this.isPrinting)
            {
                this.OnTrackingStopClick(null, null);
                this.isPrinting = false;
            }
            this.UpdateInfoPanel(this.bottomPanel, this.dataState);
        }
        // Ends every path by running the sweep-complete handler directly, with null arguments.
        this.OnSweepComplete(null, null);
    }

    /// <summary>
    /// The three gain handlers share one pattern: set the gain, then clear the analyzer's info if
    /// it holds a valid reading.
    /// </summary>
    private void SetAttenuator30Db(object sender, EventArgs e)
    {
        this.analyzer.SetGainSetting(DeviceController.ConnectionKind.Attenuator_30dB);
        if (this.analyzer.HasValidReading())
        {
            this.analyzer.ClearInfo();
        }
    }

    private void SetLna25Db(object sender, EventArgs e)
    {
        this.analyzer.SetGainSetting(DeviceController.ConnectionKind.LNA_25dB);
        if (this.analyzer.HasValidReading())
        {
            this.analyzer.ClearInfo();
        }
    }

    private void SetDirectPath(object sender, EventArgs e)
    {
        this.analyzer.SetGainSetting(DeviceController.ConnectionKind.Direct);
        if (this.analyzer.HasValidReading())
        {
            this.analyzer.ClearInfo();
        }
    }

    /// <summary>
    /// Parses the count box into refreshCounter and clamps it to 100000; for example, 250000
    /// becomes 100000 and the box is rewritten. Empty, negative or non-numeric text throws before
    /// the assignment, so refreshCounter keeps its old value and the box is reset to a resource
    /// default.
    /// </summary>
    private void ClampCountInput(object sender, EventArgs e)
    {
        try
        {
            this.refreshCounter = Convert.ToUInt32(this.NotesTextBox.Text);
            if (this.refreshCounter >= 100000u)
            {
                this.refreshCounter = 100000u;
                this.NotesTextBox.Text = 100000u.ToString();
            }
        }
        catch (Exception ex)
        {
            this.LogMessage(ex.ToString(), false);
            this.NotesTextBox.Text = ResourceStrings.GetString(23371428);
        }
    }

    /// <summary>
    /// Works like ClampCountInput for keepDays, with a ceiling of 1825; for example, 4000 becomes
    /// 1825.
    /// </summary>
    private void ClampRetentionInput(object sender, EventArgs e)
    {
        try
        {
            this.keepDays = Convert.ToUInt32(this.NotesSearchBox.Text);
            if (this.keepDays >= 1825u)
            {
                this.keepDays = 1825u;
                this.NotesSearchBox.Text = 1825u.ToString();
            }
        }
        catch (Exception ex)
        {
            this.LogMessage(ex.ToString(), false);
            this.NotesSearchBox.Text = ResourceStrings.GetString(23397230);
        }
    }

    /// <summary>
    /// Only CheckState.Checked counts as true; Indeterminate gives false.
    /// </summary>
    private void OnAutoSaveCheckChanged(object sender, EventArgs e)
    {
        this.isReadOnly = (this.notesPinCheck.CheckState == CheckState.Checked);
    }

    private void OnSecondOptionChanged(object sender, EventArgs e)
    {
        this.isAutoSave = (this.notesWrapCheck.CheckState == CheckState.Checked);
    }

    /// <summary>
    /// Changes the device resolution to the value in the clicked item's Tag, and does nothing if it
    /// equals bufferSize.
    /// </summary>
    private void OnDeviceMenuClick(object sender, EventArgs e)
    {
        try
        {
            int num = Convert.ToInt32(((ToolStripMenuItem)sender).Tag);
            if (this.bufferSize != num)
            {
                this.analyzer.SendNewResolution(num);
                Thread.Sleep(100);
                // The start and stop frequencies and the two scale values are captured right after
                // the change is sent, so the same sweep window can be sent again once the device
                // reports the new size.
                double num2 = this.analyzer.GetStartFrequency();
                double num3 = this.analyzer.GetStopFrequency();
                double num4 = this.analyzer.GetReferenceWithScale();
                double num5 = this.analyzer.GetAdjustedWithScale();
                int num6 = 0;
                string text = string.Empty;
                // Polls received data every 100 ms until the channel number plus one equals the
                // request. For example, a request of 112 waits for 111. The poll stops after about
                // 40 tries, roughly four seconds.
                while (this.analyzer.GetChannelNumber() + 1 != num && num6 <= 40)
                {
                    num6++;
                    this.analyzer.ProcessReceivedData(true, out text);
                    Thread.Sleep(100);
                }
                // The sweep window is resent only if the try count stayed below 40. bufferSize is
                // updated either way.
                if (num6 < 40)
                {
                    this.SendSweepConfiguration(num2, num3, num4, num5);
                }
                this.bufferSize = num;
            }
        }
        catch (Exception ex)
        {
            this.LogMessage(ResourceStrings.GetString(23337533) + ex.ToString(), true);
        }
    }

    /// <summary>
    /// Sends a short command sequence with a 100 ms pause after each command. With ChartAxis
    /// checked it sends a stop and then an init. Otherwise, on supported firmware it sends init
    /// when the channel number is above 111 and stop when it is not. Unsupported firmware gets no
    /// command.
    /// </summary>
    private void RunAdjustmentPulse()
    {
        if (this.ChartAxisMenuItem.Checked)
        {
            this.analyzer.SendStop();
            Thread.Sleep(100);
            this.analyzer.SendInit();
            Thread.Sleep(100);
            return;
        }
        if (this.analyzer.IsSupportedFirmware())
        {
            if (this.analyzer.GetChannelNumber() > 111)
            {
                this.analyzer.SendInit();
                Thread.Sleep(100);
                return;
            }
            this.analyzer.SendStop();
            Thread.Sleep(100);
        }
    }

    private void OnNoOpClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Does nothing until connectSucceeded is set. In firmware mode a failed version check is
    /// logged, shown in a message box, and the start button is hidden.
    /// </summary>
    private void OnStatusTimerTick(object sender, EventArgs e)
    {
        try
        {
            if (connectSucceeded)
            {
                if (deviceMode == DialogHelper.DeviceMode.FIRMWARE && !Activation.CheckVersion())
                {
                    string message = ResourceStrings.GetString(23397205) + analyzer.GetFirmwareVersion() +
                        Environment.NewLine + ResourceStrings.GetString(23397141) + Environment.NewLine +
                        ResourceStrings.GetString(23396572);
                    LogMessage(message, true);
                    DialogHelper.ShowMessage(message, this, DialogHelper.DialogFlags.OK, ResourceStrings.GetString(23363482), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
                    StartButton.Visible = false;
                }
                else if (ShowUpdateDialog(repository))
                {
                    if (deviceMode == DialogHelper.DeviceMode.RFEWIN_SOFTWARE)
                    {
                        Close();
                    }
                    else
                    {
                        StartButton.Visible = false;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogMessage(ResourceStrings.GetString(23337533) + ex.ToString(), true);
        }
    }

    /// <summary>
    /// Copies six drawing fields into the pen dialog and copies them back only on OK.
    /// ApplyColorTheme then uses the new values; Cancel leaves the fields and the theme unchanged.
    /// </summary>
    private void OpenOptionsDialog(object sender, EventArgs e)
    {
        PenSettingsDialog penSettingsDialog = new PenSettingsDialog();
        penSettingsDialog.SetOutlineEnabled(this.isVisible);
        penSettingsDialog.SetFillEnabled(this.isActive);
        penSettingsDialog.SetPenWidth(this.lineWidth);
        penSettingsDialog.SetDashStyle(this.gridDashStyle);
        penSettingsDialog.SetDashEnabled(this.isDirty);
        penSettingsDialog.SetShadowEnabled(this.isEnabled);
        if (penSettingsDialog.ShowDialog() == DialogResult.OK)
        {
            this.isVisible = penSettingsDialog.IsOutlineEnabled();
            this.isActive = penSettingsDialog.IsFillEnabled();
            this.isDirty = penSettingsDialog.IsDashEnabled();
            this.isEnabled = penSettingsDialog.IsShadowEnabled();
            this.lineWidth = penSettingsDialog.GetPenWidth();
            this.gridDashStyle = penSettingsDialog.GetDashStyle();
            this.ApplyColorTheme();
        }
    }

    /// <summary>
    /// Unlike the help handlers, this starts the process before logging, so the analytics entry is
    /// skipped if Process.Start throws.
    /// </summary>
    private void OnSystemCheckClick(object sender, EventArgs e)
    {
        Process.Start(ResourceStrings.GetString(23396473));
        TraceLog.AppendRequest(AnalyticsEvent.GET_SYS_CHECK, string.Empty);
    }

    /// <summary>
    /// Checks the mode item that matches the active tab's sweep: generatorSweep on graphTab,
    /// explorerSweep otherwise. Mode index i is item i+1 in submenu 1. For example, mode 2 checks
    /// item 3. Disabled items keep their previous check.
    /// </summary>
    private void SyncChannelMenuChecks()
    {
        ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)this.SummaryMenuItem.DropDownItems[0];
        int num = (int)this.explorerSweep.CurrentAveraging;
        if (object.ReferenceEquals(this.mainTabs.SelectedTab, this.graphTab))
        {
            num = (int)this.generatorSweep.CurrentAveraging;
        }
        for (int i = 0; i < 5; i++)
        {
            ToolStripMenuItem toolStripMenuItem2 = (ToolStripMenuItem)toolStripMenuItem.DropDownItems[i + 1];
            if (toolStripMenuItem2.Enabled)
            {
                if (i == num)
                {
                    toolStripMenuItem2.Checked = true;
                }
                else
                {
                    toolStripMenuItem2.Checked = false;
                }
            }
        }
    }

    /// <summary>
    /// Creates four auto-sizing bordered panels with the same 8-point font and lineColor text. Top
    /// and right start 120 wide, and UpdateInfoPanel uses those widths as the baseline. Top and
    /// left go on graphTab; bottom and right go on analyzerTab.
    /// </summary>
    private void CreateInfoPanels()
    {
        this.topPanel = new Panel();
        this.topPanel.Visible = true;
        this.topPanel.AutoSize = true;
        this.topPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.topPanel.BorderStyle = BorderStyle.FixedSingle;
        this.topPanel.Font = new Font(ResourceStrings.GetString(23383205), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.topPanel.ForeColor = this.lineColor;
        this.topPanel.Width = 120;
        this.leftPanel = new Panel();
        this.leftPanel.Visible = true;
        this.leftPanel.AutoSize = true;
        this.leftPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.leftPanel.BorderStyle = BorderStyle.FixedSingle;
        this.leftPanel.Font = new Font(ResourceStrings.GetString(23383205), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.leftPanel.ForeColor = this.lineColor;
        this.rightPanel = new Panel();
        this.rightPanel.Visible = true;
        this.rightPanel.AutoSize = true;
        this.rightPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.rightPanel.BorderStyle = BorderStyle.FixedSingle;
        this.rightPanel.Font = new Font(ResourceStrings.GetString(23383205), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.rightPanel.ForeColor = this.lineColor;
        this.rightPanel.Width = 120;
        this.bottomPanel = new Panel();
        this.bottomPanel.Visible = true;
        this.bottomPanel.AutoSize = true;
        this.bottomPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.bottomPanel.BorderStyle = BorderStyle.FixedSingle;
        this.bottomPanel.Font = new Font(ResourceStrings.GetString(23383205), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.bottomPanel.ForeColor = this.lineColor;
        this.graphTab.Controls.Add(this.topPanel);
        this.graphTab.Controls.Add(this.leftPanel);
        this.analyzerTab.Controls.Add(this.bottomPanel);
        this.analyzerTab.Controls.Add(this.rightPanel);
    }

    /// <summary>
    /// Fills an info panel with device details. Null arguments return at once.
    /// </summary>
    private void UpdateInfoPanel(Panel panel, DeviceController device)
    {
        if (panel == null || device == null)
        {
            return;
        }
        // On the first call for an empty panel, labels are stacked at x 3 from y 5, one font
        // height apart, and leftPanel gets eight extra rows. The height is the final y plus half a
        // line. With a 13-pixel font, the five base rows end at 70, so the height is 70 + 6 = 76;
        // with the eight extra rows it is 174 + 6 = 180.
        if (panel.Controls.Count == 0)
        {
            int num = 3;
            int num2 = 5;
            Label label = new Label();
            label.Name = ResourceStrings.GetString(23396418);
            label.Location = new Point(num, num2);
            label.AutoSize = true;
            int height = label.Font.Height;
            num2 += height;
            panel.Controls.Add(label);
            Label label2 = new Label();
            label2.Name = ResourceStrings.GetString(23396403);
            label2.Location = new Point(num, num2);
            label2.AutoSize = true;
            num2 += height;
            panel.Controls.Add(label2);
            Label label3 = new Label();
            label3.Name = ResourceStrings.GetString(23396387);
            label3.Location = new Point(num, num2);
            label3.AutoSize = true;
            num2 += height;
            panel.Controls.Add(label3);
            if (panel == this.leftPanel)
            {
                Label label4 = new Label();
                label4.Name = ResourceStrings.GetString(23435332);
                label4.Location = new Point(num, num2);
                label4.AutoSize = true;
                num2 += height;
                // The application version is written when the label is created and is not updated
                // later.
                label4.Text = ResourceStrings.GetString(23396382) + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                panel.Controls.Add(label4);
                Label label5 = new Label();
                label5.Name = ResourceStrings.GetString(23396367);
                label5.Location = new Point(num, num2);
                label5.AutoSize = true;
                num2 += height;
                panel.Controls.Add(label5);
                Label label6 = new Label();
                label6.Name = ResourceStrings.GetString(23396852);
                label6.Location = new Point(num, num2);
                label6.AutoSize = true;
                num2 += height;
                panel.Controls.Add(label6);
                Label label7 = new Label();
                label7.Name = ResourceStrings.GetString(23396857);
                label7.Location = new Point(num, num2);
                label7.AutoSize = true;
                num2 += height;
                panel.Controls.Add(label7);
                Label label8 = new Label();
                label8.Name = ResourceStrings.GetString(23396846);
                label8.Location = new Point(num, num2);
                label8.AutoSize = true;
                num2 += height;
                panel.Controls.Add(label8);
                Label label9 = new Label();
                label9.Name = ResourceStrings.GetString(23396820);
                label9.Location = new Point(num, num2);
                label9.AutoSize = true;
                num2 += height;
                panel.Controls.Add(label9);
                Label label10 = new Label();
                label10.Name = ResourceStrings.GetString(23396802);
                label10.Location = new Point(num, num2);
                label10.AutoSize = true;
                num2 += height;
                panel.Controls.Add(label10);
                Label label11 = new Label();
                label11.Name = ResourceStrings.GetString(23404287);
                label11.Location = new Point(num, num2);
                label11.AutoSize = true;
                num2 += height;
                panel.Controls.Add(label11);
            }
            Label label12 = new Label();
            label12.Name = ResourceStrings.GetString(23404256);
            label12.Location = new Point(num, num2);
            label12.AutoSize = true;
            num2 += height;
            panel.Controls.Add(label12);
            Label label13 = new Label();
            label13.Name = ResourceStrings.GetString(23404240);
            label13.Location = new Point(num, num2);
            label13.AutoSize = true;
            num2 += height;
            panel.Controls.Add(label13);
            panel.Height = num2 + height / 2;
        }
        panel.BackColor = this.axisColor;
        panel.ForeColor = this.lineColor;
        // Both model labels are reset to lineColor first. When a model is known, the connection
        // state decides which of the two switches to gridColor; with MODEL_NONE both stay
        // lineColor.
        panel.Controls[ResourceStrings.GetString(23396403)].ForeColor = this.lineColor;
        panel.Controls[ResourceStrings.GetString(23396387)].ForeColor = this.lineColor;
        if (device.GetCurrentModel() != DeviceController.DeviceModel.MODEL_NONE)
        {
            if (device.IsConnected2())
            {
                panel.Controls[ResourceStrings.GetString(23396403)].ForeColor = this.lineColor;
                panel.Controls[ResourceStrings.GetString(23396387)].ForeColor = this.gridColor;
            }
            else
            {
                panel.Controls[ResourceStrings.GetString(23396403)].ForeColor = this.gridColor;
                panel.Controls[ResourceStrings.GetString(23396387)].ForeColor = this.lineColor;
            }
        }
        panel.Controls[ResourceStrings.GetString(23396418)].Text = ResourceStrings.GetString(23340563) + device.GetFirmwareVersion();
        panel.Controls[ResourceStrings.GetString(23396403)].Text = ResourceStrings.GetString(23396808) + DeviceController.GetModelName(device.GetDeviceModel());
        panel.Controls[ResourceStrings.GetString(23396387)].Text = ResourceStrings.GetString(23396792) + DeviceController.GetModelName(device.GetTargetModel());
        string text = string.Empty;
        string text2 = string.Empty;
        // The correction row takes its value from the mode (analyzer or dataState), not from the
        // device argument.
        if (this.autoRefresh)
        {
            text = ResourceStrings.GetString(23396759);
            text2 = ResourceStrings.GetString(23396747) + this.analyzer.GetCorrection().ToString(ResourceStrings.GetString(23383947)) + ResourceStrings.GetString(23449600);
        }
        else
        {
            text = ResourceStrings.GetString(23396732);
            text2 = ResourceStrings.GetString(23396747) + this.dataState.GetCorrection().ToString(ResourceStrings.GetString(23383947)) + ResourceStrings.GetString(23449600);
        }
        panel.Controls[ResourceStrings.GetString(23404256)].Text = text2;
        panel.Controls[ResourceStrings.GetString(23404240)].Text = text;
        // These rows exist only on leftPanel and are always read from this.analyzer. The step size
        // is multiplied by 1000 before formatting, so 0.0125 shows as 12.5.
        if (panel == this.leftPanel)
        {
            panel.Controls[ResourceStrings.GetString(23396367)].Text = ResourceStrings.GetString(23396703) + this.analyzer.GetMarkerFrequency().ToString(ResourceStrings.GetString(23383947)) + ResourceStrings.GetString(23449600);
            panel.Controls[ResourceStrings.GetString(23396852)].Text = ResourceStrings.GetString(23396672) + this.analyzer.GetBinWidth().ToString(ResourceStrings.GetString(23383947)) + ResourceStrings.GetString(23449600);
            panel.Controls[ResourceStrings.GetString(23404287)].Text = ResourceStrings.GetString(23396747) + this.analyzer.GetOffsetValue().ToString(ResourceStrings.GetString(23384057)) + ResourceStrings.GetString(23460523);
            panel.Controls[ResourceStrings.GetString(23396820)].Text = ResourceStrings.GetString(23396659) + this.analyzer.GetGainSetting().ToString().Replace(ResourceStrings.GetString(23333388), string.Empty);
            panel.Controls[ResourceStrings.GetString(23396857)].Text = ResourceStrings.GetString(23396645) + (1E+03 * this.analyzer.GetStepSize()).ToString(ResourceStrings.GetString(23383947)) + ResourceStrings.GetString(23396648);
            panel.Controls[ResourceStrings.GetString(23396846)].Text = ResourceStrings.GetString(23396638) + this.analyzer.GetMarkerLevel().ToString() + ResourceStrings.GetString(23396648);
            panel.Controls[ResourceStrings.GetString(23396802)].Text = ResourceStrings.GetString(23396610);
            // The calibration row gets one of three suffixes. With ColumnsMenuItem checked and a
            // calibration loaded, it adds a separator and the lower-cased source name, and the
            // whole text is cut to 20 characters. The other two cases each add a fixed suffix.
            if (this.ColumnsMenuItem.Checked)
            {
                if (this.analyzer.GetCalibration2().IsLoaded())
                {
                    panel.Controls[ResourceStrings.GetString(23396802)].Text += ResourceStrings.GetString(23412470);
                    panel.Controls[ResourceStrings.GetString(23396802)].Text += this.analyzer.GetCalibration2().GetSourceName().ToLower();
                    if (panel.Controls[ResourceStrings.GetString(23396802)].Text.Length > 20)
                    {
                        panel.Controls[ResourceStrings.GetString(23396802)].Text = panel.Controls[ResourceStrings.GetString(23396802)].Text.Substring(0, 20);
                    }
                }
                else
                {
                    panel.Controls[ResourceStrings.GetString(23396802)].Text += ResourceStrings.GetString(23412475);
                }
            }
            else
            {
                panel.Controls[ResourceStrings.GetString(23396802)].Text += ResourceStrings.GetString(23359909);
            }
            // Keeps leftPanel and topPanel the same width by raising the minimum size of whichever
            // panel is narrower.
            if (panel.Width < this.topPanel.Width)
            {
                panel.MinimumSize = new Size(this.topPanel.Width, panel.Height + 6);
            }
            else
            {
                this.topPanel.MinimumSize = new Size(panel.Width, this.topPanel.Height);
            }
            // The panel sits 4 pixels to the right of colorPanel when graphsReady is set and the
            // waterfall is checked, otherwise 4 pixels to the right of primaryGraph, with its top
            // level with the graph.
            if (this.graphsReady && this.IsWaterfallChecked())
            {
                panel.Left = this.colorPanel.Right + 4;
            }
            else
            {
                panel.Left = this.primaryGraph.Right + 4;
            }
            panel.Top = this.primaryGraph.Top;
            // Returning here keeps the left panel out of the rightPanel layout below.
            return;
        }
        // Any other panel is matched in width with rightPanel and placed 4 pixels to the right of
        // secondaryGraph, top-aligned with it.
        if (panel.Width < this.rightPanel.Width)
        {
            panel.MinimumSize = new Size(this.rightPanel.Width, panel.Height + 6);
        }
        else
        {
            this.rightPanel.MinimumSize = new Size(panel.Width, this.rightPanel.Height);
        }
        panel.Top = this.secondaryGraph.Top;
        panel.Left = this.secondaryGraph.Right + 4;
    }
}
