using System;

/// <summary>
/// Async result of closing a handle, which completes with no value; all behaviour comes from
/// AsyncResult.
/// </summary>
internal sealed class AsyncSendResult : AsyncResult<object>
{
    internal AsyncSendResult(AsyncCallback callback, object state) : base(callback, state)
    {
    }
}
