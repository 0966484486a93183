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
    internal ComparisonOperator Operator;

    /// <summary>
    /// Which of the three times is compared.
    /// </summary>
    internal WhichTime Which;

    /// <summary>
    /// The time compared with, in UTC.
    /// </summary>
    internal DateTime Time;

    internal override bool Evaluate(string filename)
    {
        switch (Which)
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
        switch (Which)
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
        switch (Operator)
        {
            case ComparisonOperator.GreaterThan:
                return time > Time;
            case ComparisonOperator.GreaterThanOrEqualTo:
                return time >= Time;
            case ComparisonOperator.LesserThan:
                return time < Time;
            case ComparisonOperator.LesserThanOrEqualTo:
                return time <= Time;
            case ComparisonOperator.EqualTo:
                return time == Time;
            default:
                return time != Time;
        }
    }
}
