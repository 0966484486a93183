/*
 * Immutable generic pair compared by value: two pairs are equal when both parts match under the
 * default equality comparers, and the hash mixes both part hashes with fixed constants.
 */
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class Pair<T0, T1>
{
    [DebuggerHidden]
    public Pair(T0 first, T1 second)
    {
        this.first = first;
        this.second = second;
    }
    public T0 First()
    {
        return this.first;
    }
    public T1 Second()
    {
        return this.second;
    }
    [DebuggerHidden]
    public override bool Equals(object obj)
    {
        Pair<T0, T1> pair = obj as Pair<T0, T1>;
        // Returns false for null or for a Pair with other type arguments, since the as cast then
        // fails.
        return pair != null && EqualityComparer<T0>.Default.Equals(this.first, pair.first) && EqualityComparer<T1>.Default.Equals(this.second, pair.second);
    }
    [DebuggerHidden]
    public override int GetHashCode()
    {
        return (-976668555 + EqualityComparer<T0>.Default.GetHashCode(this.first)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(this.second);
    }
    [DebuggerHidden]
    public override string ToString()
    {
        // Formats through a resource format string, passing null for a null part.
        return string.Format(null, ResourceStrings.GetString(23371478), new object[]
        {
            this.first?.ToString(),
            this.second?.ToString()
        });
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T0 first;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T1 second;
}
