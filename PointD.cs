/// <summary>
/// Mutable pair of public double coordinates; the default value is (0, 0).
/// </summary>
internal struct PointD
{
    public double X;
    public double Y;
}
