using System;

/// <summary>
/// Async result whose completion value is the handle of an opened file; all behaviour comes from AsyncResult.
/// </summary>
internal sealed class AsyncReadResult : AsyncResult<byte[]>
{
    internal AsyncReadResult(AsyncCallback callback, object state) : base(callback, state)
    {
    }
}
