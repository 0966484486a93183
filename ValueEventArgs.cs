// The event data that carries one text value: ValueEventArgs<string> under the plain name
// the windows use.
global using ValueEventArgs = ValueEventArgs<string>;

using System;

/// <summary>
/// Provides data for the event.
/// </summary>
internal sealed class ValueEventArgs<T> : EventArgs
{
    /// <summary>
    /// Set only by the constructor, so for reference types it is never null.
    /// </summary>
    private T _extended;

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueEventArgs&lt;T&gt;"/> class.
    /// </summary>
    /// <param name="extended">The extended data.</param>
    /// <exception cref="ArgumentNullException"><paramref name="extended"/> is <c>null</c>.</exception>
    public ValueEventArgs(T extended)
    {
        // For a value type T this comparison is always false, so only null references are
        // rejected.
        if (extended == null)
            throw new ArgumentNullException("extended");
        SetValue(extended);
    }

    /// <summary>
    /// Gets the extended data.
    /// </summary>
    /// <returns>
    /// The extended data.
    /// </returns>
    public T GetValue()
    {
        return _extended;
    }

    private void SetValue(T extended)
    {
        _extended = extended;
    }
}
