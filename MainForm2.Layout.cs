/*
 * Lays out the main window for whichever tab is selected and handles the menu, alarm,
 * waterfall-view, screenshot, capture-file and logging actions that feed into that layout.
 * UpdateLayout is the hub: many handlers change menu check states and then call it, and it sizes,
 * parents and shows controls for the current tab, with a flag that stops nested calls. The
 * waterfall handlers act on pageCanvas when the graph tab is selected and on previewCanvas
 * otherwise, then call RefreshMenuChecks so the menu ticks match that canvas. LogMessage appends
 * every message to a log file whose path is chosen on first use, and also to the on-screen log box
 * unless the caller asks for file only. The save and load handlers record the chosen folder in
 * exportFolder and show it in FilterHeightBox.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Timers;
using System.Text;


using System.Diagnostics;
using System.Windows.Forms;
using ZedGraph;
using System.Threading;
using System.Media;
using SharpGL.SceneGraph.Quadrics;
using System.IO.Ports;
using ObvaNiaClient.Properties;
using Button = System.Windows.Forms.Button;
using Color = System.Drawing.Color;
using CheckBox = System.Windows.Forms.CheckBox;
using ComboBox = System.Windows.Forms.ComboBox;
using Label = System.Windows.Forms.Label;
using ListBox = System.Windows.Forms.ListBox;
using FormBorderStyle = System.Windows.Forms.FormBorderStyle;
using DialogResult = System.Windows.Forms.DialogResult;
using Process = System.Diagnostics.Process;
using static DeviceController;
using static DialogHelper;
using System.Runtime.CompilerServices;
public sealed partial class MainForm2 : Form
{
    /// <summary>
    /// Recomputes positions, sizes and visibility of the controls on the selected tab. Content
    /// starts at num, which is the top of OptionButtonLayout, or its bottom when that strip is
    /// shown. Any exception inside the body is logged rather than thrown, and the guard flag is
    /// cleared afterwards in both cases.
    /// </summary>
    private void UpdateLayout()
    {
        // Layout work runs only while isBusy is set; otherwise the method returns and changes
        // nothing.
        if (!isBusy)
        {
            return;
        }

        // showHints serves as a re-entrancy guard here: assigning control sizes below can raise
        // events that call back into this method, and such a nested call returns at once.
        if (showHints)
        {
            return;
        }

        showHints = true;
        try
        {
            // Sizes are assigned only when they differ, so an unchanged window causes no extra
            // resize work on the tab control.
            if (mainTabs.Width != Width - 16)
            {
                mainTabs.Width = Width - 16;
            }

            if (mainTabs.Height != Height - 64)
            {
                mainTabs.Height = Height - 64;
            }

            // The single option strip is moved onto whichever tab is selected, so one instance
            // serves every page.
            if (OptionButtonLayout.Parent != mainTabs.SelectedTab)
            {
                OptionButtonLayout.Parent = mainTabs.SelectedTab;
            }

            OptionButtonLayout.Visible = SettingsResetMenuItem.Checked;
            var num = OptionButtonLayout.Top;
            if (SettingsResetMenuItem.Checked)
            {
                num = OptionButtonLayout.Bottom;
            }

            // These are the default visibilities for each tab. Later branches override some of
            // them; for example, the analyzer branch hides TaskQueue, and the data, log and
            // settings branches set configuration.
            explorerTracker.Visible = mainTabs.SelectedTab != analyzerTab;
            TaskQueue.Visible = mainTabs.SelectedTab != analyzerTab;
            configuration.Visible = mainTabs.SelectedTab == graphTab;
            cache.Visible = mainTabs.SelectedTab == graphTab;
            generatorSweep.Visible = mainTabs.SelectedTab == graphTab;
            generatorTracker.Visible = mainTabs.SelectedTab == analyzerTab;
            router.Visible = mainTabs.SelectedTab == PageLogTab;
            bufferManager.Visible = mainTabs.SelectedTab == PageDataTab;
            chartRefresher2.Visible = mainTabs.SelectedTab == analyzerTab;
            calibrationControl.Visible = mainTabs.SelectedTab == analyzerTab;
            logger.Visible = mainTabs.SelectedTab == analyzerTab;
            actionBar.Visible = mainTabs.SelectedTab == analyzerTab;
            explorerSweep.Visible = mainTabs.SelectedTab == analyzerTab;
            if (graphsReady)
            {
                previewCanvas.SetImageVisible(true);
            }

            // num3 becomes the left edge of AlertResetButton. It stays 0 unless the graph-tab
            // branch sets it just right of topPanel.
            int num3 = 0;
            if (mainTabs.SelectedTab == graphTab)
            {
                // The graph runs from 5 pixels below the content start to 3 pixels above the
                // status bar. Its width subtracts 1.3 times AlertEnableButton's width, 16, and
                // topPanel's width plus 8. Example: Width 1200, AlertEnableButton 100 and topPanel
                // 200 give 1200 - 130 - 16 - 208 = 846.
                primaryGraph.Top = num + 5;
                primaryGraph.Height = StatusBar.Top - primaryGraph.Top - 3;
                primaryGraph.Width = Width - (int)(AlertEnableButton.Width * 1.3) - 16;
                primaryGraph.Width -= topPanel.Width + 8;
                primaryGraph.Left = 6;
                if (graphsReady)
                {
                    colorPanel.Visible = IsWaterfallChecked();
                    if (IsWaterfallChecked())
                    {
                        // With ToolsRoleMenuItem checked, the waterfall is placed under the graph:
                        // the graph's height is halved and colorPanel fills from 5 pixels below it
                        // to the old bottom. Example: top 100 and bottom 600 give a graph height
                        // of 250 ending at 350, and colorPanel spans 355 to 600.
                        if (ToolsRoleMenuItem.Checked)
                        {
                            pageCanvas.SetImageVisible(false);
                            int bottom = primaryGraph.Bottom;
                            primaryGraph.Height /= 2;
                            colorPanel.Left = primaryGraph.Left;
                            colorPanel.Width = primaryGraph.Width;
                            colorPanel.Top = primaryGraph.Bottom + 5;
                            colorPanel.Height = bottom - colorPanel.Top;
                        }
                        else
                        {
                            // Otherwise the waterfall sits to the right. Example: width 846 at
                            // Left 6 halves to 423, so Right is 429, colorPanel.Left is 434 and
                            // its width is 846 - 434 = 412.
                            int width = primaryGraph.Width;
                            primaryGraph.Width /= 2;
                            colorPanel.Left = primaryGraph.Right + 5;
                            colorPanel.Height = primaryGraph.Height;
                            colorPanel.Top = primaryGraph.Top;
                            colorPanel.Width = width - colorPanel.Left;
                        }
                    }
                }

                UpdateInfoPanel(leftPanel, analyzer);
                UpdateSidePanels();
                num3 = topPanel.Right + 8;
                int num5;
                int num4;
                // The legend column is num4 pixels wide with a minimum of 133. When the graph is
                // larger than 800x400, it takes half of the width above 800. Example: width 1100
                // gives (1100 - 800) / 2 = 150; width 1000 gives 100, which is raised to 133.
                if (ChartLegendMenuItem.Checked)
                {
                    recordList.SetCompact(true);
                    recordList.SetDevice(analyzer);
                    recordList.RefreshRecords();
                    num4 = 133;
                    if (primaryGraph.Width > 800 && primaryGraph.Height > 400)
                    {
                        num5 = primaryGraph.Width - 800;
                        num4 = num5 / 2;
                        if (num4 < 133)
                        {
                            num4 = 133;
                        }
                    }
                    ChartPanel.Visible = true;
                    // ChartPanel is undocked, moved onto the graph tab, and then set to num4 - 10
                    // wide and to the record list's preferred height. It is centered vertically
                    // against the graph, and the graph is shifted right by the list's preferred
                    // width.
                    ChartPanel.Dock = DockStyle.None;
                    ChartPanel.Height = 20;
                    ChartPanel.Width = 10;
                    ChartPanel.Parent = graphTab;
                    ChartPanel.Height = primaryGraph.Height;
                    ChartPanel.Width = num4 - 10;
                    ChartPanel.Height = recordList.GetPreferredHeight();
                    ChartPanel.Left = 6;
                    ChartPanel.Top = primaryGraph.Top + (primaryGraph.Height - ChartPanel.Height) / 2;
                    primaryGraph.Width -= recordList.GetPreferredWidth();
                    primaryGraph.Left = recordList.GetPreferredWidth();
                    primaryGraph.BringToFront();
                }
                else
                {
                    ChartPanel.Visible = false;
                }
            }
            else if (graphsReady && mainTabs.SelectedTab == PageContextTab)
            {
                // The context tab gives the whole area below the option strip to the preview
                // canvas host and keeps configuration visible.
                previewCanvasHost.Top = num + 5;
                previewCanvasHost.Height = StatusBar.Top - previewCanvasHost.Top - 3;
                previewCanvasHost.Left = 6;
                previewCanvasHost.Width = Width - 35;
                configuration.Visible = true;
            }
            else if (mainTabs.SelectedTab == analyzerTab)
            {
                // The analyzer tab sets its panel visibilities explicitly, overriding the defaults
                // above. It then sizes secondaryGraph beside rightPanel and refreshes every view.
                TaskQueue.Visible = false;
                configuration.Visible = false;
                chartRefresher2.Visible = true;
                calibrationControl.Visible = true;
                logger.Visible = true;
                actionBar.Visible = true;
                explorerSweep.Visible = true;
                explorerTracker.Visible = false;
                generatorTracker.Visible = true;
                secondaryGraph.Top = num + 5;
                secondaryGraph.Height = StatusBar.Top - secondaryGraph.Top - 3;
                secondaryGraph.Width = Width - 35;
                secondaryGraph.Width -= rightPanel.Width + 8;
                secondaryGraph.Left = 6;
                RefreshAllViews();
            }

            // On the data tab, bufferManager moves into the option strip, docked at the top. It is
            // enabled only while the analyzer's correction magnitude is below 0.001.
            if (mainTabs.SelectedTab == PageDataTab)
            {
                bufferManager.Visible = true;
                configuration.Visible = false;
                bufferManager.Parent = OptionButtonLayout;
                bufferManager.Dock = DockStyle.Top;
                DataPanel.Top = num + 5;
                DataPanel.Width = Width - 45;
                DataPanel.Height = StatusBar.Top - num - 10;
                DataPanel.BorderStyle = BorderStyle.FixedSingle;
                bufferManager.Enabled = Math.Abs(analyzer.GetCorrection()) < 0.001;
            }

            // The history panel takes the available height unless the width-to-height ratio is
            // below 1.4. In that case the height becomes width / 1.4 and the panel is centered
            // vertically with offset num8. Example: width 700 and available height 600 (ratio
            // 1.17) give height 500 and num8 = 50.
            if (mainTabs.SelectedTab == PowerChannelTab)
            {
                configuration.Visible = true;
                int num6 = StatusBar.Top - num - 10;
                int num7 = Width - 35;
                if ((double)num7 / (double)num6 < 1.4)
                {
                    num6 = Convert.ToInt32(Math.Round((double)num7 / 1.4));
                }

                int num8 = (StatusBar.Top - num - 10 - num6) / 2;
                HistoryPanel.Top = num + 5 + num8;
                HistoryPanel.Left = 6;
                HistoryPanel.Width = Width - 35;
                HistoryPanel.Height = num6;
                HistoryPanel.BorderStyle = BorderStyle.FixedSingle;
                // The three button rows split the range from the adjusted value to the reference
                // value into contiguous parts: the first quarter, the middle half and the last
                // quarter. Example: -100 and -20 give -100..-80, -80..-40 and -40..-20.
                double num9 = analyzer.GetAdjustedWithScale();
                double num10 = analyzer.GetReferenceWithScale();
                buttonRowPrimary.MinValue = num9;
                buttonRowPrimary.MaxValue = num9 + (num10 - num9) * 0.25;
                buttonRowTertiary.MinValue = num9 + (num10 - num9) * 0.75;
                buttonRowTertiary.MaxValue = num10;
                buttonRowSecondary.MinValue = buttonRowPrimary.MaxValue;
                buttonRowSecondary.MaxValue = buttonRowTertiary.MinValue;
                // The final Left is 5, replacing the 6 assigned above.
                HistoryPanel.Left = 5;
            }

            if (mainTabs.SelectedTab == PageLogTab)
            {
                router.Visible = true;
                // The command router is hosted in the option strip while the log tab is shown, and
                // the log box fills the area below it.
                router.Parent = OptionButtonLayout;
                configuration.Visible = false;
                TaskQueue.Visible = false;
                LogTextBox.Top = num + 5;
                LogTextBox.Width = Width - 35;
                LogTextBox.Height = StatusBar.Top - num - 10;
            }

            if (mainTabs.SelectedTab == PageSettingsTab)
            {
                // The settings tab shows the record list in full rather than compact form, with
                // ChartPanel filling ToolLayout. The filter group is enabled only for the sensor
                // model.
                recordList.SetCompact(false);
                AlertPanel.Left = OptionButtonLayout.Left;
                AlertPanel.Top = num + 5;
                recordList.SetDevice(analyzer);
                recordList.RefreshRecords();
                ChartPanel.Visible = true;
                ChartPanel.Height = 20;
                ChartPanel.Width = 20;
                ChartPanel.Parent = ToolLayout;
                ChartPanel.Dock = DockStyle.Fill;
                configuration.Visible = false;
                TaskQueue.Visible = false;
                FilterGroup.Enabled = analyzer.IsSensorModel();
            }

            // These steps run for every tab after the branches above: the primary graph is shown,
            // the data canvas is centered, and the alert buttons are stacked.
            primaryGraph.Visible = true;
            CenterGraphPanel();
            AlertResetButton.Top = primaryGraph.Top;
            AlertResetButton.Left = num3;
            // When the first entry exists, each later button is placed 3 pixels below its
            // predecessor and aligned to the first button's Left.
            if (buttonArray[0] != null)
            {
                AlertResetButton.Visible = true;
                for (int i = 1; i < buttonArray.Length; i++)
                {
                    buttonArray[i].Top = buttonArray[i - 1].Bottom + 3;
                    buttonArray[i].Left = buttonArray[0].Left;
                    buttonArray[i].Visible = true;
                }
            }
        }
        catch (Exception ex)
        {
            LogMessage(ex.ToString(), fileOnly: false);
        }

        showHints = false;
    }

    /// <summary>
    /// Returns true when either ToolsRoleMenuItem or ToolsLanguageMenuItem is checked. The role
    /// item is the one that makes UpdateLayout stack the waterfall under the graph instead of
    /// beside it.
    /// </summary>
    private bool IsWaterfallChecked()
    {
        if (!ToolsRoleMenuItem.Checked)
        {
            return ToolsLanguageMenuItem.Checked;
        }
        return true;
    }

    private void OnWaterfallClick(object a, EventArgs b)
    {
        // Makes ToolsRoleMenuItem the only checked item of the three. Layout and samples are
        // reloaded only when the graph tab is selected.
        TraceLog.AppendRequest(AnalyticsEvent.INCLUDE_WATERFALL, string.Empty);
        ToolsThemeMenuItem.Checked = false;
        ToolsLanguageMenuItem.Checked = false;
        ToolsRoleMenuItem.Checked = true;
        if (mainTabs.SelectedTab == graphTab)
        {
            UpdateLayout();
            UpdateGraphSettings();
        }
    }

    /// <summary>
    /// Returns how many traces are selected and sets the ref argument to one of them. On the
    /// analyzer tab the result is historyData with 1, or null with 0 when there is no history.
    /// Elsewhere, each checked item adds one and overwrites a, so the last checked item in the
    /// order average, max hold, max peak, min, pointsFirst wins. Example: with ChartGrid and About
    /// checked, the method returns 2 and a is minData. With nothing checked, it returns 0 and a
    /// keeps the caller's value.
    /// </summary>
    private int GetActiveTraceData(ref PointPairList a)
    {
        if (mainTabs.SelectedTab == analyzerTab)
        {
            if (historyData != null && historyData.Count > 0)
            {
                a = historyData;
                return 1;
            }

            a = null;
            return 0;
        }

        var num = 0;
        if (SettingsMenuItem.Checked)
        {
            num++;
            a = averageData;
        }

        if (ChartGridMenuItem.Checked)
        {
            num++;
            a = maxHoldData;
        }

        if (HelpMenuItem.Checked)
        {
            a = maxPeakData;
            num++;
        }

        if (AboutMenuItem.Checked)
        {
            num++;
            a = minData;
        }

        if (PrintPreviewMenuItem.Checked)
        {
            a = pointsFirst;
            num++;
        }

        return num;
    }

    private void OnTraceOptionChanged(object a, EventArgs b)
    {
        // The one menu check controls the major grid lines on both Y axes.
        primaryGraph.GraphPane.YAxis.MajorGrid.IsVisible = FilterClearMenuItem.Checked;
        primaryGraph.GraphPane.Y2Axis.MajorGrid.IsVisible = FilterClearMenuItem.Checked;
        primaryGraph.Refresh();
        UpdateButtonStatus();
    }

    private void OnAmplitudeUnitChanged(object a, EventArgs b)
    {
        // The sender's ToString is compared with each unit item's Text, so only the item whose
        // text matches stays checked. The resulting unit is then pushed to the analyzer, markers,
        // labels and queue before the axis and graphs are redrawn.
        SortDescendingMenuItem.Checked = a.ToString() == SortDescendingMenuItem.Text;
        DbuVMenu.Checked = a.ToString() == DbuVMenu.Text;
        GroupByMenuItem.Checked = a.ToString() == GroupByMenuItem.Text;
        analyzer.SetPowerUnit(GetSelectedLevelUnit());
        TraceLog.AppendRequest(AnalyticsEvent.SET_AMP_UNIT, GetSelectedLevelUnit().ToString());
        frequencyMarkers.SetAmplitudeUnit(GetSelectedLevelUnit());
        labelEnd.SetAmplitudeUnit(GetSelectedLevelUnit());
        labelStart.SetAmplitudeUnit(GetSelectedLevelUnit());
        TaskQueue.RefreshState(true);
        UpdateAmplitudeAxis();
        RefreshGraphs();
    }

    /// <summary>
    /// isRefreshing records whether the alarm loop is playing. PlayAlarm starts the loop only when
    /// it is not already playing, and StopAlarm stops it only when it is. Failures are shown in a
    /// message box and logged.
    /// </summary>
    private void PlayAlarm()
    {
        try
        {
            if (!isRefreshing)
            {
                alertSound.PlayLooping();
                isRefreshing = true;
            }
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
            LogMessage(ex.ToString(), fileOnly: false);
        }
    }

    private void StopAlarm()
    {
        try
        {
            if (isRefreshing)
            {
                alertSound.Stop();
                isRefreshing = false;
            }
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
            LogMessage(ex.ToString(), fileOnly: false);
        }
    }

    private void OnDeviceStateChanged(object a, EventArgs b)
    {
        // Graphs are redrawn here only while the analyzer is paused.
        if (analyzer.IsPaused())
        {
            RefreshGraphs();
        }

        UpdateButtonStatus();
    }

    private void OnDeviceModeChanged(object a, EventArgs b)
    {
        if (analyzer.IsPaused())
        {
            RefreshGraphs();
        }

        if (mainTabs.SelectedTab == analyzerTab)
        {
            RefreshAllViews();
        }

        UpdateButtonStatus();
    }

    /// <summary>
    /// Blocks the calling thread while it waits for the device model: it polls up to 50 times at
    /// 100 ms each (about 5 seconds), processing received data on each pass. Running out of
    /// attempts is logged to the file only. Afterwards, a new resolution is sent when bufferSize
    /// differs from the channel number plus one and the device supports high resolution.
    /// </summary>
    private void SynchronizeDevice()
    {
        try
        {
            if (analyzer.IsDeviceOnline())
            {
                int num = 0;
                var empty = string.Empty;
                while (analyzer.GetCurrentModel() == DeviceController.DeviceModel.MODEL_NONE && num < 50)
                {
                    num++;
                    analyzer.ProcessReceivedData(true, out empty);
                    Thread.Sleep(100);
                }

                if (num >= 50)
                {
                    LogMessage(ResourceStrings.GetString(23399744), fileOnly: true);
                }

                if (bufferSize != analyzer.GetChannelNumber() + 1 && analyzer.SupportsHighResolution())
                {
                    analyzer.SendNewResolution(bufferSize);
                    Thread.Sleep(100);
                }
            }

            Thread.Sleep(100);
        }
        catch (Exception ex)
        {
            LogMessage(ex.ToString(), fileOnly: true);
        }
    }

    private void OnWaterfallModeSelected(object a, EventArgs b)
    {
        TraceLog.AppendRequest(AnalyticsEvent.WATTERFALL_MODE, string.Empty);
        if (graphsReady)
        {
            RefreshMenuChecks();
            UpdateLayout();
            RefreshWaterfallOptions();
            UpdateGraphSettings();
        }
    }

    private void UpdateGraphSettings()
    {
        if (!graphsReady)
        {
            return;
        }

        // In Wi-Fi analyzer mode the canvas is disabled instead of loaded. On the graph tab,
        // loading happens only when a waterfall option is checked.
        if (previewCanvas != null && analyzer.GetOperatingMode() != DeviceController.OperatingMode.MODE_WIFI_ANALYZER)
        {
            previewCanvas.SetCanvasEnabled(true);
            SurfaceView obj;
            if (mainTabs.SelectedTab == graphTab)
            {
                if (!IsWaterfallChecked())
                {
                    return;
                }

                obj = pageCanvas;
            }
            else
            {
                obj = previewCanvas;
            }

            obj.SetDarkTheme(SettingsSaveMenuItem.Checked);
            // Returns before loading when the secondary trace's next version is 0.
            if (analyzer.GetSecondaryTrace().GetNextVersion() == 0)
            {
                return;
            }

            // The last sample index is the marker controller's next version minus one in max-hold
            // mode, and the sweep count minus one otherwise.
            uint num = 0u;
            if (obj.GetHoldMode() == DeviceController.MeasurementSource.MaxHold)
            {
                num = markerController.GetNextVersion() - 1u;
            }
            else
            {
                num = configuration.GetSweepCount() - 1u;
            }

            obj.LoadSamples(markerController, num, ColumnsMenuItem.Checked);
        }
        else
        {
            previewCanvas.SetCanvasEnabled(false);
        }
    }

    private void OnRealtimeModeClick(object a, EventArgs b)
    {
        // Switches the active canvas to realtime hold mode, then syncs the menu ticks and options,
        // reloads samples and repaints.
        SurfaceView obj;
        if (mainTabs.SelectedTab == graphTab)
        {
            obj = pageCanvas;
        }
        else
        {
            obj = previewCanvas;
        }

        obj.SetHoldMode(DeviceController.MeasurementSource.Realtime);
        RefreshMenuChecks();
        RefreshWaterfallOptions();
        UpdateGraphSettings();
        obj.Invalidate();
    }

    private void OnSmoothingToggled(object a, EventArgs b)
    {
        SurfaceView obj;
        if (mainTabs.SelectedTab == graphTab)
        {
            obj = pageCanvas;
        }
        else
        {
            obj = previewCanvas;
        }

        // The sender is cast to a menu item, and its Checked state sets the canvas's translucency.
        var toolStripMenuItem = (ToolStripMenuItem)a;
        obj.SetTranslucent(toolStripMenuItem.Checked);
        obj.Invalidate();
        RefreshMenuChecks();
    }

    private void OnAverageToggled(object a, EventArgs b)
    {
        SurfaceView obj;
        if (mainTabs.SelectedTab == graphTab)
        {
            obj = pageCanvas;
        }
        else
        {
            obj = previewCanvas;
        }

        // The sender's Checked state sets whether the canvas draws its grid.
        var toolStripMenuItem = (ToolStripMenuItem)a;
        obj.SetShowGrid(toolStripMenuItem.Checked);
        obj.Invalidate();
        RefreshMenuChecks();
    }

    /// <summary>
    /// Makes the menu ticks mirror the active canvas. All eight view items are cleared, and then
    /// the pair for the current view mode is set, one context-menu item and one tools-menu item.
    /// The hold mode selects either the export item or the reset item, and the grid and
    /// translucency items copy the canvas flags.
    /// </summary>
    private void RefreshMenuChecks()
    {
        if (!graphsReady)
        {
            return;
        }

        SurfaceView r = mainTabs.SelectedTab == graphTab ? pageCanvas : previewCanvas;
        
        ContextCopyMenuItem.Checked = false;
        ContextPasteMenuItem.Checked = false;
        ContextCutMenuItem.Checked = false;
        ContextDeleteMenuItem.Checked = false;
        ToolsDisconnectMenuItem.Checked = false;
        ToolsScanMenuItem.Checked = false;
        ToolsLogMenuItem.Checked = false;
        ToolsUpdateMenuItem.Checked = false;
        switch (r.GetViewMode())
        {
            case SurfaceView.ViewMode.Perspective:
                ContextCopyMenuItem.Checked = true;
                ToolsDisconnectMenuItem.Checked = true;
                break;
            case SurfaceView.ViewMode.Side:
                ContextPasteMenuItem.Checked = true;
                ToolsScanMenuItem.Checked = true;
                break;
            case SurfaceView.ViewMode.Top:
                ContextCutMenuItem.Checked = true;
                ToolsUpdateMenuItem.Checked = true;
                break;
            case SurfaceView.ViewMode.Flat:
                ContextDeleteMenuItem.Checked = true;
                ToolsLogMenuItem.Checked = true;
                break;
        }

        ToolsResetMenuItem.Checked = false;
        ToolsExportMenuItem.Checked = false;
        if (r.GetHoldMode() == DeviceController.MeasurementSource.MaxHold)
        {
            ToolsExportMenuItem.Checked = true;
        }
        else
        {
            ToolsResetMenuItem.Checked = true;
        }

        ToolsImportMenuItem.Checked = r.GetShowGrid();
        ToolsRestoreMenuItem.Checked = r.GetTranslucent();
    }

    private void OnTraceAction1Click(object a, EventArgs b)
    {
        // This and the next three handlers each select one view on the active canvas, then refresh
        // the ticks so the matching menu pair is checked.
        if (mainTabs.SelectedTab == graphTab)
        {
            pageCanvas.SelectPerspectiveView();
        }
        else
        {
            previewCanvas.SelectPerspectiveView();
        }

        RefreshMenuChecks();
    }

    private void OnTraceAction2Click(object a, EventArgs b)
    {
        if (mainTabs.SelectedTab == graphTab)
        {
            pageCanvas.SelectSideView();
        }
        else
        {
            previewCanvas.SelectSideView();
        }

        RefreshMenuChecks();
    }

    private void OnTraceAction3Click(object a, EventArgs b)
    {
        if (mainTabs.SelectedTab == graphTab)
        {
            pageCanvas.SelectTopView();
        }
        else
        {
            previewCanvas.SelectTopView();
        }

        RefreshMenuChecks();
    }

    private void OnTraceAction4Click(object a, EventArgs b)
    {
        if (mainTabs.SelectedTab == graphTab)
        {
            pageCanvas.SelectFlatView();
        }
        else
        {
            previewCanvas.SelectFlatView();
        }

        RefreshMenuChecks();
    }

    /// <summary>
    /// Adjusts a ZedGraph context menu. Items are looked up by names taken from resource strings;
    /// two get click handlers and three are hidden.
    /// </summary>
    private void AddContextMenuHandlers(ZedGraphControl a, ContextMenuStrip b, Point g, ZedGraphControl.ContextMenuObjectState r)
    {
        b.Items[ResourceStrings.GetString(23382766)].Click += OnSaveScreenshotClick;
        b.Items[ResourceStrings.GetString(23399455)].Click += OnNoOpClick;
        b.Items[ResourceStrings.GetString(23399080)].Visible = false;
        b.Items[ResourceStrings.GetString(23399065)].Visible = false;
        b.Items[ResourceStrings.GetString(23399052)].Visible = false;
    }

    private void OnRemoteScreenModeChanged(object a, EventArgs b)
    {
        // Layout runs before the canvas is resized, so DataPanel already has its new size when
        // ResizeWaterfallCanvas measures it.
        TraceLog.AppendRequest(AnalyticsEvent.REMOTE_SCREEN_MODE, string.Empty);
        UpdateButtonStatus();
        UpdateLayout();
        ResizeWaterfallCanvas();
        PageDataTab.Invalidate();
    }

    /// <summary>
    /// Finds a zoom at which the canvas fits DataPanel. The size is 130·z + 1 by (66 + extra)·z +
    /// 1, where extra is 20 when the cursor is shown. The zoom steps down while the canvas is too
    /// large and the next zoom is above 1, and num3 keeps the last zoom tried.
    /// </summary>
    private void ResizeWaterfallCanvas()
    {
        int num = 0;
        if (bufferManager.GetShowCursor())
        {
            num = 20;
        }

        int num2 = bufferManager.GetInterval();
        int num3 = num2;
        do
        {
            num3 = num2;
            // Example: interval 4 with the cursor gives 521x345. If the panel is 450 wide, the
            // loop tries zoom 3 (391x259), which fits, so num3 is 3.
            deviceConnection.Size = new Size((int)(1f + 130f * (float)num2), (int)(1f + (66f + (float)num) * (float)num2));
            num2--;
        }
        while ((deviceConnection.Size.Width > DataPanel.Size.Width || deviceConnection.Size.Height > DataPanel.Size.Height) && num2 > 1);

        // If a smaller zoom was needed, only the interval is written back to bufferManager.
        // Otherwise the current zoom is applied, the size text updated and the canvas centered and
        // repainted.
        if (num3 > 0 && num3 != bufferManager.GetInterval())
        {
            bufferManager.SetInterval(num3);
        }
        else
        {
            deviceConnection.SetZoom(bufferManager.GetInterval());
            bufferManager.UpdateSizeText();
            CenterGraphPanel();
            deviceConnection.Invalidate();
        }

        DataPanel.Refresh();
    }

    private void OnLayoutRefreshRequest(object a, EventArgs b)
    {
        UpdateButtonStatus();
    }

    private void OnPanelResize(object a, EventArgs b)
    {
        ResizeWaterfallCanvas();
    }

    private void SaveScreenshot(string a)
    {
        // A nonempty name that lacks the marker string from resources is joined under
        // exportFolder.
        if (!string.IsNullOrEmpty(a) && a.IndexOf(ResourceStrings.GetString(23366176)) < 0)
        {
            a = Path.Combine(exportFolder, a);
        }

        System.Drawing.Rectangle rectangle;
        Control control;
        if (mainTabs.SelectedTab == PageDataTab)
        {
            rectangle = deviceConnection.ClientRectangle;
            control = deviceConnection;
        }
        else if (graphsReady && mainTabs.SelectedTab == PageContextTab)
        {
            rectangle = previewCanvasHost.ClientRectangle;
            control = previewCanvasHost;
        }
        else if (mainTabs.SelectedTab == graphTab)
        {
            // On the graph tab the capture omits the area from AlertResetButton rightward and the
            // status bar plus 2 pixels at the bottom.
            rectangle = new System.Drawing.Rectangle(0, 0, graphTab.ClientRectangle.Width - (graphTab.ClientRectangle.Right - AlertResetButton.Left), graphTab.ClientRectangle.Height - StatusBar.Height - 2);
            control = graphTab;
        }
        else if (mainTabs.SelectedTab == analyzerTab)
        {
            rectangle = new System.Drawing.Rectangle(0, 0, analyzerTab.ClientRectangle.Width, analyzerTab.ClientRectangle.Height - StatusBar.Height - 2);
            control = analyzerTab;
        }
        else
        {
            // Tabs with no capture area show a message and return without capturing.
            if (mainTabs.SelectedTab != PowerChannelTab)
            {
                using (var dialog = new ConfirmDialog(this))
                {
                    System.Windows.Forms.MessageBox.Show(ResourceStrings.GetString(23399037));
                }

                return;
            }

            rectangle = gridView.ClientRectangle;
            control = gridView;
        }

        // CopyFromScreen reads pixels from the screen, so the capture shows whatever is on screen
        // over the chosen area at that moment.
        using var bitmap = new Bitmap(rectangle.Width, rectangle.Height);
        var point = new Point(rectangle.Left, rectangle.Top);
        var screenPoint = control.PointToScreen(point);
        Graphics.FromImage(bitmap).CopyFromScreen(screenPoint, new Point(0, 0), rectangle.Size);
        // With an empty name, the first capture is kept in imageBuffer and its size is logged.
        // Later captures only log a message while imageBuffer is already held.
        if (string.IsNullOrEmpty(a))
        {
            if (imageBuffer == null)
            {
                imageBuffer = new Bitmap(rectangle.Width, rectangle.Height);
                Graphics.FromImage(imageBuffer).DrawImage(bitmap, rectangle);
                LogMessage(ResourceStrings.GetString(23399001) + rectangle.Width + ResourceStrings.GetString(23390843) + rectangle.Height + ResourceStrings.GetString(23398969), fileOnly: false);
                return;
            }

            LogMessage(ResourceStrings.GetString(23398955), fileOnly: false);
            return;
        }

        using var bitmap2 = new Bitmap(rectangle.Width, rectangle.Height);
        Graphics.FromImage(bitmap2).DrawImage(bitmap, rectangle);
        bitmap2.Save(a, System.Drawing.Imaging.ImageFormat.Png);
    }

    private void OnSaveScreenshotClick(object a, EventArgs b)
    {
        try
        {
            using var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = ResourceStrings.GetString(23399402);
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = false;
            saveFileDialog.InitialDirectory = exportFolder;
            // The default file name depends on the selected tab. For tabs not listed here, the
            // dialog's own default name is used.
            if (mainTabs.SelectedTab == graphTab)
            {
                saveFileDialog.FileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.GraphImage);
            }
            else if (mainTabs.SelectedTab == analyzerTab)
            {
                saveFileDialog.FileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.AnalyzerImage);
            }
            else if (mainTabs.SelectedTab == PageContextTab)
            {
                saveFileDialog.FileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.ContextImage);
            }
            else if (mainTabs.SelectedTab == PageDataTab)
            {
                saveFileDialog.FileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.DataImage);
            }
            else if (mainTabs.SelectedTab == PowerChannelTab)
            {
                saveFileDialog.FileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.HistoryImage);
            }

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                // A 2-second pause with the wait cursor comes before the capture. Afterwards the
                // chosen folder becomes exportFolder and is shown in FilterHeightBox.
                Thread.Sleep(2000);
                SaveScreenshot(saveFileDialog.FileName);
                exportFolder = Path.GetDirectoryName(saveFileDialog.FileName);
                FilterHeightBox.Text = exportFolder;
                Cursor.Current = Cursors.Default;
            }
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
        }
    }

    private void SaveCaptureFile(string a)
    {
        Cursor.Current = Cursors.WaitCursor;
        try
        {
            // A name without the marker string is prefixed with exportFolder and the marker, and
            // then one resource string in it is replaced by the marker.
            if (a.IndexOf(ResourceStrings.GetString(23366176)) < 0)
            {
                a = exportFolder + ResourceStrings.GetString(23366176) + a;
                a = a.Replace(ResourceStrings.GetString(23374480), ResourceStrings.GetString(23366176));
            }

            // Saves the device limits. Success logs the path and page count; failure shows a
            // message box.
            if (deviceConnection.GetDevice().GetLimits().Save(a))
            {
                LogMessage(ResourceStrings.GetString(23399546) + a + ResourceStrings.GetString(23399330) + deviceConnection.GetDevice().GetLimits().GetPageCount() + ResourceStrings.GetString(23399302), fileOnly: false);
            }
            else
            {
                using (var dialog = new ConfirmDialog(this))
                {
                    System.Windows.Forms.MessageBox.Show(ResourceStrings.GetString(23399281));
                }
            }
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
        }

        Cursor.Current = Cursors.Default;
    }

    private void LoadCaptureFile(string a)
    {
        Cursor.Current = Cursors.WaitCursor;
        try
        {
            // After a successful load, the buffer manager state is reset and the buttons are
            // updated before the page count is logged.
            if (deviceConnection.GetDevice().GetLimits().Load(a))
            {
                bufferManager.ResetState();
                UpdateButtonStatus();
                LogMessage(ResourceStrings.GetString(23399546) + a + ResourceStrings.GetString(23399534) + deviceConnection.GetDevice().GetLimits().GetPageCount() + ResourceStrings.GetString(23399302), fileOnly: false);
            }
            else
            {
                using (var dialog = new ConfirmDialog(this))
                {
                    System.Windows.Forms.MessageBox.Show(ResourceStrings.GetString(23399474));
                }
            }
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
        }

        Cursor.Current = Cursors.Default;
    }

    private void OnSaveCaptureClick(object a, EventArgs b)
    {
        // Nothing happens, and no dialog opens, when there are no pages to save.
        if (deviceConnection.GetDevice().GetLimits().GetPageCount() <= 0)
        {
            return;
        }

        try
        {
            using var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = ResourceStrings.GetString(23399273);
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = false;
            saveFileDialog.InitialDirectory = exportFolder;
            DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.CaptureFile);
            saveFileDialog.FileName = outputPath;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                SaveCaptureFile(saveFileDialog.FileName);
                exportFolder = Path.GetDirectoryName(saveFileDialog.FileName);
                FilterHeightBox.Text = exportFolder;
            }
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
        }
    }

    private void OnLoadCaptureClick(object a, EventArgs b)
    {
        using var openFileDialog = new OpenFileDialog();
        openFileDialog.Filter = ResourceStrings.GetString(23399273);
        openFileDialog.FilterIndex = 1;
        openFileDialog.RestoreDirectory = false;
        openFileDialog.InitialDirectory = exportFolder;
        if (openFileDialog.ShowDialog() == DialogResult.OK)
        {
            // The folder is recorded after LoadCaptureFile returns, including when the load
            // failed, because that method handles its own errors.
            LoadCaptureFile(openFileDialog.FileName);
            exportFolder = Path.GetDirectoryName(openFileDialog.FileName);
            FilterHeightBox.Text = exportFolder;
        }
    }

    private void OnPlaceholderClick(object a, EventArgs b)
    {
    }

    /// <summary>
    /// Centers deviceConnection inside DataPanel; the offsets go negative when the canvas is larger
    /// than the panel. StatusBar is also moved to the option strip's parent, which is the selected
    /// tab once UpdateLayout has run.
    /// </summary>
    private void CenterGraphPanel()
    {
        deviceConnection.SuspendLayout();
        deviceConnection.Top = (DataPanel.Height - deviceConnection.Height) / 2;
        deviceConnection.Left = (DataPanel.Width - deviceConnection.Width) / 2;
        StatusBar.Parent = OptionButtonLayout.Parent;
        deviceConnection.ResumeLayout();
    }

    /// <summary>
    /// Does nothing once LogTextBox is disposed or disposing. On first use it builds the log path
    /// in the lastMessage folder with a timestamped name, shows that path in ZoomLabel and the log
    /// box, and writes the first message without a time prefix. Later messages start with a newline
    /// and the current time.
    /// </summary>
    private void LogMessage(string a, bool fileOnly)
    {
        if (LogTextBox.IsDisposed || LogTextBox.Disposing)
        {
            return;
        }

        EnsureLogFolder();
        if (string.IsNullOrEmpty(lastLogPath))
        {
            lastLogPath = Path.Combine(lastMessage, ResourceStrings.GetString(23399208) + DateTime.Now.ToString(ResourceStrings.GetString(23362136)) + ResourceStrings.GetString(23340717));
            ZoomLabel.Text = ResourceStrings.GetString(23399177) + lastLogPath;
            LogTextBox.AppendText(ResourceStrings.GetString(23398629) + Environment.NewLine + lastLogPath + Environment.NewLine);
        }
        else
        {
            a = Environment.NewLine + DateTime.Now.ToString(ResourceStrings.GetString(23453457)) + ResourceStrings.GetString(23366184) + a;
        }

        var text = a.Replace(ResourceStrings.GetString(23332663), string.Empty);
        // When the text, after one resource string is removed, starts with a control or non-ASCII
        // character other than CR or tab, the whole message is rewritten as a hex dump.
        if (text.Length > 0 && (text[0] < ' ' || text[0] > '\u007f') && text[0] != '\r' && text[0] != '\t')
        {
            var text2 = a;
            a = Environment.NewLine + ResourceStrings.GetString(23398584) + Environment.NewLine;
            var num = 0;
            var text3 = string.Empty;
            var text4 = text2;
            // Each character is written as its byte code. After every 16 characters, the line ends
            // with their printable form, where anything outside space..'~' is replaced by a
            // resource string.
            foreach (var c in text4)
            {
                a = a + ResourceStrings.GetString(23430798) + Convert.ToByte(c).ToString(ResourceStrings.GetString(23361005)) + ResourceStrings.GetString(23342233);
                if (c >= ' ' && c < '\u007f')
                {
                    text3 += c;
                }
                else
                {
                    text3 += ResourceStrings.GetString(23371061);
                }

                num++;
                if (num >= 16)
                {
                    num = 0;
                    a = a + ResourceStrings.GetString(23340961) + text3 + Environment.NewLine;
                    text3 = string.Empty;
                }
            }

            a += Environment.NewLine;
        }

        // The on-screen copy is skipped for file-only messages, and errors while appending to the
        // box are ignored.
        if (!fileOnly)
        {
            try
            {
                LogTextBox.AppendText(a);
            }
            catch
            {
            }
        }

        // Retries the file write every 10 ms for as long as it throws IOException. Any other
        // exception leaves the method.
        var flag = false;
        while (!flag)
        {
            try
            {
                using var streamWriter = new StreamWriter(lastLogPath, append: true);
                // While showTimes is set, a header with the OS, runtime version and assembly name
                // and location is written before the message. The flag is then cleared, so this
                // happens once.
                if (showTimes)
                {
                    streamWriter.WriteLine(Environment.NewLine + Environment.NewLine + ResourceStrings.GetString(23398572));
                    streamWriter.WriteLine(DialogHelper.FormatBanner(ResourceStrings.GetString(23398553)));
                    streamWriter.WriteLine(ResourceStrings.GetString(23398572) + Environment.NewLine);
                    streamWriter.WriteLine(ResourceStrings.GetString(23398521) + Environment.OSVersion + DeviceController.GetPlatformName());
                    streamWriter.WriteLine(ResourceStrings.GetString(23398486) + Environment.Version);
                    streamWriter.WriteLine(ResourceStrings.GetString(23398467) + Assembly.GetExecutingAssembly());
                    streamWriter.WriteLine(ResourceStrings.GetString(23398448) + Assembly.GetExecutingAssembly().Location);
                    streamWriter.WriteLine(string.Empty);
                }

                // File-only text goes through StripFormatting before it is written.
                if (fileOnly)
                {
                    a = DialogHelper.StripFormatting(a);
                }

                streamWriter.Write(a);
                flag = true;
            }
            catch (IOException)
            {
                Thread.Sleep(10);
            }
        }

        showTimes = false;
    }

    private void SaveCustomCommand(object a, EventArgs b)
    {
        // The router's history text is appended to the saved command list after a separator, with
        // every ';' in it changed to '-'.
        var text = router.GetHistoryText();
        Settings settings = Settings.GetInstance();
        settings.CustomCommandList = settings.CustomCommandList + ResourceStrings.GetString(23382792) + text.Replace(';', '-');
    }

    /// <summary>
    /// Drains the log text from TraceLog, the analyzer and dataState into the log file only. The
    /// analyzer and dataState are skipped when null, and any exception is logged to the file.
    /// </summary>
    private void FlushDeviceLogs()
    {
        try
        {
            var text = TraceLog.TakeLog();
            if (!string.IsNullOrEmpty(text))
            {
                LogMessage(text, fileOnly: true);
            }

            if (analyzer != null)
            {
                var text2 = analyzer.TakeLogText();
                if (!string.IsNullOrEmpty(text2))
                {
                    LogMessage(text2, fileOnly: true);
                }
            }

            if (dataState != null)
            {
                var text3 = dataState.TakeLogText();
                if (!string.IsNullOrEmpty(text3))
                {
                    LogMessage(text3, fileOnly: true);
                }
            }
        }
        catch (Exception ex)
        {
            LogMessage(ResourceStrings.GetString(23331346) + ex, fileOnly: true);
        }
    }

    private void OnConfigModeClick(object a, EventArgs b)
    {
        TraceLog.AppendRequest(AnalyticsEvent.CONFIG_MODE, string.Empty);
        UpdateLayout();
        // After the layout update, ClampFilterWidth is called with null sender and arguments.
        ClampFilterWidth(null, null);
    }

    private void OnOutputFolderChanged(object a, EventArgs b)
    {
        exportFolder = FilterHeightBox.Text;
        SaveSettings();
    }

    /// <summary>
    /// Returns false when the analyzer firmware is older than the given version. It shows a
    /// message, logs the required and actual versions to the file, and on the first failure only
    /// starts the process named by a resource string; showTooltips then blocks later starts.
    /// </summary>
    private bool ValidateFrequency(double a)
    {
        if (!analyzer.IsFirmwareAtLeast(a))
        {
            using (var dialog = new ConfirmDialog(this))
            {
                System.Windows.Forms.MessageBox.Show(ResourceStrings.GetString(23450148) + a + ResourceStrings.GetString(23450623), ResourceStrings.GetString(23450574));
            }
            if (!showTooltips)
            {
                Process.Start(ResourceStrings.GetString(23450530));
            }

            showTooltips = true;
            LogMessage(ResourceStrings.GetString(23450496) + a + ResourceStrings.GetString(23398445) + analyzer.GetFirmwareVersion(), fileOnly: true);
            return false;
        }

        return true;
    }

    private void OnSweepToggleClick(object a, EventArgs b)
    {
        Cursor.Current = Cursors.WaitCursor;
        PrepareModuleSwitch();
        // An unchecked ChartExportMenuItem selects the main module and a checked one selects the
        // expansion module. The same flag is passed to ConfigureDeviceSweep when the firmware is
        // supported.
        var flag = ChartExportMenuItem.Checked == false;
        if (flag)
        {
            analyzer.SendMainModule();
        }
        else
        {
            analyzer.SendExpModule();
        }

        if (analyzer.IsSupportedFirmware())
        {
            ConfigureDeviceSweep(flag);
        }

        analyzer.ClearInfo();
        RefreshControlStates(a, b);
        // Pending UI messages are processed, and then the thread waits one second under the wait
        // cursor.
        System.Windows.Forms.Application.DoEvents();
        Cursor.Current = Cursors.WaitCursor;
        Thread.Sleep(1000);
        Cursor.Current = Cursors.Default;
    }

    private void ConfigureDeviceSweep(bool val)
    {
        // For wireless models, true resends columnWidth as the resolution when it exceeds 112.
        // False sets the gain to Direct when it is not the default, saves the channel count plus
        // one in columnWidth, and caps the resolution at 112. Other models continue only when the
        // firmware is older than 1.28.
        var flag = false;
        if (analyzer.IsWirelessModel())
        {
            LogMessage(ResourceStrings.GetString(23398405) + analyzer.GetFirmwareVersion() + ResourceStrings.GetString(23398902), fileOnly: true);
            if (val)
            {
                if (columnWidth > 112)
                {
                    Thread.Sleep(100);
                    analyzer.SendNewResolution(columnWidth);
                    Thread.Sleep(100);
                }
            }
            else
            {
                Thread.Sleep(100);
                if (analyzer.GetGainSetting() != default(DeviceController.ConnectionKind))
                {
                    analyzer.SetGainSetting(DeviceController.ConnectionKind.Direct);
                    Thread.Sleep(100);
                }

                columnWidth = analyzer.GetChannelNumber() + 1;
                ResetSweepStartIndex();
            }

            flag = true;
        }
        else
        {
            flag = !analyzer.IsFirmwareAtLeast(1.28);
        }

        if (!flag)
        {
            return;
        }

        // The stop/init order depends on ChartAxisMenuItem: when checked, init is the last command
        // sent; otherwise stop is.
        if (ChartAxisMenuItem.Checked)
        {
            analyzer.SendStop();
            Thread.Sleep(100);
            analyzer.SendInit();
            Thread.Sleep(100);
        }
        else
        {
            Thread.Sleep(100);
            analyzer.SendInit();
            Thread.Sleep(100);
            analyzer.SendStop();
        }
    }

    private void ResetSweepStartIndex()
    {
        // Above 111 channels, the resolution is set to 112, followed by a 100 ms pause.
        if (analyzer.GetChannelNumber() > 111)
        {
            analyzer.SendNewResolution(112);
            Thread.Sleep(100);
        }
    }
}
