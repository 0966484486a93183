/*
 * Each call rebuilds the primary ZedGraph pane from the analyzer's sweep history. It empties every
 * shared point list and walks the analyzer's points, computing current, minimum, maximum-peak,
 * max-hold and averaged values over the last sweeps. In WiFi analyzer mode it also groups readings
 * into bar series per channel width. Outside calibration it then draws the limit and marker
 * curves, plays or stops the alarm on any crossing, moves the first marker to a peak, labels
 * histogram bars and on the power channel tab sums trace power into the footer. When the analyzer
 * is calibrated, the averaged peak is sent back to the analyzer instead. ShowTraceCurve binds one
 * point list to its curve and updates the marker row for that measurement source.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

public sealed partial class MainForm2 : Form
{
    /// <summary>
    /// Redraws every trace from the current analyzer state; it is meant to be called repeatedly,
    /// and each call starts from empty point lists, so no values carry over between calls except
    /// pageIndex and the analyzer's own history.
    /// </summary>
    private void RefreshGraphs()
    {
        // With no curves on the pane there is nothing to restyle or refill.
        if (primaryGraph.GraphPane.CurveList.Count == 0)
            return;

        // Noise floor and offset are reset to defaults here; the marker path (462) or the
        // calibrated path (612) overwrites them later in the same call.
        analyzer.SetNoiseFloor(0.0);
        analyzer.SetAverageOffset(analyzer.GetMinimumAmplitude());

        // Curves whose labels contain any of the three resource texts are left untouched; every
        // other curve is emptied and hidden, and line curves are restyled from the menu check
        // states.
        foreach (CurveItem objCurve in primaryGraph.GraphPane.CurveList)
        {
            if (!objCurve.Label.Text.Contains(ResourceStrings.GetString(23401218))
                && !objCurve.Label.Text.Contains(ResourceStrings.GetString(23403541))
                && !objCurve.Label.Text.Contains(ResourceStrings.GetString(23460623)))
            {
                objCurve.Clear();
                objCurve.IsVisible = false;
                objCurve.Label.IsVisible = false;
                if (objCurve.IsLine)
                {
                    LineItem objLine = (LineItem)objCurve;
                    objLine.Line.IsSmooth = ToolsOptionsMenuItem.Checked;
                    // Line width is 6 for the one curve whose label equals the resource text, 3
                    // for the rest while ReportShareMenuItem is checked, and 1 when it is not.
                    if (ReportShareMenuItem.Checked)
                    {
                        if (objLine.Label.Text == ResourceStrings.GetString(23395656))
                            objLine.Line.Width = 6f;
                        else
                            objLine.Line.Width = 3f;
                    }
                    else
                        objLine.Line.Width = 1f;
                    objLine.Line.Fill.IsVisible = ToolsCalibrateMenuItem.Checked;
                    objLine.Line.Fill.IsVisible = ToolsCalibrateMenuItem.Checked;
                }
            }
        }

        // Without curveMax the trace curves are not set up, so only the restyling above applies.
        if (curveMax == null)
            return;

        // All four grid sets follow the one ReportEmailMenuItem check state.
        primaryGraph.GraphPane.YAxis.MajorGrid.IsVisible = ReportEmailMenuItem.Checked;
        primaryGraph.GraphPane.YAxis.MinorGrid.IsVisible = ReportEmailMenuItem.Checked;
        primaryGraph.GraphPane.XAxis.MajorGrid.IsVisible = ReportEmailMenuItem.Checked;
        primaryGraph.GraphPane.XAxis.MinorGrid.IsVisible = ReportEmailMenuItem.Checked;
        curveMax.Line.Fill.IsVisible = false;

        // These lists are refilled by the frequency loop below and bound to curves again by
        // ShowTraceCurve and RebuildBars, so each pass plots only this pass's values.
        pointsFirst.Clear();
        averageData.Clear();
        minData.Clear();
        maxPeakData.Clear();
        maxHoldData.Clear();
        seriesLeft.Clear();
        seriesRight.Clear();
        seriesUpper.Clear();
        seriesLower.Clear();
        pointsSixth.Clear();
        pointsSeventh.Clear();
        pointsEighth.Clear();
        mainSignal.ResetAllRows();
        RefreshMarkers();
        mainSignal.ClearLabels(0);

        // With no recorded sample and no pending one, the emptied pane is redrawn and the method
        // stops.
        if (analyzer.GetSecondaryTrace().GetNextVersion() == 0 && !analyzer.HasSamples())
        {
            primaryGraph.Refresh();
            return;
        }

        // In WiFi mode the pane keeps fixed font sizes but scales pen widths; BaseDimension is 6
        // for mid or upper band channels and 10 otherwise.
        if (analyzer.GetOperatingMode() == DeviceController.OperatingMode.MODE_WIFI_ANALYZER)
        {
            primaryGraph.GraphPane.IsFontsScaled = false;
            primaryGraph.GraphPane.IsPenWidthScaled = true;
            if (analyzer.IsMidBandChannel() || analyzer.IsUpperBandChannel())
                primaryGraph.GraphPane.BaseDimension = 6f;
            else
                primaryGraph.GraphPane.BaseDimension = 10f;
        }

        // The sweep count doubles as the index of the newest sample in the secondary trace;
        // pageIndex counts refreshes.
        uint nSweepIndex = configuration.GetSweepCount();
        pageIndex++;

        // The averaging depth comes from configuration, is forced to 5 when calibrated, and is
        // capped at the sweep count so that nSweepIndex - nSweepsToAverage stays at or above 0 as
        // an unsigned value; with 3 sweeps and a depth of 8 the depth becomes 3 and history starts
        // at index 0.
        uint nSweepsToAverage = configuration.GetAverageCount();
        if (analyzer.GetIsCalibrated())
            nSweepsToAverage = 5;
        if (nSweepsToAverage > nSweepIndex)
            nSweepsToAverage = nSweepIndex;

        // Status texts are updated only on every 16th refresh, when the low four bits of pageIndex
        // are zero (16, 32, 48 and so on).
        if ((pageIndex & 15) == 0)
        {
            StatusProgressBar.Value = (int)nSweepIndex;
            if (analyzer.IsDeviceOnline())
                StatusMessageLabel.Text = ResourceStrings.GetString(23400694);
            else
                StatusMessageLabel.Text = ResourceStrings.GetString(23400678);

            // The percentage is 100 × sweeps / 1e7; 2,500,000 sweeps give 25.
            ChartStatusLabel.Text = ResourceStrings.GetString(23400659) + configuration.GetSweepCount().ToString()
                + ResourceStrings.GetString(23366200) + 10000000.ToString()
                + ResourceStrings.GetString(23336715) + (100.0 * configuration.GetSweepCount() / 1e7).ToString(ResourceStrings.GetString(23400627))
                + ResourceStrings.GetString(23342017);
        }

        // currSweep may be null; the loop condition and later checks allow for that.
        Sample currSweep = analyzer.GetSecondaryTrace().GetSample(nSweepIndex);

        // While offline or paused, peakLabel shows the current sample's timestamp, or the fallback
        // text when the timestamp's year fails the check.
        if (!analyzer.IsDeviceOnline() || analyzer.IsPaused())
        {
            if (currSweep != null)
            {
                if (currSweep.GetTimestamp().Year > 2000)
                    peakLabel.Text = ResourceStrings.GetString(23400633) + currSweep.GetTimestamp().ToString(ResourceStrings.GetString(23384004));
                else
                    peakLabel.Text = ResourceStrings.GetString(23400617);
            }
        }

        // These counters index the 40, 80 and 160 MHz channel tables and advance only as matching
        // upper-band channels are met.
        uint nLastSweep = 0;
        ushort n40MhzIndex = 0, n80MhzIndex = 0, n160MhzIndex = 0;
        // Readings and the four pending label lists are filled point by point in the loop below,
        // so they must be empty before it starts.
        graphSettings.ClearReadings();
        pendingNames.Clear();
        pendingValues.Clear();
        pendingUnits.Clear();
        pendingLabels.Clear();

        // averagedSweep may be null; when present it takes priority over currSweep as the seed
        // value for each point.
        DeviceLock averagedSweep = analyzer.TakeAndLog(ChartGridMenuItem.Checked);

        // Runs while either source has data at this index, for at most GetChannelNumber() + 1
        // points; a channel number of 111 gives indexes 0 to 111.
        for (ushort iCurveIndex = 0; (currSweep != null || averagedSweep != null && iCurveIndex < averagedSweep.GetPointCount()) && iCurveIndex < analyzer.GetChannelNumber() + 1; iCurveIndex++)
        {
            // Linear frequency axis: with a start of 2400, a step of 0.5 and index 4 the point
            // sits at 2402.
            double dFrequency = analyzer.GetStartFrequency() + analyzer.GetStepSize() * iCurveIndex;
            double dDbmAmplitude = 0;

            bool bCurrentPass = false;
            // When averagedSweep supplies the seed, nLastSweep is set one past nSweepIndex so the
            // history loop also reads the newest sample; when currSweep is the seed, the loop
            // stops before nSweepIndex so that sample is not counted twice.
            if (averagedSweep != null && iCurveIndex < averagedSweep.GetPointCount())
            {
                bCurrentPass = true;
                nLastSweep = nSweepIndex + 1;
                dDbmAmplitude = averagedSweep.GetAmplitude(iCurveIndex, analyzer.GetCalibration2(), ColumnsMenuItem.Checked);
            }
            else
            {
                nLastSweep = nSweepIndex;
                dDbmAmplitude = currSweep.GetAmplitude(iCurveIndex, analyzer.GetCalibration2(), ColumnsMenuItem.Checked);
            }
            // The seed value starts the running maximum, minimum and sum for this point.
            double dAmplitude = dDbmAmplitude;
            double dMinAmplitude = dDbmAmplitude;
            double dSumAmplitude = dDbmAmplitude;

            // Walks the stored sweeps from nSweepIndex - nSweepsToAverage up to nLastSweep; with
            // index 10, a depth of 4 and currSweep as the seed it reads samples 6 to 9. Null
            // samples are skipped.
            for (uint iOldSweepIdx = nSweepIndex - nSweepsToAverage; iOldSweepIdx < nLastSweep; iOldSweepIdx++)
            {
                Sample oldSweep = analyzer.GetSecondaryTrace().GetSample(iOldSweepIdx);

                if (oldSweep != null)
                {
                    double fOldAmplitude = oldSweep.GetAmplitude(iCurveIndex, analyzer.GetCalibration2(), ColumnsMenuItem.Checked);

                    dSumAmplitude += fOldAmplitude;
                    if (dMinAmplitude > fOldAmplitude)
                    {
                        dMinAmplitude = fOldAmplitude;
                    }
                    if (dAmplitude < fOldAmplitude) //dAmplitude has highest
                    {
                        dAmplitude = fOldAmplitude;
                    }
                }
            }

            // The current-sweep trace is built when ColumnsMenuItem is checked, or when
            // PrintPreviewMenuItem is checked outside WiFi mode; the minimum amplitude serves as
            // each point's base value.
            if (ColumnsMenuItem.Checked || (PrintPreviewMenuItem.Checked && analyzer.GetOperatingMode() != DeviceController.OperatingMode.MODE_WIFI_ANALYZER))
            {
                pointsFirst.Add(dFrequency, ConvertToSelectedUnits(dDbmAmplitude), analyzer.GetMinimumAmplitude());  // Current Sweep
            }

            if (AboutMenuItem.Checked && analyzer.GetOperatingMode() != DeviceController.OperatingMode.MODE_WIFI_ANALYZER)//Min
            {
                minData.Add(dFrequency, ConvertToSelectedUnits(dMinAmplitude), analyzer.GetMinimumAmplitude());
            }
            // Maximum-peak data is always built in WiFi mode; there the X value is replaced by the
            // channel center from the graph settings tables for mid and upper band channels.
            if (HelpMenuItem.Checked || analyzer.GetOperatingMode() == DeviceController.OperatingMode.MODE_WIFI_ANALYZER)//PersistentPeak
            {
                double dWIFIX = dFrequency;
                if (analyzer.GetOperatingMode() == DeviceController.OperatingMode.MODE_WIFI_ANALYZER)
                {
                    if (analyzer.IsMidBandChannel())
                    {
                        dWIFIX = graphSettings.GetCore20MhzChannel(iCurveIndex).X;
                    }
                    else if (analyzer.IsUpperBandChannel())
                    {
                        dWIFIX = graphSettings.GetAll20MhzChannel(iCurveIndex).X;
                    }
                }

                // In Watt units the bar base is 1e-15 instead of the analyzer's minimum amplitude.
                double dBaseAmplitude = analyzer.GetMinimumAmplitude();
                if (GetSelectedLevelUnit() == DeviceController.LevelUnit.Watt)
                {
                    dBaseAmplitude = 1e-15;
                }
                maxPeakData.Add(dWIFIX, ConvertToSelectedUnits(dAmplitude), dBaseAmplitude);

                // Channel labels are produced only for the first 28 point indexes.
                if (analyzer.GetOperatingMode() == DeviceController.OperatingMode.MODE_WIFI_ANALYZER && iCurveIndex < 28)
                {
                    if (analyzer.IsMidBandChannel())
                    {
                        pendingNames.Add(ResourceStrings.GetString(23400569) + graphSettings.GetCore20MhzChannel(iCurveIndex).Y.ToString() + Environment.NewLine + dWIFIX.ToString(ResourceStrings.GetString(23371428)) + ResourceStrings.GetString(23449600));
                    }
                    else if (analyzer.IsUpperBandChannel())
                    {
                        pendingNames.Add(ResourceStrings.GetString(23400569) + graphSettings.GetAll20MhzChannel(iCurveIndex).Y.ToString() + Environment.NewLine + dWIFIX.ToString(ResourceStrings.GetString(23371428)) + ResourceStrings.GetString(23449600));

                        // Usable upper-band channels add their reading to graphSettings; an even
                        // channel emits a 40 MHz peak, a group-of-4 position an 80 MHz peak and a
                        // group-of-8 position a 160 MHz peak, each from the readings gathered so
                        // far.
                        if (graphSettings.IsUsableChannel(iCurveIndex))
                        {
                            graphSettings.AddReading(dAmplitude);

                            if (graphSettings.IsEvenChannel(iCurveIndex))
                            {
                                double dChannelX = graphSettings.GetChannel40Mhz(n40MhzIndex).X;
                                double dChannelPeak = graphSettings.GetPeakReading(WifiChannelTable.Bandwidth.Bandwidth40Mhz);
                                pointsSixth.Add(dChannelX, ConvertToSelectedUnits(dChannelPeak), dBaseAmplitude);
                                pendingValues.Add(ResourceStrings.GetString(23400569) + graphSettings.GetChannel40Mhz(n40MhzIndex).Y.ToString() + Environment.NewLine + dChannelX.ToString(ResourceStrings.GetString(23371428)) + ResourceStrings.GetString(23449600));
                                n40MhzIndex++;
                            }
                            if (graphSettings.IsOnGroupOf4(iCurveIndex))
                            {
                                double dChannelX = graphSettings.GetChannel80Mhz(n80MhzIndex).X;
                                double dChannelPeak = graphSettings.GetPeakReading(WifiChannelTable.Bandwidth.Bandwidth80Mhz);
                                pointsSeventh.Add(dChannelX, ConvertToSelectedUnits(dChannelPeak), dBaseAmplitude);
                                pendingUnits.Add(ResourceStrings.GetString(23400569) + graphSettings.GetChannel80Mhz(n80MhzIndex).Y.ToString() + Environment.NewLine + dChannelX.ToString(ResourceStrings.GetString(23371428)) + ResourceStrings.GetString(23449600));
                                n80MhzIndex++;
                            }
                            if (graphSettings.IsOnGroupOf8(iCurveIndex))
                            {
                                double dChannelX = graphSettings.GetChannel160Mhz(n160MhzIndex).X;
                                double dChannelPeak = graphSettings.GetPeakReading(WifiChannelTable.Bandwidth.Bandwidth160Mhz);
                                pointsEighth.Add(dChannelX, ConvertToSelectedUnits(dChannelPeak), dBaseAmplitude);
                                pendingLabels.Add(ResourceStrings.GetString(23400569) + graphSettings.GetChannel160Mhz(n160MhzIndex).Y.ToString() + Environment.NewLine + dChannelX.ToString(ResourceStrings.GetString(23371428)) + ResourceStrings.GetString(23449600));
                                n160MhzIndex++;
                                // Readings are cleared only after a 160 MHz group closes, so the
                                // 40 and 80 MHz peaks are computed from readings still collecting
                                // toward the current 160 MHz group.
                                graphSettings.ClearReadings();
                            }
                        }
                        // The table counters wrap back to 0 on reaching 2, 6 and 12 respectively.
                        if (n160MhzIndex >= 2)
                        {
                            n160MhzIndex = 0;
                        }
                        if (n80MhzIndex >= 6)
                        {
                            n80MhzIndex = 0;
                        }
                        if (n40MhzIndex >= 12)
                        {
                            n40MhzIndex = 0;
                        }
                    }
                    else
                    {
                        // Outside the mid and upper bands the channel number shown is the point
                        // index plus one.
                        pendingNames.Add(ResourceStrings.GetString(23400569) + (iCurveIndex + 1).ToString() + Environment.NewLine + dWIFIX.ToString(ResourceStrings.GetString(23371428)) + ResourceStrings.GetString(23449600));
                    }
                }
            }
            // Max hold reads the secondary trace's maximum sample at this index; it is skipped in
            // WiFi mode or when there is no maximum sample.
            if (ChartGridMenuItem.Checked && analyzer.GetOperatingMode() != DeviceController.OperatingMode.MODE_WIFI_ANALYZER && analyzer.GetSecondaryTrace().GetMaximum() != null)
            {
                double dMaxHold = ConvertToSelectedUnits(analyzer.GetSecondaryTrace().GetMaximum().GetAmplitude(iCurveIndex, analyzer.GetCalibration2(), ColumnsMenuItem.Checked));
                maxHoldData.Add(dFrequency, dMaxHold, analyzer.GetMinimumAmplitude());
            }
            // Averages are always produced when calibrated. With a depth of 4 and averagedSweep as
            // the seed, five history samples plus the seed are summed and divided by 4 + 1 + 1 =
            // 6; with currSweep as the seed, four plus the seed are divided by 5.
            if ((SettingsMenuItem.Checked && analyzer.GetOperatingMode() != DeviceController.OperatingMode.MODE_WIFI_ANALYZER) || analyzer.GetIsCalibrated())//Average
            {
                uint avgDivision = nSweepsToAverage + 1;
                if (bCurrentPass && currSweep != null)
                {
                    avgDivision += 1;
                }
                dSumAmplitude /= avgDivision;
                averageData.Add(dFrequency, ConvertToSelectedUnits(dSumAmplitude), analyzer.GetMinimumAmplitude());
            }
        }

        //Plot all the traces

        double dScaleMin = primaryGraph.GraphPane.XAxis.Scale.Min;
        double dScaleMax = primaryGraph.GraphPane.XAxis.Scale.Max;
        // Walks up to 10 channel slots, stopping at the first empty one; a slot is shown only if
        // its X range overlaps the visible axis and the mode is not WiFi.
        for (ushort nSlot = 0; nSlot < 10 && channelSlots[nSlot].Points.Count != 0; nSlot++)
        {
            channelSlots[nSlot].IsVisible = channelSlots[nSlot].GetMaximumX() > dScaleMin && channelSlots[nSlot].GetMinimumX() < dScaleMax && !(analyzer.GetOperatingMode() == DeviceController.OperatingMode.MODE_WIFI_ANALYZER);
        }
        // Hidden on every pass; only a marker crossing at 338 shows it again.
        overlayLabel.IsVisible = false;

        // Limit curves, alarm, markers and bars are handled only when not calibrated.
        if (!analyzer.GetIsCalibrated())
        {
            bool bAlarm = false;
            PointPairList activeTrace = null;
            GetActiveTraceData(ref activeTrace);

            // The start limit line is drawn only with at least two points; crossing the active
            // trace thickens it to 5 and raises the alarm.
            curveOpen.Points = labelStart;
            curveOpen.IsVisible = labelStart.Count > 1;
            if (labelStart.Intersects(activeTrace, true))
            {
                bAlarm = true;
                curveOpen.Line.Width = 5f;
            }
            else
                curveOpen.Line.Width = 1f;

            // The marker line is clipped to the visible range bounded by 0 and 6100: nFirstIndex
            // is the last point at or left of the left edge, nLastIndex the first point right of
            // the right edge, and interpolated points are added at both edges. With X values 0,
            // 100, 200, 300 and a view of 50 to 250, the list becomes 50, 100, 200, 250.
            curveMarkers.Points = frequencyMarkers;
            if (frequencyMarkers.Count > 1)
            {
                labelTrough.Clear();
                int nFirstIndex = 0;
                int nLastIndex = 0;
                if (dScaleMin < 0.0)
                    dScaleMin = 0.0;
                if (dScaleMax > 6100.0)
                    dScaleMax = 6100.0;
                for (int nIndex = 0; nIndex < frequencyMarkers.Count; nIndex++)
                {
                    if (frequencyMarkers[nIndex].X <= dScaleMin)
                        nFirstIndex = nIndex;
                    if (frequencyMarkers[nIndex].X > dScaleMax && nLastIndex == 0)
                        nLastIndex = nIndex;
                }
                PointPair objEdge = new PointPair();
                objEdge.X = dScaleMin;
                objEdge.Y = frequencyMarkers.InterpolateX(dScaleMin);
                labelTrough.Add(objEdge);
                for (int nIndex = nFirstIndex + 1; nIndex < nLastIndex; nIndex++)
                {
                    labelTrough.Add(curveMarkers.Points[nIndex]);
                }
                objEdge.X = dScaleMax;
                objEdge.Y = frequencyMarkers.InterpolateX(dScaleMax);
                labelTrough.Add(objEdge);
                curveMarkers.Points = labelTrough;
            }
            // The marker line is shown only with at least two points and ColumnsMenuItem checked.
            curveMarkers.IsVisible = frequencyMarkers.Count > 1 && ColumnsMenuItem.Checked;
            // A crossing with the current-sweep data thickens the line to 10, shows the overlay
            // label and raises the alarm.
            if (frequencyMarkers.Intersects(pointsFirst, true))
            {
                bAlarm = true;
                curveMarkers.Line.Width = 10f;
                overlayLabel.IsVisible = true;
            }
            else
                curveMarkers.Line.Width = 1f;

            curveClose.Points = labelEnd;
            curveClose.IsVisible = labelEnd.Count > 1;
            if (labelEnd.Intersects(activeTrace, false))
            {
                curveClose.Line.Width = 5f;
                bAlarm = true;
            }
            else
                curveClose.Line.Width = 1f;

            // The alarm plays only if some crossing was found and UngroupMenuItem is checked;
            // otherwise it is stopped on every refresh.
            if (bAlarm && UngroupMenuItem.Checked)
                PlayAlarm();
            else
                StopAlarm();

            // In WiFi mode seriesLeft draws the maximum-peak data as red bars labelled from
            // pendingNames, with the highest bar highlighted in a color that depends on
            // SettingsSaveMenuItem.
            if (analyzer.GetOperatingMode() == DeviceController.OperatingMode.MODE_WIFI_ANALYZER)
            {
                seriesLeft.RebuildBars(pendingNames, maxPeakData, Color.Red, FillType.Solid, false);
                seriesLeft.SetValueSeparator(GetUnitsText());
                if (GetSelectedLevelUnit() == DeviceController.LevelUnit.Watt)
                    ApplyPowerUnitLabels(seriesLeft);
                if (SettingsSaveMenuItem.Checked)
                    seriesLeft.HighlightBar(maxPeakData.GetPeakIndex(), Color.LightCoral);
                else
                    seriesLeft.HighlightBar(maxPeakData.GetPeakIndex(), Color.DarkRed);
                seriesLeft.SetBarWidth(5.0);
                seriesLeft.IsVisible = true;

                // Upper band adds three more bar series for the 40, 80 and 160 MHz peaks with
                // widths 40, 80 and 160, and seriesLeft widens to 20.
                if (analyzer.IsUpperBandChannel())
                {
                    seriesLeft.SetBarWidth(20.0);
                    seriesRight.RebuildBars(pendingValues, pointsSixth, Color.Green, FillType.Solid, false);
                    seriesUpper.RebuildBars(pendingUnits, pointsSeventh, Color.DodgerBlue, FillType.Solid, false);
                    seriesLower.RebuildBars(pendingLabels, pointsEighth, Color.Magenta, FillType.Solid, false);
                    if (GetSelectedLevelUnit() == DeviceController.LevelUnit.Watt)
                    {
                        ApplyPowerUnitLabels(seriesRight);
                        ApplyPowerUnitLabels(seriesUpper);
                        ApplyPowerUnitLabels(seriesLower);
                    }
                    else
                    {
                        seriesRight.SetValueSeparator(GetUnitsText());
                        seriesUpper.SetValueSeparator(GetUnitsText());
                        seriesLower.SetValueSeparator(GetUnitsText());
                    }
                    // Four line breaks are appended after each value label of the three
                    // channel-width series.
                    string strSuffix = Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                    seriesRight.SetValueSuffix(strSuffix);
                    seriesUpper.SetValueSuffix(strSuffix);
                    seriesLower.SetValueSuffix(strSuffix);
                    if (SettingsSaveMenuItem.Checked)
                    {
                        seriesRight.HighlightBar(pointsSixth.GetPeakIndex(), Color.LightGreen);
                        seriesUpper.HighlightBar(pointsSeventh.GetPeakIndex(), Color.LightBlue);
                        seriesLower.HighlightBar(pointsEighth.GetPeakIndex(), Color.Violet);
                    }
                    else
                    {
                        seriesRight.HighlightBar(pointsSixth.GetPeakIndex(), Color.DarkGreen);
                        seriesUpper.HighlightBar(pointsSeventh.GetPeakIndex(), Color.Blue);
                        seriesLower.HighlightBar(pointsEighth.GetPeakIndex(), Color.DarkViolet);
                    }
                    seriesRight.IsVisible = true;
                    seriesUpper.IsVisible = true;
                    seriesLower.IsVisible = true;
                    seriesRight.SetBarWidth(40.0);
                    seriesUpper.SetBarWidth(80.0);
                    seriesLower.SetBarWidth(160.0);
                }
                else if (analyzer.IsMidBandChannel())
                {
                    seriesLeft.SetBarWidth(20.0);
                }
            }
            else
            {
                // Outside WiFi mode the first marker moves to the peak of whichever trace matches
                // the current averaging source, but only if that trace is enabled; otherwise the
                // marker is switched off and its row hidden. Either way the marker frequency and
                // amplitude, converted to dBm, become the analyzer's noise floor and offset.
                double dMarkerFrequency = 0.0;
                if (channelMenuItems[0].Checked)
                {
                    double dMarkerAmplitude = analyzer.GetMinimumAmplitude();
                    if (generatorSweep.CurrentAveraging == DeviceController.MeasurementSource.Realtime && PrintPreviewMenuItem.Checked)
                    {
                        dMarkerFrequency = pointsFirst[pointsFirst.GetPeakIndex()].X;
                        dMarkerAmplitude = pointsFirst[pointsFirst.GetPeakIndex()].Y;
                    }
                    else if (generatorSweep.CurrentAveraging == DeviceController.MeasurementSource.Average && SettingsMenuItem.Checked)
                    {
                        dMarkerFrequency = averageData[averageData.GetPeakIndex()].X;
                        dMarkerAmplitude = averageData[averageData.GetPeakIndex()].Y;
                    }
                    else if (generatorSweep.CurrentAveraging == DeviceController.MeasurementSource.MaxHold && ChartGridMenuItem.Checked)
                    {
                        dMarkerFrequency = maxHoldData[maxHoldData.GetPeakIndex()].X;
                        dMarkerAmplitude = maxHoldData[maxHoldData.GetPeakIndex()].Y;
                    }
                    else if (generatorSweep.CurrentAveraging == DeviceController.MeasurementSource.MaxPeak && HelpMenuItem.Checked)
                    {
                        dMarkerFrequency = maxPeakData[maxPeakData.GetPeakIndex()].X;
                        dMarkerAmplitude = maxPeakData[maxPeakData.GetPeakIndex()].Y;
                    }
                    else if (generatorSweep.CurrentAveraging == DeviceController.MeasurementSource.Min && AboutMenuItem.Checked)
                    {
                        dMarkerFrequency = minData[minData.GetPeakIndex()].X;
                        dMarkerAmplitude = minData[minData.GetPeakIndex()].Y;
                    }
                    else
                    {
                        channelMenuItems[0].Checked = false;
                        mainSignal.HideRow(0);
                        generatorSweep.RecalculateTotals();
                        SyncChannelMenuChecks();
                    }
                    mainSignal.SetRowValue(0, dMarkerFrequency);
                    generatorSweep.UpdateHighlights();
                    RefreshMarkers();
                    analyzer.SetNoiseFloor(dMarkerFrequency);
                    analyzer.SetAverageOffset(DeviceController.ConvertLevelUnit(GetSelectedLevelUnit(), dMarkerAmplitude, DeviceController.LevelUnit.dBm));
                }
                else
                {
                    RefreshMarkers();
                }
                mainSignal.ClearLabels(0);

                // Each enabled trace is bound to its curve through ShowTraceCurve; maximum peak is
                // drawn only in spectrum analyzer mode.
                if (PrintPreviewMenuItem.Checked)
                {
                    ShowTraceCurve(curveMax, pointsFirst, DeviceController.MeasurementSource.Realtime);
                }
                if (SettingsMenuItem.Checked)
                {
                    ShowTraceCurve(curveTotal, averageData, DeviceController.MeasurementSource.Average);
                }
                if (HelpMenuItem.Checked && analyzer.GetOperatingMode() == DeviceController.OperatingMode.MODE_SPECTRUM_ANALYZER)
                {
                    ShowTraceCurve(curveAverage, maxPeakData, DeviceController.MeasurementSource.MaxPeak);
                }
                if (AboutMenuItem.Checked)
                {
                    ShowTraceCurve(curveMin, minData, DeviceController.MeasurementSource.Min);
                }
                if (ChartGridMenuItem.Checked)
                {
                    ShowTraceCurve(curveLow, maxHoldData, DeviceController.MeasurementSource.MaxHold);
                }

                // For every visible HistogramBar, each bar inside the sweep range gets its band
                // level from the analyzer; bars outside the range take the threshold (minimum
                // amplitude plus offset, converted from dBm to the selected unit). Text is written
                // only for levels above that threshold, and any exception is logged so the refresh
                // continues.
                try
                {
                    double dBarStart = 0.0;
                    double dBarEnd = 0.0;
                    double dBarWidth = 0.0;
                    for (int nCurve = 0; nCurve < primaryGraph.GraphPane.CurveList.Count; nCurve++)
                    {
                        CurveItem objItem = primaryGraph.GraphPane.CurveList[nCurve];
                        if (objItem != null && objItem.GetType() == typeof(HistogramBar))
                        {
                            HistogramBar objBars = (HistogramBar)objItem;
                            if (objBars != null && objBars.IsVisible)
                            {
                                double dThresholdDbm = analyzer.GetMinimumAmplitude() + analyzer.GetOffsetValue();
                                double dThreshold = DeviceController.ConvertLevelUnit(DeviceController.LevelUnit.dBm, dThresholdDbm, GetSelectedLevelUnit());
                                for (ushort nBar = 0; nBar < objBars.GetBarCount(); nBar++)
                                {
                                    objBars.GetBarRange(nBar, out dBarStart, out dBarEnd, out dBarWidth);
                                    double dLevel;
                                    if (analyzer.GetSweepStart() <= dBarStart && dBarEnd <= analyzer.GetSweepEnd())
                                        dLevel = analyzer.GetBandLevel((ushort)nSweepIndex, dBarStart, dBarEnd, DeviceController.MeasurementSource.Realtime, GetSelectedLevelUnit());
                                    else
                                        dLevel = dThreshold;

                                    string strText = string.Empty;
                                    if (dLevel > dThreshold)
                                    {
                                        // In Watt units ConvertPowerUnit rescales the value and
                                        // returns the unit text to append.
                                        if (GetSelectedLevelUnit() == DeviceController.LevelUnit.Watt)
                                        {
                                            double dScaled = dLevel;
                                            string strUnit = ConvertPowerUnit(ref dScaled);
                                            strText = dScaled.ToString(ResourceStrings.GetString(23394367)) + strUnit;
                                        }
                                        else
                                        {
                                            strText = dLevel.ToString(GetValueFormat()) + GetSelectedLevelUnit().ToString();
                                        }
                                    }
                                    objBars.SetBarValue(nBar, dLevel, strText);
                                }
                            }
                        }
                    }
                }
                catch (Exception obEx)
                {
                    LogMessage(obEx.ToString(), false);
                }
            }

            // The pane is repainted here only while isLoaded is false.
            UpdateCurveValues();
            generatorSweep.RecalculateTotals();
            if (!isLoaded)
            {
                primaryGraph.Refresh();
            }

            // On the power channel tab the summed trace is the average if SettingsMenuItem is
            // checked, else maximum peak if HelpMenuItem is checked, else the current sweep; the
            // label gets the matching resource suffix.
            if (mainTabs.SelectedTab == PowerChannelTab && (analyzer.GetSecondaryTrace().GetNextVersion() != 0 || analyzer.HasSamples()))
            {
                double dMaxXValue = 0;
                string strLabel = ResourceStrings.GetString(23400533);

                PointPairList ppl = averageData;

                if (SettingsMenuItem.Checked)
                {
                    strLabel += ResourceStrings.GetString(23395683);
                }
                else
                {
                    if (HelpMenuItem.Checked)
                    {
                        ppl = maxPeakData;
                        strLabel += ResourceStrings.GetString(23403526);
                    }
                    else
                    {
                        ppl = pointsFirst;
                        strLabel += ResourceStrings.GetString(23395698);
                    }
                }

                // Convert pointpair to pointF
                List<System.Drawing.PointF> pointsF = new List<System.Drawing.PointF>();
                // SumTracePower takes PointF values, so each point is narrowed to float and the
                // whole list is summed.
                foreach (PointPair pp in ppl)
                {
                    var ptF = new System.Drawing.PointF();
                    ptF.X = System.Convert.ToSingle(pp.X);
                    ptF.Y = System.Convert.ToSingle(pp.Y);
                    pointsF.Add(ptF);
                }
                dMaxXValue = analyzer.SumTracePower(pointsF, 0, (ushort)pointsF.Count);

                // A pending sample from TakeSample is preferred over currSweep for span and center
                // frequency.
                Sample currentSweep = currSweep;
                if (analyzer.HasSamples())
                {
                    currentSweep = analyzer.TakeSample();
                }
                if (currentSweep != null)
                {
                    // The summed value goes through DbmToWatt, is divided by the span times
                    // 1,000,000 and goes back through WattToDbm; a span of 20 gives a divisor of
                    // 20,000,000.
                    double dEnergywPower = DeviceController.DbmToWatt(dMaxXValue);
                    double dEnergy = DeviceController.WattToDbm(dEnergywPower / (currentSweep.GetSpan() * 1000000));
                    string unit = ConvertPowerUnit(ref dEnergywPower);

                    chartLegend.NeedleValue = dMaxXValue;

                    // The center frequency is read at index round(point count / 2), so 112 points
                    // use index 56.
                    footerText.Text = strLabel
                        + ResourceStrings.GetString(23400525) + dMaxXValue.ToString(ResourceStrings.GetString(23394367))
                        + ResourceStrings.GetString(23400486) + dEnergywPower.ToString(ResourceStrings.GetString(23394367)) + unit
                        + ResourceStrings.GetString(23400491) + dEnergy.ToString(ResourceStrings.GetString(23394367))
                        + ResourceStrings.GetString(23400460) + currentSweep.GetFrequencyMhz((ushort)Math.Round(currentSweep.GetPointCount() / 2f)).ToString(ResourceStrings.GetString(23383947))
                        + ResourceStrings.GetString(23400941) + currentSweep.GetSpan().ToString(ResourceStrings.GetString(23383947))
                        + ResourceStrings.GetString(23453568);
                }
                // The power tab path ends the method after refreshing the grid.
                gridView.Refresh();
                return;
            }
        }
        else
        {
            // When calibrated, the averaged trace's peak frequency and its amplitude converted to
            // dBm are handed to the analyzer.
            analyzer.SetNoiseFloor(averageData[averageData.GetPeakIndex()].X);
            analyzer.SetAverageOffset(DeviceController.ConvertLevelUnit(GetSelectedLevelUnit(), averageData[averageData.GetPeakIndex()].Y, DeviceController.LevelUnit.dBm));
        }
    }

    /// <summary>
    /// Binds objData to objCurve and shows the curve and its legend entry. If the first marker is
    /// enabled, the trace is interpolated at the marker's X and stored for eSource; the label text
    /// is set only when eSource is the current averaging source and DataClearMenuItem is checked.
    /// </summary>
    private void ShowTraceCurve(CurveItem objCurve, PointPairList objData, DeviceController.MeasurementSource eSource)
    {
        objCurve.Points = objData;
        objCurve.IsVisible = true;
        objCurve.Label.IsVisible = true;
        if (channelMenuItems[0].Checked)
        {
            double dValue = objData.InterpolateX(mainSignal.GetFirstValue(0));
            mainSignal.SetValueAt(0, eSource, dValue);
            if (generatorSweep.CurrentAveraging == eSource && DataClearMenuItem.Checked)
            {
                mainSignal.SetLabelAt(0, eSource, mainSignal.GetFirstValue(0).ToString(ResourceStrings.GetString(23461039)) + ResourceStrings.GetString(23400544) + dValue.ToString(GetValueFormat()) + GetUnitsText());
            }
        }
    }
}
