using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZedGraph;
using Label = System.Windows.Forms.Label;

public sealed partial class MainForm2 : Form
{
    /// <summary>
    /// Load handler: reads the settings and the preset and channel files, builds the spectrum
    /// graph, the tracking graph and the info and port panels, starts the refresh timer and the
    /// update worker, closes the splash and opens the file named on the command line.
    /// </summary>
    private void OnFormLoad(object sender, EventArgs e)
    {
        try
        {
            LoadSettings();
            BuildSpectrumGraph();
            BuildTrackingGraph();
            CreateInfoPanels();
            LayoutControls();
            // The side buttons stack under AlertResetButton in UpdateLayout: span presets, then
            // frequency steps and zoom, then the amplitude buttons.
            buttonArray = new Button[] { AlertResetButton, AlertApplyButton, AlertCancelButton, AlertDownButton, AlertEditButton, AlertRemoveButton, AlertAddButton, AlertUpButton, AlertTestButton, AlertEnableButton, AlertCopyButton, AlertHelpButton, AlertDisableButton, AlertSnoozeButton, AlertPasteButton };
            primaryGraph.ZoomEvent += new ZedGraphControl.ZoomEventHandler(OnGraphScaleChanged);
            primaryGraph.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(AddChartMenuItems);
            primaryGraph.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(OnGraphContextMenuBuilding);
            RebuildRecentFilesMenu(this, EventArgs.Empty);
            LoadRecord(currentStatus, true);
            // Loading is done: from here on UpdateLayout lays the window out.
            isBusy = true;
            UpdateLayout();
            RefreshTimer.Enabled = true;
            StartWorker();
        }
        catch (Exception ex)
        {
            LogMessage(ex.ToString(), false);
        }
        if (Session != null)
        {
            Session.Close();
            Session = null;
        }
        if (!string.IsNullOrEmpty(sourcePath))
        {
            LoadRfeFile(sourcePath);
        }
    }

    /// <summary>
    /// Adds the two chart menu items that OnGraphContextMenuBuilding joins to the screenshot and
    /// the amplitude fit; ZedGraph's own menu doesn't have them.
    /// </summary>
    private void AddChartMenuItems(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState context)
    {
        menuStrip.Items.Add(new ToolStripMenuItem("Save Screenshot...") { Name = "clearRefPointsMenuItem" });
        menuStrip.Items.Add(new ToolStripMenuItem("Fit Amplitude") { Name = "zoomFitAllMenuItem" });
    }

    /// <summary>
    /// Points the folders at the user's data and documents folders and reads the preset and
    /// channel data sets; a missing file is created with the default schema.
    /// </summary>
    private void LoadSettings()
    {
        string dataFolder = Application.LocalUserAppDataPath;
        lastMessage = dataFolder;
        lastError = dataFolder;
        exportFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        FilterHeightBox.Text = exportFolder;
        exportPath = Path.Combine(dataFolder, "Presets.xml");
        lastStatus = Path.Combine(dataFolder, "Channels.xml");
        cacheDataSet = new DataSet();
        exportDataSet = new DataSet();
        if (File.Exists(exportPath))
            cacheDataSet.ReadXml(exportPath, XmlReadMode.ReadSchema);
        else
            SaveDataTable();
        if (File.Exists(lastStatus))
            exportDataSet.ReadXml(lastStatus, XmlReadMode.ReadSchema);
        else
            ExportDataSetSchema();
        RefreshPresetList();
    }

    /// <summary>
    /// The spectrum graph of the graph tab: one curve per trace, the Wi-Fi channel bars, the ten
    /// channel slots, the limit lines, the marker set and the peak and alarm texts.
    /// </summary>
    private void BuildSpectrumGraph()
    {
        graphTab.Controls.Add(primaryGraph);
        primaryGraph.Location = new Point(6, 40);
        primaryGraph.Size = new Size(600, 400);
        primaryGraph.IsShowPointValues = true;
        primaryGraph.IsEnableHPan = true;
        primaryGraph.PanModifierKeys = Keys.Shift;
        GraphPane pane = primaryGraph.GraphPane;
        pointsFirst = new PointPairList();
        averageData = new PointPairList();
        maxPeakData = new PointPairList();
        minData = new PointPairList();
        maxHoldData = new PointPairList();
        pointsSixth = new PointPairList();
        pointsSeventh = new PointPairList();
        pointsEighth = new PointPairList();
        curveMax = pane.AddCurve(ResourceStrings.GetString(23395698), pointsFirst, Color.Blue, SymbolType.None);
        curveTotal = pane.AddCurve(ResourceStrings.GetString(23395683), averageData, Color.DarkGreen, SymbolType.None);
        curveAverage = pane.AddCurve(ResourceStrings.GetString(23395669), maxPeakData, Color.Red, SymbolType.None);
        curveMin = pane.AddCurve(ResourceStrings.GetString(23395654), minData, Color.DarkMagenta, SymbolType.None);
        curveLow = pane.AddCurve(ResourceStrings.GetString(23395656), maxHoldData, Color.Brown, SymbolType.None);
        seriesLeft = new HistogramBar(ResourceStrings.GetString(23403526), maxPeakData, Color.Red);
        seriesRight = new HistogramBar(ResourceStrings.GetString(23403526), pointsSixth, Color.DarkGreen);
        seriesUpper = new HistogramBar(ResourceStrings.GetString(23403526), pointsSeventh, Color.Blue);
        seriesLower = new HistogramBar(ResourceStrings.GetString(23403526), pointsEighth, Color.DarkViolet);
        pane.CurveList.Add(seriesLeft);
        pane.CurveList.Add(seriesRight);
        pane.CurveList.Add(seriesUpper);
        pane.CurveList.Add(seriesLower);
        for (int i = 0; i < channelSlots.Length; i++)
        {
            channelSlots[i] = new HistogramBar(ResourceStrings.GetString(23460623) + (i + 1).ToString(), new PointPairList(), Color.LightGray, FillType.Solid);
            pane.CurveList.Add(channelSlots[i]);
        }
        labelStart = new FrequencyMarkerList();
        labelEnd = new FrequencyMarkerList();
        frequencyMarkers = new FrequencyMarkerList();
        labelTrough = new FrequencyMarkerList();
        curveOpen = pane.AddCurve(ResourceStrings.GetString(23401218), labelStart, Color.Red, SymbolType.None);
        curveClose = pane.AddCurve(ResourceStrings.GetString(23403541), labelEnd, Color.Red, SymbolType.None);
        curveMarkers = pane.AddCurve(ResourceStrings.GetString(23401218), frequencyMarkers, Color.DarkOrange, SymbolType.None);
        graphSettings = new WifiChannelTable();
        peakLabel = new TextObj(string.Empty, 0.01, 0.02, CoordType.ChartFraction, AlignH.Left, AlignV.Top);
        peakLabel.FontSpec.Border.IsVisible = false;
        pane.GraphObjList.Add(peakLabel);
        overlayLabel = new TextObj(string.Empty, 0.99, 0.02, CoordType.ChartFraction, AlignH.Right, AlignV.Top);
        overlayLabel.FontSpec.Border.IsVisible = false;
        overlayLabel.IsVisible = false;
        pane.GraphObjList.Add(overlayLabel);
        pane.XAxis.Title.Text = ResourceStrings.GetString(23403947);
        pane.XAxis.MajorGrid.IsVisible = true;
        pane.YAxis.MajorGrid.IsVisible = true;
        mainSignal.AddCurvesTo(pane);
    }

    /// <summary>
    /// Enables the menu items and buttons that depend on the devices and the loaded data, with the
    /// same rules the menus apply when they open.
    /// </summary>
    private void UpdateButtonStatus()
    {
        if (analyzer == null || dataState == null || primaryGraph == null)
            return;
        OnFileMenuOpening(this, EventArgs.Empty);
        OnPrintMenuOpening(this, EventArgs.Empty);
        RefreshControlStates(this, EventArgs.Empty);
        UpdateStatusBar();
    }

    /// <summary>
    /// The port panels follow the devices' connection state.
    /// </summary>
    private void UpdatePortControls()
    {
        explorerTracker.UpdateControls();
        generatorTracker.UpdateControls();
    }

    /// <summary>
    /// Online or offline text, and the loaded file when paused on one.
    /// </summary>
    private void UpdateStatusBar()
    {
        if (analyzer.IsDeviceOnline())
            StatusMessageLabel.Text = ResourceStrings.GetString(23400694);
        else
            StatusMessageLabel.Text = ResourceStrings.GetString(23400678);
    }

    private void RefreshDisplay()
    {
        UpdateButtonStatus();
        RefreshGraphs();
        RefreshSurfaces();
    }

    /// <summary>
    /// The side info panel sits right of the spectrum graph, the tracking one right of the
    /// tracking graph.
    /// </summary>
    private void UpdateSidePanels()
    {
        topPanel.Location = new Point(primaryGraph.Right + 4, primaryGraph.Top);
        leftPanel.Location = new Point(primaryGraph.Right + 4, topPanel.Bottom + 4);
        rightPanel.Location = new Point(secondaryGraph.Right + 4, secondaryGraph.Top);
        bottomPanel.Location = new Point(secondaryGraph.Right + 4, rightPanel.Bottom + 4);
    }

    /// <summary>
    /// Redraws the marker rows of both marker sets on their graphs.
    /// </summary>
    private void RefreshMarkers()
    {
        primaryGraph.Invalidate();
        secondaryGraph.Invalidate();
    }

    /// <summary>
    /// Fills the tracking graph from the tracking samples the analyzer keeps: the newest one as
    /// the realtime curve and the average of all of them, then redraws.
    /// </summary>
    private void RefreshTrackingView()
    {
        pointsNinth.Clear();
        historyData.Clear();
        SampleHistory trace = analyzer.GetPrimaryTrace();
        if (trace.GetNextVersion() > 0u)
        {
            Sample newest = trace.GetSample(trace.GetNextVersion() - 1u);
            Sample average = trace.AverageOver(0u, trace.GetNextVersion() - 1u);
            for (ushort i = 0; i < newest.GetPointCount(); i++)
            {
                pointsNinth.Add(newest.GetFrequencyMhz(i), newest.GetAmplitude(i));
                historyData.Add(average.GetFrequencyMhz(i), average.GetAmplitude(i));
            }
        }
        secondaryGraph.AxisChange();
        secondaryGraph.Refresh();
    }

    /// <summary>
    /// Applies the channel menu of the selected tab to its marker set and redraws the graph.
    /// </summary>
    private void UpdateGraphTabSettings()
    {
        UpdateChannelMenu(mainTabs.SelectedTab == analyzerTab);
        SyncChannelMenuChecks();
        RefreshMarkers();
    }

    /// <summary>
    /// Fits the tracking graph's X axis to the generator's sweep; with restoreScale the Y axis
    /// goes back to automatic too.
    /// </summary>
    private void UpdateTrackingAxis(bool restoreScale)
    {
        GraphPane pane = secondaryGraph.GraphPane;
        pane.XAxis.Scale.Min = chartRefresher2.GetStartFrequency();
        pane.XAxis.Scale.Max = chartRefresher2.GetStopFrequency();
        if (restoreScale)
        {
            pane.YAxis.Scale.MinAuto = true;
            pane.YAxis.Scale.MaxAuto = true;
        }
        RefreshTrackingView();
    }

    /// <summary>
    /// Empties the traces and channel readings before a new measurement.
    /// </summary>
    private void ClearMeasurements()
    {
        pointsFirst.Clear();
        averageData.Clear();
        maxPeakData.Clear();
        minData.Clear();
        maxHoldData.Clear();
        graphSettings.ClearReadings();
    }

    /// <summary>
    /// The waterfall canvases take the hold mode and theme of their menus and are redrawn.
    /// </summary>
    private void RefreshWaterfallOptions()
    {
        if (!graphsReady)
            return;
        RefreshMenuChecks();
        ShowWaterfallGraphs();
        ShowPreviewGraphs();
        RefreshSurfaces();
    }

    /// <summary>
    /// Leaving sniffer mode puts the analyzer back on its sweep.
    /// </summary>
    private void LeaveSnifferMode()
    {
        analyzer.StopSniffing();
        OnAmplitudeChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Before a settings file is opened the live refresh stops, so the loaded values are not
    /// overwritten by a sweep.
    /// </summary>
    private void PrepareFileOpen()
    {
        analyzer.SetPaused(true);
        ClearPlaybackData();
    }

    /// <summary>
    /// Switching between the main and the expansion module clears the sweeps of the other one.
    /// </summary>
    private void PrepareModuleSwitch()
    {
        ClearPlaybackData();
        ClearMeasurements();
    }

    /// <summary>
    /// Sends the sweep range and amplitude scale of the frequency panel to the analyzer.
    /// </summary>
    private void OnSendConfiguration(object sender, EventArgs e)
    {
        SendSweepConfiguration(TaskQueue.GetStart(), TaskQueue.GetStart() + TaskQueue.GetSpan(), analyzer.GetReferenceWithScale(), analyzer.GetAdjustedWithScale());
    }

    /// <summary>
    /// Stops the generator tracking that SendInit started.
    /// </summary>
    private void OnTrackingStopClick(object sender, EventArgs e)
    {
        analyzer.SendStop();
        dataState.SendTrackingOff();
    }

    /// <summary>
    /// After a settings file: the device offsets go to the markers' owner and the graphs.
    /// </summary>
    private void ApplyDeviceSettings()
    {
        UpdateAmplitudeAxis();
        UpdateGraphRange();
        RefreshGraphs();
    }

    /// <summary>
    /// Saves the program settings: recent files, folders and custom commands.
    /// </summary>
    private void SaveSettings()
    {
        ObvaNiaClient.Properties.Settings.GetInstance().Save();
    }

    /// <summary>
    /// The log file goes to the data folder, created when missing.
    /// </summary>
    private void EnsureLogFolder()
    {
        if (string.IsNullOrEmpty(lastMessage))
            lastMessage = Application.LocalUserAppDataPath;
        Directory.CreateDirectory(lastMessage);
    }

    /// <summary>
    /// The tracking trace as text, one point a line.
    /// </summary>
    private void SaveRecordData(string fileName)
    {
        char delimiter = GetCsvDelimiter();
        using (StreamWriter writer = new StreamWriter(fileName, false))
        {
            foreach (PointPair point in historyData)
                writer.WriteLine(point.X.ToString(ResourceStrings.GetString(23461039)) + delimiter + point.Y.ToString(ResourceStrings.GetString(23381727)));
        }
    }

    /// <summary>
    /// Redraws the ten channel slots from the channel data after they were edited.
    /// </summary>
    private void RefreshDataSlots()
    {
        dataSink.LoadChannelPanes();
        primaryGraph.Refresh();
    }

    /// <summary>
    /// The calibrated view shows the corrected sweeps; the menu item is a check box.
    /// </summary>
    private void UpdateCellsView()
    {
        RefreshGraphs();
        UpdateGraphSettings();
    }

    /// <summary>
    /// The preset names of the preset table, in the toolbar's combo box.
    /// </summary>
    private void RefreshPresetList()
    {
        ToolbarComboBox.Items.Clear();
        DataTable table = cacheDataSet.Tables[ResourceStrings.GetString(23460642)];
        if (table == null)
            return;
        foreach (DataRow row in table.Rows)
            ToolbarComboBox.Items.Add(row[ResourceStrings.GetString(23373310)].ToString());
    }

    /// <summary>
    /// Removes the named preset from the preset table and saves the table.
    /// </summary>
    private void DeletePresetRecord(string name)
    {
        DataTable table = cacheDataSet.Tables[ResourceStrings.GetString(23460642)];
        if (table == null)
            return;
        foreach (DataRow row in table.Select(ResourceStrings.GetString(23460636) + name.Replace("'", "''") + ResourceStrings.GetString(23370254)))
            row.Delete();
        table.AcceptChanges();
        cacheDataSet.WriteXml(exportPath, XmlWriteMode.WriteSchema);
    }

    /// <summary>
    /// The analyzer's resolution bandwidth in kHz: one sweep step.
    /// </summary>
    private string GetRbwText()
    {
        return (analyzer.GetStepSize() * 1000d).ToString(ResourceStrings.GetString(23383947));
    }

    private void OnUngroupClick(object sender, EventArgs e)
    {
        // The alarm plays only while this item is checked; unchecking silences it at once.
        if (!UngroupMenuItem.Checked)
            StopAlarm();
    }

    private void OnViewPrintMenuItemClick(object sender, EventArgs e)
    {
        ChartPrintDialog.Document = ChartPrintDocument;
        if (ChartPrintDialog.ShowDialog(this) == DialogResult.OK)
            ChartPrintDocument.Print();
    }

    private void OnChartTitleMenuItemClick(object sender, EventArgs e)
    {
        ChartPreviewDialog.ShowDialog(this);
    }

    private void OnChartAxisMenuItemClick(object sender, EventArgs e)
    {
        // The item keeps the graph's scale from following the device; its check mark is read by
        // the amplitude and sweep handlers.
        OnAmplitudeChanged(sender, e);
    }

    /// <summary>
    /// The View menu's amplitude and frequency items, the same jobs as the side buttons: the top
    /// level, the bottom level, the span, and the start frequency.
    /// </summary>
    private void OnHistoryForwardOptionClick(object sender, EventArgs e)
    {
        if (sender == FilterAddMenuItem)
            OnTopUpClick(sender, e);
        else
            OnTopDownClick(sender, e);
    }

    private void OnNavigateOptionClick(object sender, EventArgs e)
    {
        if (sender == BookmarkAddMenuItem)
            OnBottomUpClick(sender, e);
        else
            ShiftBottomAmplitude(-5d);
    }

    private void OnNavigateFirstOptionClick(object sender, EventArgs e)
    {
        if (sender == BookmarkListMenuItem)
            OnZoomInClick(sender, e);
        else
            OnZoomOutClick(sender, e);
    }

    /// <summary>
    /// Lowers min to the list's lowest level and raises max to its highest, and gives the indexes
    /// of those points (-1 when the list does not change the bound).
    /// </summary>
    private static void GetLevelRange(PointPairList points, ref double min, ref double max, out int minIndex, out int maxIndex)
    {
        minIndex = -1;
        maxIndex = -1;
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i].Y < min)
            {
                min = points[i].Y;
                minIndex = i;
            }
            if (points[i].Y > max)
            {
                max = points[i].Y;
                maxIndex = i;
            }
        }
    }
}
