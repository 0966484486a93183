/*
 * Three enums used for comparisons: operators tagged with their symbols through
 * DescriptionAttribute, which file time to use, and how conditions are joined. None of them sets
 * explicit values, so each counts up from 0, and WhichTime's lowercase names are also what
 * ToString returns.
 */
namespace Ionic
{
    internal enum ComparisonOperator
    {
        [System.ComponentModel.Description(">")]   GreaterThan,
        [System.ComponentModel.Description(">=")]  GreaterThanOrEqualTo,
        [System.ComponentModel.Description("<")]   LesserThan,
        [System.ComponentModel.Description("<=")]  LesserThanOrEqualTo,
        [System.ComponentModel.Description("=")]   EqualTo,
        [System.ComponentModel.Description("!=")]  NotEqualTo
    }

    internal enum WhichTime
    {
        atime,
        mtime,
        ctime,
    }

    internal enum LogicalConjunction
    {
        NONE,
        AND,
        OR,
        XOR
    }
}
