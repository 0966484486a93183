using ZedGraph;

/// <summary>
/// A limit line of the spectrum graph: points of frequency and level, kept in the unit the graph
/// shows, tested against a trace for crossings.
/// </summary>
internal sealed class FrequencyMarkerList : PointPairList
{
    private DeviceController.LevelUnit unit = DeviceController.LevelUnit.dBm;

    /// <summary>
    /// True when a point of the trace lies above the line (above) or below it, within the
    /// line's frequency range. A line of fewer than two points crosses nothing.
    /// </summary>
    public bool Intersects(PointPairList trace, bool above)
    {
        if (trace == null || Count < 2)
            return false;
        foreach (PointPair point in trace)
        {
            if (point.X < this[0].X || point.X > this[Count - 1].X)
                continue;
            double level = InterpolateX(point.X);
            if (above ? point.Y > level : point.Y < level)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Converts every level from the current unit to the new one.
    /// </summary>
    public void SetAmplitudeUnit(DeviceController.LevelUnit newUnit)
    {
        foreach (PointPair point in this)
            point.Y = DeviceController.ConvertLevelUnit(unit, point.Y, newUnit);
        unit = newUnit;
    }

    /// <summary>
    /// Shifts every level by offset, as the device's offset shifts the traces.
    /// </summary>
    public void ApplyOffset(double offset)
    {
        foreach (PointPair point in this)
            point.Y += offset;
    }
}
