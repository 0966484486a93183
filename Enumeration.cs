/// <summary>
/// A non-generic enumerator; IItemEnumerator&lt;T&gt; extends it with a typed CurrentValue that
/// hides the object-returning one, and with Release from IRefreshable.
/// </summary>
internal interface IRawEnumerator
{
    bool Advance();
    object CurrentValue();
    void ResetPosition();
}

internal interface IRefreshable
{
    void Release();
}

internal interface IItemEnumerator<T> : IRawEnumerator, IRefreshable
{
    new T CurrentValue();
}

internal interface IItemEnumerable<T> : IRawEnumerable
{
    IItemEnumerator<T> GetEnumerator();
}

internal interface IRawEnumerable
{
    IRawEnumerator GetEnumerator();
}
