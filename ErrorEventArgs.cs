using System;

/// <summary>
/// Event data for a connection or channel that failed: the exception.
/// </summary>
internal sealed class ErrorEventArgs : EventArgs
{
    private readonly Exception exception;

    public ErrorEventArgs(Exception exception)
    {
        this.exception = exception;
    }

    public Exception GetException()
    {
        return exception;
    }
}
