using System;

/// <summary>
/// Async result whose completion value is the attributes of a path; all behaviour comes from AsyncResult.
/// </summary>
internal sealed class AsyncOpenResult : AsyncResult<EntryMetadata>
{
    internal AsyncOpenResult(AsyncCallback callback, object state) : base(callback, state)
    {
    }
}
