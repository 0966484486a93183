using System;

/// <summary>
/// Async result whose completion value is a block read from a file; all behaviour comes from AsyncResult.
/// </summary>
internal sealed class AsyncBlockResult : AsyncResult<byte[]>
{
    internal AsyncBlockResult(AsyncCallback callback, object state) : base(callback, state)
    {
    }
}
