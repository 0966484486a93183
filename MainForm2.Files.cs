/*
 * Handles the playback side of the form: it loads and saves .rfe sweep files, exports traces to
 * CSV, and keeps graph titles, the amplitude axis and menu states in step with the analyzer's
 * paused and online state. File handlers share one pattern: a dialog picks a path, a core method
 * saves, loads or exports, and the chosen folder is stored in exportFolder as the next starting
 * directory. Playback state flows through ClearPlaybackData and UpdatePlaybackStatus, which read
 * analyzer.IsPaused, IsDeviceOnline and currentFileName to pick graph titles through
 * ShowPlaybackGraphs. Amplitude handlers move the analyzer's top and bottom levels, pass them to
 * TaskQueue, and then either push the limits or redraw through UpdateAmplitudeAxis, whose clamps
 * keep the bottom below the top.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ZedGraph;

public sealed partial class MainForm2 : Form
{
    #region Playback

    #region Playback functions
    /// <summary>
    /// Relabels every bar with a scaled power string while leaving its Y value unscaled. For
    /// example, a bar with Y 0.0012 keeps Y 0.0012 and gets the label "1.2mW", because
    /// ConvertPowerUnit scales a copy of Y.
    /// </summary>
    private void ApplyPowerUnitLabels(HistogramBar bars)
    {
        // GetBarCount is re-read on each pass, so the loop covers exactly the bars present when
        // each index is checked.
        for (int i = 0; i < bars.GetBarCount(); i++) {
            double y = bars[i].Y;
            // The copy is passed by ref so that only z is rescaled; y is written back unchanged as
            // the bar value.
            double z = y;
            string unitString = ConvertPowerUnit(ref z);
            bars.SetBarValue(i, y, z.ToString("F1") + unitString);
        }
    }

    /// <summary>
    /// Scales value in place to the first unit whose threshold it falls under and returns that
    /// unit's name. Each threshold is 0.5 of the next larger unit, so the scaled result stays below
    /// 500. For example, 2.5e-5 is not below 5e-7 but is below 5e-4, so it becomes 25 with "uW".
    /// Values of 0.5 or more, and NaN, fail every test and come back unchanged with the default
    /// name.
    /// </summary>
    private string ConvertPowerUnit(ref double value)
    {
        string unitName = "dBm";

        // Zero and negative values are below the first threshold, so they take the smallest unit
        // and are multiplied by 1e24.
        if (value < 5e-22)
        {
            value = value * 1e24;
            unitName = "yW";
        }
        else if (value < 5e-19)
        {
            value = value * 1e21;
            unitName = "zW";
        }
        else if (value < 5e-16)
        {
            value = value * 1e18;
            unitName = "aW";
        }
        else if (value < 5e-13)
        {
            value = value * 1e15;
            unitName = "fW";
        }
        else if (value < 5e-10)
        {
            value = value * 1e12;
            unitName = "pW";
        }
        else if (value < 5e-7)
        {
            value = value * 1e9;
            unitName = "nW";
        }
        else if (value < 5e-4)
        {
            value = value * 1e6;
            unitName = "uW";
        }
        else if (value < 0.5)
        {
            value = value * 1e3;
            unitName = "mW";
        }
        return unitName;
    }

    /// <summary>
    /// Writes one value per visible trace type into each checked channel row of mainSignal. Five
    /// menu items pick the trace types: PrintPreviewMenuItem gives Realtime, SettingsMenuItem gives
    /// Average, HelpMenuItem gives MaxPeak, ChartGridMenuItem gives MaxHold and AboutMenuItem gives
    /// Min. Any exception stops the rest of the update and is logged with the error flag set.
    /// </summary>
    private void UpdateCurveValues()
    {
        try
        {
            // Row 0 never reads trace data. Every enabled trace type gets the analyzer's minimum
            // amplitude there.
            if (channelMenuItems[0].Checked)
            {
                if (PrintPreviewMenuItem.Checked)
                {
                    mainSignal.SetValueAt(0, DeviceController.MeasurementSource.Realtime, analyzer.GetMinimumAmplitude());
                }

                if (SettingsMenuItem.Checked)
                {
                    mainSignal.SetValueAt(0, DeviceController.MeasurementSource.Average, analyzer.GetMinimumAmplitude());
                }

                if (HelpMenuItem.Checked)
                {
                    mainSignal.SetValueAt(0, DeviceController.MeasurementSource.MaxPeak, analyzer.GetMinimumAmplitude());
                }

                if (ChartGridMenuItem.Checked)
                {
                    mainSignal.SetValueAt(0, DeviceController.MeasurementSource.MaxHold, analyzer.GetMinimumAmplitude());
                }

                if (AboutMenuItem.Checked)
                {
                    mainSignal.SetValueAt(0, DeviceController.MeasurementSource.Min, analyzer.GetMinimumAmplitude());
                }
            }

            // Starts at 1 because row 0 is handled above. The index is ushort and is compared
            // against the array length.
            for (ushort index = 1; index < channelMenuItems.Length; ++index)
            {
                if (channelMenuItems[index].Checked)
                {
                    if (PrintPreviewMenuItem.Checked)
                    {
                        // Channels other than 0 use the stored trace data only when it is
                        // non-empty. Otherwise they fall back to analyzer.GetMinimumAmplitude(). Channel 0 always
                        // takes GetMinimumAmplitude().
                        if ((pointsFirst != null) && (pointsFirst.Count > 0))
                        {
                            // The row's first value is used as the X position, and the trace is
                            // interpolated there to get the level shown for that row.
                            mainSignal.SetValueAt(index, DeviceController.MeasurementSource.Realtime, pointsFirst.InterpolateX(mainSignal.GetFirstValue(index)));
                        }
                        else
                        {
                            mainSignal.SetValueAt(index, DeviceController.MeasurementSource.Realtime, analyzer.GetMinimumAmplitude());
                        }
                    }

                    if (SettingsMenuItem.Checked)
                    {
                        if ((averageData != null) && (averageData.Count > 0))
                        {
                            mainSignal.SetValueAt(index, DeviceController.MeasurementSource.Average, averageData.InterpolateX(mainSignal.GetFirstValue(index)));
                        }
                        else
                        {
                            mainSignal.SetValueAt(index, DeviceController.MeasurementSource.Average, analyzer.GetMinimumAmplitude());
                        }
                    }

                    if (HelpMenuItem.Checked)
                    {
                        if ((maxPeakData != null) && (maxPeakData.Count > 0))
                        {
                            mainSignal.SetValueAt(index, DeviceController.MeasurementSource.MaxPeak, maxPeakData.InterpolateX(mainSignal.GetFirstValue(index)));
                        }
                        else
                        {
                            mainSignal.SetValueAt(index, DeviceController.MeasurementSource.MaxPeak, analyzer.GetMinimumAmplitude());
                        }
                    }

                    if (ChartGridMenuItem.Checked)
                    {
                        if ((maxHoldData != null) && (maxHoldData.Count > 0))
                        {
                            mainSignal.SetValueAt(index, DeviceController.MeasurementSource.MaxHold, maxHoldData.InterpolateX(mainSignal.GetFirstValue(index)));
                        }
                        else
                        {
                            mainSignal.SetValueAt(index, DeviceController.MeasurementSource.MaxHold, analyzer.GetMinimumAmplitude());
                        }
                    }

                    if (AboutMenuItem.Checked)
                    {
                        if ((minData != null) && (minData.Count > 0))
                        {
                            mainSignal.SetValueAt(index, DeviceController.MeasurementSource.Min, minData.InterpolateX(mainSignal.GetFirstValue(index)));
                        }
                        else
                        {
                            mainSignal.SetValueAt(index, DeviceController.MeasurementSource.Min, analyzer.GetMinimumAmplitude());
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // The exception text, stack included, goes to the log with the error flag set. The
            // method returns normally after that.
            LogMessage("PlaybackListBoxSelect: Error=" + ex, true);
        }
    }
    /// <summary>
    /// Turns a click on either graph into a frequency entry. It snaps to the nearest plotted point
    /// when one is found; otherwise it converts the click pixel to axis coordinates. It always
    /// returns true, including after a logged exception.
    /// </summary>
    private bool HandlePointClick(ZedGraphControl graph, MouseEventArgs e)
    {
        CurveItem details;
        PointPair pointPair;
        ZedGraphControl current_graph = null;
        PointF pt = new PointF(e.X, e.Y);

        try
        {
            if (graph == primaryGraph) {
                current_graph = primaryGraph;
            } else if (graph == secondaryGraph) {
                current_graph = secondaryGraph;
            } else {
                LogMessage("HandlePointClick: Error HandlePointClickWithoutReference is referenced but the graph does not match any local graphs!", false);
            }

            int clickIndex;
            // FindNearestPoint sets details to null when no curve point is close enough, and that
            // selects the fallback branch below.
            current_graph.GraphPane.FindNearestPoint(pt, out details, out clickIndex);
            if (details != null) {
                pointPair = details[clickIndex];
            } else {
                double xValue, yValue;
                // ReverseTransform maps the pixel position back to X and Y in the pane's axis
                // units, so clicks between points still produce a value.
                current_graph.GraphPane.ReverseTransform(pt, out xValue, out yValue);
                pointPair = new PointPair(xValue, yValue);
            }
            if (graph == primaryGraph) {
                // Only X is used, formatted to two decimals, and committed to the sweep editor
                // that belongs to the clicked graph.
                generatorSweep.CommitEntry(pointPair.X.ToString("F2"));
            } else if (graph == secondaryGraph) {
                explorerSweep.CommitEntry(pointPair.X.ToString("F2"));
            }
        }
        catch (Exception err)
        {
            LogMessage(err.ToString(), true);
        }
        return true;
    }
    private void OnGraphScaleChanged(ZedGraphControl sender, ZoomState mainScale, ZoomState selScale)
    {
    }
    /// <summary>
    /// Sends the sweep range, step and RBW to the analyzer, and then resets the status text so the
    /// titles reflect the new request.
    /// </summary>
    private void SendSweepConfiguration(double sweepInitFreq, double sweepStopFreq, double sweepStepHz, double sweepRBW)
    {
        analyzer.SendSweepCommand(sweepInitFreq, sweepStopFreq, sweepStepHz, sweepRBW, 0d, 500);
        ResetStatusText();
    }
    /// <summary>
    /// Updates the status string and redraws the titles only when the stored status differs from
    /// the resource string. Repeated calls therefore cause no extra title redraws.
    /// </summary>
    private void ResetStatusText()
    {
        if (currentStatus != ResourceStrings.GetString(23459944))
        {
            currentStatus = ResourceStrings.GetString(23459944);
            ShowPlaybackGraphs();
        }
    }
    /// <summary>
    /// Resets playback to an empty state. The order matters: currentFileName is cleared before
    /// UpdatePlaybackStatus runs, so a paused cumulative title reads "offline" rather than "RFE
    /// File". The paused-only block redraws locally because live data is not refreshing the graphs
    /// at that point. The sweep index is set back to 0 last.
    /// </summary>
    private void ClearPlaybackData()
    {
        analyzer.ResetSync(false);
        if (graphsReady)
        {
            // Markers are reset only once the graphs exist, which avoids touching controls that
            // are not yet built.
            markerController.Reset();
        }
        currentFileName = string.Empty;
        UpdateButtonStatus();
        if (analyzer.IsPaused())
        {
            UpdatePlaybackStatus();
            UpdateAmplitudeAxis();
            RefreshGraphs();
            primaryGraph.Invalidate();
        }
        RefreshSurfaces();
        analyzer.OnReserved();
        configuration.SetSweepIndex(0u);
    }
    #endregion

    #region Event management
    /// <summary>
    /// When this event is activated it will show a new signal if the connection was just established
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnDeviceConnected(object sender, EventArgs e)
    {
        // Clears stored playback data on connect only when the analyzer is live and the secondary
        // trace has reached its limit. The status is refreshed either way.
        if (!analyzer.IsPaused() && analyzer.GetSecondaryTrace().IsLimitReached())
        {
            ClearPlaybackData();
            LogMessage("Device connected", false);
        }
        UpdatePlaybackStatus();
    }
    private void OnDeviceDataReceived(object sender, EventArgs e)
    {
        if (!analyzer.IsPaused()) {
            // While live, this blocks the calling thread for 50 ms before the status update.
            Thread.Sleep(50);
        }
        UpdatePlaybackStatus();
    }
    private void OnSubTabChanged(object sender, EventArgs e)
    {
        // On the graph and power channel tabs, surfaces and graph settings are refreshed only when
        // either of two menu items is checked. Every other tab always refreshes them.
        if ((mainTabs.SelectedTab == graphTab) || (mainTabs.SelectedTab == PowerChannelTab))
        {
            RefreshGraphs();
            if (ToolsRoleMenuItem.Checked || ToolsLanguageMenuItem.Checked) {
                RefreshSurfaces();
                UpdateGraphSettings();
            }
        }
        else
        {
            RefreshSurfaces();
            UpdateGraphSettings();
        }
    }
    private void RefreshSurfaces()
    {
        // Both canvases exist only after graphsReady is set, so this guard keeps early calls
        // harmless.
        if (graphsReady)
        {
            previewCanvas.RefreshSurface();
            pageCanvas.RefreshSurface();
        }
    }
    //File -> Exit
    private void OnExitClick(object sender, EventArgs e)
    {
        Close();
    }
    //Help -> About
    private void OnAboutClick(object sender, EventArgs e)
    {
        // The using block disposes the dialog after the modal ShowDialog returns. The request is
        // logged before the dialog opens.
        using (AboutDialog afrm = new AboutDialog())
        {
            TraceLog.AppendRequest(AnalyticsEvent.GET_ABOUT, string.Empty);
            afrm.ShowDialog();
        }
    }

    private void OnPrintMenuOpening(object sender, EventArgs e)
    {
        // Mirrors the translucency and grid flags of the canvas on the current tab into the menu
        // checks: pageCanvas for graphTab, previewCanvas for any other tab.
        if (graphsReady) {
            SurfaceView graph_control = null;
            if (mainTabs.SelectedTab == graphTab) {
                graph_control = pageCanvas;
            } else {
                graph_control = previewCanvas;
            }
            ContextPropertiesMenuItem.Checked = graph_control.GetTranslucent();
            ToolsDiagnosticsMenuItem.Checked = graph_control.GetShowGrid();
        }
        // The enable states below depend only on which tab is selected. They are recomputed each
        // time the menu opens, so they follow tab changes.
        HistoryBackMenuItem.Enabled = mainTabs.SelectedTab == analyzerTab || mainTabs.SelectedTab == graphTab;
        SummaryMenuItem.Enabled = mainTabs.SelectedTab == graphTab || mainTabs.SelectedTab == analyzerTab;
        ChartSaveMenuItem.Enabled = mainTabs.SelectedTab == analyzerTab || mainTabs.SelectedTab == graphTab;
        ChartTitleMenuItem.Enabled = mainTabs.SelectedTab == analyzerTab || mainTabs.SelectedTab == graphTab;
        ToolsOptionsMenuItem.Enabled = mainTabs.SelectedTab == analyzerTab || mainTabs.SelectedTab == graphTab;
        DetailMenuItem.Enabled = mainTabs.SelectedTab == graphTab;
        ToolsCalibrateMenuItem.Enabled = mainTabs.SelectedTab == graphTab;
        ReportShareMenuItem.Enabled = mainTabs.SelectedTab == graphTab;
        DataClearMenuItem.Enabled = mainTabs.SelectedTab == analyzerTab || mainTabs.SelectedTab == graphTab;
        SortAscendingMenuItem.Enabled = mainTabs.SelectedTab == graphTab;
        FilterClearMenuItem.Enabled = mainTabs.SelectedTab == graphTab;
        LogClearMenuItem.Enabled = mainTabs.SelectedTab == PageLogTab;
    }
    /// <summary>
    /// EnsureModeChecked runs first. When DataClearMenuItem is checked, channel 0 is forced checked
    /// and its row shown before the channel checks are synced. The graphs are redrawn here only
    /// while paused.
    /// </summary>
    private void OnDisplayOptionChanged(object sender, EventArgs e)
    {
        EnsureModeChecked();
        if (DataClearMenuItem.Checked)
        {
            channelMenuItems[0].Checked = true;
            mainSignal.ShowRow(0);
        }
        SyncChannelMenuChecks();
        UpdateButtonStatus();
        if (analyzer.IsPaused())
        {
            RefreshGraphs();
        }
    }
    /// <summary>
    /// Logs the on/off state of the same five trace menu items in a fixed order. Unpaused calls log
    /// them as requests and paused calls log them as responses, each tagged with a resource string.
    /// </summary>
    private void ReportTraceVisibility(bool pauseGraphs)
    {
        if (!pauseGraphs)
        {
            TraceLog.AppendRequest(PrintPreviewMenuItem.Checked ? AnalyticsEvent.GRAPH_ON : AnalyticsEvent.GRAPH_OFF, ResourceStrings.GetString(23400705));
            TraceLog.AppendRequest(SettingsMenuItem.Checked ? AnalyticsEvent.GRAPH_ON : AnalyticsEvent.GRAPH_OFF, ResourceStrings.GetString(23400712));
            TraceLog.AppendRequest(ChartGridMenuItem.Checked ? AnalyticsEvent.GRAPH_ON : AnalyticsEvent.GRAPH_OFF, ResourceStrings.GetString(23400190));
            TraceLog.AppendRequest(HelpMenuItem.Checked ? AnalyticsEvent.GRAPH_ON : AnalyticsEvent.GRAPH_OFF, ResourceStrings.GetString(23400164));
            TraceLog.AppendRequest(AboutMenuItem.Checked ? AnalyticsEvent.GRAPH_ON : AnalyticsEvent.GRAPH_OFF, ResourceStrings.GetString(23400170));
        }
        else
        {
            TraceLog.AppendResponse(PrintPreviewMenuItem.Checked ? AnalyticsEvent.GRAPH_ON : AnalyticsEvent.GRAPH_OFF, ResourceStrings.GetString(23400705));
            TraceLog.AppendResponse(SettingsMenuItem.Checked ? AnalyticsEvent.GRAPH_ON : AnalyticsEvent.GRAPH_OFF, ResourceStrings.GetString(23400712));
            TraceLog.AppendResponse(ChartGridMenuItem.Checked ? AnalyticsEvent.GRAPH_ON : AnalyticsEvent.GRAPH_OFF, ResourceStrings.GetString(23400190));
            TraceLog.AppendResponse(HelpMenuItem.Checked ? AnalyticsEvent.GRAPH_ON : AnalyticsEvent.GRAPH_OFF, ResourceStrings.GetString(23400164));
            TraceLog.AppendResponse(AboutMenuItem.Checked ? AnalyticsEvent.GRAPH_ON : AnalyticsEvent.GRAPH_OFF, ResourceStrings.GetString(23400170));
        }
    }
    //User clicks to save sweep data as RFE file
    private void OnSaveRfeClick(object sender, EventArgs e)
    {
        try
        {
            // Sets currentFileName to the default name before the dialog opens, so it holds that
            // name even when the user cancels.
            using (SaveFileDialog spctrumDialog = new SaveFileDialog())
            {
                spctrumDialog.Filter = "RFE file (.rfe)|*.rfe";
                spctrumDialog.FilterIndex = 1;
                spctrumDialog.RestoreDirectory = false;
                spctrumDialog.InitialDirectory = exportFolder;
                currentFileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.ApplicationRootPathWithDateSuffix);
                spctrumDialog.FileName = currentFileName;
                if (spctrumDialog.ShowDialog() == DialogResult.OK)
                {
                    TraceLog.AppendRequest(AnalyticsEvent.SAVE_RFE, string.Empty);
                    // UseFullTrace false makes a relative name resolve against exportFolder inside
                    // SaveRfeFile.
                    SaveRfeFile(spctrumDialog.FileName, false);

                    // The folder of the chosen file becomes the starting directory for the next
                    // dialog and is shown in FilterHeightBox.
                    exportFolder = Path.GetDirectoryName(spctrumDialog.FileName);
                    FilterHeightBox.Text = exportFolder;
                }
            }
        }
        catch (Exception ex)
        {
            // Only the exception message is shown. Exceptions caught inside SaveRfeFile never
            // reach here.
            MessageBox.Show(ex.Message);
        }
    }
    //User requests sweep export to CSV
    private void OnExportCumulativeCsvClick(object sender, EventArgs e)
    {
        try
        {
            using (SaveFileDialog sweepDialog = new SaveFileDialog())
            {
                sweepDialog.Filter = "CSV file (.csv)|*.csv";
                sweepDialog.FilterIndex = 1;
                sweepDialog.RestoreDirectory = false;
                sweepDialog.InitialDirectory = exportFolder;
                sweepDialog.FileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.ExportFileCumPowerFullPath);
                if (sweepDialog.ShowDialog() == DialogResult.OK)
                {
                    TraceLog.AppendRequest(AnalyticsEvent.SAVE_CSV_CUM, string.Empty);
                    // Relative names are resolved against exportFolder inside ExportCumulativeCsv.
                    ExportCumulativeCsv(sweepDialog.FileName);

                    exportFolder = Path.GetDirectoryName(sweepDialog.FileName);
                    FilterHeightBox.Text = exportFolder;
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }
    //User clicks to save spectrum display data as CSV file
    private void OnExportStepCsvClick(object sender, EventArgs e)
    {
        try
        {
            using (SaveFileDialog spctrumDialog = new SaveFileDialog())
            {
                spctrumDialog.Filter = "CSV file (.csv)|*.csv";
                spctrumDialog.FilterIndex = 1;
                spctrumDialog.RestoreDirectory = false;
                spctrumDialog.InitialDirectory = exportFolder;
                spctrumDialog.FileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.ExportFileStepPowerFullPath);
                if (spctrumDialog.ShowDialog() == DialogResult.OK)
                {
                    TraceLog.AppendRequest(AnalyticsEvent.SAVE_CSV, string.Empty);
                    // UseFullTrace true makes validation errors appear in a message box instead of
                    // the log.
                    ExportVisibleTrace(spctrumDialog.FileName, UseFullTrace: true);

                    exportFolder = Path.GetDirectoryName(spctrumDialog.FileName);
                    FilterHeightBox.Text = exportFolder;
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }
    //Return selected value of the corresponding CSV delimiters option
    private char GetCsvDelimiter()
    {
        // The starting value is overwritten by every branch of the switch. Index 0 gives comma, 1
        // a vertical bar, 2 a semicolon and 3 a space. Any other index, including -1 when nothing
        // is selected, gives tab.
        char csvDelimiter = '\t';

        switch (ChartTypeComboBox.SelectedIndex)
        {
            case 0:
                csvDelimiter = ',';
                break;
            case 1:
                csvDelimiter = '|';
                break;
            case 2:
                csvDelimiter = ';';
                break;
            case 3:
                csvDelimiter = ' ';
                break;
            default:
                csvDelimiter = '\t';
                break;
        }
        return csvDelimiter;
    }
    //Report file problems via exceptions
    private void ExportVisibleTrace(string fileName, bool UseFullTrace)
    {
        try
        {
            string errorString;
            bool saveOperationValid = true;
            errorString = string.Empty;

            int selectedIndex;
            PointPairList sel_dots = null;
            selectedIndex = GetActiveTraceData(ref sel_dots);
            if (selectedIndex == 0)
            {
                errorString = "You need to have at least one trace visible in the graph before exporting!";
                saveOperationValid = false;
            }
            else if (selectedIndex > 1)
            {
                errorString = "Image data export works with only one trace at a time. Hide other traces first.";
                saveOperationValid = false;
            }
            if (saveOperationValid)
            {
                // On the path that is not user-initiated, the save is logged and hasChanges is
                // cleared, which allows the next validation error to be logged once.
                if (!UseFullTrace)
                {
                    LogMessage("Saving visible traces to file " + fileName, false);
                    hasChanges = false;
                }

                // A name with no directory separator is treated as relative and placed under
                // exportFolder.
                if (fileName.IndexOf(Path.DirectorySeparatorChar) < 0) {
                    fileName = Path.Combine(exportFolder, fileName);
                }

                char csvDelimiter = GetCsvDelimiter();

                // The false argument overwrites any existing file. The using block flushes and
                // closes it even if a write throws.
                using (StreamWriter exportData = new StreamWriter(fileName, false)) {
                    foreach (PointPair pointPair in sel_dots) {
                        // The number formats for X and Y come from two resource strings, and the
                        // delimiter comes from the combo box.
                        exportData.WriteLine(pointPair.X.ToString(ResourceStrings.GetString(23461039)) + csvDelimiter.ToString() + pointPair.Y.ToString(ResourceStrings.GetString(23381727)));
                    }
                }
            }
            else
            {
                if (UseFullTrace)
                {
                    using (ConfirmDialog deviceForm = new ConfirmDialog(this))
                    {
                        MessageBox.Show(errorString, "Playback error");
                    }
                }
                else
                {
                    // hasChanges limits repeated errors to one log line until a later successful
                    // save clears the flag again.
                    if (!hasChanges)
                    {
                        LogMessage(errorString, false);
                        hasChanges = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }
    /// <summary>
    /// Recomputes menu enable states from the selected tab, the secondary trace's step count, the
    /// device page count, history size and online state. Exceptions are logged.
    /// </summary>
    private void OnFileMenuOpening(object sender, EventArgs e)
    {
        try
        {
            EditMenuItem.Enabled = analyzer.GetSecondaryTrace().GetNextVersion() > 0 && mainTabs.SelectedTab == graphTab;
            LogCopyMenuItem.Enabled = analyzer.GetSecondaryTrace().GetNextVersion() > 0 && mainTabs.SelectedTab == graphTab;
            ViewZoomMenuItem.Enabled = LogCopyMenuItem.Enabled;
            ExitMenuItem.Enabled = mainTabs.SelectedTab == graphTab;
            DataRefreshMenuItem.Enabled = deviceConnection.GetDevice().GetLimits().GetPageCount() > 0 && mainTabs.SelectedTab == PageDataTab;
            DataImportMenuItem.Enabled = mainTabs.SelectedTab == PageDataTab;
            DataExportMenuItem.Enabled = deviceConnection.GetDevice().GetLimits().GetPageCount() > 0 && mainTabs.SelectedTab == PageDataTab;
            ChartSaveMenuItem.Enabled = mainTabs.SelectedTab == graphTab || mainTabs.SelectedTab == analyzerTab;
            ChartTitleMenuItem.Enabled = mainTabs.SelectedTab == graphTab || mainTabs.SelectedTab == analyzerTab;
            ViewPrintMenuItem.Enabled = mainTabs.SelectedTab == graphTab || mainTabs.SelectedTab == analyzerTab;
            ReportRestoreMenuItem.Enabled = historyData.Count > 0;
            // Delete is also disabled while the action bar's channel index is 2.
            ReportDeleteMenuItem.Enabled = (historyData.Count > 0) && (!(actionBar.GetChannelIndex() == 2));
            ReportPublishMenuItem.Enabled = analyzer.IsDeviceOnline() && dataState.IsDeviceOnline() && analyzer.HasValidReading();
            ReportArchiveMenuItem.Enabled = analyzer.IsDeviceOnline() && dataState.IsDeviceOnline();
            // An empty MRU list hides the recent-files menu. Otherwise a single "Recent File"
            // entry is added only when the drop-down is empty, so reopening the menu adds no
            // duplicates.
            if (ObvaNiaClient.Properties.Settings.GetInstance().MRUList.Length == 0)
            {
                ToolsMenuItem.Enabled = false;
                ToolsMenuItem.Visible = false;
            }
            else
            {
                ToolsMenuItem.Enabled = true;
                ToolsMenuItem.Visible = true;
                if (ToolsMenuItem.DropDownItems.Count == 0)
                {
                    ToolStripMenuItem clickItem = new ToolStripMenuItem("Recent File");
                    clickItem.Name = ResourceStrings.GetString(23400241);
                    clickItem.Click += new EventHandler(OpenRecentFile);
                    ToolsMenuItem.DropDownItems.Add(clickItem);
                }
            }
        }
        catch (Exception err)
        {
            LogMessage(err.ToString(), true);
        }
    }
    /// <summary>
    /// The analyzer tab shows the step graph title; every other tab shows the cumulative title.
    /// </summary>
    private void ShowPlaybackGraphs() {
        if (mainTabs.SelectedTab == analyzerTab) {
            UpdateStepTitle();
        } else {
            UpdateCumulativeTitle();
        }
    }
    /// <summary>
    /// Picks the title from three cases. Paused with a file name gives "RFE File", paused without
    /// one gives "offline", and unpaused gives "Listening..." when online or "Realtime" otherwise.
    /// The status and header text are then appended on a new line.
    /// </summary>
    private void UpdateCumulativeTitle()
    {
        if (analyzer.IsPaused()) {
            if (currentFileName.Length > 0) {
                primaryGraph.GraphPane.Title.Text = " CUM dBm (RFE File) ";
            }
            else {
                primaryGraph.GraphPane.Title.Text = " CUM dBm (offline) ";
            }
        }
        else if (analyzer.IsDeviceOnline()) {
            primaryGraph.GraphPane.Title.Text = " CUM dBm (Listening...) ";
        }
        else {
            primaryGraph.GraphPane.Title.Text = " CUM dBm (Realtime) ";
        }
        primaryGraph.GraphPane.Title.Text = primaryGraph.GraphPane.Title.Text + "   " + currentStatus + Environment.NewLine + headerText;
    }
    private void UpdateStepTitle()
    {
        secondaryGraph.GraphPane.Title.Text = " STEP dBm" + currentStatus + Environment.NewLine + dataFilePath;
    }
    /// <summary>
    /// A device that is not online forces the analyzer into pause first, so the branches below
    /// never see an offline unpaused state. The else-if holds exactly when the analyzer is paused
    /// with at least one step.
    /// </summary>
    private void UpdatePlaybackStatus() {
        if (!analyzer.IsDeviceOnline())
        {
            analyzer.SetPaused(true);
        }
        configuration.UpdateState();
        if (!analyzer.IsPaused() || analyzer.GetSecondaryTrace().GetNextVersion() == 0)
        {
            StatusTimeLabel.Text = "No data loaded";
            // Clearing the name here means a later cumulative title shows "offline" rather than
            // "RFE File".
            currentFileName = string.Empty;
        }
        else if (analyzer.IsPaused() && analyzer.GetSecondaryTrace().GetNextVersion() > 0)
        {
            StatusTimeLabel.Text = "Loaded file: " + currentFileName;
        }
        ShowPlaybackGraphs();
        primaryGraph.Refresh();
    }
    /// <summary>
    /// Scales by 1000, rounds to a whole number with Math.Round's default midpoint-to-even rule,
    /// casts to int and divides back. For example, 1.23456 gives 1234.56, which rounds to 1235 and
    /// returns 1.235.
    /// </summary>
    private double RoundToThousandths(double value)
    {
        return (int)(System.Math.Round(value * 1000d)) / 1000d;
    }
    //Core function to save RFE files
    private void SaveRfeFile(string fileName, bool UseFullTrace)
    {
        try
        {
            // Relative names resolve against lastError when UseFullTrace is set and against
            // exportFolder otherwise.
            if (fileName.IndexOf(Path.DirectorySeparatorChar) < 0) {
                if (UseFullTrace) {
                    fileName = Path.Combine(lastError, fileName);
                } else {
                    fileName = Path.Combine(exportFolder, fileName);
                }
            }

            // ColumnsMenuItem.Checked is passed to SaveTrace as its second argument.
            analyzer.SaveTrace(fileName, ColumnsMenuItem.Checked);
        }
        catch (Exception ex)
        {
            // Unlike the other handlers, this shows the full exception text, stack included.
            MessageBox.Show(ex.ToString());
        }
    }
    //Core function to export cumulative data to CSV
    private void ExportCumulativeCsv(string fileName)
    {
        try
        {
            if (fileName.IndexOf(Path.DirectorySeparatorChar) < 0)
            {
                fileName = Path.Combine(exportFolder, fileName);
            }

            // With ColumnsMenuItem checked, the analyzer's calibration is passed to ExportCsv;
            // otherwise null is passed.
            if (ColumnsMenuItem.Checked)
            {
                analyzer.GetSecondaryTrace().ExportCsv(fileName, GetCsvDelimiter(), analyzer.GetCalibration2());
            }
            else
            {
                analyzer.GetSecondaryTrace().ExportCsv(fileName, GetCsvDelimiter(), null);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }
    /// <summary>
    /// Open SWEEP files function
    /// </summary>
    /// <param name="fileName"></param>
    private void LoadRfeFile(string fileName)
    {
        // The wait cursor is restored after the catch block, so it is reset whether loading
        // succeeds, fails validation or throws.
        Cursor.Current = Cursors.WaitCursor;
        if (analyzer.IsDeviceOnline())
        {
            // When a device is online, both trackers are disconnected before the file replaces
            // live data.
            explorerTracker.Disconnect();
            generatorTracker.Disconnect();
        }
        try
        {
            // Existing playback data is cleared before loading, so a failed load leaves the
            // display empty rather than mixed.
            ClearPlaybackData();
            if (analyzer.LoadSweep(fileName))  //Load new static data
            {
                // After a successful load, ColumnsMenuItem is unchecked and the mode check and
                // configuration are reloaded before the UI reads the new data.
                ColumnsMenuItem.Checked = false;
                EnsureModeChecked();
                configuration.Reload();
                UpdateButtonStatus();
                UpdateInfoPanel(leftPanel, analyzer);
                LogMessage("Loaded " + fileName + ", " + analyzer.GetSecondaryTrace().GetNextVersion().ToString() + " steps ", false);
                // The name must be set before UpdatePlaybackStatus, which shows it in the status
                // label and selects the "RFE File" title.
                currentFileName = fileName;
                UpdatePlaybackStatus();
                UpdateStatusBar();
                if (frequencyMarkers.Count > 0) {
                    // Markers are shifted by the sum of the file's offset and gain offset, and
                    // only when markers exist.
                    frequencyMarkers.ApplyOffset(analyzer.GetOffsetValue() + analyzer.GetGainOffset());
                }
                // The file's frequency range reaches the graph only through UpdateGraphRange.
                UpdateGraphRange();
                UpdateAmplitudeAxis();
                RefreshGraphs();
                UpdateGraphSettings();
                // The file is added to the MRU list only after a successful load.
                AddToRecentFiles(currentFileName);
            }
            else
            {
                using (ConfirmDialog frmDevice = new ConfirmDialog(this))
                {
                    MessageBox.Show("Error - File format not valid as RFE file");
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
        Cursor.Current = Cursors.Default;
    }
    /// <summary>
    /// Moves fileName to the front of the separator-joined MRU list. Every occurrence is removed
    /// first: with a trailing separator, with a leading separator, or alone. For example, list "A S
    /// B" plus B becomes "A" and then "B S A", where S stands for the separator. When one character
    /// or less remains, the list becomes just the file name.
    /// </summary>
    private void AddToRecentFiles(string fileName)
    {
        string separator = ResourceStrings.GetString(23382792);
        string mruList = ObvaNiaClient.Properties.Settings.GetInstance().MRUList;
        if (mruList.Contains(fileName))
        {
            mruList = mruList.Replace(fileName + separator, string.Empty);
            mruList = mruList.Replace(separator + fileName, string.Empty);
            mruList = mruList.Replace(fileName, string.Empty);
        }
        if (mruList.Length > 1)
        {
            mruList = fileName + separator + mruList;
        }
        else
        {
            mruList = fileName;
        }
        ObvaNiaClient.Properties.Settings.GetInstance().MRUList = mruList;
    }
    //User requests loading a RFE file
    private void OnLoadRfeClick(object sender, EventArgs e)
    {
        try
        {
            // Unlike save, an invalid or failed load is reported inside LoadRfeFile, and the
            // folder is still stored afterwards.
            using (OpenFileDialog sweepDialog = new OpenFileDialog()) {
                sweepDialog.Filter = "RFE file (.rfe)|*.rfe";
                sweepDialog.FilterIndex = 1;
                sweepDialog.RestoreDirectory = false;
                sweepDialog.InitialDirectory = exportFolder;
                if (sweepDialog.ShowDialog() == DialogResult.OK) {
                    TraceLog.AppendRequest(AnalyticsEvent.LOAD_RFE, string.Empty);
                    LoadRfeFile(sweepDialog.FileName);

                    exportFolder = Path.GetDirectoryName(sweepDialog.FileName);
                    FilterHeightBox.Text = exportFolder;
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    /// <summary>
    /// Attaches handlers to two of ZedGraph's built-in menu items, found by name, and adds a
    /// reference-point CSV item on the graph tab only.
    /// </summary>
    private void OnGraphContextMenuBuilding(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState context)
    {
        menuStrip.Items["clearRefPointsMenuItem"].Click += new EventHandler(OnSaveScreenshotClick);
        menuStrip.Items["zoomFitAllMenuItem"].Click += new EventHandler(OnAutoAdjustAmplitudeClick);
        if (mainTabs.SelectedTab == graphTab) {
            ToolStripMenuItem reftoCsvMenuItem = new ToolStripMenuItem();
            reftoCsvMenuItem.Name = "refPointsToCsvMenuItem";
            reftoCsvMenuItem.Text = "Save &Ref Points to CSV";
            menuStrip.Items.Add(reftoCsvMenuItem);
            reftoCsvMenuItem.Click += new EventHandler(OnRefPointsToCsvClick);
        }
    }
    /// <summary>
    /// Reuses the step CSV export, dialog included, when the graph tab is active.
    /// </summary>
    private void OnRefPointsToCsvClick(object sender, EventArgs e)
    {
        if (mainTabs.SelectedTab == graphTab) {
            OnExportStepCsvClick(null, null);
        }
    }
    protected void UpdateAmplitudeAxis()
    {
        // The clamps run in a fixed order: bottom floor, top ceiling, top floor, then bottom below
        // top. Example with GetMinimumAmplitude() -120, GetMaximumAmplitude() 10 and offset 0: bottom -130 becomes -120, top 20
        // becomes 10, top -115 becomes -110. A bottom of -105 is then at or above the top, so it
        // becomes -120.
        if (analyzer.GetAdjustedWithScale() < analyzer.GetMinimumAmplitude() + analyzer.GetOffsetValue())
        {
            analyzer.SetAdjustedWithScale(analyzer.GetMinimumAmplitude() + analyzer.GetOffsetValue());
        }

        if (analyzer.GetReferenceWithScale() >= analyzer.GetMaximumAmplitude() + analyzer.GetOffsetValue())
        {
            analyzer.SetReferenceWithScale(analyzer.GetMaximumAmplitude() + analyzer.GetOffsetValue());
        }

        if (analyzer.GetReferenceWithScale() < analyzer.GetMinimumAmplitude() + analyzer.GetOffsetValue() + 10)
        {
            analyzer.SetReferenceWithScale(analyzer.GetMinimumAmplitude() + analyzer.GetOffsetValue() + 10);
        }

        if (analyzer.GetAdjustedWithScale() >= analyzer.GetReferenceWithScale())
        {
            analyzer.SetAdjustedWithScale(analyzer.GetReferenceWithScale() - 10);
        }

        // Manual step sizes must be in effect before MajorStep and MinorStep are assigned, or the
        // assigned steps would be ignored.
        primaryGraph.GraphPane.YAxis.Scale.MajorStepAuto = false;
        primaryGraph.GraphPane.YAxis.Scale.MinorStepAuto = false;
        // Main panel:
        primaryGraph.GraphPane.YAxis.Title.Text = " Montitor Mode with RBW set to " + GetRbwText() + " kHz";
        primaryGraph.GraphPane.YAxis.MinorGrid.IsVisible = GroupByMenuItem.Checked;
        // Log mode uses a major step of 1 with an automatic minor step. Linear mode uses a major
        // step of 10, with a minor step of 5 when the span between the reference offset and
        // adjusted reference exceeds 30 and 1 otherwise.
        if (GroupByMenuItem.Checked)
        {
            primaryGraph.GraphPane.YAxis.Type = ZedGraph.AxisType.Log;
            primaryGraph.GraphPane.YAxis.Scale.MajorStep = 1;
            primaryGraph.GraphPane.YAxis.Scale.MinorStepAuto = true;
        }
        else
        {
            primaryGraph.GraphPane.YAxis.Type = ZedGraph.AxisType.Linear;
            primaryGraph.GraphPane.YAxis.Scale.MajorStep = 10;
            if (analyzer.GetReferenceOffset() - analyzer.GetAdjustedReference() > 30d) {
                primaryGraph.GraphPane.YAxis.Scale.MinorStep = 5;
            } else {
                primaryGraph.GraphPane.YAxis.Scale.MinorStep = 1;
            }
        }
        // The axis limits are the clamped dBm values converted to the selected display units.
        primaryGraph.GraphPane.YAxis.Scale.Min = ConvertToSelectedUnits(analyzer.GetAdjustedWithScale());
        primaryGraph.GraphPane.YAxis.Scale.Max = ConvertToSelectedUnits(analyzer.GetReferenceWithScale());
        primaryGraph.Refresh();
    }
    private void OnAmplitudeChanged(object sender, EventArgs e)
    {
        // When limits are pushed to TaskQueue, the local refresh is skipped so the graphs are not
        // redrawn twice.
        bool btmSpanNeeded = true;

        // in case of monitor mode synchronize with bottom span now
        if ((analyzer.IsDeviceOnline() && ReportSaveMenuItem.Checked && !ChartAxisMenuItem.Checked
                && (System.Math.Abs(analyzer.GetCorrection()) < 0.001))
            || ((System.Math.Abs(analyzer.GetStartFrequency() - TaskQueue.GetStart()) >= 0.001)
                || (System.Math.Abs(analyzer.GetBinWidth() - TaskQueue.GetSpan()) >= 0.001))) {
            // Limits are pushed in monitor mode when the correction is effectively zero, or
            // whenever the analyzer's start or bin width differs from TaskQueue's values by 0.001
            // or more. For example, start 100 against 100.0005 does not count as a difference.
            TaskQueue.PushLimits();
            btmSpanNeeded = false;
        }

        UpdateAmplitudeAxis();

        if (btmSpanNeeded) {
            RefreshGraphs();
        }
    }
    //Change graphs view
    private void OnShiftLeftHalfClick(object sender, EventArgs e)
    {
        // Moves the start down by half the current bin width, beginning from TaskQueue's start.
        // For example, start 100 with width 20 becomes 90.
        double newValue = TaskQueue.GetStart();
        newValue -= 0.5 * analyzer.GetBinWidth();
        TaskQueue.SetStart(newValue);
        UpdateGraphRange();
    }
    private void OnStepLeftClick(object sender, EventArgs e)
    {
        // Moves the analyzer's start by a tenth of the bin width. For example, start 100 with
        // width 20 becomes 98 here and 102 on a right step.
        double centerFreq = analyzer.GetStartFrequency();
        centerFreq -= (analyzer.GetBinWidth() / 10d);
        TaskQueue.SetStart(centerFreq);
        UpdateGraphRange();
    }
    private void OnStepRightClick(object sender, EventArgs e)
    {
        double centerFreq = analyzer.GetStartFrequency();
        centerFreq += (analyzer.GetBinWidth() / 10d);
        TaskQueue.SetStart(centerFreq);
        UpdateGraphRange();
    }
    private void OnZoomInClick(object sender, EventArgs e)
    {
        double currentSpan = TaskQueue.GetSpan();
        // Shrinks the span by a quarter, so 40 becomes 30. Zooming out then gives 37.5, not 40,
        // because zoom out adds a quarter of the current span.
        currentSpan = currentSpan - (currentSpan * 0.25);
        TaskQueue.SetSpan(currentSpan);
    }
    private void OnZoomOutClick(object sender, EventArgs e)
    {
        double currentSpan = TaskQueue.GetSpan();
        currentSpan = currentSpan + (currentSpan * 0.25);
        TaskQueue.SetSpan(currentSpan);
    }
    private void OnMaxSpanClick(object sender, EventArgs e)
    {
        TaskQueue.SetSpan(10000d);
    }
    private void OnMinSpanClick(object sender, EventArgs e)
    {
        TaskQueue.SetSpan(10d);
    }
    private void OnZeroSpanClick(object sender, EventArgs e)
    {
        TaskQueue.SetSpan(0);
    }
    /// <summary>
    /// Moves the top level by step and passes the bottom and top levels to TaskQueue. In monitor
    /// mode with a live device the limits are pushed and the method returns; otherwise the axis
    /// clamps and redraws locally.
    /// </summary>
    private void ShiftTopAmplitude(double step)
    {
        analyzer.SetReferenceWithScale(analyzer.GetReferenceWithScale() + step);
        TaskQueue.SetPowerLimits(analyzer.GetAdjustedWithScale(), analyzer.GetReferenceWithScale());

        if (analyzer.IsDeviceOnline() && ReportSaveMenuItem.Checked && !ChartAxisMenuItem.Checked)
        {
            TaskQueue.PushLimits();//synchronize graph first
            return; //return, otherwise double UI refresh
        }
        UpdateAmplitudeAxis();
        RefreshGraphs();
    }
    private void ShiftBottomAmplitude(double step)
    {
        // Same flow as ShiftTopAmplitude, applied to the bottom level.
        analyzer.SetAdjustedWithScale(analyzer.GetAdjustedWithScale() + step);
        TaskQueue.SetPowerLimits(analyzer.GetAdjustedWithScale(), analyzer.GetReferenceWithScale());

        if (analyzer.IsDeviceOnline() && ReportSaveMenuItem.Checked && !ChartAxisMenuItem.Checked)
        {
            TaskQueue.PushLimits(); //synchronize graph first
            return; //return, otherwise double UI refresh
        }
        UpdateAmplitudeAxis();
        RefreshGraphs();
    }
    private void OnAutoAdjustAmplitudeClick(object sender, EventArgs e)
    {
        // Starts from the device's amplitude limits in display units, and each visible trace then
        // updates the pair through GetLevelRange. reduceAmount becomes the top level and
        // increaseAmount the bottom level.
        double reduceAmount = ConvertToSelectedUnits(analyzer.GetMinimumAmplitude());
        double increaseAmount = ConvertToSelectedUnits(analyzer.GetMaximumAmplitude());

        int firstIndex, lastIndex;
        if (PrintPreviewMenuItem.Checked)
        {
            GetLevelRange(pointsFirst, ref increaseAmount, ref reduceAmount, out firstIndex, out lastIndex);
        }
        if (SettingsMenuItem.Checked)
        {
            GetLevelRange(averageData, ref increaseAmount, ref reduceAmount, out firstIndex, out lastIndex);
        }
        if (HelpMenuItem.Checked)
        {
            GetLevelRange(maxPeakData, ref increaseAmount, ref reduceAmount, out firstIndex, out lastIndex);
        }
        if (ChartGridMenuItem.Checked)
        {
            GetLevelRange(maxHoldData, ref increaseAmount, ref reduceAmount, out firstIndex, out lastIndex);
        }
        if (AboutMenuItem.Checked)
        {
            GetLevelRange(minData, ref increaseAmount, ref reduceAmount, out firstIndex, out lastIndex);
        }

        if (GroupByMenuItem.Checked)
        {
            // In log mode the top is multiplied by 11 and the bottom by 0.9.
            reduceAmount = reduceAmount + (reduceAmount * 10);
            increaseAmount = increaseAmount - (increaseAmount * 0.1);
        }
        else
        {
            // In linear mode, a range narrower than 20 is widened by 10 on each side. Then the top
            // grows by 30% of the range, and the bottom drops by 10% of the already enlarged
            // range. For example, top -40 and bottom -60 become -34 and -62.6.
            if (reduceAmount - increaseAmount < 20)
            {
                reduceAmount = reduceAmount + 10;
                increaseAmount = increaseAmount - 10;
            }

            reduceAmount = reduceAmount + ((reduceAmount - increaseAmount) * 0.3);
            increaseAmount = increaseAmount - ((reduceAmount - increaseAmount) * 0.1);
        }

        analyzer.SetReferenceWithScale(ConvertToDbm(reduceAmount));
        analyzer.SetAdjustedWithScale(ConvertToDbm(increaseAmount));
        TaskQueue.SetPowerLimits(analyzer.GetAdjustedWithScale(), analyzer.GetReferenceWithScale());

        if (analyzer.IsDeviceOnline() && ReportSaveMenuItem.Checked && !ChartAxisMenuItem.Checked)
        {
            TaskQueue.PushLimits();//synchronize graph first
        }
        // Zooming out clears user zoom, so the new limits set through UpdateAmplitudeAxis, which
        // also applies the clamps, become the visible scale.
        primaryGraph.ZoomOutAll(primaryGraph.GraphPane);
        UpdateAmplitudeAxis();
        RefreshGraphs();
    }
    private void OnTopUpClick(object sender, EventArgs e)
    {
        ShiftTopAmplitude(5);
    }
    private void OnTopDownClick(object sender, EventArgs e)
    {
        ShiftTopAmplitude(-5);
    }
    private void OnBottomUpClick(object sender, EventArgs e)
    {
        ShiftBottomAmplitude(5);
    }
    private void OnCenterOnNoiseClick(object sender, EventArgs e)
    {
        // A noise floor of zero or below is ignored.
        if (analyzer.GetNoiseFloor() > 0d)
        {
            TaskQueue.SetCenter(analyzer.GetNoiseFloor());
        }
    }
    /// <summary>
    /// Hides the panel, halves its size and then restores it. The size changes force the panel to
    /// lay out and repaint again at its own size. This happens only when the graphs are ready and
    /// pageCanvas exists.
    /// </summary>
    private void ShowWaterfallGraphs()
    {
        if (graphsReady)
        {
            if (pageCanvas != null)
            {
                colorPanel.Visible = false;
                Size origSizeRF = colorPanel.Size;
                colorPanel.Size = new Size(origSizeRF.Width / 2, origSizeRF.Height / 2);
                colorPanel.Size = origSizeRF;
                colorPanel.Visible = true;
            }
        }
    }
    /// <summary>
    /// Uses the same hide, resize and restore sequence as ShowWaterfallGraphs, applied to the
    /// preview canvas host.
    /// </summary>
    private void ShowPreviewGraphs()
    {
        if (graphsReady)
        {
            if (previewCanvas != null)
            {
                previewCanvasHost.Visible = false;
                Size origSizeRF = previewCanvasHost.Size;
                previewCanvasHost.Size = new Size(origSizeRF.Width / 2, origSizeRF.Height / 2);
                previewCanvasHost.Size = origSizeRF;
                previewCanvasHost.Visible = true;
            }
        }
    }
    private void OnClearConsoleClick(object sender, EventArgs e)
    {
        // Replaces the whole log with the header line.
        LogTextBox.Text = "Debug Console" + Environment.NewLine;
    }
    //User manually presses Reset buffer
    private void OnResetBufferClick(object sender, EventArgs e)
    {
        using (ConfirmDialog frmDevice = new ConfirmDialog(this))
        {
            // Nothing changes unless the user answers Yes.
            if (DialogResult.Yes == MessageBox.Show("Are you sure you want to clear all saved data so far?", "Playback", MessageBoxButtons.YesNo)){
                TraceLog.AppendRequest(AnalyticsEvent.RESET_BUFFER, string.Empty);
                // On the data tab, the device buffers are reset, the output path is cleared and
                // the buffer count is set to 0. On any other tab, only playback data is cleared.
                if (mainTabs.SelectedTab == PageDataTab)
                {
                    analyzer.RestartDevice();
                    dataState.RestartDevice();
                    outputPath = string.Empty;
                    bufferManager.SetCount(0);
                    MessageBox.Show(ResourceStrings.GetString(23399823));
                }
                else
                {
                    //reset spectrum
                    ClearPlaybackData();
                    MessageBox.Show("All paused entries cleared!");
                }
            }
        }
    }
    /// <summary>
    /// It resizes graphs and refreshes data windows
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnFormLayout(object sender, LayoutEventArgs e)
    {
        UpdateLayout();
        ResizeWaterfallCanvas();
    }
    //Results graph canvas resize event
    private void OnTabsResized(object sender, EventArgs e)
    {
        // Work runs only when the tab client size actually changed. The new size is stored last so
        // the next event compares against it.
        if ((lastClientSize.Width != mainTabs.ClientSize.Width) || (lastClientSize.Height != mainTabs.ClientSize.Height))
        {
            mainTabs.Refresh();

            if (graphsReady) {
                // A failure while refreshing the preview host is logged and does not stop the data
                // panel refresh or the size update.
                try {
                    previewCanvasHost.Refresh();
                } catch (Exception err) {
                    LogMessage(err.ToString(), true);
                }
            }
            DataPanel.Refresh();
            lastClientSize = mainTabs.ClientSize;
        }
    }
    private void OnLegendUncheck(object sender, EventArgs e)
    {
        // Unchecking the legend item is followed by a layout pass so the chart area can reflow.
        ChartLegendMenuItem.Checked = false;
        UpdateLayout();
    }
    #endregion
    #endregion
}
