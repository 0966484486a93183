using System;

/// <summary>
/// Base of the asynchronous results whose completion value is a T. The operations that would
/// complete them are not in the tree; only the constructor its subclasses call is here.
/// </summary>
internal abstract class AsyncResult<T>
{
    private readonly AsyncCallback callback;
    private readonly object state;

    protected AsyncResult(AsyncCallback callback, object state)
    {
        this.callback = callback;
        this.state = state;
    }
}
