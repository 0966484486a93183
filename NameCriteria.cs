using System.IO;
using System.Text.RegularExpressions;
using Ionic;

/// <summary>
/// Matches names against a wildcard pattern ('*' any run, '?' one character), ignoring case. A
/// pattern with a directory separator is matched against the whole path, any other against the
/// file name alone.
/// </summary>
internal sealed class NameCriteria : FileFilterBase
{
    /// <summary>
    /// Operator: EqualTo keeps matches, NotEqualTo keeps the rest.
    /// </summary>
    internal ComparisonOperator Operator;

    private string pattern;

    private Regex regex;

    internal void SetMatchingFileSpec(string value)
    {
        pattern = value;
        regex = new Regex("^" + Regex.Escape(value).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
    }

    internal override bool Evaluate(string filename)
    {
        string name = pattern.IndexOf(Path.DirectorySeparatorChar) == -1 ? Path.GetFileName(filename) : filename;
        bool result = regex.IsMatch(name);
        return Operator == ComparisonOperator.EqualTo ? result : !result;
    }

    internal override bool Evaluate(ArchiveEntry entry)
    {
        return Evaluate(entry.GetFileName().Replace('/', Path.DirectorySeparatorChar));
    }
}
