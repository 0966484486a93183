using System;

/// <summary>
/// Async result whose completion value is the handle of an opened file; all behaviour comes from AsyncResult2.
/// </summary>
internal sealed class AsyncReadResult : AsyncResult2<byte[]>
{
    internal AsyncReadResult(AsyncCallback callback, object state) : base(callback, state)
    {
    }
}
