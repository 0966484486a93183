/*
 * Decides whether a file, directory or archive entry matches a set of attribute flags parsed from
 * letters, and describes itself as text. ParseAttributes must run first to fill the required
 * flags. Both Evaluate overloads feed attributes into MatchesAttributes, which passes only if
 * every required flag is present. The comparison field then keeps that result for EqualTo or
 * inverts it for any other operator.
 */
using Ionic;
using System;
using System.IO;
using System.Text;

internal sealed class AttributeFilter : FileFilterBase
{
    /// <summary>
    /// Required flags. ParseAttributes seeds this with Normal, which stays set alongside the parsed
    /// flags but is never tested by IsAttributeMatch or BuildAttributeText.
    /// </summary>
    private FileAttributes _Attributes;
    internal ComparisonOperator comparison;

    public AttributeFilter()
    {
    }

    /// <summary>
    /// Concatenates one resource string per required flag in a fixed order (Hidden, System,
    /// ReadOnly, Archive, ReparsePoint, NotContentIndexed), with no separator, and returns an empty
    /// string when none is set.
    /// </summary>
    internal string BuildAttributeText()
    {
        string str = string.Empty;
        if ((_Attributes & FileAttributes.Hidden) != 0)
            str += ResourceStrings.GetString(23367817);
        if ((_Attributes & FileAttributes.System) != 0)
            str += ResourceStrings.GetString(23367793);
        if ((_Attributes & FileAttributes.ReadOnly) != 0)
            str += ResourceStrings.GetString(23367801);
        if ((_Attributes & FileAttributes.Archive) != 0)
            str += ResourceStrings.GetString(23367777);
        if ((_Attributes & FileAttributes.ReparsePoint) != 0)
            str += ResourceStrings.GetString(23367785);
        if ((_Attributes & FileAttributes.NotContentIndexed) != 0)
            str += ResourceStrings.GetString(23367761);
        return str;
    }

    /// <summary>
    /// Letters are case-insensitive; A, H, I, L, R and S each set one flag. A repeated letter
    /// throws through the flag already being set, as in "aA", and any other character throws with
    /// the whole input as the message. An empty string leaves only Normal.
    /// </summary>
    internal void ParseAttributes(string value)
    {
        _Attributes = FileAttributes.Normal;
        string upper = value.ToUpper();
        for (int index = 0; index < upper.Length; ++index)
        {
            char ch = upper[index];
            switch (ch)
            {
                case 'A':
                    if ((_Attributes & FileAttributes.Archive) != 0)
                        throw new ArgumentException(string.Format(ResourceStrings.GetString(23367769), ch), ResourceStrings.GetString(23367709));
                    _Attributes |= FileAttributes.Archive;
                    break;
                case 'H':
                    if ((_Attributes & FileAttributes.Hidden) != 0)
                        throw new ArgumentException(string.Format(ResourceStrings.GetString(23367769), ch), ResourceStrings.GetString(23367742));
                    _Attributes |= FileAttributes.Hidden;
                    break;
                case 'I':
                    if ((_Attributes & FileAttributes.NotContentIndexed) != 0)
                        throw new ArgumentException(string.Format(ResourceStrings.GetString(23367769), ch), ResourceStrings.GetString(23367682));
                    _Attributes |= FileAttributes.NotContentIndexed;
                    break;
                case 'L':
                    if ((_Attributes & FileAttributes.ReparsePoint) != 0)
                        throw new ArgumentException(string.Format(ResourceStrings.GetString(23367769), ch), ResourceStrings.GetString(23368183));
                    _Attributes |= FileAttributes.ReparsePoint;
                    break;
                case 'R':
                    if ((_Attributes & FileAttributes.ReadOnly) != 0)
                        throw new ArgumentException(string.Format(ResourceStrings.GetString(23367769), ch), ResourceStrings.GetString(23367715));
                    _Attributes |= FileAttributes.ReadOnly;
                    break;
                case 'S':
                    if ((_Attributes & FileAttributes.System) != 0)
                        throw new ArgumentException(string.Format(ResourceStrings.GetString(23367769), ch), ResourceStrings.GetString(23367720));
                    _Attributes |= FileAttributes.System;
                    break;
                default:
                    throw new ArgumentException(value);
            }
        }
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(ResourceStrings.GetString(23368188));
        stringBuilder.Append(EnumFormatter.GetDescription(comparison)).Append(' ').Append(BuildAttributeText());
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Flags the filter does not require always pass; a required flag passes only when the file
    /// also has it.
    /// </summary>
    private bool IsAttributeMatch(FileAttributes fileAttrs, FileAttributes fileAttrToTest)
    {
        bool flag = false;
        flag = (_Attributes & fileAttrToTest) != fileAttrToTest ? true : (fileAttrs & fileAttrToTest) == fileAttrToTest;
        return flag;
    }

    internal override bool Evaluate(string filename)
    {
        // Directories are decided without reading attributes: false for EqualTo, true for any
        // other operator.
        if (Directory.Exists(filename))
            return comparison != ComparisonOperator.EqualTo;
        // File.GetAttributes throws if the path does not exist.
        FileAttributes attributes = File.GetAttributes(filename);
        return this.MatchesAttributes(attributes);
    }

    /// <summary>
    /// Tests are chained so the first failing flag stops the rest. Example: filter "HR" and a file
    /// with Hidden|Archive gives true for Hidden, true for System, then false for ReadOnly; EqualTo
    /// returns false, and any other operator returns true.
    /// </summary>
    private bool MatchesAttributes(FileAttributes fileAttrs)
    {
        bool flag1 = this.IsAttributeMatch(fileAttrs, FileAttributes.Hidden);
        if (flag1)
            flag1 = this.IsAttributeMatch(fileAttrs, FileAttributes.System);
        if (flag1)
            flag1 = this.IsAttributeMatch(fileAttrs, FileAttributes.ReadOnly);
        if (flag1)
            flag1 = this.IsAttributeMatch(fileAttrs, FileAttributes.Archive);
        if (flag1)
            flag1 = this.IsAttributeMatch(fileAttrs, FileAttributes.NotContentIndexed);
        if (flag1)
            flag1 = this.IsAttributeMatch(fileAttrs, FileAttributes.ReparsePoint);
        if (comparison != ComparisonOperator.EqualTo)
            flag1 ^= true;
        return flag1;
    }

    /// <summary>
    /// Unlike the path overload, this has no directory shortcut; the entry's attributes always go
    /// through MatchesAttributes.
    /// </summary>
    internal override bool Evaluate(ArchiveEntry entry)
    {
        FileAttributes attributes = entry.GetAttributes();
        return this.MatchesAttributes(attributes);
    }
}
