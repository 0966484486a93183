using System;

/// <summary>
/// Async result whose completion value is a string; all behaviour comes from AsyncResult.
/// </summary>
internal sealed class AsyncStringResult : AsyncResult<string>
{
    internal AsyncStringResult(AsyncCallback callback, object state) : base(callback, state)
    {
    }
}
