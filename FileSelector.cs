internal sealed partial class FileSelector
{
    #region Fields
    /// <summary>
    /// Root of the filter tree that every Evaluate call goes through. It is null when no criteria
    /// text has been given, and SelectFiles then throws.
    /// </summary>
    internal FileFilterBase Criteria;
    /// <summary>
    /// Only read by the recursive SelectFiles. When false, subdirectories marked as reparse points
    /// are neither evaluated nor descended into.
    /// </summary>
    private bool followLinks;
    #endregion Fields

    #region Constructors
    /// <summary>
    /// Links are followed by default.
    /// </summary>
    public FileSelector(string criteria) : this(criteria, true)
    {
    }

    public FileSelector(string criteria, bool followLinks)
    {
        // Null or empty text leaves Criteria null instead of parsing it. Any other text, including
        // whitespace only, goes to the parser, which throws ArgumentException on malformed input.
        if (!string.IsNullOrEmpty(criteria))
        {
            this.Criteria = FileSelector.ParseCriterion(criteria);
        }
        this.SetFollowingLinks(followLinks);
    }
    #endregion Constructors

    #region Methods
    /// <summary>
    /// Returns null rather than an empty string when no criteria are set. Otherwise it returns the
    /// filter tree's own text form, which need not match the text originally passed in.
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
    /// Unlike the constructor, which only skips null or empty text, this also clears the criteria
    /// for whitespace-only text without calling the parser.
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
    /// Rewrites raw criteria text through a series of regex replacements before it is tokenized.
    /// Each of the eleven pairs is applied in array order to the result of the previous step, so an
    /// earlier rewrite can change what a later pattern sees.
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
            // Each pair's first string is wrapped in the TokenStart and TokenEnd fragments to form
            // the regex. The second string is the replacement.
            var str1 = string.Concat(FileSelector.Patterns.TokenStart, strArrays[num][0], FileSelector.Patterns.TokenEnd);
            str = System.Text.RegularExpressions.Regex.Replace(str, str1, strArrays[num][1]);
            num++;
        }
        // A final pass, separate from the table, uses the WordEnd fragment instead of the token
        // boundaries. Its first rewrite uses the same two resource strings as the table's last
        // pair, but in this word-end form.
        var str2 = string.Concat(ResourceStrings.GetString(23366200), FileSelector.Patterns.WordEnd);
        str = System.Text.RegularExpressions.Regex.Replace(str, str2, ResourceStrings.GetString(23366176));
        str2 = string.Concat(ResourceStrings.GetString(23366184), FileSelector.Patterns.WordEnd);
        return System.Text.RegularExpressions.Regex.Replace(str, str2, ResourceStrings.GetString(23366160));
    }

    /// <summary>
    /// Builds a filter tree from criteria text. It normalizes the text, splits it on spaces and
    /// tabs, and walks the tokens with a stack of parse states. Three-token criteria become leaf
    /// filters, conjunction tokens become CompoundCriteria nodes whose right side is filled once
    /// the next criterion finishes, and the other two recognized token kinds open and close a
    /// group. Any malformed or unknown token throws ArgumentException.
    /// </summary>
    static FileFilterBase ParseCriterion(string criteria)
    {
        if (criteria == null)
        {
            return null;
        }
        criteria = FileSelector.NormalizeCriteriaString(criteria);
        // When the normalized text lacks the string that error messages use to join tokens, a
        // fixed resource prefix is prepended before splitting.
        if (criteria.IndexOf(ResourceStrings.GetString(23366184)) == -1)
        {
            criteria = string.Concat(ResourceStrings.GetString(23366168), criteria);
        }
        var tokens = criteria.Trim().Split(new[] { ' ', '\t' });
        // Every leaf criterion reads tokens i, i+1 and i+2 (keyword, operator, value), so fewer
        // than three tokens can never form one.
        if (tokens.Length < 3)
        {
            throw new System.ArgumentException(criteria);
        }
        // stateStack tracks where the parser is. criteriaStack holds compounds still waiting for
        // their right side. current is always the most recently completed filter and, at the end,
        // the root that is returned.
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
                // A conjunction needs at least three further tokens for its right-hand criterion.
                // With 7 tokens, a conjunction at i=3 passes (7 <= 6 is false), but one at i=4
                // throws.
                if (tokens.Length <= i + 3)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                // The token text, upper-cased and parsed ignoring case, must name a
                // LogicalConjunction member.
                conjunction = (Ionic.LogicalConjunction)System.Enum.Parse(typeof(Ionic.LogicalConjunction), tokens[i].ToUpper(), true);
                // The criterion just finished becomes the left side. The right side stays null
                // until the next criterion completes and the loop after the token switch fills it.
                var compound = new CompoundCriteria { Left = current };
                compound.SetRight(null);
                compound.Conjunction = conjunction;
                current = compound;
                // The CriterionDone state peeked above is pushed again, and ConjunctionPending is
                // pushed on top. When the right side later resolves, the loop pops both, and that
                // second state must still be CriterionDone.
                stateStack.Push(state);
                stateStack.Push(ParseState.ConjunctionPending);
                criteriaStack.Push(current);
            }
            else if (token == ResourceStrings.GetString(23370610))
            {
                state = stateStack.Peek();
                // A group may only open at the start, right after a conjunction, or inside another
                // group.
                if (state != ParseState.Start && state != ParseState.ConjunctionPending && state != ParseState.OpenParen)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                // At least four further tokens must follow: enough for one three-token criterion
                // and the closing token.
                if (tokens.Length <= i + 4)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                stateStack.Push(ParseState.OpenParen);
            }
            else if (token == ResourceStrings.GetString(23370618))
            {
                // Pops the CriterionDone left by the last enclosed criterion. The state beneath it
                // must be the group's OpenParen; both are replaced by one CriterionDone, so the
                // whole group counts as a single finished criterion for any pending conjunction.
                stateStack.Pop();
                if (stateStack.Peek() != ParseState.OpenParen)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                stateStack.Pop();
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
                    // Five date formats are tried in turn. Only the last attempt's FormatException
                    // escapes to the caller.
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
                // The parsed value is treated as local time and stored in UTC.
                dateTime = System.DateTime.SpecifyKind(dateTime, System.DateTimeKind.Local).ToUniversalTime();
                current = new TimeCriteria
                {
                    Which = (Ionic.WhichTime)System.Enum.Parse(typeof(Ionic.WhichTime), tokens[i], true),
                    Operator = (Ionic.ComparisonOperator)EnumFormatter.Parse(typeof(Ionic.ComparisonOperator), tokens[i + 1]),
                    Time = dateTime
                };
                // Skips the operator and value tokens already consumed.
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
                // Suffix checks are case-insensitive because the text is upper-cased.
                // One-character suffixes drop one character and two-character suffixes drop two;
                // each tier multiplies by 1024, 1024² or 1024³. For example, "20" plus a
                // one-character suffix of the first tier gives 20 * 1024 = 20480.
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
                    // With no recognized suffix, the whole token must parse as a long, or a
                    // FormatException escapes.
                    size = long.Parse(tokens[i + 2]);
                }
                current = new FileSizeCriterion
                {
                    Threshold = size,
                    Operator = (Ionic.ComparisonOperator)EnumFormatter.Parse(typeof(Ionic.ComparisonOperator), tokens[i + 1])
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
                Ionic.ComparisonOperator nameOperator = (Ionic.ComparisonOperator)EnumFormatter.Parse(typeof(Ionic.ComparisonOperator), tokens[i + 1]);
                // Name criteria accept only EqualTo and NotEqualTo. Any other comparison operator
                // throws.
                if (nameOperator != Ionic.ComparisonOperator.NotEqualTo && nameOperator != Ionic.ComparisonOperator.EqualTo)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                var pattern = tokens[i + 2];
                // A value wrapped at both ends in the resource delimiter loses its first and last
                // characters. Each U+0006 inside becomes a space, the only way a pattern can hold
                // a space, since tokens were split on spaces and tabs.
                if (pattern.StartsWith(ResourceStrings.GetString(23370254)) && pattern.EndsWith(ResourceStrings.GetString(23370254)))
                {
                    pattern = pattern.Substring(1, pattern.Length - 2).Replace('\u0006', ' ');
                }
                // On platforms whose separator is '/', backslashes in the pattern are converted so
                // a single pattern form works across platforms.
                if (System.IO.Path.DirectorySeparatorChar == '/')
                {
                    pattern = pattern.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                }
                var nameCriteria = new NameCriteria();
                nameCriteria.SetMatchingFileSpec(pattern);
                nameCriteria.Operator = nameOperator;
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
                Ionic.ComparisonOperator attributeOperator = (Ionic.ComparisonOperator)EnumFormatter.Parse(typeof(Ionic.ComparisonOperator), tokens[i + 1]);
                if (attributeOperator != Ionic.ComparisonOperator.NotEqualTo && attributeOperator != Ionic.ComparisonOperator.EqualTo)
                {
                    throw new System.ArgumentException(string.Join(ResourceStrings.GetString(23366184), tokens, i, tokens.Length - i));
                }
                // Three keywords share this branch. The third builds a FileTypeCriterion; the
                // other two build an AttributeFilter. Both are limited to EqualTo and NotEqualTo.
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
                // Any unrecognized token aborts the parse, with the token wrapped in the delimiter
                // string as the message.
                throw new System.ArgumentException(string.Concat(ResourceStrings.GetString(23370254), tokens[i], ResourceStrings.GetString(23370254)));
            }

            // Once a criterion completes, every pending conjunction it finishes is resolved before
            // the next token is read.
            state = stateStack.Peek();
            if (state == ParseState.CriterionDone)
            {
                stateStack.Pop();
                if (stateStack.Peek() == ParseState.ConjunctionPending)
                {
                    // Trace for "A and B": after A the stack is [Start, Done]; the conjunction
                    // makes it [Start, Done, Done, Pending]; B pushes Done. Here Done is popped,
                    // the compound receives B as its right side, and Pending and the extra Done
                    // are popped, leaving [Start, Done] with current as the compound. The loop
                    // repeats while outer conjunctions are still pending.
                    while (stateStack.Peek() == ParseState.ConjunctionPending)
                    {
                        var compound = criteriaStack.Pop() as CompoundCriteria;
                        compound.SetRight(current);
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
                    // With no pending conjunction, the Done state is restored so a following
                    // conjunction token finds it.
                    stateStack.Push(ParseState.CriterionDone);
                }
            }
            if (state == ParseState.Whitespace)
            {
                stateStack.Pop();
            }
        }
        // Returns the last completed filter, which is the root of the tree.
        return current;
    }
    #endregion PrivateMethods

    #region Methods
    public override string ToString()
    {
        // Wraps the criteria's own text in two resource strings.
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
        // Non-recursive form. It also evaluates no subdirectories, since those are only visited
        // when recursing.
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
            // A directory that does not exist yields an empty collection, not an exception.
            if (System.IO.Directory.Exists(directory))
            {
                string[] files = System.IO.Directory.GetFiles(directory);
                for (var i = 0; i < files.Length; i++)
                {
                    string str = files[i];
                    // Files in this directory are checked before any subdirectory, so results list
                    // a directory's files ahead of its subtrees.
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
                        // Reparse-point subdirectories are skipped entirely unless links are
                        // followed. A matching subdirectory is added itself before its contents.
                        if (this.IsFollowingLinks() || (System.IO.File.GetAttributes(str1) & System.IO.FileAttributes.ReparsePoint) == 0)
                        {
                            if (this.Evaluate(str1))
                            {
                                strs.Add(str1);
                            }
                            // Each recursive call has its own catch blocks, so an access or I/O
                            // failure in one subtree only drops that subtree.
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
        // Null entries throw. An empty collection yields an empty list.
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
        // Forward slashes become backslashes, and trailing copies of one resource string are
        // removed. For example, with a trailing separator, "docs/" and "docs" become the same
        // value.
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
            // A null path selects from all entries. Otherwise an entry qualifies when its
            // directory name equals either the path as given or its normalized form, and only then
            // are the criteria evaluated.
            if (directoryPathInArchive == null || System.IO.Path.GetDirectoryName(current.GetFileName()) == directoryPathInArchive ||
                System.IO.Path.GetDirectoryName(current.GetFileName()) == directoryPathInArchiveDirSeparator)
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
    /// <summary>
    /// Regex fragments loaded once from resources. NormalizeCriteriaString joins them around each
    /// search string to build its patterns.
    /// </summary>
    private static class Patterns
    {
        public static readonly string Delimiter = ResourceStrings.GetString(23367142);
        public static readonly string WordEnd = ResourceStrings.GetString(23367107);
        public static readonly string TokenStart = ResourceStrings.GetString(23367083);
        public static readonly string TokenEnd = ResourceStrings.GetString(23367049);
    }
    #endregion Nested Types
}
