using System;
using System.IO;
using Ionic;

/// <summary>
/// Compares a file's access, write or creation time (UTC) with a given time.
/// </summary>
internal sealed class TimeCriteria : FileFilterBase
{
    /// <summary>
    /// Operator.
    /// </summary>
    internal ComparisonOperator gfb;

    /// <summary>
    /// Which of the three times is compared.
    /// </summary>
    internal WhichTime gfc;

    /// <summary>
    /// The time compared with, in UTC.
    /// </summary>
    internal DateTime gfd;

    internal override bool Evaluate(string filename)
    {
        switch (gfc)
        {
            case WhichTime.atime:
                return Compare(File.GetLastAccessTimeUtc(filename));
            case WhichTime.mtime:
                return Compare(File.GetLastWriteTimeUtc(filename));
            default:
                return Compare(File.GetCreationTimeUtc(filename));
        }
    }

    internal override bool Evaluate(ArchiveEntry entry)
    {
        switch (gfc)
        {
            case WhichTime.atime:
                return Compare(entry.GetAccessedTime());
            case WhichTime.mtime:
                return Compare(entry.GetModifiedTime());
            default:
                return Compare(entry.GetCreationTime());
        }
    }

    private bool Compare(DateTime time)
    {
        switch (gfb)
        {
            case ComparisonOperator.GreaterThan:
                return time > gfd;
            case ComparisonOperator.GreaterThanOrEqualTo:
                return time >= gfd;
            case ComparisonOperator.LesserThan:
                return time < gfd;
            case ComparisonOperator.LesserThanOrEqualTo:
                return time <= gfd;
            case ComparisonOperator.EqualTo:
                return time == gfd;
            default:
                return time != gfd;
        }
    }
}
