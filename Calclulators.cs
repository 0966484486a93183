internal sealed partial class FileSelector
{
    #region Fields
    internal FileFilterBase Criteria;
    private bool followLinks;
    #endregion Fields

    #region Constructors
    public FileSelector(string criteria) : this(criteria, true)
    {
    }

    public FileSelector(string criteria, bool followLinks)
    {
        // A null or empty string leaves Criteria null. Whitespace-only text still goes to the
        // parser, unlike in SetCriteria.
        if (!string.IsNullOrEmpty(criteria))
        {
            this.Criteria = FileSelector.ParseCriterion(criteria);
        }
        this.SetFollowingLinks(followLinks);
    }
    #endregion Constructors

    #region Methods
    /// <summary>
    /// Returns null when no criteria are set.
    /// </summary>
    public string GetCriteriaText()
    {
        if (this.Criteria == null)
        {
            return null;
        }
        return this.Criteria.ToString();
    }

    /// <summary>
    /// Null or whitespace-only text clears the criteria. Any other text is parsed and may throw
    /// ArgumentException or FormatException.
    /// </summary>
    public void SetCriteria(string criteria)
    {
        if (criteria == null)
        {
            this.Criteria = null;
            return;
        }
        if (criteria.Trim() == string.Empty)
        {
            this.Criteria = null;
            return;
        }
        this.Criteria = FileSelector.ParseCriterion(criteria);
    }

    public bool IsFollowingLinks()
    {
        return this.followLinks;
    }

    public void SetFollowingLinks(bool value)
    {
        this.followLinks = value;
    }
    #endregion Methods

    #region PrivateMethods
    /// <summary>
    /// Rewrites the raw text through eleven regex replacements, each search term wrapped in
    /// TokenStart and TokenEnd, and then two replacements anchored at WordEnd. Each step works on
    /// the result of the one before, so changing the order changes the output.
    /// </summary>
    static string NormalizeCriteriaString(string source)
    {
        string str;
        var strArrays = new[]
        {
            new[] { ResourceStrings.GetString(23366999), ResourceStrings.GetString(23366990) },
            new[] { ResourceStrings.GetString(23366960), ResourceStrings.GetString(23366946) },
            new[] { ResourceStrings.GetString(23366934), ResourceStrings.GetString(23366388) },
            new[] { ResourceStrings.GetString(23366393), ResourceStrings.GetString(23366380) },
            new[] { ResourceStrings.GetString(23366353), ResourceStrings.GetString(23366343) },
            new[] { ResourceStrings.GetString(23366350), ResourceStrings.GetString(23366321) },
            new[] { ResourceStrings.GetString(23366310), ResourceStrings.GetString(23366276) },
            new[] { ResourceStrings.GetString(23366281), ResourceStrings.GetString(23366246) },
            new[] { ResourceStrings.GetString(23366250), ResourceStrings.GetString(23366246) },
            new[] { ResourceStrings.GetString(23366208), ResourceStrings.GetString(23366246) },
            new[] { ResourceStrings.GetString(23366200), ResourceStrings.GetString(23366176) }
        };
        str = source;
        int num = 0;
        while (num < strArrays.Length)
        {
            var str1 = string.Concat(FileSelector.Patterns.TokenStart, strArrays[num][0], FileSelector.Patterns.TokenEnd);
            str = System.Text.RegularExpressions.Regex.Replace(str, str1, strArrays[num][1]);
            num++;
        }
        var str2 = string.Concat(ResourceStrings.GetString(23366200), FileSelector.Patterns.WordEnd);
        str = System.Text.RegularExpressions.Regex.Replace(str, str2, ResourceStrings.GetString(23366176));
        str2 = string.Concat(ResourceStrings.GetString(23366184), FileSelector.Patterns.WordEnd);
        return System.Text.RegularExpressions.Regex.Replace(str, str2, ResourceStrings.GetString(23366160));
    }

    /// <summary>
    /// Builds a filter tree from the criteria text, using a stack of parse states and a stack of
    /// compound filters that still need a right side. A criterion is three tokens: keyword,
    /// operator, value. A conjunction takes the filter built so far as its left side. The next
    /// finished criterion, or the next closed bracket, becomes its right side. Conjunctions group
    /// left to right with no precedence between them.
    /// </summary>
    static FileFilterBase ParseCriterion(string criteria)
    {
        if (criteria == null)
        {
            return null;
        }
        criteria = FileSelector.NormalizeCriteriaString(criteria);
        // A prefix is added when the normalized text lacks this marker. The three-token minimum
        // below applies to the prefixed text.
        if (criteria.IndexOf(ResourceStrings.GetString(23366184)) == -1)
        {
            criteria = string.Concat(ResourceStrings.GetString(23366168), criteria);
        }
        var tokens = criteria.Trim().Split(new[] { ' ', '\t' });
        // Fewer than three tokens cannot form a criterion, so the whole text is thrown back as the
        // message.
        if (tokens.Length < 3)
        {
            throw new System.ArgumentException(criteria);
        }
        var stateStack = new System.Collections.Generic.Stack<ParseState>();
        FileFilterBase current = null;
        Ionic.LogicalConjunction conjunction = Ionic.LogicalConjunction.NONE;
        var criteriaStack = new System.Collections.Generic.Stack<FileFilterBase>();
        stateStack.Push(ParseState.Start);
        for (var i = 0; i < tokens.Length; i++)
        {
            var token = tokens[i].ToLower();
            ParseState state;
            if (token == ResourceStrings.GetString(23366154) || token == ResourceStrings.GetString(23366640) || token == ResourceStrings.GetString(23366630))
            {
                state = stateStack.Peek();
                if (state != ParseState.CriterionDone)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                // A conjunction needs at least three more tokens, enough for the right-hand
                // criterion.
                if (tokens.Length <= i + 3)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                conjunction = (Ionic.LogicalConjunction)System.Enum.Parse(typeof(Ionic.LogicalConjunction), tokens[i].ToUpper(), true);
                var compound = new CompoundCriteria { jcp = current };
                compound.jcs(null);
                compound.jco = conjunction;
                current = compound;
                // The state peeked above is always CriterionDone, and it is pushed a second time.
                // The fold loop below pops this copy and checks that a finished left side sat
                // under the pending conjunction.
                stateStack.Push(state);
                stateStack.Push(ParseState.ConjunctionPending);
                criteriaStack.Push(current);
            }
            else if (token == ResourceStrings.GetString(23370610))
            {
                state = stateStack.Peek();
                if (state != ParseState.Start && state != ParseState.ConjunctionPending && state != ParseState.OpenParen)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                // An opening bracket needs room for a full criterion plus the closing bracket
                // after it.
                if (tokens.Length <= i + 4)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                stateStack.Push(ParseState.OpenParen);
            }
            else if (token == ResourceStrings.GetString(23370618))
            {
                // Pops the state of the finished inner part. Only an OpenParen may lie under it;
                // any other state throws.
                stateStack.Pop();
                if (stateStack.Peek() != ParseState.OpenParen)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                stateStack.Pop();
                // The closed group counts as one finished criterion, so the check below can attach
                // it to a conjunction left pending outside the bracket.
                stateStack.Push(ParseState.CriterionDone);
            }
            else if (token == ResourceStrings.GetString(23366637) || token == ResourceStrings.GetString(23366609) || token == ResourceStrings.GetString(23366597))
            {
                if (tokens.Length <= i + 2)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                System.DateTime dateTime;
                try
                {
                    // The formats are tried in order. If all five fail, the FormatException from
                    // the last one propagates to the caller. A null provider means the current
                    // culture is used.
                    dateTime = System.DateTime.ParseExact(tokens[i + 2], ResourceStrings.GetString(23366524), null);
                }
                catch (System.FormatException)
                {
                    try
                    {
                        dateTime = System.DateTime.ParseExact(tokens[i + 2], ResourceStrings.GetString(23366482), null);
                    }
                    catch (System.FormatException)
                    {
                        try
                        {
                            dateTime = System.DateTime.ParseExact(tokens[i + 2], ResourceStrings.GetString(23366472), null);
                        }
                        catch (System.FormatException)
                        {
                            try
                            {
                                dateTime = System.DateTime.ParseExact(tokens[i + 2], ResourceStrings.GetString(23366439), null);
                            }
                            catch (System.FormatException)
                            {
                                dateTime = System.DateTime.ParseExact(tokens[i + 2], ResourceStrings.GetString(23366422), null);
                            }
                        }
                    }
                }
                // The parsed value is read as local time and kept in UTC.
                dateTime = System.DateTime.SpecifyKind(dateTime, System.DateTimeKind.Local).ToUniversalTime();
                current = new TimeCriteria
                {
                    gfc = (Ionic.WhichTime)System.Enum.Parse(typeof(Ionic.WhichTime), tokens[i], true),
                    gfb = (Ionic.ComparisonOperator)EnumFormatter.hid(typeof(Ionic.ComparisonOperator), tokens[i + 1]),
                    gfd = dateTime
                };
                // Skips the operator and value tokens, which were consumed here.
                i += 2;
                stateStack.Push(ParseState.CriterionDone);
            }
            else if (token == ResourceStrings.GetString(23366670) || token == ResourceStrings.GetString(23366601))
            {
                if (tokens.Length <= i + 2)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                long size = 0L;
                string sizeText = tokens[i + 2];
                // The first matching suffix wins. The one-character forms strip 1 character and
                // the two-character forms strip 2. With the number 5, the three multiplier levels
                // give 5120, 5242880 and 5368709120. long.Parse throws on non-numeric text and on
                // values outside the long range.
                if (sizeText.ToUpper().EndsWith(ResourceStrings.GetString(23366405)))
                {
                    size = long.Parse(sizeText.Substring(0, sizeText.Length - 1)) * 1024L;
                }
                else if (sizeText.ToUpper().EndsWith(ResourceStrings.GetString(23366413)))
                {
                    size = long.Parse(sizeText.Substring(0, sizeText.Length - 2)) * 1024L;
                }
                else if (sizeText.ToUpper().EndsWith(ResourceStrings.GetString(23365876)))
                {
                    size = long.Parse(sizeText.Substring(0, sizeText.Length - 1)) * 1024L * 1024L;
                }
                else if (sizeText.ToUpper().EndsWith(ResourceStrings.GetString(23365884)))
                {
                    size = long.Parse(sizeText.Substring(0, sizeText.Length - 2)) * 1024L * 1024L;
                }
                else if (sizeText.ToUpper().EndsWith(ResourceStrings.GetString(23365859)))
                {
                    size = long.Parse(sizeText.Substring(0, sizeText.Length - 1)) * 1024L * 1024L * 1024L;
                }
                else if (sizeText.ToUpper().EndsWith(ResourceStrings.GetString(23365867)))
                {
                    size = long.Parse(sizeText.Substring(0, sizeText.Length - 2)) * 1024L * 1024L * 1024L;
                }
                else
                {
                    size = long.Parse(tokens[i + 2]);
                }
                current = new FileSizeCriterion
                {
                    Threshold = size,
                    Operator = (Ionic.ComparisonOperator)EnumFormatter.hid(typeof(Ionic.ComparisonOperator), tokens[i + 1])
                };
                i += 2;
                stateStack.Push(ParseState.CriterionDone);
            }
            else if (token == ResourceStrings.GetString(23366590) || token == ResourceStrings.GetString(23366575))
            {
                if (tokens.Length <= i + 2)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                Ionic.ComparisonOperator nameOperator = (Ionic.ComparisonOperator)EnumFormatter.hid(typeof(Ionic.ComparisonOperator), tokens[i + 1]);
                // Names accept only equality and inequality; any other operator throws.
                if (nameOperator != Ionic.ComparisonOperator.NotEqualTo && nameOperator != Ionic.ComparisonOperator.EqualTo)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                var pattern = tokens[i + 2];
                if (pattern.StartsWith(ResourceStrings.GetString(23370254)) && pattern.EndsWith(ResourceStrings.GetString(23370254)))
                {
                    pattern = pattern.Substring(1, pattern.Length - 2).Replace('\u0006', ' ');
                }
                if (System.IO.Path.DirectorySeparatorChar == '/')
                {
                    // Where the separator is '/', backslashes in the pattern are converted to it,
                    // so one pattern text works on both kinds of system.
                    pattern = pattern.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                }
                var nameCriteria = new NameCriteria();
                nameCriteria.SetMatchingFileSpec(pattern);
                nameCriteria.hko = nameOperator;
                current = nameCriteria;
                i += 2;
                stateStack.Push(ParseState.CriterionDone);
            }
            else if (token == ResourceStrings.GetString(23366548) || token == ResourceStrings.GetString(23366552) || token == ResourceStrings.GetString(23366519))
            {
                if (tokens.Length <= i + 2)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                Ionic.ComparisonOperator attributeOperator = (Ionic.ComparisonOperator)EnumFormatter.hid(typeof(Ionic.ComparisonOperator), tokens[i + 1]);
                if (attributeOperator != Ionic.ComparisonOperator.NotEqualTo && attributeOperator != Ionic.ComparisonOperator.EqualTo)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                // The third keyword of this group builds a file-type check instead of an attribute
                // check. Both follow the same operator rule.
                if (token != ResourceStrings.GetString(23366519))
                {
                    var attributeFilter = new AttributeFilter();
                    attributeFilter.ParseAttributes(tokens[i + 2]);
                    attributeFilter.comparison = attributeOperator;
                    current = attributeFilter;
                }
                else
                {
                    var typeCriterion = new FileTypeCriterion();
                    typeCriterion.SetKindString(tokens[i + 2]);
                    typeCriterion.comparisonOperator = attributeOperator;
                    current = typeCriterion;
                }
                i += 2;
                stateStack.Push(ParseState.CriterionDone);
            }
            else if (token == "")
            {
                stateStack.Push(ParseState.Whitespace);
            }
            else
            {
                // An unknown token is reported wrapped in the marker string.
                throw new System.ArgumentException(string.Concat(ResourceStrings.GetString(23370254), tokens[i], ResourceStrings.GetString(23370254)));
            }

            state = stateStack.Peek();
            if (state == ParseState.CriterionDone)
            {
                stateStack.Pop();
                // Attaches the finished filter as the right side of every conjunction waiting for
                // one. Closing a bracket can leave several of these, one for each enclosing level.
                if (stateStack.Peek() == ParseState.ConjunctionPending)
                {
                    while (stateStack.Peek() == ParseState.ConjunctionPending)
                    {
                        var compound = criteriaStack.Pop() as CompoundCriteria;
                        compound.jcs(current);
                        current = compound;
                        stateStack.Pop();
                        state = stateStack.Pop();
                        if (state != ParseState.CriterionDone)
                        {
                            throw new System.ArgumentException(ResourceStrings.GetString(23365842));
                        }
                    }
                }
                else
                {
                    // With no conjunction pending, the finished marker goes back on the stack so
                    // that a following conjunction finds CriterionDone on top.
                    stateStack.Push(ParseState.CriterionDone);
                }
            }
            // Empty tokens come from runs of spaces or tabs. Their state is dropped straight away
            // and has no effect.
            if (state == ParseState.Whitespace)
            {
                stateStack.Pop();
            }
        }
        return current;
    }
    #endregion PrivateMethods

    #region Methods
    public override string ToString()
    {
        return ResourceStrings.GetString(23365849) + this.Criteria.ToString() + ResourceStrings.GetString(23370618);
    }

    private bool Evaluate(string path)
    {
        return this.Criteria.Evaluate(path);
    }

    /// <summary>
    ///   Returns a list of strings for files in the given directory,
    ///   whose filenames and paths match the given spec.
    /// </summary>
    /// <param name="directory">The name of the directory over which to apply the
    /// selection criteria.</param>
    /// <returns>A collection of filenames matching the given
    /// selection criteria.</returns>
    public System.Collections.Generic.ICollection<string> SelectFiles(string directory)
    {
        return this.SelectFiles(directory, false);
    }

    /// <summary>
    ///   Returns a list of strings for files in or under the given directory 
    ///   matching the selection criteria.
    /// </summary>
    /// <param name="directory">The name of the directory over which to apply the
    /// selection criteria.</param>
    /// <param name="recurseDirectories">Specify true to recurse into
    /// subdirectories, or false not to recurse.</param>
    /// <returns>A collection of filenames matching the spec.</returns>
    public System.Collections.ObjectModel.ReadOnlyCollection<string> SelectFiles(string directory, bool recurseDirectories)
    {
        // Selection without criteria is rejected rather than matching everything.
        if (this.Criteria == null)
        {
            throw new System.ArgumentException(ResourceStrings.GetString(23365813));
        }
        var strs = new System.Collections.Generic.List<string>();
        try
        {
            // A directory that does not exist yields an empty list.
            if (System.IO.Directory.Exists(directory))
            {
                string[] files = System.IO.Directory.GetFiles(directory);
                for (var i = 0; i < files.Length; i++)
                {
                    string str = files[i];
                    if (this.Evaluate(str))
                    {
                        strs.Add(str);
                    }
                }
                if (recurseDirectories)
                {
                    string[] directories = System.IO.Directory.GetDirectories(directory);
                    for (int j = 0; j < directories.Length; j++)
                    {
                        string str1 = directories[j];
                        // Unless links are followed, subdirectories with the ReparsePoint
                        // attribute are neither matched nor entered.
                        if (this.IsFollowingLinks() || (System.IO.File.GetAttributes(str1) & System.IO.FileAttributes.ReparsePoint) == 0)
                        {
                            // Directories are tested and added themselves, ahead of their
                            // contents.
                            if (this.Evaluate(str1))
                            {
                                strs.Add(str1);
                            }
                            // Each recursive call catches its own access and I/O errors, so an
                            // unreadable subdirectory drops only its own part of the result.
                            strs.AddRange(this.SelectFiles(str1, recurseDirectories));
                        }
                    }
                }
            }
        }
        catch (System.UnauthorizedAccessException)
        {
        }
        catch (System.IO.IOException)
        {
        }
        // After a caught error, whatever was collected before it is still returned.
        return strs.AsReadOnly();
    }

    /// <summary>
    ///   Returns true if the entry matches the selection criteria.
    /// </summary>
    /// <param name="entry">The entry that needs to be evaluated.</param>
    /// <returns>true if the entry matches.</returns>
    bool Evaluate(ArchiveEntry entry)
    {
        return this.Criteria.Evaluate(entry);
    }

    /// <summary>
    ///   Returns the entries matching the selection criteria.
    /// </summary>
    /// <param name="entries">
    ///   The entries in which to search.
    /// </param>
    /// <returns>The list of entries found.</returns>
    public System.Collections.Generic.ICollection<ArchiveEntry> SelectEntries(ArchiveEntries entries)
    {
        if (entries == null)
        {
            throw new System.ArgumentNullException(ResourceStrings.GetString(23365788));
        }
        var selectedEntries = new System.Collections.Generic.List<ArchiveEntry>();
        foreach (ArchiveEntry current in entries)
        {
            if (this.Evaluate(current))
            {
                selectedEntries.Add(current);
            }
        }
        return selectedEntries;
    }

    /// <summary>
    ///   Returns the entries in the specified directory path
    ///   matching the selection criteria.
    /// </summary>
    /// <param name="entries">
    ///   The entries in which to search.
    /// </param>
    /// <param name="directoryPathInArchive">The directory path the entries must lie in, or null for all.</param>
    /// <returns>The list of entries found.</returns>
    public System.Collections.Generic.ICollection<ArchiveEntry> SelectEntries(ArchiveEntries entries, string directoryPathInArchive)
    {
        if (entries == null)
            throw new System.ArgumentNullException(ResourceStrings.GetString(23365761));

        var selectedFiles = new System.Collections.Generic.List<ArchiveEntry>();
        // '/' in the requested path becomes '\\', and trailing marker characters are trimmed one
        // character at a time.
        var directoryPathInArchiveDirSeparator = directoryPathInArchive == null
            ? null
            : directoryPathInArchive.Replace('/', '\\');

        if (directoryPathInArchiveDirSeparator != null)
        {
            while (directoryPathInArchiveDirSeparator.EndsWith(ResourceStrings.GetString(23366176)))
            {
                directoryPathInArchiveDirSeparator = directoryPathInArchiveDirSeparator.Substring(0, directoryPathInArchiveDirSeparator.Length - 1);
            }
        }

        foreach (ArchiveEntry current in entries)
        {
            // A null path selects from all entries. Otherwise the entry's directory name must
            // equal the raw or the normalized path, using an ordinal, case-sensitive comparison.
            // Root entries have an empty directory name, so an empty path selects them.
            if (directoryPathInArchive == null || System.IO.Path.GetDirectoryName(current.oes()) == directoryPathInArchive ||
                System.IO.Path.GetDirectoryName(current.oes()) == directoryPathInArchiveDirSeparator)
            {
                if (this.Evaluate(current))
                {
                    selectedFiles.Add(current);
                }
            }
        }
        return selectedFiles;
    }
    #endregion Methods

    #region Nested Types
    private static class Patterns
    {
        public static readonly string Delimiter = ResourceStrings.GetString(23367142);
        public static readonly string WordEnd = ResourceStrings.GetString(23367107);
        public static readonly string TokenStart = ResourceStrings.GetString(23367083);
        public static readonly string TokenEnd = ResourceStrings.GetString(23367049);
    }
    #endregion Nested Types
}

internal class AssetInfo
{
    #region Methods

    public override string ToString()
    {
        // A null Name adds nothing after the separator.
        return this.GetType().Name + ResourceStrings.GetString(23385967) + this.Name;
    }
    #endregion Methods

    #region Properties

    [System.ComponentModel.Description("The unique ID of the Asset.")]
    [System.ComponentModel.Category("Asset")]
    public int Id { get; set; }

    [System.ComponentModel.Description("The name of the Asset.")]
    [System.ComponentModel.Category("Material")]
    public string Name { get; set; }

    #endregion Properties
}

public sealed class Crc16
{
    #region Fields
    private ushort[] table = new ushort[256];
    #endregion Fields

    #region Constructors
    public Crc16() : this(CrcPolynomial.Standard)
    {
    }

    public Crc16(CrcPolynomial polynomial)
    {
        // The counter is a ushort because a byte could never reach 256 and the loop would not end.
        for (ushort i = 0; i < this.table.Length; i = (ushort)(i + 1))
        {
            ushort num = 0;
            ushort num1 = i;
            for (byte j = 0; j < 8; j = (byte)(j + 1))
            {
                // Builds each table value bit by bit, lowest bit first. Index 0 gives 0, and index
                // 1 gives 49345.
                if (((num ^ num1) & 1) != 0)
                {
                    num = (ushort)(num >> 1 ^ (ushort)polynomial);
                }
                else
                {
                    num = (ushort)(num >> 1);
                }
                num1 = (ushort)(num1 >> 1);
            }
            this.table[i] = num;
        }
    }
    #endregion Constructors

    #region Methods
    /// <summary>
    /// Starts from 0 and folds in one byte per step through the table. An empty array gives 0, and
    /// the single byte 1 gives 49345. A null array throws NullReferenceException.
    /// </summary>
    public ushort ComputeChecksum(byte[] bytes)
    {
        ushort num = 0;
        int i = 0;
        while (i < bytes.Length)
        {
            byte num1 = (byte)(num ^ bytes[i]);
            num = (ushort)(num >> 8 ^ this.table[num1]);
            i++;
        }
        return num;
    }

    public byte[] ComputeChecksumBytes(byte[] bytes)
    {
        // Two bytes in the machine's byte order. On little-endian hardware 49345 becomes 193, 192.
        return System.BitConverter.GetBytes(this.ComputeChecksum(bytes));
    }
    #endregion
}

internal sealed class TypeRegistry
{
    #region Fields
    private readonly RegistryEntry[] entries;
    private readonly bool[] enabled;
    #endregion Fields

    #region Static Fields
    /// <summary>
    /// FlagIndex runs 0 to 30, one per entry, which matches the 31 enabled flags. Codes go up to
    /// 100, which matches the 101 slots. Some codes repeat (60 three times, 31 twice), so only one
    /// entry per code can be registered at a time. Enabling a second entry for the same code
    /// throws.
    /// </summary>
    internal static readonly RegistryEntry[] KnownEntries = new RegistryEntry[]
				{
					new TypedEntry<KexInitPacket>(0, ResourceStrings.GetString(23518133), 20),
					new TypedEntry<NewKeysMessage>(1, ResourceStrings.GetString(23518127), 21),
					new TypedEntry<RequestFailureMessage>(2, ResourceStrings.GetString(23505921), 82),
					new TypedEntry<ChannelOpenFailureMessage>(3, ResourceStrings.GetString(23517987), 92),
					new TypedEntry<ChannelFailureMessage>(4, ResourceStrings.GetString(23517324), 100),
					new TypedEntry<ChannelExtendedDataMessage>(5, ResourceStrings.GetString(23517420), 95),
					new TypedEntry<ChannelDataMessage>(6, ResourceStrings.GetString(23517294), 94),
					new TypedEntry<ChannelRequestMessage>(7, ResourceStrings.GetString(23517384), 98),
					new TypedEntry<BannerMessage>(8, ResourceStrings.GetString(23509622), 53),
					new TypedEntry<UserAuthInfoResponse>(9, ResourceStrings.GetString(23513032), 61),
					new TypedEntry<UserAuthFailureMessage>(10, ResourceStrings.GetString(23509684), 51),
					new TypedEntry<DebugMessage>(11, ResourceStrings.GetString(23518182), 4),
					new TypedEntry<GlobalRequestMessage>(12, ResourceStrings.GetString(23518072), 80),
					new TypedEntry<ChannelOpenMessage>(13, ResourceStrings.GetString(23506373), 90),
					new TypedEntry<ConnectionOpenedMessage>(14, ResourceStrings.GetString(23518043), 91),
					new TypedEntry<UserAuthInfoRequestMessage>(15, ResourceStrings.GetString(23506182), 60),
					new TypedEntry<UnimplementedMessage>(16, ResourceStrings.GetString(23517698), 3),
					new TypedEntry<RequestSuccessMessage>(17, ResourceStrings.GetString(23506403), 81),
					new TypedEntry<ChannelSuccessMessage>(18, ResourceStrings.GetString(23517354), 99),
					new TypedEntry<PasswordChangeRequestPacket>(19, ResourceStrings.GetString(23504403), 60),
					new TypedEntry<DisconnectMessage>(20, ResourceStrings.GetString(23517744), 1),
					new TypedEntry<UserAuthSuccessMessage>(21, ResourceStrings.GetString(23509653), 52),
					new TypedEntry<UserAuthPkOkMessage>(22, ResourceStrings.GetString(23504864), 60),
					new TypedEntry<IgnoreMessage>(23, ResourceStrings.GetString(23517719), 2),
					new TypedEntry<WindowAdjustPacket>(24, ResourceStrings.GetString(23517952), 93),
					new TypedEntry<ChannelEofMessage>(25, ResourceStrings.GetString(23517251), 96),
					new TypedEntry<ChannelCloseMessage>(26, ResourceStrings.GetString(23517241), 97),
					new TypedEntry<ServiceAcceptPacket>(27, ResourceStrings.GetString(23518162), 6),
					new TypedEntry<GroupExchangeGroupMessage>(28, ResourceStrings.GetString(23518228), 31),
					new TypedEntry<KeyExchangeReplyMessage>(29, ResourceStrings.GetString(23518678), 31),
					new TypedEntry<GroupExchangeReplyMessage>(30, ResourceStrings.GetString(23518709), 33)
				};

    private static readonly System.Collections.Generic.IDictionary<string, RegistryEntry> entriesByName;
    #endregion Static Fields

    #region Constructors
    public TypeRegistry()
    {
        this.enabled = new bool[31];
        // Indexed directly by code, so valid codes are 0 to 100.
        this.entries = new RegistryEntry[101];
    }
    #endregion Constructors

    #region Methods

    /// <summary>
    ///   Clears all registered entries and enabled flags.
    /// </summary>
    public void ResetAll()
    {
        System.Array.Clear(this.enabled, 0, this.enabled.Length);
        System.Array.Clear(this.entries, 0, this.entries.Length);
    }

    /// <summary>
    ///   Creates a new item for the specified code.
    /// </summary>
    /// <param name="code">Code.</param>
    /// <returns>New item.</returns>
    public SshMessageBase CreateItem(byte code)
    {
        // Codes above 100 would fall outside the slot array.
        if (code > 100)
            throw UnsupportedCode(code);
        // Try to get the entry, and if successful create an instance of the item.
        var factory = this.entries[code];
        if (factory != null)
            return factory.Create();
        // Check if there is a known entry with this code.
        RegistryEntry known = null;
        for (int i = 0; i < TypeRegistry.KnownEntries.Length; i++)
        {
            var f = TypeRegistry.KnownEntries[i];
            if (f.Code == code)
            {
                known = f;
                break;
            }
        }
        // A code with no known entry at all gets a different error from a known code that is not
        // registered.
        if (known == null)
            throw UnsupportedCode(code);
        throw new ActivationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, ResourceStrings.GetString(23512979), new object[] { code }));
    }

    /// <summary>
    ///   Clears the registered entries outside the reserved code ranges.
    /// </summary>
    public void ClearReserved()
    {
        for (int i = 0; i < TypeRegistry.KnownEntries.Length; i++)
        {
            byte code = TypeRegistry.KnownEntries[i].Code;
            // Clears codes 3 to 19 and codes above 30. Codes 1, 2 and 20 to 30 keep their
            // registration.
            if (code > 2 && code < 20 || code > 30)
            {
                this.entries[code] = null;
            }
        }
    }

    /// <summary>
    ///   Registers the enabled entries.
    /// </summary>
    public void ActivateEnabled()
    {
        for (int i = 0; i < TypeRegistry.KnownEntries.Length; i++)
        {
            RegistryEntry factory = TypeRegistry.KnownEntries[i];
            // Check if this entry is enabled.
            if (this.enabled[factory.FlagIndex])
            {
                RegistryEntry registered = this.entries[factory.Code];
                // Check if the code has been taken by another entry.
                if (registered != null && (object)registered != (object)factory)
                {
                    throw AlreadyOverridden(factory.Code, factory.Name, registered.Name);
                }
                this.entries[factory.Code] = factory;
            }
        }
    }

    /// <summary>
    ///   Enables the entry with the specified name.
    /// </summary>
    /// <param name="name">Entry name.</param>
    public void Enable(string name)
    {
        if (name == null)
            throw new System.ArgumentNullException(ResourceStrings.GetString(23512919));
        // Enable and Disable hold the instance lock while they read and write both arrays.
        lock (this)
        {
            RegistryEntry factory;
            if (!TypeRegistry.entriesByName.TryGetValue(name, out factory))
                throw UnknownName(name);
            RegistryEntry registered = this.entries[factory.Code];
            if (registered != null && (object)registered != (object)factory)
            {
                throw AlreadyOverridden(factory.Code, factory.Name, registered.Name);
            }
            this.entries[factory.Code] = factory;
            this.enabled[factory.FlagIndex] = true;
        }
    }

    /// <summary>
    ///   Disables an entry by name.
    /// </summary>
    /// <param name="name">Entry name.</param>
    public void Disable(string name)
    {
        if (name == null)
            throw new System.ArgumentNullException(ResourceStrings.GetString(23512924));
        lock (this)
        {
            RegistryEntry factory;
            if (!TypeRegistry.entriesByName.TryGetValue(name, out factory))
                throw UnknownName(name);
            RegistryEntry registered = this.entries[factory.Code];
            // Disabling fails when a different entry holds the code, and in that case neither
            // array changes.
            if (registered != null && (object)registered != (object)factory)
                throw AlreadyOverridden(factory.Code, factory.Name, registered.Name);
            this.enabled[factory.FlagIndex] = false;
            this.entries[factory.Code] = null;
        }
    }

    /// <summary>
    ///   Raises a new <see cref="ActivationException"/> for unsupported codes.
    /// </summary>
    /// <param name="code">Code</param>
    /// <returns>No return value.</returns>
    private static ActivationException UnsupportedCode(byte code)
    {
        throw new ActivationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, ResourceStrings.GetString(23512897), new object[] { code }));
    }

    /// <summary>
    ///   Raises a new <see cref="ActivationException"/> for unrecognized entry names.
    /// </summary>
    /// <param name="name">Name of the entry.</param>
    /// <returns>No return value.</returns>
    private static ActivationException UnknownName(string name)
    {
        throw new ActivationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, ResourceStrings.GetString(23512872), new object[] { name }));
    }

    /// <summary>
    ///  Raises a new <see cref="ActivationException"/> for codes already taken by another entry.
    /// </summary>
    /// <param name="code">Code</param>
    /// <param name="name">Entry name</param>
    /// <param name="overridingName">Name of the entry holding the code</param>
    /// <returns>No return value.</returns>
    private static ActivationException AlreadyOverridden(byte code, string name, string overridingName)
    {
        throw new ActivationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, ResourceStrings.GetString(23512306), new object[] { name, code, overridingName }));
    }
    #endregion Methods

    #region Static Constructor
    static TypeRegistry()
    {
        // Field initializers run before this body, so KnownEntries is filled. Duplicate names
        // would make Add throw and break type initialization. Name lookups are case-sensitive.
        entriesByName = new System.Collections.Generic.Dictionary<string, RegistryEntry>(KnownEntries.Length);
        for (int i = 0; i < KnownEntries.Length; i++)
        {
            var f = KnownEntries[i];
            entriesByName.Add(f.Name, f);
        }
    }
    #endregion Static Constructor

    #region Nested Types

    internal sealed class TypedEntry<T0> : RegistryEntry where T0 : SshMessageBase, new()
    {
        #region Constructors
        public TypedEntry(byte flagIndex, string name, byte code)
            : base(flagIndex, name, code)
        {
        }
        #endregion Constructors

        #region Methods
        public override SshMessageBase Create()
        {
            return new T0();
        }
        #endregion Methods
    }

    internal abstract class RegistryEntry
    {
        #region Fields
        public readonly byte FlagIndex;
        public readonly string Name;
        public readonly byte Code;
        #endregion Fields

        #region Constructors
        protected RegistryEntry(byte flagIndex, string name, byte code)
        {
            this.FlagIndex = flagIndex;
            this.Name = name;
            this.Code = code;
        }
        #endregion Constructors

        #region Methods
        public abstract SshMessageBase Create();
        #endregion Methods
    }
    #endregion Nested Types
}

internal sealed class SymlinkRecord : DispatchableMessage
{
    #region Fields
    private byte[] targetBytes;
    private byte[] nameBytes;
    private System.Text.Encoding encoding;
    #endregion Fields

    #region Constructors
    public SymlinkRecord(uint first, uint second, string target, string name, System.Text.Encoding encoding, System.Action<ConnectionInfo> callback) : base(first, second, callback)
    {
        // The encoding must be set first, because SetTarget and SetName encode through
        // GetEncoding().
        this.SetEncoding(encoding);
        this.SetTarget(target);
        this.SetName(name);
    }
    #endregion Constructors

    #region Methods
    [System.Runtime.CompilerServices.SpecialName]
    public override PacketKind GetKind()
    {
        return PacketKind.SymLink;
    }

    public string GetTarget()
    {
        // Decodes with the current encoding. Changing the encoding later changes how the stored
        // bytes read, not the bytes themselves.
        return this.GetEncoding().GetString(this.targetBytes, 0, this.targetBytes.Length);
    }

    private void SetTarget(string target)
    {
        this.targetBytes = this.GetEncoding().GetBytes(target);
    }

    public string GetName()
    {
        return this.GetEncoding().GetString(this.nameBytes, 0, this.nameBytes.Length);
    }

    private void SetName(string name)
    {
        this.nameBytes = this.GetEncoding().GetBytes(name);
    }

    public System.Text.Encoding GetEncoding()
    {
        return this.encoding;
    }

    public void SetEncoding(System.Text.Encoding value)
    {
        this.encoding = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override int GetInitialCapacity()
    {
        // Counts each blob as a 4-byte length plus its bytes. A 3-byte target and a 5-byte name
        // add 16 to the base size.
        return base.GetInitialCapacity() + 4 + this.targetBytes.Length + 4 + this.nameBytes.Length;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        // Reads in the same order WriteFields writes: target first, then name.
        this.targetBytes = this.ReadBuffer();
        this.nameBytes = this.ReadBuffer();
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        this.WriteBlob(this.targetBytes);
        this.WriteBlob(this.nameBytes);
    }
    #endregion Methods
}
