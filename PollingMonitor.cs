using System;

/// <summary>
/// A forwarded port bound to an SSH session. Stopping it first tells its listeners (the plain
/// event handlers) that it is closing. The session that would attach itself and receive the
/// failure and request events is not in the tree; only the shape its subclasses call is here.
/// </summary>
internal abstract class PollingMonitor : IPlainEventSource
{
    private IAsyncSession source;
    private EventHandler closing;

    public abstract bool IsActive { get; }

    /// <summary>
    /// Starts the port.
    /// </summary>
    protected abstract void OnStarted();

    /// <summary>
    /// Throws if the port can no longer be started.
    /// </summary>
    protected abstract void PrepareStart();

    public void AddEventHandler(EventHandler handler)
    {
        closing += handler;
    }

    public void RemoveEventHandler(EventHandler handler)
    {
        closing -= handler;
    }

    protected IAsyncSession GetSource()
    {
        return source;
    }

    /// <summary>
    /// Stops the port, waiting at most the timeout; the base raises the closing event.
    /// </summary>
    protected virtual void ArmTimer(TimeSpan timeout)
    {
        EventHandler handler = closing;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Releases the port; the base lets go of the session.
    /// </summary>
    protected virtual void OnEnabledChanged(bool disposing)
    {
        if (disposing)
        {
            source = null;
        }
    }

    /// <summary>
    /// Reports an exception raised while forwarding. No listener for it is in the tree.
    /// </summary>
    protected void RaiseFailed(Exception exception)
    {
    }

    /// <summary>
    /// Reports a request to forward to host and port. No listener for it is in the tree.
    /// </summary>
    protected void RaiseStatusChanged(string host, uint port)
    {
    }
}
