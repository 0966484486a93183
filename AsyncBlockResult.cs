using System;

/// <summary>
/// Async result whose completion value is a block read from a file; all behaviour comes from AsyncResult2.
/// </summary>
internal sealed class AsyncBlockResult : AsyncResult2<byte[]>
{
    internal AsyncBlockResult(AsyncCallback callback, object state) : base(callback, state)
    {
    }
}
