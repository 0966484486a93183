/// <summary>
/// Excel's XlAxisType: which axis of a chart.
/// </summary>
public enum AxisType
{
    xlCategory = 1,
    xlValue = 2
}
