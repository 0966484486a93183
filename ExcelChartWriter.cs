/*
 * Fills an Excel worksheet with text columns through COM interop and builds charts over them,
 * sending progress and failures as messages through an error event. WriteHeaders places up to five
 * header lines in column 1. Each WriteColumn call appends one column with its header on row 6 and
 * its values from row 7. AddChart then charts the block from row 6 down to the tallest column.
 * ConfigureAxes and ApplySecondaryAxis act on the chart field, and each bool-returning method
 * catches exceptions, reports them and returns false.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Excel = Microsoft.Office.Interop.Excel;

internal sealed class ExcelChartWriter
{
    /// <summary>
    /// Returns true when nothing threw, including when no application exists; the outer catch also
    /// covers failures raised while quitting or releasing.
    /// </summary>
    public bool CloseWorkbook(string fileName)
    {
        bool flag = true;
        try
        {
            if (this.application != null)
            {
                // Turned off so Excel shows no prompts during the workbook call and Quit.
                this.application.DisplayAlerts = false;
                try
                {
                    if (this.workbook != null)
                    {
                        ((IComHost)this.workbook).Execute(true, fileName, Missing.Value);
                    }
                }
                finally
                {
                    // Excel quits and is released even when the save fails.
                    this.application.Quit();
                    if (this.dataSheet != null)
                    {
                        Marshal.ReleaseComObject(this.dataSheet);
                    }
                    if (this.chartSheet != null)
                    {
                        Marshal.ReleaseComObject(this.chartSheet);
                    }
                    if (this.workbook != null)
                    {
                        Marshal.ReleaseComObject(this.workbook);
                    }
                    // Sheets and workbook are released before the application, and the field is
                    // nulled so a repeated call skips all of this.
                    Marshal.ReleaseComObject(this.application);
                    this.application = null;
                }
            }
        }
        catch (Exception ex)
        {
            flag = false;
            this.ReportError(ResourceStrings.GetString(23337533) + ex.ToString());
        }
        return flag;
    }
    /// <summary>
    /// Each call takes the next column, so columns are laid out left to right from column 1; the
    /// counter advances even when the write then fails, so a failed column still takes its slot.
    /// </summary>
    public bool WriteColumn(string header, List<string> values)
    {
        bool flag = true;
        this.columnCount++;
        try
        {
            this.dataSheet.Cells[6, this.columnCount] = ResourceStrings.GetString(23370254) + header;
            // num counts the header plus each value: with three values it ends at 4, and the
            // values land on rows 7, 8 and 9 (num + 5).
            int num = 1;
            using (List<string>.Enumerator enumerator = values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string text = enumerator.Current;
                    num++;
                    this.dataSheet.Cells[num + 5, this.columnCount] = text;
                }
            }
            // Keeps the largest num over all columns so AddChart can size its range to the tallest
            // column.
            if (this.maxRowCount < num)
            {
                this.maxRowCount = num;
            }
        }
        catch (Exception ex)
        {
            flag = false;
            this.ReportError(ResourceStrings.GetString(23337533) + ex.ToString());
        }
        return flag;
    }
    public bool AddChart(string title, string xAxisTitle, string yAxisTitle, double minX, double maxX, bool stackedColumns, string secondaryAxisTitle, int secondaryFirstSeries)
    {
        bool flag = true;
        try
        {
            // A chart needs at least two columns; with fewer, only a message is reported and true
            // is still returned.
            if (this.columnCount > 1)
            {
                if (this.columnCount > 100)
                {
                    this.ReportError(ResourceStrings.GetString(23362883) + this.columnCount.ToString() + ResourceStrings.GetString(23362867) + 100.ToString());
                    // The cap is stored in the field, so later calls also see at most 100 columns.
                    this.columnCount = 100;
                }
                string text = this.ToColumnLetter(this.columnCount);
                // Last data row: a maxRowCount of 4 (three values) gives row 9.
                int num = 5 + this.maxRowCount;
                string text2 = text + num.ToString();
                // Progress text, not a failure, goes out through the same error event here and
                // below.
                this.ReportError(string.Concat(new string[]
                {
                    title,
                    ResourceStrings.GetString(23362848),
                    "6",
                    ResourceStrings.GetString(23370635),
                    text2
                }));
                // The source range runs from row 6 of a column named by a resource string to the
                // last column and last row; for three columns of three values it ends at C9.
                ComItem sourceRange = ((IComItemCollection)this.dataSheet)[ResourceStrings.GetString(23362823) + "6", text2];
                this.ReportError(string.Concat(new string[]
                {
                    title,
                    ResourceStrings.GetString(23362831),
                    "7",
                    ResourceStrings.GetString(23362298),
                    num.ToString()
                }));
                // X values come from rows 7 through the last row of the column named by a resource
                // string.
                ComItem xValuesRange = ((IComItemCollection)this.dataSheet)[ResourceStrings.GetString(23367777) + "7", ResourceStrings.GetString(23367777) + num.ToString()];
                Excel.ChartObjects chartObjects = (Excel.ChartObjects)((IComItemCollection)this.chartSheet).LookupItem(Type.Missing);
                // The new chart is placed at left 10 and top 10, 1000 wide and 500 high, in
                // points.
                IComDocument newChart = ((IComPropertyHolder)chartObjects.Add(10.0, 10.0, 1000.0, 500.0)).Reference;
                newChart.IsEnabled = true;
                newChart.Details.DisplayName = title;
                ((IComDocument)newChart).AttachHandler(sourceRange, RowColumnKind.xlColumns);
                // Series 1 through columnCount - 1 each get the shared x range; with four columns,
                // series 1, 2 and 3 are updated.
                for (int i = 2; i <= this.columnCount; i++)
                {
                    Excel.Series series = (Excel.Series)((IComDocument)newChart).Render(i - 1);
                    series.XValues = xValuesRange;
                }
                // Stacked columns switch the series orientation to rows unless the title contains
                // a particular resource text; otherwise a line scatter chart keeps column
                // orientation.
                if (stackedColumns)
                {
                    newChart.Options = ChartKind.xlColumnStacked;
                    if (!title.Contains(ResourceStrings.GetString(23362272)))
                    {
                        newChart.Configuration = RowColumnKind.xlRows;
                    }
                }
                else
                {
                    newChart.Options = ChartKind.xlXYScatterLinesNoMarkers;
                    newChart.Configuration = RowColumnKind.xlColumns;
                }
                Excel.Axis axis = (Excel.Axis)((IComDocument)newChart).Evaluate(AxisType.xlCategory, AxisGroupKind.xlPrimary);
                axis.HasTitle = true;
                axis.AxisTitle.Text = xAxisTitle;
                axis.TickLabelPosition = Excel.XlTickLabelPosition.xlTickLabelPositionLow;
                // Fixed x bounds apply only when maxX exceeds minX; equal or reversed values leave
                // the axis on automatic scaling.
                if (maxX > minX)
                {
                    axis.MaximumScaleIsAuto = false;
                    axis.MaximumScale = maxX;
                    axis.MinimumScaleIsAuto = false;
                    axis.MinimumScale = minX;
                }
                Excel.Axis axis2 = (Excel.Axis)((IComDocument)newChart).Evaluate(AxisType.xlValue, AxisGroupKind.xlPrimary);
                axis2.HasTitle = true;
                axis2.TickLabelPosition = Excel.XlTickLabelPosition.xlTickLabelPositionLow;
                axis2.AxisTitle.Orientation = TextOrientation.xlUpward;
                axis2.AxisTitle.Text = yAxisTitle;
                // For titles containing a particular resource text, the value axis is fixed to the
                // x bounds widened by 10 on each side, so 0..50 becomes -10..60.
                if (title.Contains(ResourceStrings.GetString(23362267)))
                {
                    axis2.MaximumScaleIsAuto = false;
                    axis2.MaximumScale = maxX + 10.0;
                    axis2.MinimumScaleIsAuto = false;
                    axis2.MinimumScale = minX - 10.0;
                }
                if (!string.IsNullOrEmpty(secondaryAxisTitle))
                {
                    // Series from columnCount - 1 down to secondaryFirstSeries move to the
                    // secondary group by setting a property, named by a resource string, through
                    // late binding; if secondaryFirstSeries exceeds columnCount - 1, no series
                    // moves.
                    for (int i = this.columnCount - 1; i >= secondaryFirstSeries; i--)
                    {
                        object series = ((IComDocument)newChart).Render(i);
                        series.GetType().InvokeMember(ResourceStrings.GetString(23362251), BindingFlags.SetProperty, null, series, new object[] { AxisGroupKind.xlSecondary });
                    }
                    ((IComDocument)newChart)[AxisType.xlValue, AxisGroupKind.xlSecondary] = true;
                    // After the indexer assignment above enables it, the secondary value axis is
                    // fetched and given an upward title.
                    Excel.Axis axis3 = (Excel.Axis)((IComDocument)newChart).Evaluate(AxisType.xlValue, AxisGroupKind.xlSecondary);
                    axis3.HasTitle = true;
                    axis3.AxisTitle.Orientation = TextOrientation.xlUpward;
                    axis3.AxisTitle.Text = secondaryAxisTitle;
                }
            }
            else
            {
                this.ReportError(ResourceStrings.GetString(23362235));
            }
        }
        catch (Exception ex)
        {
            flag = false;
            this.ReportError(ResourceStrings.GetString(23337533) + ex.ToString());
        }
        return flag;
    }
    /// <summary>
    /// Converts a 1-based column number to letters in bijective base 26, where a remainder of 0
    /// means Z and borrows one from the quotient. For example, 28 gives remainder 2 and recursion
    /// on 1, producing AB. 52 gives remainder 0 and quotient 1, producing AZ. Zero or a negative
    /// number yields an empty string.
    /// </summary>
    public string ToColumnLetter(int column)
    {
        string text = string.Empty;
        if (column > 0)
        {
            int num = Convert.ToInt32(column % 26);
            column /= 26;
            if (num == 0)
            {
                column--;
            }
            text = this.ToColumnLetter(column);
            if (num == 0)
            {
                num += 90;
            }
            else
            {
                num += 64;
            }
            text += char.ConvertFromUtf32(num);
        }
        return text;
    }
    public bool WriteHeaders(string[] headers)
    {
        bool flag = true;
        try
        {
            // Only the first five headers are written, one per row in column 1, leaving rows from
            // 6 on to WriteColumn.
            for (int i = 1; i <= headers.Length; i++)
            {
                if (i > 5)
                {
                    break;
                }
                this.dataSheet.Cells[i, 1] = ResourceStrings.GetString(23370254) + headers[i - 1];
            }
        }
        catch (Exception ex)
        {
            flag = false;
            this.ReportError(ResourceStrings.GetString(23337533) + ex.ToString());
        }
        return flag;
    }
    /// <summary>
    /// Sets up the axes as AddChart does, but on the chart field and with its own y bounds: when
    /// maxY exceeds minY, the value axis spans minY - 10 to maxY + 10. The secondary axis is titled
    /// only when a title is given.
    /// </summary>
    public bool ConfigureAxes(string xAxisTitle, string yAxisTitle, double minX, double maxX, double minY, double maxY, string secondaryAxisTitle)
    {
        bool flag = true;
        try
        {
            Excel.Axis axis = (Excel.Axis)((IComDocument)this.chart).Evaluate(AxisType.xlCategory, AxisGroupKind.xlPrimary);
            axis.HasTitle = true;
            axis.AxisTitle.Text = xAxisTitle;
            axis.TickLabelPosition = Excel.XlTickLabelPosition.xlTickLabelPositionLow;
            if (maxX > minX)
            {
                axis.MaximumScaleIsAuto = false;
                axis.MaximumScale = maxX;
                axis.MinimumScaleIsAuto = false;
                axis.MinimumScale = minX;
            }
            Excel.Axis axis2 = (Excel.Axis)((IComDocument)this.chart).Evaluate(AxisType.xlValue, AxisGroupKind.xlPrimary);
            axis2.HasTitle = true;
            axis2.TickLabelPosition = Excel.XlTickLabelPosition.xlTickLabelPositionLow;
            axis2.AxisTitle.Orientation = TextOrientation.xlUpward;
            axis2.AxisTitle.Text = yAxisTitle;
            if (maxY > minY)
            {
                axis2.MaximumScaleIsAuto = false;
                axis2.MaximumScale = maxY + 10.0;
                axis2.MinimumScaleIsAuto = false;
                axis2.MinimumScale = minY - 10.0;
            }
            if (!string.IsNullOrEmpty(secondaryAxisTitle))
            {
                Excel.Axis axis3 = (Excel.Axis)((IComDocument)this.chart).Evaluate(AxisType.xlValue, AxisGroupKind.xlSecondary);
                axis3.HasTitle = true;
                axis3.AxisTitle.Orientation = TextOrientation.xlUpward;
                axis3.AxisTitle.Text = secondaryAxisTitle;
            }
        }
        catch (Exception ex)
        {
            flag = false;
            this.ReportError(ResourceStrings.GetString(23337533) + ex.ToString());
        }
        return flag;
    }
    /// <summary>
    /// Moves series firstSeries through lastSeries inclusive, in ascending order, to the secondary
    /// group and then enables the secondary value axis; an empty range still enables it.
    /// </summary>
    public bool ApplySecondaryAxis(int firstSeries, int lastSeries)
    {
        bool flag = true;
        try
        {
            for (int i = firstSeries; i <= lastSeries; i++)
            {
                object series = ((IComDocument)this.chart).Render(i);
                series.GetType().InvokeMember(ResourceStrings.GetString(23362251), BindingFlags.SetProperty, null, series, new object[] { AxisGroupKind.xlSecondary });
            }
            ((IComDocument)this.chart)[AxisType.xlValue, AxisGroupKind.xlSecondary] = true;
        }
        catch (Exception ex)
        {
            flag = false;
            this.ReportError(ResourceStrings.GetString(23337533) + ex.ToString());
        }
        return flag;
    }
    private void ReportError(string message)
    {
        this.OnError(new ValueEventArgs(message));
    }
    /// <summary>
    /// Lock-free add: combines the handler with a snapshot of the delegate and retries whenever
    /// CompareExchange finds that another thread replaced it in the meantime.
    /// </summary>
    public void AddErrorHandler(EventHandler handler)
    {
        EventHandler eventHandler = this.errorHandler;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.errorHandler, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }
    /// <summary>
    /// Uses the same retry loop as AddErrorHandler, but removes the handler.
    /// </summary>
    public void RemoveErrorHandler(EventHandler handler)
    {
        EventHandler eventHandler = this.errorHandler;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.errorHandler, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }
    /// <summary>
    /// Messages are dropped when no handler is attached.
    /// </summary>
    private void OnError(ValueEventArgs e)
    {
        if (this.errorHandler != null)
        {
            this.errorHandler(this, e);
        }
    }
    private Excel.Application application;
    private IComHost workbook;
    private Excel.Worksheet dataSheet;
    private Excel.Worksheet chartSheet;
    private IComDocument chart;
    /// <summary>
    /// Starts at -1 so any written column, whose num is at least 1, replaces it.
    /// </summary>
    private int maxRowCount = -1;
    /// <summary>
    /// Number of columns written so far, which is also the index of the last used column.
    /// </summary>
    private int columnCount;
    private EventHandler errorHandler;
}
