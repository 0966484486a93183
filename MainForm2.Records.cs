/*
 * Stores and restores one named set of display and sweep settings as a row in a table of
 * cacheDataSet. LoadRecord finds the row whose key matches the given name. It pushes the stored
 * values into the menu items, the two row drawers (mainSignal and graphDrawer), the channel slots,
 * chartRefresher2, analyzer and dataState. Any column group the table lacks is added first, and
 * empty cells are filled from the current state, so older records gain the newer fields.
 * SaveRecord reads the same state back into the row and writes the whole dataset to exportPath.
 * OnUiTick polls both device controllers and refreshes the visible tab, while OnFormClosing
 * flushes logs, may save a sweep, prunes old files and releases both controllers.
 */
using System;
using System.Data;
using System.Windows.Forms;

public sealed partial class MainForm2 : System.Windows.Forms.Form
{
	/// <summary>
	/// Restores the record named a; b decides whether the color theme is reapplied at the end. Each
	/// field group follows the same pattern: add its columns if the table lacks them, then either
	/// apply a stored value or, when the cell is DBNull or empty, write the current value into the
	/// cell. Most groups sit in their own empty catch, so a bad cast in one group leaves the
	/// earlier groups applied and the later groups still run.
	/// </summary>
	private void LoadRecord(string a, bool b)
	{
		try
		{
			// Both drawers are cleared before the lookup. Even when no row matches and nothing
			// else happens, the rows they showed are gone.
			mainSignal.ResetAllRows();
			graphDrawer.ResetAllRows();
			DataRow dataRow = null;
			// Single quotes in the name are doubled so a name such as O'Neil stays one literal
			// inside the Select filter expression. A null name adds nothing to the filter text.
			// When several rows match, only the first is used.
			DataRow[] rows = cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Select(ResourceStrings.GetString(23460636) + a?.Replace("'", "''") + ResourceStrings.GetString(23370254));
			if (rows.Length != 0)
			{
				dataRow = rows[0];
				double startFrequency = (double)dataRow[ResourceStrings.GetString(23454085)];
				double stepSize = (double)dataRow[ResourceStrings.GetString(23454069)];
				double referenceOffset = (double)dataRow[ResourceStrings.GetString(23454054)];
				double adjustedReference = (double)dataRow[ResourceStrings.GetString(23454057)];
				// These two defaults survive only when their columns are missing or empty.
				// savedPointCount feeds the step recalculation below, and savedOffset is only
				// compared with the device when the analyzer is online.
				int savedPointCount = 112;
				double savedOffset = 0.0;
				// These casts unbox the stored values directly, so the cell type must match
				// exactly. Unlike the later groups, a mismatch here is not caught locally; it
				// aborts the whole load into the outer catch.
				configuration.SetAverageCount((ushort)dataRow[ResourceStrings.GetString(23454041)]);
				SettingsMenuItem.Checked = (bool)dataRow[ResourceStrings.GetString(23454024)];
				PrintPreviewMenuItem.Checked = (bool)dataRow[ResourceStrings.GetString(23454010)];
				AboutMenuItem.Checked = (bool)dataRow[ResourceStrings.GetString(23453997)];
				HelpMenuItem.Checked = (bool)dataRow[ResourceStrings.GetString(23453983)];
				// The presence of this single column is the only test, so the column is added at
				// most once per table.
				if (cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns[ResourceStrings.GetString(23453953)] == null)
				{
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23453953), Type.GetType(ResourceStrings.GetString(23450886))));
				}
				try
				{
					if (dataRow[ResourceStrings.GetString(23453953)] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23453953)].ToString()))
					{
						ChartGridMenuItem.Checked = (bool)dataRow[ResourceStrings.GetString(23453953)];
					}
					else
					{
						dataRow[ResourceStrings.GetString(23453953)] = ChartGridMenuItem.Checked;
					}
				}
				catch
				{
				}
				// The check state of the grid menu item is settled before trace visibility is
				// reported.
				ReportTraceVisibility(true);
				// Only the first column of the group is used as a marker. When it exists, the
				// other nineteen columns of the group are assumed to exist too. The loop adds a
				// flag column and a value column for each of slots 1 to 10. Slot 1 gets a
				// differently named column of another type, which holds the averaging source
				// instead of a row value.
				if (cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns[ResourceStrings.GetString(23404346)] == null)
				{
					for (ushort i = 1; i <= 10; i = (ushort)(i + 1))
					{
						cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404212) + i.ToString(), Type.GetType(ResourceStrings.GetString(23450886))));
						if (i != 1)
						{
							cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404393) + i.ToString(), Type.GetType(ResourceStrings.GetString(23450353))));
						}
						else
						{
							cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404346), Type.GetType(ResourceStrings.GetString(23450922))));
						}
					}
				}
				// Same layout as the group above, for the second drawer: twenty columns, with slot
				// 1's value column holding the second sweep's averaging source.
				if (cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns[ResourceStrings.GetString(23404306)] == null)
				{
					for (ushort i = 1; i <= 10; i = (ushort)(i + 1))
					{
						cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404192) + i.ToString(), Type.GetType(ResourceStrings.GetString(23450886))));
						if (i != 1)
						{
							cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404355) + i.ToString(), Type.GetType(ResourceStrings.GetString(23450353))));
						}
						else
						{
							cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404306), Type.GetType(ResourceStrings.GetString(23450922))));
						}
					}
				}
				// Adds four columns per slot, forty in all. For each slot there are two flag/step
				// pairs: one for label style and one for row line spacing. Each pair holds one
				// value for each drawer.
				if (cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns[ResourceStrings.GetString(23402330)] == null)
				{
					for (ushort i = 1; i <= 10; i = (ushort)(i + 1))
					{
						cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404185) + i.ToString(), Type.GetType(ResourceStrings.GetString(23450886))));
						cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404158) + i.ToString(), Type.GetType(ResourceStrings.GetString(23450922))));
						cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404113) + i.ToString(), Type.GetType(ResourceStrings.GetString(23450886))));
						cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404085) + i.ToString(), Type.GetType(ResourceStrings.GetString(23450922))));
					}
				}
				if (cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns[ResourceStrings.GetString(23402302)] == null)
				{
					for (ushort i = 1; i <= 10; i = (ushort)(i + 1))
					{
						cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404055) + i.ToString(), Type.GetType(ResourceStrings.GetString(23450886))));
						cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404518) + i.ToString(), Type.GetType(ResourceStrings.GetString(23450353))));
						cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404489) + i.ToString(), Type.GetType(ResourceStrings.GetString(23450886))));
						cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404423) + i.ToString(), Type.GetType(ResourceStrings.GetString(23450353))));
					}
				}
				// Ten per-slot columns read by the channel panes. LoadRecord turns DBNull in them
				// into empty strings, and SaveRecord fills them from each slot's category.
				if (cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns[ResourceStrings.GetString(23402252)] == null)
				{
					for (ushort i = 1; i <= 10; i = (ushort)(i + 1))
					{
						cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23460623) + i.ToString(), Type.GetType(ResourceStrings.GetString(23360258))));
					}
				}
				// dataSink receives the datasets, panes, path and selected name before
				// LoadChannelPanes runs. The per-slot cells are normalized from DBNull to empty
				// strings first, and each pane's bars are cleared, so the panes are rebuilt from
				// the record alone.
				try
				{
					dataSink.SetPagesData(exportDataSet);
					dataSink.SetSlotData(cacheDataSet);
					dataSink.SetPanes(channelSlots);
					dataSink.SetDataFilePath(lastStatus);
					dataSink.SetSelectedName(a);
					for (ushort i = 0; i < 10; i = (ushort)(i + 1))
					{
						if (dataRow[ResourceStrings.GetString(23460623) + (i + 1).ToString()] == DBNull.Value)
						{
							dataRow[ResourceStrings.GetString(23460623) + (i + 1).ToString()] = string.Empty;
						}
						channelSlots[(int)i].ClearBars();
					}
					dataSink.LoadChannelPanes();
				}
				catch
				{
				}
				// Six columns for the four booleans, the line width and the grid dash style. Only
				// the first is checked, so all six are added together.
				if (cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns[ResourceStrings.GetString(23403767)] == null)
				{
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23403767), Type.GetType(ResourceStrings.GetString(23450886))));
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23403759), Type.GetType(ResourceStrings.GetString(23450886))));
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23403739), Type.GetType(ResourceStrings.GetString(23450886))));
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23403721), Type.GetType(ResourceStrings.GetString(23450886))));
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23403682), Type.GetType(ResourceStrings.GetString(23450922))));
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23403664), Type.GetType(ResourceStrings.GetString(23450922))));
				}
				try
				{
					if (dataRow[ResourceStrings.GetString(23403767)] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23403767)].ToString()))
					{
						isEnabled = System.Convert.ToBoolean(dataRow[ResourceStrings.GetString(23403767)]);
						isDirty = System.Convert.ToBoolean(dataRow[ResourceStrings.GetString(23403759)]);
						isVisible = System.Convert.ToBoolean(dataRow[ResourceStrings.GetString(23403739)]);
						isActive = System.Convert.ToBoolean(dataRow[ResourceStrings.GetString(23403721)]);
						lineWidth = System.Convert.ToUInt16(dataRow[ResourceStrings.GetString(23403682)]);
						// The stored number is cast to the DashStyle enum. A number outside that
						// enum's defined values would still be assigned, because the cast does not
						// range-check.
						gridDashStyle = (System.Drawing.Drawing2D.DashStyle)System.Convert.ToUInt16(dataRow[ResourceStrings.GetString(23403664)]);
					}
					else
					{
						dataRow[ResourceStrings.GetString(23403767)] = isEnabled;
						dataRow[ResourceStrings.GetString(23403759)] = isDirty;
						dataRow[ResourceStrings.GetString(23403739)] = isVisible;
						dataRow[ResourceStrings.GetString(23403721)] = isActive;
						dataRow[ResourceStrings.GetString(23403682)] = lineWidth;
						dataRow[ResourceStrings.GetString(23403664)] = gridDashStyle;
					}
				}
				catch
				{
				}
				try
				{
					// The first-slot averaging column is the marker for the first drawer's whole
					// group. When it is empty, the else branch writes defaults for all ten slots
					// instead of applying anything.
					if (dataRow[ResourceStrings.GetString(23404346)] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23404346)].ToString()))
					{
						// Slot i maps to drawer row i-1, so rows 0 to 9. A false show flag leaves
						// the row hidden, since ResetAllRows already hid it.
						for (ushort i = 1; i <= 10; i = (ushort)(i + 1))
						{
							if ((bool)dataRow[ResourceStrings.GetString(23404212) + i.ToString()])
							{
								mainSignal.ShowRow((ushort)(i - 1));
							}
							if (i != 1)
							{
								mainSignal.SetRowValue((ushort)(i - 1), (double)dataRow[ResourceStrings.GetString(23404393) + i.ToString()]);
							}
							else
							{
								// For slot 1 the value column is not a row value; it is unboxed as
								// ushort and cast to the measurement source used by
								// generatorSweep.
								generatorSweep.CurrentAveraging = (DeviceController.MeasurementSource)(ushort)dataRow[ResourceStrings.GetString(23404346)];
							}
							// If the label flag is true, the stored step is applied as the row's
							// style; otherwise the row's style is cleared. A DBNull flag is
							// replaced by false with step 0, and nothing is applied for that slot
							// on this load.
							if (dataRow[ResourceStrings.GetString(23404185) + i.ToString()] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23404346)].ToString()))
							{
								if ((bool)dataRow[ResourceStrings.GetString(23404185) + i.ToString()])
								{
									int styleValue = (ushort)dataRow[ResourceStrings.GetString(23404158) + i.ToString()];
									mainSignal.SetRowStyle((ushort)(i - 1), (ushort)styleValue);
								}
								else
								{
									mainSignal.ClearRowStyle((ushort)(i - 1));
								}
							}
							else
							{
								dataRow[ResourceStrings.GetString(23404185) + i.ToString()] = false;
								dataRow[ResourceStrings.GetString(23404158) + i.ToString()] = 0;
							}
							// A true line flag enables the row line and applies the stored
							// spacing. A false flag disables it, and a DBNull flag is rewritten as
							// false with spacing 0.0.
							if (dataRow[ResourceStrings.GetString(23404055) + i.ToString()] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23404346)].ToString()))
							{
								if ((bool)dataRow[ResourceStrings.GetString(23404055) + i.ToString()])
								{
									mainSignal.EnableRowLine((ushort)(i - 1));
									double spacing = (double)dataRow[ResourceStrings.GetString(23404518) + i.ToString()];
									mainSignal.SetRowSpacing((ushort)(i - 1), spacing);
								}
								else
								{
									mainSignal.DisableRowLine((ushort)(i - 1));
								}
							}
							else
							{
								dataRow[ResourceStrings.GetString(23404055) + i.ToString()] = false;
								dataRow[ResourceStrings.GetString(23404518) + i.ToString()] = (double)0;
							}
						}
					}
					else
					{
						// Defaults for a record that has never stored this group: every row
						// hidden, values 1000.0 for slots 2 to 10, averaging source 0, and style
						// and line flags off with 0 values.
						for (ushort i = 1; i <= 10; i = (ushort)(i + 1))
						{
							dataRow[ResourceStrings.GetString(23404212) + i.ToString()] = false;
							if (i != 1)
							{
								dataRow[ResourceStrings.GetString(23404393) + i.ToString()] = (double)1000;
							}
							else
							{
								dataRow[ResourceStrings.GetString(23404346)] = 0;
							}
							dataRow[ResourceStrings.GetString(23404185) + i.ToString()] = false;
							dataRow[ResourceStrings.GetString(23404158) + i.ToString()] = 0;
							dataRow[ResourceStrings.GetString(23404055) + i.ToString()] = false;
							dataRow[ResourceStrings.GetString(23404518) + i.ToString()] = (double)0;
						}
					}
				}
				catch
				{
				}
				try
				{
					// Mirrors the block above for graphDrawer and explorerSweep, using the second
					// set of per-slot columns.
					if (dataRow[ResourceStrings.GetString(23404306)] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23404306)].ToString()))
					{
						for (ushort i = 1; i <= 10; i = (ushort)(i + 1))
						{
							if ((bool)dataRow[ResourceStrings.GetString(23404192) + i.ToString()])
							{
								graphDrawer.ShowRow((ushort)(i - 1));
							}
							if (i != 1)
							{
								graphDrawer.SetRowValue((ushort)(i - 1), (double)dataRow[ResourceStrings.GetString(23404355) + i.ToString()]);
							}
							else
							{
								explorerSweep.CurrentAveraging = (DeviceController.MeasurementSource)(ushort)dataRow[ResourceStrings.GetString(23404306)];
							}
							if (dataRow[ResourceStrings.GetString(23404113) + i.ToString()] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23404306)].ToString()))
							{
								if ((bool)dataRow[ResourceStrings.GetString(23404113) + i.ToString()])
								{
									ushort styleValue = (ushort)dataRow[ResourceStrings.GetString(23404085) + i.ToString()];
									graphDrawer.SetRowStyle((ushort)(i - 1), styleValue);
								}
								else
								{
									graphDrawer.ClearRowStyle((ushort)(i - 1));
								}
							}
							else
							{
								dataRow[ResourceStrings.GetString(23404113) + i.ToString()] = false;
								dataRow[ResourceStrings.GetString(23404085) + i.ToString()] = 0;
							}
							if (dataRow[ResourceStrings.GetString(23404489) + i.ToString()] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23404306)].ToString()))
							{
								if ((bool)dataRow[ResourceStrings.GetString(23404489) + i.ToString()])
								{
									graphDrawer.EnableRowLine((ushort)(i - 1));
									double spacing = (double)dataRow[ResourceStrings.GetString(23404423) + i.ToString()];
									graphDrawer.SetRowSpacing((ushort)(i - 1), spacing);
								}
								else
								{
									graphDrawer.DisableRowLine((ushort)(i - 1));
								}
							}
							else
							{
								dataRow[ResourceStrings.GetString(23404489) + i.ToString()] = false;
								dataRow[ResourceStrings.GetString(23404423) + i.ToString()] = (double)0;
							}
						}
					}
					else
					{
						for (ushort i = 1; i <= 10; i = (ushort)(i + 1))
						{
							dataRow[ResourceStrings.GetString(23404192) + i.ToString()] = false;
							if (i != 1)
							{
								dataRow[ResourceStrings.GetString(23404355) + i.ToString()] = (double)1000;
							}
							else
							{
								dataRow[ResourceStrings.GetString(23404306)] = 0;
							}
							dataRow[ResourceStrings.GetString(23404113) + i.ToString()] = false;
							dataRow[ResourceStrings.GetString(23404085) + i.ToString()] = 0;
							dataRow[ResourceStrings.GetString(23404489) + i.ToString()] = false;
							dataRow[ResourceStrings.GetString(23404423) + i.ToString()] = (double)0;
						}
					}
				}
				catch
				{
				}
				// Five columns for chartRefresher2: start and stop of the same type, then three of
				// another type, the point count and two values that this file always stores as 0.
				if (cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns[ResourceStrings.GetString(23401703)] == null)
				{
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23401703), Type.GetType(ResourceStrings.GetString(23450353))));
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23401682), Type.GetType(ResourceStrings.GetString(23450353))));
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23401678), Type.GetType(ResourceStrings.GetString(23450922))));
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23401661), Type.GetType(ResourceStrings.GetString(23450922))));
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23401644), Type.GetType(ResourceStrings.GetString(23450922))));
				}
				try
				{
					if (dataRow[ResourceStrings.GetString(23401703)] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23401703)].ToString()))
					{
						// Start, stop and point count are applied in that order. A cast failure on
						// a later cell leaves the earlier setters in effect.
						chartRefresher2.SetStartFrequency((double)dataRow[ResourceStrings.GetString(23401703)]);
						chartRefresher2.SetStopFrequency((double)dataRow[ResourceStrings.GetString(23401682)]);
						chartRefresher2.SetPointCount((ushort)dataRow[ResourceStrings.GetString(23401678)]);
						// These two cells are unboxed and the results discarded. A value of
						// another type makes the cast throw into the empty catch.
						_ = (ushort)dataRow[ResourceStrings.GetString(23401661)];
						_ = (ushort)dataRow[ResourceStrings.GetString(23401644)];
					}
					else
					{
						dataRow[ResourceStrings.GetString(23401703)] = chartRefresher2.GetStartFrequency();
						dataRow[ResourceStrings.GetString(23401682)] = chartRefresher2.GetStopFrequency();
						dataRow[ResourceStrings.GetString(23401678)] = chartRefresher2.GetPointCount();
						dataRow[ResourceStrings.GetString(23401661)] = 0;
						dataRow[ResourceStrings.GetString(23401644)] = 0;
					}
				}
				catch
				{
				}
				// Adds the offset and correction columns together, keyed on the offset column.
				if (cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns[ResourceStrings.GetString(23404287)] == null)
				{
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404287), Type.GetType(ResourceStrings.GetString(23450353))));
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404256), Type.GetType(ResourceStrings.GetString(23450353))));
				}
				try
				{
					if (dataRow[ResourceStrings.GetString(23404287)] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23404287)].ToString()))
					{
						savedOffset = System.Convert.ToDouble(dataRow[ResourceStrings.GetString(23404287)]);
					}
					else
					{
						// With no stored offset, the analyzer's current offset becomes both the
						// saved value and the cell's content.
						savedOffset = System.Convert.ToDouble(analyzer.GetOffsetValue());
						dataRow[ResourceStrings.GetString(23404287)] = savedOffset;
					}
					if (dataRow[ResourceStrings.GetString(23404256)] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23404256)].ToString()))
					{
						// The correction may be reassigned in the next group, depending on the
						// stored auto flag.
						analyzer.SetCorrection(System.Convert.ToDouble(dataRow[ResourceStrings.GetString(23404256)]));
					}
					else
					{
						dataRow[ResourceStrings.GetString(23404256)] = analyzer.GetCorrection();
					}
				}
				catch
				{
				}
				if (cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns[ResourceStrings.GetString(23404240)] == null)
				{
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23404240), Type.GetType(ResourceStrings.GetString(23450886))));
				}
				try
				{
					// The stored flag decides which controller carries the correction. True gives
					// it to analyzer and 0.0 to dataState; false does the opposite. For example,
					// with flag false and a stored 2.5, analyzer gets 0.0 and dataState gets 2.5.
					// SaveRecord reads the correction back from the same controller.
					if (dataRow[ResourceStrings.GetString(23404240)] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23404240)].ToString()))
					{
						autoRefresh = System.Convert.ToBoolean(dataRow[ResourceStrings.GetString(23404240)]);
						analyzer.SetShowLabels(autoRefresh);
						dataState.SetShowLabels(autoRefresh);
						if (dataRow[ResourceStrings.GetString(23404256)] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23404256)].ToString()))
						{
							if (autoRefresh)
							{
								analyzer.SetCorrection(System.Convert.ToDouble(dataRow[ResourceStrings.GetString(23404256)]));
								dataState.SetCorrection(0.0);
							}
							else
							{
								analyzer.SetCorrection(0.0);
								dataState.SetCorrection(System.Convert.ToDouble(dataRow[ResourceStrings.GetString(23404256)]));
							}
						}
						else if (autoRefresh)
						{
							dataRow[ResourceStrings.GetString(23404256)] = analyzer.GetCorrection();
						}
						else
						{
							dataRow[ResourceStrings.GetString(23404256)] = dataState.GetCorrection();
						}
					}
					else
					{
						dataRow[ResourceStrings.GetString(23404240)] = autoRefresh;
					}
				}
				catch
				{
				}
				// The point-count column is unboxed as int below. SaveRecord fills it from
				// bufferSize, so it records the buffer size at save time.
				if (cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns[ResourceStrings.GetString(23401624)] == null)
				{
					cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Columns.Add(new DataColumn(ResourceStrings.GetString(23401624), Type.GetType(ResourceStrings.GetString(23401591))));
				}
				try
				{
					if (dataRow[ResourceStrings.GetString(23401624)] != DBNull.Value && !string.IsNullOrEmpty(dataRow[ResourceStrings.GetString(23401624)].ToString()))
					{
						savedPointCount = (int)dataRow[ResourceStrings.GetString(23401624)];
					}
					else
					{
						dataRow[ResourceStrings.GetString(23401624)] = savedPointCount;
					}
				}
				catch
				{
				}
				// The channel menu is rebuilt for the tab on screen once both drawers have been
				// restored.
				bool isAnalyzerTab = mainTabs.SelectedTab == analyzerTab;
				UpdateChannelMenu(isAnalyzerTab);
				SyncChannelMenuChecks();
				UpdateGraphTabSettings();
				// Keeps the stored frequency span but spreads it over the current buffer. The
				// start terms cancel, leaving step × (savedPointCount − 1) / (bufferSize − 1). For
				// example, step 0.1 with the default 112 points spans 11.1; with bufferSize 223
				// the new step is 11.1 / 222 = 0.05.
				stepSize = (startFrequency + stepSize * (savedPointCount - 1) - startFrequency) / (bufferSize - 1);
				// Offline, the stored values only set up the analyzer's display.
				if (!analyzer.IsDeviceOnline())
				{
					analyzer.SetReferenceOffset(referenceOffset);
					analyzer.SetAdjustedReference(adjustedReference);
					// Start and step are replaced, and the graph range redrawn, only when either
					// differs by at least 0.001. For example, a current start of 100.0 against a
					// stored 100.0005 is left alone.
					if (Math.Abs(analyzer.GetStartFrequency() - startFrequency) >= 0.001 || Math.Abs(analyzer.GetStepSize() - stepSize) >= 0.001)
					{
						analyzer.SetStartFrequency(startFrequency);
						analyzer.SetStepSize(stepSize);
						UpdateGraphRange();
					}
					UpdateAmplitudeAxis();
				}
				else
				{
					// Online, a changed offset is set, cached info is cleared when there is a
					// valid reading, and the new level is sent to the device. The sweep is then
					// sent with stop = start + step × the analyzer's channel number.
					RefreshPanelsForMode();
					if (savedOffset != (double)analyzer.GetOffsetValue())
					{
						analyzer.SetOffsetValue((float)savedOffset);
						if (analyzer.HasValidReading())
						{
							analyzer.ClearInfo();
						}
						analyzer.SendByteLevel(analyzer.GetOffsetValue());
					}
					SendSweepConfiguration(startFrequency, startFrequency + stepSize * analyzer.GetChannelNumber(), referenceOffset, adjustedReference);
				}
				// The loaded name becomes the current record before the playback graphs and
				// buttons are refreshed.
				currentStatus = a;
				ShowPlaybackGraphs();
				UpdateButtonStatus();
				if (b)
				{
					ApplyColorTheme();
				}
			}
		}
		catch (Exception value)
		{
			// Reached by failures outside the per-group catches, such as a missing table or one of
			// the direct casts near the top.
			LogMessage(ResourceStrings.GetString(23401572) + value, true);
		}
	}

	/// <summary>
	/// Writes the current state into the record named a, creating the row when no row matches. Each
	/// group sits in its own empty catch, so a failing group leaves its cells as they were. The
	/// whole dataset is always written to exportPath afterwards.
	/// </summary>
	private void SaveRecord(string a)
	{
		try
		{
			DataRow dataRow = null;
			DataRow[] rows = cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Select(ResourceStrings.GetString(23460636) + a?.Replace("'", "''") + ResourceStrings.GetString(23370254));
			dataRow = null;
			// A new row gets only its key column here. Every other column is filled by the writes
			// below, or stays DBNull if its group fails.
			if (rows.Length == 0)
			{
				dataRow = cacheDataSet.Tables[ResourceStrings.GetString(23460642)].NewRow();
				dataRow[ResourceStrings.GetString(23373310)] = a;
				cacheDataSet.Tables[ResourceStrings.GetString(23460642)].Rows.Add(dataRow);
			}
			else
			{
				dataRow = rows[0];
			}
			// The sweep start is read with GetSweepStart, while LoadRecord writes the analyzer's
			// start with SetStartFrequency.
			dataRow[ResourceStrings.GetString(23454085)] = analyzer.GetSweepStart();
			dataRow[ResourceStrings.GetString(23454069)] = analyzer.GetStepSize();
			dataRow[ResourceStrings.GetString(23454054)] = analyzer.GetReferenceOffset();
			dataRow[ResourceStrings.GetString(23454057)] = analyzer.GetAdjustedReference();
			dataRow[ResourceStrings.GetString(23454041)] = (int)configuration.GetAverageCount();
			dataRow[ResourceStrings.GetString(23454024)] = SettingsMenuItem.Checked;
			dataRow[ResourceStrings.GetString(23454010)] = PrintPreviewMenuItem.Checked;
			dataRow[ResourceStrings.GetString(23453997)] = AboutMenuItem.Checked;
			dataRow[ResourceStrings.GetString(23453983)] = HelpMenuItem.Checked;
			try
			{
				dataRow[ResourceStrings.GetString(23453953)] = ChartGridMenuItem.Checked;
			}
			catch
			{
			}
			// The per-slot show flags are read from channelMenuItems right after
			// UpdateChannelMenu(false). The stored flags are therefore whatever that call leaves
			// in the menu. The call with true below does the same for the second drawer's columns.
			try
			{
				bool useAnalyzerTab = false;
				UpdateChannelMenu(useAnalyzerTab);
				for (ushort i = 1; i <= 10; i = (ushort)(i + 1))
				{
					if (i != 1)
					{
						dataRow[ResourceStrings.GetString(23404393) + i.ToString()] = mainSignal.GetFirstValue((ushort)(i - 1));
					}
					else
					{
						// Slot 1's value column holds the sweep's averaging source as a ushort,
						// matching the cast LoadRecord uses.
						dataRow[ResourceStrings.GetString(23404346)] = (ushort)(int)generatorSweep.CurrentAveraging;
					}
					dataRow[ResourceStrings.GetString(23404212) + i.ToString()] = channelMenuItems[i - 1].Checked;
					dataRow[ResourceStrings.GetString(23404185) + i.ToString()] = mainSignal.HasAnyLabel((ushort)(i - 1));
					dataRow[ResourceStrings.GetString(23404158) + i.ToString()] = mainSignal.GetRowStep((ushort)(i - 1));
					dataRow[ResourceStrings.GetString(23404055) + i.ToString()] = mainSignal.HasRowStyle((ushort)(i - 1));
					dataRow[ResourceStrings.GetString(23404518) + i.ToString()] = mainSignal.GetRowSpacing((ushort)(i - 1));
				}
			}
			catch
			{
			}
			try
			{
				bool useAnalyzerTab = true;
				UpdateChannelMenu(useAnalyzerTab);
				for (ushort i = 1; i <= 10; i = (ushort)(i + 1))
				{
					if (i != 1)
					{
						dataRow[ResourceStrings.GetString(23404355) + i.ToString()] = graphDrawer.GetFirstValue((ushort)(i - 1));
					}
					else
					{
						dataRow[ResourceStrings.GetString(23404306)] = (ushort)(int)explorerSweep.CurrentAveraging;
					}
					dataRow[ResourceStrings.GetString(23404192) + i.ToString()] = channelMenuItems[i - 1].Checked;
					dataRow[ResourceStrings.GetString(23404113) + i.ToString()] = graphDrawer.HasAnyLabel((ushort)(i - 1));
					dataRow[ResourceStrings.GetString(23404085) + i.ToString()] = graphDrawer.GetRowStep((ushort)(i - 1));
					dataRow[ResourceStrings.GetString(23404489) + i.ToString()] = graphDrawer.HasRowStyle((ushort)(i - 1));
					dataRow[ResourceStrings.GetString(23404423) + i.ToString()] = graphDrawer.GetRowSpacing((ushort)(i - 1));
				}
			}
			catch
			{
			}
			// Puts the channel menu back in step with the tab on screen after the two temporary
			// rebuilds.
			bool isAnalyzerTab = mainTabs.SelectedTab == analyzerTab;
			UpdateChannelMenu(isAnalyzerTab);
			try
			{
				for (ushort i = 1; i <= 10; i = (ushort)(i + 1))
				{
					// Each slot's category is stored so dataSink can rebuild the panes on the next
					// load.
					dataRow[ResourceStrings.GetString(23460623) + i.ToString()] = channelSlots[(int)(i - 1)].GetCategory();
				}
			}
			catch
			{
			}
			try
			{
				dataRow[ResourceStrings.GetString(23401703)] = chartRefresher2.GetStartFrequency();
				dataRow[ResourceStrings.GetString(23401682)] = chartRefresher2.GetStopFrequency();
				dataRow[ResourceStrings.GetString(23401678)] = chartRefresher2.GetPointCount();
				// These two cells are always stored as 0.
				dataRow[ResourceStrings.GetString(23401661)] = 0;
				dataRow[ResourceStrings.GetString(23401644)] = 0;
			}
			catch
			{
			}
			try
			{
				dataRow[ResourceStrings.GetString(23404287)] = analyzer.GetOffsetValue();
				// The correction is read from the controller that the auto flag selects, matching
				// how LoadRecord splits it between analyzer and dataState.
				if (autoRefresh)
				{
					dataRow[ResourceStrings.GetString(23404256)] = analyzer.GetCorrection();
				}
				else
				{
					dataRow[ResourceStrings.GetString(23404256)] = dataState.GetCorrection();
				}
			}
			catch
			{
			}
			try
			{
				dataRow[ResourceStrings.GetString(23404240)] = autoRefresh;
			}
			catch
			{
			}
			try
			{
				dataRow[ResourceStrings.GetString(23403767)] = isEnabled;
				dataRow[ResourceStrings.GetString(23403759)] = isDirty;
				dataRow[ResourceStrings.GetString(23403739)] = isVisible;
				dataRow[ResourceStrings.GetString(23403721)] = isActive;
				dataRow[ResourceStrings.GetString(23403682)] = lineWidth;
				dataRow[ResourceStrings.GetString(23403664)] = gridDashStyle;
			}
			catch
			{
			}
			try
			{
				// The current buffer size goes into the point-count column, which LoadRecord uses
				// to rescale the step.
				dataRow[ResourceStrings.GetString(23401624)] = bufferSize;
			}
			catch
			{
			}
			// The schema is written with the data, so added columns and their types come back when
			// the file is read.
			cacheDataSet.WriteXml(exportPath, XmlWriteMode.WriteSchema);
			// When saving under the special name, the current record changes only if it already
			// has that name. Any other name always becomes current.
			if (a != ResourceStrings.GetString(23459944) || currentStatus == ResourceStrings.GetString(23459944))
			{
				currentStatus = a;
				ShowPlaybackGraphs();
			}
			// The toolbar selection is set to the special name whenever that name is saved.
			if (a == ResourceStrings.GetString(23459944))
			{
				ToolbarComboBox.SelectedItem = ResourceStrings.GetString(23459944);
			}
		}
		catch (Exception value)
		{
			LogMessage(ResourceStrings.GetString(23401540) + value.Message, true);
		}
	}

	/// <summary>
	/// a selects the controller to check: true for analyzer, false for dataState. Each has its own
	/// label for the messages. An offline device logs a not-connected message instead.
	/// </summary>
	private void ValidateSweepRange(bool a)
	{
		DeviceController device = null;
		try
		{
			string deviceLabel = ResourceStrings.GetString(23333614);
			if (a)
			{
				if (analyzer.IsDeviceOnline())
				{
					device = analyzer;
				}
			}
			else
			{
				deviceLabel = ResourceStrings.GetString(23333630);
				if (dataState.IsDeviceOnline())
				{
					device = dataState;
				}
			}
			if (device != null)
			{
				// One firmware string gets its own message. Otherwise, nothing is logged when the
				// firmware equals the expected text from GetStatusText.
				if (!device.GetFirmwareVersion().Equals(ResourceStrings.GetString(23340955)))
				{
					if (device.GetFirmwareVersion() != device.GetStatusText())
					{
						// Characters 0–1 are the major number and 3–4 the minor, combined as major
						// × 100 + minor. For example, a firmware text 02.05 gives 205, and an
						// expected 02.10 gives 210, so the else branch logs. Text too short for
						// these substrings throws into the catch.
						ushort major = System.Convert.ToUInt16(device.GetFirmwareVersion().Substring(0, 2));
						ushort minor = System.Convert.ToUInt16(device.GetFirmwareVersion().Substring(3, 2));
						int firmwareVersion = (int)major * 100 + (int)minor;
						ushort expectedMajor = System.Convert.ToUInt16(device.GetStatusText().Substring(0, 2));
						ushort expectedMinor = System.Convert.ToUInt16(device.GetStatusText().Substring(3, 2));
						uint expectedVersion = (uint)expectedMajor * 100u + (uint)expectedMinor;
						// A firmware newer than expected logs one message; an equal-or-older one
						// logs the other.
						if ((uint)firmwareVersion > expectedVersion)
						{
							LogMessage(ResourceStrings.GetString(23401511) + deviceLabel + ResourceStrings.GetString(23401494) + device.GetFirmwareVersion() + ResourceStrings.GetString(23401970) + device.GetStatusText() + ResourceStrings.GetString(23401945), false);
						}
						else
						{
							string message = deviceLabel + ResourceStrings.GetString(23401737) + device.GetFirmwareVersion() + ResourceStrings.GetString(23401171) + device.GetStatusText() + ResourceStrings.GetString(23401124);
							LogMessage(message, false);
						}
					}
				}
				else
				{
					LogMessage(ResourceStrings.GetString(23401059) + device.GetFirmwareVersion(), false);
				}
			}
			else
			{
				LogMessage(ResourceStrings.GetString(23401028) + deviceLabel + ResourceStrings.GetString(23400983), false);
			}
		}
		catch (Exception value)
		{
			LogMessage(ResourceStrings.GetString(23400975) + device.GetFirmwareVersion(), false);
			LogMessage(value.ToString(), true);
		}
	}

	/// <summary>
	/// Timer handler. The counter advances on every tick, before the early return, so it counts
	/// even while dialogOpen is false.
	/// </summary>
	private void OnUiTick(object a, EventArgs b)
	{
		scrollOffset++;
		try
		{
			if (!dialogOpen)
			{
				return;
			}
			bool hasNewData = false;
			bool sweepReceived = false;
			hasNewData = false;
			try
			{
				// ConnectAndVerify runs only before a connection has succeeded. It also requires
				// firmware mode, an online analyzer with a known model, and a COM speed setting
				// equal to one resource string.
				if (!connectSucceeded && deviceMode == DialogHelper.DeviceMode.FIRMWARE && analyzer.IsDeviceOnline() && analyzer.GetCurrentModel() != DeviceController.DeviceModel.MODEL_NONE && ObvaNiaClient.Properties.Settings.GetInstance().COMSpeed == ResourceStrings.GetString(23346550))
				{
					ConnectAndVerify();
				}
				// isWorkerRunning latches, so the message is logged and the start button shown
				// once per run.
				if (connectSucceeded && !isWorkerRunning)
				{
					LogMessage(ResourceStrings.GetString(23401452), true);
					isWorkerRunning = true;
					StartButton.Visible = true;
				}
				if (messagePending && !string.IsNullOrEmpty(currentStatus2))
				{
					LogMessage(currentStatus2, true);
					currentStatus2 = string.Empty;
				}
			}
			catch (Exception value)
			{
				LogMessage(ResourceStrings.GetString(23337533) + value, true);
			}
			if (analyzer.IsDeviceOnline())
			{
				// When the analyzer has samples, is not tracking and is not calibrated, new data
				// is assumed unless it is paused, whether or not this tick received a sweep. In
				// any other state only a received sweep counts.
				sweepReceived = analyzer.ProcessReceivedData(true, out string receivedText);
				if (analyzer.HasSamples() && analyzer.GetOperatingMode() != DeviceController.OperatingMode.MODE_TRACKING && !analyzer.GetIsCalibrated())
				{
					hasNewData = !analyzer.IsPaused();
				}
				else
				{
					hasNewData = sweepReceived;
				}
			}
			if (dataState.IsDeviceOnline())
			{
				// The secondary controller is polled for its side effects; its result and text are
				// not used.
				dataState.ProcessReceivedData(true, out string secondaryText);
			}
			if (hasNewData)
			{
				// In tracking mode only the analyzer tab is redrawn. Other modes refresh the graph
				// or power tab, and update graph settings when the context tab is shown or the
				// waterfall is checked.
				if (analyzer.GetOperatingMode() == DeviceController.OperatingMode.MODE_TRACKING)
				{
					if (mainTabs.SelectedTab == analyzerTab)
					{
						RefreshTrackingView();
					}
				}
				else
				{
					if (mainTabs.SelectedTab == graphTab || mainTabs.SelectedTab == PowerChannelTab)
					{
						RefreshGraphs();
					}
					if (mainTabs.SelectedTab == PageContextTab || IsWaterfallChecked())
					{
						UpdateGraphSettings();
					}
				}
			}
			else if (analyzer.GetOperatingMode() == DeviceController.OperatingMode.MODE_TRACKING && mainTabs.SelectedTab == analyzerTab)
			{
				UpdateTrackingLine(true);
			}
			// refreshCounter is an interval in seconds, and 0 disables it. With 30, the block runs
			// once more than 30 s have passed since lastRefreshTime, and that time is reset first.
			// Files are written only when the secondary trace's next version is above 0.
			if (refreshCounter > 0u && analyzer.IsDeviceOnline() && DateTime.Now - lastRefreshTime > new TimeSpan(0, 0, (int)refreshCounter))
			{
				lastRefreshTime = DateTime.Now;
				if (analyzer.GetSecondaryTrace().GetNextVersion() > 0u)
				{
					if (isAutoSave)
					{
						string autoSaveFileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.CsvData);
						ExportVisibleTrace(autoSaveFileName, false);
					}
					if (isReadOnly)
					{
						currentFileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.SweepData);
						LogMessage(ResourceStrings.GetString(23401422) + currentFileName, false);
						SaveRfeFile(currentFileName, true);
						UpdateGraphRange();
					}
				}
			}
			// Each tick moves at most one queued log line, plus whatever FlushDeviceLogs moves.
			FlushLog();
			FlushDeviceLogs();
			// A pending clear logs one empty message and resets the flag, so it happens once.
			if (clearMessagePending)
			{
				clearMessagePending = false;
				LogMessage(string.Empty, true);
			}
		}
		catch (Exception value2)
		{
			LogMessage(ResourceStrings.GetString(23401390) + value2.Message, true);
		}
	}

	/// <summary>
	/// Dequeues a single line per call, prefixed and ended with a newline. An empty or null line
	/// logs nothing.
	/// </summary>
	private void FlushLog()
	{
		try
		{
			string text = DiagnosticReporter.DequeueLogLine();
			if (!string.IsNullOrEmpty(text))
			{
				LogMessage(ResourceStrings.GetString(23331373) + text + Environment.NewLine, true);
			}
		}
		catch (Exception value)
		{
			LogMessage(value.ToString(), true);
		}
	}

	/// <summary>
	/// Logs and flushes before anything else, so the log file queued for upload includes the
	/// closing message.
	/// </summary>
	private void OnFormClosing(object a, FormClosingEventArgs b)
	{
		Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
		LogMessage(ResourceStrings.GetString(23401347), false);
		FlushLog();
		FlushDeviceLogs();
		GetRepository().QueueFileForUpload(lastLogPath, 5);
		if (OpenMenuItem.Checked || autoSaveItem.Checked)
		{
			// A sweep is saved at close only when one of the two options is checked, no file name
			// is set yet, and the analyzer is not an RF generator.
			if (currentFileName.Length == 0 && analyzer.IsNotRfGenerator(false))
			{
				currentFileName = DialogHelper.GetDefaultFileName(DialogHelper.FileNameKind.SweepData);
				SaveRfeFile(currentFileName, true);
			}
		}
		UpdateGraphRange();
		try
		{
			// keepDays 0 disables pruning, as does the folder matching one resource string or not
			// existing. Only the top folder is searched. For example, with keepDays 7, matching
			// files last written more than 7 days ago are deleted and each deletion is logged. A
			// failure stops the pruning but not the close.
			if (keepDays > 0u && exportFolder != ResourceStrings.GetString(23402804) && System.IO.Directory.Exists(exportFolder))
			{
				string[] files = System.IO.Directory.GetFiles(exportFolder, ResourceStrings.GetString(23401337), System.IO.SearchOption.TopDirectoryOnly);
				foreach (string path in files)
				{
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
					if (DateTime.Now - fileInfo.LastWriteTime > new TimeSpan((int)keepDays, 0, 0, 0))
					{
						LogMessage(ResourceStrings.GetString(23401287) + fileInfo.Name, false);
						fileInfo.Delete();
					}
				}
			}
		}
		catch (Exception value)
		{
			LogMessage(value.ToString(), false);
		}
		// Moves one more queued line, such as a pruning message, before the controllers are
		// released.
		FlushLog();
		ReleaseResources();
		Cursor.Current = System.Windows.Forms.Cursors.Default;
	}

	/// <summary>
	/// Hides the splash, then disposes each controller and sets it to null. A second call skips
	/// them, and any exception is swallowed.
	/// </summary>
	internal void ReleaseResources()
	{
		try
		{
			if (ViewState != null)
			{
				ViewState.HideSplash();
			}
			if (analyzer != null)
			{
				analyzer.Dispose();
				analyzer = null;
			}
			if (dataState != null)
			{
				dataState.Dispose();
				dataState = null;
			}
		}
		catch
		{
		}
	}
}
