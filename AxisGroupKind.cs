/// <summary>
/// Excel's XlAxisGroup: the primary or the secondary axis group.
/// </summary>
public enum AxisGroupKind
{
    xlPrimary = 1,
    xlSecondary = 2
}
