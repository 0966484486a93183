using System;

/// <summary>
/// Async result whose completion value is a string; all behaviour comes from AsyncResult2.
/// </summary>
internal sealed class AsyncStringResult : AsyncResult2<string>
{
    internal AsyncStringResult(AsyncCallback callback, object state) : base(callback, state)
    {
    }
}
