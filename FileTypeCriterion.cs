using Ionic;
using System;
using System.IO;
using System.Text;

internal sealed class FileTypeCriterion : FileFilterBase
{
    char kind;

    internal ComparisonOperator comparisonOperator;

    public FileTypeCriterion()
    {
    }

    internal string GetKindString()
    {
        return kind.ToString();
    }

    /// <summary>
    /// Only the single letters "D" (directory) and "F" (file) are accepted. A null value throws
    /// from Length.
    /// </summary>
    internal void SetKindString(string value)
    {
        if (value.Length != 1 || value[0] != 'D' && value[0] != 'F')
        {
            throw new ArgumentException(ResourceStrings.GetString(23366077));
        }
        kind = value[0];
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(ResourceStrings.GetString(23366029));
        builder.Append(EnumFormatter.GetDescription(comparisonOperator)).Append(' ').Append(GetKindString());
        return builder.ToString();
    }

    internal override bool Evaluate(string filename)
    {
        // Until SetKindString runs, kind is '\0' and the test checks for a file.
        bool result = kind == 'D' ? Directory.Exists(filename) : File.Exists(filename);
        // Every operator other than EqualTo inverts the result.
        if (comparisonOperator != ComparisonOperator.EqualTo)
        {
            result = !result;
        }
        return result;
    }

    internal override bool Evaluate(ArchiveEntry entry)
    {
        bool result = kind == 'D' ? entry.IsDirectory() : !entry.IsDirectory();
        if (comparisonOperator != ComparisonOperator.EqualTo)
        {
            result = !result;
        }
        return result;
    }
}
