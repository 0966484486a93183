/*
 * Builds and wires the main form's option-strip controls, lays them out in one table row, and
 * handles the preset, recent-file, print and colour-theme actions. InitializeControls sets names,
 * defaults and event handlers on each control. LayoutControls then places them in
 * OptionButtonLayout, binds each one to the analyzer and/or dataState objects, and sizes them all
 * to TaskQueue's height. Presets and themes share form fields (isEnabled, isDirty, isVisible,
 * isActive, lineWidth, gridDashStyle): SaveDataTable writes them into the default preset row, and
 * ApplyColorTheme passes them to the primary graph pane. ApplyColorTheme also sets the lineColor,
 * fillColor, gridColor and axisColor fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using ZedGraph;
using NativeSetting = ObvaNiaClient.Properties.Settings;

public sealed partial class MainForm2 : Form
{
    #region Initialization ******************

    /// <summary>
    /// Only sets properties and subscribes handlers; nothing is parented or bound here.
    /// LayoutControls later adds these controls to OptionButtonLayout and binds them. Every control
    /// gets Location (0,0) because the table layout positions its children. Several controls route
    /// their error events to the same OnLogMessage handler.
    /// </summary>
    private void InitializeControls()
    {
        generatorSweep.AutoSize = true;
        generatorSweep.Location = new Point(0, 0);
        generatorSweep.Name = ResourceStrings.GetString(23453889);
        // Handlers are attached through the control's own Add… methods, not through C# event
        // syntax.
        generatorSweep.AddPageChanged(new EventHandler(OnUnusedD));
        generatorSweep.AddValuesChanged(new EventHandler(OnStopSweepClick));
        generatorSweep.AddErrorRaised(new EventHandler(OnLogMessage));

        explorerSweep.AutoSize = true;
        explorerSweep.Location = new Point(0, 0);
        explorerSweep.Name = ResourceStrings.GetString(23453860);
        // The empty lambda subscribes to page changes without doing anything.
        explorerSweep.AddPageChanged(new EventHandler((sender, e) => { }));
        explorerSweep.AddValuesChanged(new EventHandler(OnStartSweepClick));
        explorerSweep.AddErrorRaised(new EventHandler(OnLogMessage));

        logger.AutoSize = true;
        logger.Location = new Point(0, 0);
        logger.Name = ResourceStrings.GetString(23453830);
        logger.AddValueChanged(new EventHandler(OnReportClick));
        logger.AddSelectionChanged(new EventHandler(OnStopTrack));
        logger.AddApplied(new EventHandler(OnToolbarClick));
        logger.AddErrorRaised(new EventHandler(OnLogMessage));

        cache.AutoSize = true;
        // All ten left/right options (1 to 5 on each side) are switched off, in no particular
        // order. Only the option-changed handler reacts to later changes.
        cache.SetRightOption2(false);
        cache.SetLeftOption5(false);
        cache.SetLeftOption1(false);
        cache.Location = new Point(0, 0);
        cache.SetRightOption4(false);
        cache.SetRightOption3(false);
        cache.SetRightOption5(false);
        cache.Name = ResourceStrings.GetString(23453820);
        cache.SetRightOption1(false);
        cache.SetLeftOption4(false);
        cache.SetLeftOption2(false);
        cache.SetLeftOption3(false);
        cache.AddOptionChangedHandler(new EventHandler(OnMenuSelected));

        configuration.AutoSize = true;
        configuration.Location = new Point(0, 0);
        configuration.Name = ResourceStrings.GetString(23453787);
        configuration.AddLiveSelected(new EventHandler(OnDeviceConnected));
        configuration.AddPositionChanged(new EventHandler(OnDeviceDataReceived));
        configuration.AddRefreshRequested(new EventHandler(OnSubTabChanged));

        TaskQueue.AutoSize = true;
        // Initial centre, span and start values are set before the Applied handler is attached, so
        // these setup calls come before any handler is subscribed.
        TaskQueue.SetCenter(2435d);
        TaskQueue.SetSpan(0d);
        TaskQueue.SetStart(2433d);
        TaskQueue.Margin = new Padding(4, 0, 0, 0);
        TaskQueue.Location = new Point(0, 0);
        TaskQueue.Name = ResourceStrings.GetString(23453752);
        TaskQueue.AddApplied(new EventHandler(OnAmplitudeChanged));
        TaskQueue.AddError(new EventHandler(OnLogMessage));

        actionBar.AutoSize = true;
        actionBar.Location = new Point(0, 0);
        actionBar.Margin = new Padding(4, 0, 0, 0);
        actionBar.Name = ResourceStrings.GetString(23453697);
        actionBar.TabIndex = 63;
        // Value-change handler for the action bar. It resets tracking state, then reconfigures the
        // analyzer with the bar's count and pushes chartRefresher2's settings to the device. It
        // starts sniffing with analyzer parented to dataState. Finally it snaps the stop frequency
        // and rescales the secondary graph. The wait cursor covers the whole sequence.
        actionBar.AddValueChanged(new EventHandler((sender, e) =>
        {
            retryCount = 0;
            Cursor.Current = Cursors.WaitCursor;
            chartTitle = string.Empty;
            UpdateGraphRange();
            ClearTrackingData();
            ShowHintLabel();
            // The point count comes from the action bar before chartRefresher2 pushes its settings
            // to the device and sniffing starts.
            analyzer.SetPointCount(actionBar.GetCount());
            chartRefresher2.PushToDevice();
            logger.CommitValue();
            // analyzer gets dataState as parent before StartSniffing, so sniffing starts with that
            // link already in place.
            analyzer.SetParent(dataState);
            analyzer.StartSniffing(true);
            UpdateButtonStatus();
            RefreshTrackingLabel();
            UpdateTrackingStatus();
            double start = chartRefresher2.GetStartFrequency();
            double step = chartRefresher2.GetPointCount();
            // Snaps the stop frequency so that the span divided by GetPointCount is truncated to
            // three decimals, then multiplies the result back. Example: start 100, stop 200, count
            // 3: 100/3 = 33.333…, times 1000 truncates to 33333, giving 33.333, times 3 = 99.999.
            // The new stop is 199.999. Truncation only moves stop toward start, never past the old
            // value.
            chartRefresher2.SetStopFrequency(start + Math.Truncate((chartRefresher2.GetStopFrequency() - start) / step * 1000d) / 1000d * step);
            // dataState's mid threshold takes the snapped stop, which must be written back first;
            // otherwise the secondary X axis and the threshold would disagree.
            dataState.SetThresholdMid(chartRefresher2.GetStopFrequency());
            secondaryGraph.GraphPane.XAxis.Scale.Min = dataState.GetThresholdLow();
            secondaryGraph.GraphPane.XAxis.Scale.Max = chartRefresher2.GetStopFrequency();
            // AxisChange recomputes the ZedGraph scale after the min/max change; Refresh then
            // repaints with the new range.
            secondaryGraph.AxisChange();
            secondaryGraph.Refresh();
            Cursor.Current = Cursors.Default;
        }));
        actionBar.AddCheckedChanged(new EventHandler(OnExportSeries));
        actionBar.AddAccepted(new EventHandler(OnEraseSweep));
        actionBar.AddCancelled(new EventHandler(OnTrackingTabShown));

        router.AutoSize = true;
        router.Location = new Point(0, 0);
        router.Name = ResourceStrings.GetString(23454176);
        router.TabIndex = 51;
        router.AddSettingChanged(new EventHandler(OnMarkerTimeStamp));
        router.AddLogMessage(new EventHandler(OnLogMessage));
        router.AddItemAdded(new EventHandler(SaveCustomCommand));

        chartRefresher2.AutoSize = true;
        chartRefresher2.Location = new Point(0, 0);
        chartRefresher2.Name = ResourceStrings.GetString(23454149);
        chartRefresher2.TabIndex = 63;
        chartRefresher2.AddValueChanged(new EventHandler(OnStartTracking));
        chartRefresher2.AddApplied(new EventHandler(OnResetTrack));
        // Three separate handlers are registered on the Limited event: a full view refresh and the
        // two redraw handlers.
        chartRefresher2.AddLimited(new EventHandler((sender, e) => RefreshAllViews()));
        chartRefresher2.AddLimited(new EventHandler(OnRedrawA));
        chartRefresher2.AddLimited(new EventHandler(OnRedrawB));
        chartRefresher2.AddErrorRaised(new EventHandler(OnLogMessage));

        calibrationControl.AutoSize = true;
        calibrationControl.Location = new Point(0, 0);
        // Same resource name id as chartRefresher2 above.
        calibrationControl.Name = ResourceStrings.GetString(23454149);
        calibrationControl.TabIndex = 64;
        calibrationControl.AddApplied(new EventHandler(OnRestartTracking));
        calibrationControl.AddCleared(new EventHandler(OnResetTrack));
        calibrationControl.AddError(new EventHandler(OnLogMessage));

        // bufferManager has no AutoSize and a fixed 387×116 size. ArrangeControl later keeps the
        // 387 width but replaces the height with TaskQueue's height.
        bufferManager.Location = new Point(400, 0);
        bufferManager.Name = ResourceStrings.GetString(23454116);
        bufferManager.Size = new Size(387, 116);
        bufferManager.TabIndex = 57;
        // When the frame rate changes, the waterfall canvas is resized first, then the data tab is
        // invalidated so it repaints at the new size.
        bufferManager.AddFrameRateChanged(new EventHandler((sender, e) =>
        {
            ResizeWaterfallCanvas();
            PageDataTab.Invalidate();
        }));
        bufferManager.AddCaptureToggled(new EventHandler(OnLayoutRefreshRequest));
        bufferManager.AddShowCursorChanged(new EventHandler(OnPanelResize));
        bufferManager.AddResetRequested(new EventHandler(OnSaveScreenshotClick));
    }
    #endregion

    #region Menu Handling *************************

    /// <summary>
    /// Shows the name prompt and, on OK, applies the entered text to the graph of the current tab.
    /// Applied to the analyzer tab, the text becomes dataFilePath and the step title of
    /// secondaryGraph. On any other tab, it becomes headerText and the cumulative title of
    /// primaryGraph. This is the same tab-to-graph pairing that OnPrintPage uses.
    /// </summary>
    private void PromptAndRenamePreset(object sender, EventArgs e)
    {
        if (DialogResult.OK == namePrompt.ShowDialog(this))
        {
            // OK button pressed
            namePrompt.SetEntry(namePrompt.HistoryCombo.Text);
            if (mainTabs.SelectedTab == analyzerTab)
            {
                dataFilePath = namePrompt.HistoryCombo.Text;
                UpdateStepTitle();
                secondaryGraph.Refresh();
            }
            else
            {
                headerText = namePrompt.HistoryCombo.Text;
                UpdateCumulativeTitle();
                primaryGraph.Refresh();
            }
        }
        else
        {
            // Cancel button pressed, we do not change anything
        }
    }

    private void OnPrintPage(object sender, PrintPageEventArgs e)
    {
        // Every print job is exactly one page: the graph of the tab shown, fitted to the margins.
        ZedGraphControl graph = mainTabs.SelectedTab == analyzerTab ? secondaryGraph : primaryGraph;
        // The using block disposes the rendered image once it has been drawn into the margin
        // rectangle.
        using (Image image = graph.MasterPane.GetImage())
            e.Graphics.DrawImage(image, e.MarginBounds);
        e.HasMorePages = false;
    }
    #endregion

    #region Presets ********************

    /// <summary>
    /// Builds a single-row DataTable for the default preset in cacheDataSet and writes the whole
    /// data set, schema included, as XML to exportPath. Column types are loaded by name from
    /// resource strings. Any exception, including a duplicate table name in cacheDataSet or a
    /// failed write, is caught and logged with only its message.
    /// </summary>
    private void SaveDataTable()
    {
        try
        {
            Type textType = Type.GetType(ResourceStrings.GetString(23360258));
            Type numberType = Type.GetType(ResourceStrings.GetString(23450353));
            Type integerType = Type.GetType(ResourceStrings.GetString(23450922));
            Type flagType = Type.GetType(ResourceStrings.GetString(23450886));

            // 14 fixed columns, 10 groups of 12 indexed columns, 10 indexed text columns and 6
            // trailing columns give 150 columns in total.
            DataTable table = cacheDataSet.Tables.Add(ResourceStrings.GetString(23460642));
            DataColumnCollection columns = table.Columns;
            columns.Add(new DataColumn(ResourceStrings.GetString(23373310), textType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23454085), numberType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23454069), numberType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23454054), numberType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23454057), numberType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23454041), integerType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23454024), flagType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23454010), flagType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23453997), flagType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23453983), flagType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23453953), flagType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23404287), numberType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23404256), numberType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23404240), flagType));

            // Each of the 10 groups adds 10 columns with the index appended, for example a
            // resource name plus "3". It then adds two range columns, and the type and naming of
            // those two depend on the index.
            for (ushort i = 1; i <= 10; i++)
            {
                string suffix = i.ToString();
                columns.Add(new DataColumn(ResourceStrings.GetString(23404212) + suffix, flagType));
                columns.Add(new DataColumn(ResourceStrings.GetString(23404192) + suffix, flagType));
                columns.Add(new DataColumn(ResourceStrings.GetString(23404185) + suffix, flagType));
                columns.Add(new DataColumn(ResourceStrings.GetString(23404158) + suffix, integerType));
                columns.Add(new DataColumn(ResourceStrings.GetString(23404113) + suffix, flagType));
                columns.Add(new DataColumn(ResourceStrings.GetString(23404085) + suffix, integerType));
                columns.Add(new DataColumn(ResourceStrings.GetString(23404055) + suffix, flagType));
                columns.Add(new DataColumn(ResourceStrings.GetString(23404518) + suffix, numberType));
                columns.Add(new DataColumn(ResourceStrings.GetString(23404489) + suffix, flagType));
                columns.Add(new DataColumn(ResourceStrings.GetString(23404423) + suffix, numberType));
                if (i == 1)
                {
                    // the first preset stores start and end values without an index
                    columns.Add(new DataColumn(ResourceStrings.GetString(23404346), integerType));
                    columns.Add(new DataColumn(ResourceStrings.GetString(23404306), integerType));
                }
                else
                {
                    columns.Add(new DataColumn(ResourceStrings.GetString(23404393) + suffix, numberType));
                    columns.Add(new DataColumn(ResourceStrings.GetString(23404355) + suffix, numberType));
                }
            }
            for (ushort i = 1; i <= 10; i++)
                columns.Add(new DataColumn(ResourceStrings.GetString(23460623) + i.ToString(), textType));

            columns.Add(new DataColumn(ResourceStrings.GetString(23403767), flagType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23403759), flagType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23403739), flagType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23403721), flagType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23403682), integerType));
            columns.Add(new DataColumn(ResourceStrings.GetString(23403664), integerType));

            // Row values must be set under the exact column names built above. A name that does
            // not match a column throws, and the catch block logs it.
            DataRow row = table.NewRow();
            // The default preset's name column uses the same resource string that
            // UpdateSavePresetButton compares against and that DeletePreset falls back to.
            row[ResourceStrings.GetString(23373310)] = ResourceStrings.GetString(23459944);
            row[ResourceStrings.GetString(23454085)] = 430d;
            row[ResourceStrings.GetString(23454069)] = 0.5;
            row[ResourceStrings.GetString(23454054)] = 5;
            row[ResourceStrings.GetString(23454057)] = -120;
            row[ResourceStrings.GetString(23454041)] = 10;
            row[ResourceStrings.GetString(23454024)] = true;
            row[ResourceStrings.GetString(23454010)] = true;
            row[ResourceStrings.GetString(23453997)] = false;
            row[ResourceStrings.GetString(23453983)] = false;
            row[ResourceStrings.GetString(23453953)] = false;
            row[ResourceStrings.GetString(23404287)] = 0;
            row[ResourceStrings.GetString(23404256)] = 0f;
            row[ResourceStrings.GetString(23404240)] = true;

            // Mirrors the column loop: all per-group flags are false and numbers are zero. Groups
            // 2 to 10 get 1000 in both range columns, while group 1 gets 0 in its two integer
            // columns.
            for (ushort i = 1; i <= 10; i++)
            {
                string suffix = i.ToString();
                row[ResourceStrings.GetString(23404212) + suffix] = false;
                row[ResourceStrings.GetString(23404192) + suffix] = false;
                row[ResourceStrings.GetString(23404185) + suffix] = false;
                row[ResourceStrings.GetString(23404158) + suffix] = 0;
                row[ResourceStrings.GetString(23404113) + suffix] = false;
                row[ResourceStrings.GetString(23404085) + suffix] = 0;
                row[ResourceStrings.GetString(23404055) + suffix] = false;
                row[ResourceStrings.GetString(23404518) + suffix] = 0d;
                row[ResourceStrings.GetString(23404489) + suffix] = false;
                row[ResourceStrings.GetString(23404423) + suffix] = 0d;
                if (i == 1)
                {
                    row[ResourceStrings.GetString(23404346)] = 0;
                    row[ResourceStrings.GetString(23404306)] = 0;
                }
                else
                {
                    row[ResourceStrings.GetString(23404393) + suffix] = 1000d;
                    row[ResourceStrings.GetString(23404355) + suffix] = 1000d;
                }
            }
            for (ushort i = 1; i <= 10; i++)
                row[ResourceStrings.GetString(23460623) + i.ToString()] = string.Empty;

            // The last six columns take the form's current display fields rather than constants.
            // These are the same fields that ApplyColorTheme passes to the primary pane.
            row[ResourceStrings.GetString(23403767)] = isEnabled;
            row[ResourceStrings.GetString(23403759)] = isDirty;
            row[ResourceStrings.GetString(23403739)] = isVisible;
            row[ResourceStrings.GetString(23403721)] = isActive;
            row[ResourceStrings.GetString(23403682)] = lineWidth;
            row[ResourceStrings.GetString(23403664)] = gridDashStyle;
            table.Rows.Add(row);

            cacheDataSet.WriteXml(exportPath, XmlWriteMode.WriteSchema);
        }
        catch (Exception ex)
        {
            LogMessage(ex.Message.ToString(), false);
        }
    }

    /// <summary>
    /// Returns null for an empty string, so callers test for null instead of a zero-length array.
    /// Otherwise it splits on ';'; for example "a;b" gives two items and "a;" gives "a" and an
    /// empty item.
    /// </summary>
    private void SplitMruList(string list, out string[] items)
    {
        items = null;
        if (list.Length > 0)
            items = list.Split(';');
    }

    /// <summary>
    /// Rebuilds the recent-file submenu from the stored MRU list, one item per entry, named with a
    /// resource prefix plus a running index. The menu is cleared before the list is read, so an
    /// empty setting leaves the menu empty.
    /// </summary>
    private void RebuildRecentFilesMenu(object sender, EventArgs e)
    {
        int count = 0;
        ToolsMenuItem.DropDownItems.Clear();
        string[] files = null;
        string kept = string.Empty;
        SplitMruList(NativeSetting.GetInstance().MRUList, out files);
        if (files == null)
            return;

        foreach (string file in files)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(file);
            item.Name = ResourceStrings.GetString(23403661) + count.ToString();
            item.Click += new EventHandler(OpenRecentFile);
            ToolsMenuItem.DropDownItems.Add(item);
            count++;

            // kept collects the entries shown so far, joined with a resource-string separator. It
            // is written back only when the list is cut short.
            if (kept.Length > 0)
                kept = kept + ResourceStrings.GetString(23382792) + file;
            else
                kept = file;

            // The check runs after the increment, so it fires on the 16th entry. Example: 20
            // stored entries give 16 menu items, and the setting is rewritten with those 16. With
            // 16 or fewer entries, the setting is left unchanged.
            if (count > 15)
            {
                // too many entries, keep only the ones listed so far
                NativeSetting.GetInstance().MRUList = kept;
                return;
            }
        }
    }

    private void OpenRecentFile(object sender, EventArgs e)
    {
        // The menu item's text is the file path, because RebuildRecentFilesMenu creates each item
        // with the path as its text.
        ToolStripMenuItem item = (ToolStripMenuItem)sender;
        LoadRfeFile(item.Text);
    }

    private void OnSweepStateChanged(object sender, EventArgs e)
    {
        // Graphs are redrawn only while the analyzer is paused; the buttons are updated in either
        // case. OnSweepStopRequested below has the same body.
        if (analyzer.IsPaused())
            RefreshGraphs();
        UpdateButtonStatus();
    }

    private void OnSweepStopRequested(object sender, EventArgs e)
    {
        if (analyzer.IsPaused())
            RefreshGraphs();
        UpdateButtonStatus();
    }

    private void SavePresetAsNew(object sender, EventArgs e)
    {
        // Records an add-preset request before loading the record named in the toolbar combo.
        TraceLog.AppendRequest(AnalyticsEvent.ADD_PRESET, string.Empty);
        LoadRecord(ToolbarComboBox.Text, true);
    }

    private void OnMarkerTimeStamp(object sender, EventArgs e)
    {
        // Stores the time of this setting change and enables or disables the preview canvas
        // according to whether the router reports broadcast enabled.
        lastMarkerTime = DateTime.Now;
        previewCanvas.SetCanvasEnabled(router.IsBroadcastEnabled());
    }

    private void UpdateSavePresetButton(object sender, EventArgs e)
    {
        // The button is disabled only while the combo shows the default preset name, the same
        // resource string used in SaveDataTable and DeletePreset.
        ZoomOutButton.Enabled = ToolbarComboBox.Text != ResourceStrings.GetString(23459944);
    }

    private void CopyPreset(object sender, EventArgs e)
    {
        TraceLog.AppendRequest(AnalyticsEvent.ADD_PRESET, string.Empty);
        string name = ToolbarComboBox.Text;
        // Saves under the current combo text and refreshes the list. The name is selected again
        // after the refresh so the saved preset stays selected.
        SaveRecord(name);
        RefreshPresetList();
        ToolbarComboBox.SelectedItem = name;
    }

    private void DeletePreset(object sender, EventArgs e)
    {
        TraceLog.AppendRequest(AnalyticsEvent.DEL_PRESET, string.Empty);
        string name = ToolbarComboBox.Text;
        // Deletes the stored record, removes the name from the combo, then falls back to the
        // default preset name.
        DeletePresetRecord(name);
        ToolbarComboBox.Items.Remove(name);
        ToolbarComboBox.SelectedItem = ResourceStrings.GetString(23459944);
    }
    #endregion

    #region Themes *********************

    /// <summary>
    /// Applies one of three palettes to both graph panes, the tab pages, the labels and the
    /// canvases. It starts from light defaults. When isLoaded is set, it overrides the fills and
    /// back colour to white and takes precedence over the dark-theme menu check. Otherwise, when
    /// SettingsSaveMenuItem is checked, it applies the dark palette. Grid and tick colours are gray
    /// in every case. Errors are logged with the full exception text.
    /// </summary>
    private void ApplyColorTheme()
    {
        try
        {
            GraphPane primary = primaryGraph.GraphPane;
            GraphPane secondary = secondaryGraph.GraphPane;
            secondary.Chart.Border.Color = Color.Gray;
            secondary.Chart.Border.IsVisible = true;
            primary.Chart.Border.Color = Color.Gray;
            primary.Chart.Border.IsVisible = true;
            primaryGraph.IsAntiAlias = true;
            if (graphsReady)
            {
                // The canvases follow the menu check directly, even when isLoaded selects the
                // white palette below. They are touched only once graphsReady is set.
                previewCanvas.SetDarkTheme(SettingsSaveMenuItem.Checked);
                pageCanvas.SetDarkTheme(SettingsSaveMenuItem.Checked);
            }

            // default light theme
            Fill primaryFill = new Fill(Color.White, Color.LightYellow, 90f);
            Fill secondaryFill = new Fill(Color.White, Color.LightYellow, 90f);
            Color textColor = Color.Black;
            Color backColor = Color.LightYellow;
            Color labelFill = Color.LightGray;
            Color labelColor = Color.DarkBlue;
            Color accentColor = Color.DarkRed;
            // These four are form fields, not locals, so the chosen palette stays available to
            // other drawing code after this method returns.
            lineColor = Color.DarkBlue;
            fillColor = Color.DarkGray;
            gridColor = Color.DarkRed;
            axisColor = Color.White;

            if (isLoaded)
            {
                primaryFill = new Fill(Color.White);
                secondaryFill = new Fill(Color.White);
                textColor = Color.Black;
                backColor = Color.White;
                accentColor = Color.DarkRed;
            }
            else if (SettingsSaveMenuItem.Checked)
            {
                // dark theme
                primaryFill = new Fill(Color.Black);
                secondaryFill = new Fill(Color.Black);
                textColor = Color.White;
                backColor = Color.DarkGray;
                labelFill = Color.DarkRed;
                labelColor = Color.LightGray;
                accentColor = Color.Red;
                lineColor = Color.White;
                fillColor = Color.LightGray;
                gridColor = Color.LightSalmon;
                axisColor = Color.Black;
            }

            this.BackColor = backColor;
            graphTab.BackColor = backColor;
            PageLogTab.BackColor = backColor;
            PageDataTab.BackColor = backColor;
            PageSettingsTab.BackColor = backColor;
            PageContextTab.BackColor = backColor;
            analyzerTab.BackColor = backColor;
            PowerChannelTab.BackColor = backColor;

            // The same Fill object is shared by the pane, chart area and legend of each graph.
            secondary.Fill = secondaryFill;
            secondary.Chart.Fill = secondaryFill;
            secondary.Title.FontSpec.FontColor = textColor;
            secondary.YAxis.Title.FontSpec.FontColor = textColor;
            secondary.XAxis.Title.FontSpec.FontColor = textColor;
            secondary.YAxis.Scale.FontSpec.FontColor = textColor;
            secondary.XAxis.Scale.FontSpec.FontColor = textColor;
            secondary.Legend.FontSpec.FontColor = textColor;
            secondary.Legend.Fill = secondaryFill;

            primary.Fill = primaryFill;
            primary.Chart.Fill = primaryFill;
            primary.Title.FontSpec.FontColor = textColor;
            primary.YAxis.Title.FontSpec.FontColor = textColor;
            primary.XAxis.Title.FontSpec.FontColor = textColor;
            primary.YAxis.Scale.FontSpec.FontColor = textColor;
            primary.XAxis.Scale.FontSpec.FontColor = textColor;
            primary.Legend.FontSpec.FontColor = textColor;
            primary.Legend.Fill = primaryFill;

            // Only peakLabel is null-checked, but overlayLabel and footerLabel are set inside the
            // same check.
            if (peakLabel != null)
            {
                peakLabel.FontSpec.FontColor = labelColor;
                peakLabel.FontSpec.Fill.Color = labelFill;
                overlayLabel.FontSpec.FontColor = accentColor;
                footerLabel.FontSpec.Fill.Color = axisColor;
            }

            primary.YAxis.MajorGrid.Color = Color.Gray;
            primary.YAxis.MinorGrid.Color = Color.Gray;
            primary.XAxis.MajorGrid.Color = Color.Gray;
            primary.XAxis.MinorGrid.Color = Color.Gray;
            primary.YAxis.MajorTic.Color = Color.Gray;
            primary.YAxis.MinorTic.Color = Color.Gray;
            primary.XAxis.MajorTic.Color = Color.Gray;
            primary.XAxis.MinorTic.Color = Color.Gray;

            secondary.YAxis.MajorGrid.Color = Color.Gray;
            secondary.YAxis.MinorGrid.Color = Color.Gray;
            secondary.XAxis.MajorGrid.Color = Color.Gray;
            secondary.XAxis.MinorGrid.Color = Color.Gray;
            secondary.YAxis.MajorTic.Color = Color.Gray;
            secondary.YAxis.MinorTic.Color = Color.Gray;
            secondary.XAxis.MajorTic.Color = Color.Gray;
            secondary.XAxis.MinorTic.Color = Color.Gray;

            // The primary pane also receives the dark flag and the six display fields that
            // SaveDataTable writes into the default preset.
            primary.SetDarkTheme(SettingsSaveMenuItem.Checked);
            primary.SetShowBarHeader(isVisible);
            primary.SetShowBarValue(isActive);
            primary.SetBarFillVisible(isDirty);
            primary.SetBarBorderVisible(isEnabled);
            primary.SetBarLineWidth(lineWidth);
            primary.SetBarDashStyle(gridDashStyle);

            if (graphsReady)
                colorPanel.BackColor = axisColor;

            ShowWaterfallGraphs();
            ShowPreviewGraphs();
            UpdateInfoPanel(leftPanel, analyzer);
            UpdateInfoPanel(bottomPanel, dataState);
        }
        catch (Exception ex)
        {
            LogMessage(ex.ToString(), true);
        }
    }
    #endregion

    #region Graph Form Processing **************

    /// <summary>
    /// Places 14 controls in one table row, binds each control to analyzer and/or dataState, sizes
    /// it with ArrangeControl, then calls its attach or register method. Layout is suspended for
    /// the whole rebuild so the panel lays out once at the end.
    /// </summary>
    private void LayoutControls()
    {
        OptionButtonLayout.SuspendLayout();

        OptionButtonLayout.AutoSize = true;
        OptionButtonLayout.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25F);
        // Columns 0 to 13 use default styles and hold the 14 controls. Column 14 is a fixed
        // 10-pixel column that stays empty.
        OptionButtonLayout.ColumnCount = 15;
        for (int i = 0; i < OptionButtonLayout.ColumnCount - 1; i++)
        {
            OptionButtonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        }
        OptionButtonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
        OptionButtonLayout.Location = new System.Drawing.Point(6, 3);
        OptionButtonLayout.Name = ResourceStrings.GetString(23403646);
        OptionButtonLayout.RowCount = 1;
        OptionButtonLayout.MinimumSize = new Size(10, 100);
        OptionButtonLayout.Visible = true;
        // Existing children are removed before adding, so each control ends up in exactly one
        // column.
        OptionButtonLayout.Controls.Clear();
        int col = 0;
        OptionButtonLayout.Controls.Add(explorerTracker, col++, 0);
        OptionButtonLayout.Controls.Add(generatorTracker, col++, 0);
        OptionButtonLayout.Controls.Add(configuration, col++, 0);
        OptionButtonLayout.Controls.Add(cache, col++, 0);
        OptionButtonLayout.Controls.Add(TaskQueue, col++, 0);
        OptionButtonLayout.Controls.Add(generatorSweep, col++, 0);
        OptionButtonLayout.Controls.Add(bufferManager, col++, 0);
        OptionButtonLayout.Controls.Add(router, col++, 0);
        OptionButtonLayout.Controls.Add(logger, col++, 0);
        OptionButtonLayout.Controls.Add(chartRefresher2, col++, 0);
        OptionButtonLayout.Controls.Add(calibrationControl, col++, 0);
        OptionButtonLayout.Controls.Add(actionBar, col++, 0);
        OptionButtonLayout.Controls.Add(explorerSweep, col++, 0);
        OptionButtonLayout.Controls.Add(ReportGroup, col++, 0);

        TaskQueue.AttachModel(analyzer);
        TaskQueue.RegisterHost();

        configuration.SetDevice(analyzer);
        ArrangeControl(configuration);
        configuration.AttachToHost();

        logger.BindSource(dataState);
        logger.BindController(analyzer);
        ArrangeControl(logger);
        logger.AttachPanel();

        ArrangeControl(explorerTracker);
        explorerTracker.UpdateLayout();

        ArrangeControl(generatorTracker);
        generatorTracker.UpdateLayout();

        // bufferManager is given the device connection as its capture view, analyzer as its
        // primary session and dataState as its fallback.
        bufferManager.SetCaptureView(deviceConnection);
        bufferManager.SetPrimarySession(analyzer);
        bufferManager.SetFallbackSession(dataState);
        ArrangeControl(bufferManager);

        // Runs after configuration has been sized by ArrangeControl, so the capture size reflects
        // configuration's final size.
        bufferManager.ApplyCaptureSize(configuration.Size);

        ArrangeControl(cache);
        cache.AttachToHost();
        generatorSweep.SetHost(analyzer);
        ArrangeControl(generatorSweep);
        generatorSweep.ConfigureHost();

        explorerSweep.SetHost(dataState);
        ArrangeControl(explorerSweep);
        explorerSweep.ConfigureHost();

        actionBar.SetOwnerApp(analyzer);
        actionBar.SetCurrentApp(dataState);
        ArrangeControl(actionBar);
        actionBar.AttachGroup();

        router.SetPrimaryApp(analyzer);
        router.SetSecondaryApp(dataState);
        ArrangeControl(router);
        router.RegisterWithHost();

        chartRefresher2.SetLimitDevice(analyzer);
        chartRefresher2.SetSweepDevice(dataState);
        ArrangeControl(chartRefresher2);
        chartRefresher2.BindSettings();

        calibrationControl.SetModel(dataState);
        ArrangeControl(calibrationControl);
        calibrationControl.Attach();

        OptionButtonLayout.ResumeLayout();
    }

    /// <summary>
    /// Makes a control exactly TaskQueue's height while keeping its current width, and copies
    /// TaskQueue's margin. Example: a 120×80 control with TaskQueue 100 tall becomes 120×100, with
    /// a minimum size of 120×100. TaskQueue itself is the reference and is never passed here.
    /// </summary>
    private void ArrangeControl(UserControl control)
    {
        control.Margin = TaskQueue.Margin;
        control.MinimumSize = new System.Drawing.Size(control.Width, TaskQueue.Height);
        control.Size = control.MinimumSize;
    }
    #endregion
}
