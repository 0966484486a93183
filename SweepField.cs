/// <summary>
/// The sweep panel's field whose edit ApplyLimits is checking: when start and stop meet, the
/// edited one wins.
/// </summary>
internal enum SweepField
{
    Start,
    Stop,
    Points
}
