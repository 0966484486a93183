/// <summary>
/// Excel's XlChartType, the values the code sets.
/// </summary>
public enum ChartKind
{
    xlColumnStacked = 52,
    xlXYScatterLinesNoMarkers = 75
}
