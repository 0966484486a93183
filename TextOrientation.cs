/// <summary>
/// Excel's XlOrientation, the value the code sets.
/// </summary>
public enum TextOrientation
{
    xlUpward = -4171
}
