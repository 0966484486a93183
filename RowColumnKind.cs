/// <summary>
/// Excel's XlRowCol: whether a chart's series run along rows or columns.
/// </summary>
public enum RowColumnKind
{
    xlRows = 1,
    xlColumns = 2
}
