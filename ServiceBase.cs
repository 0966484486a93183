using System;

/// <summary>
/// Base of the SSH clients: the connection settings, whether the client owns them, and the
/// factory that makes the session's services. Connecting, which would open the session, is not in
/// the tree; only the members its subclasses call are here.
/// </summary>
internal abstract class ServiceBase
{
    private readonly CaptureFileBase source;
    private readonly bool ownsSource;
    private readonly IServiceFactory engineFactory;
    private IAsyncSession session;

    protected ServiceBase(CaptureFileBase source, bool ownsSource, IServiceFactory engineFactory)
    {
        this.source = source;
        this.ownsSource = ownsSource;
        this.engineFactory = engineFactory;
    }

    protected IServiceFactory GetEngineFactory()
    {
        return engineFactory;
    }

    /// <summary>
    /// The session, once connected.
    /// </summary>
    protected IAsyncSession GetSource()
    {
        return session;
    }

    /// <summary>
    /// Runs once the session is connected.
    /// </summary>
    protected virtual void OnInitialize()
    {
    }

    /// <summary>
    /// Runs before the session disconnects.
    /// </summary>
    protected virtual void OnStart()
    {
    }

    /// <summary>
    /// Releases the session, and the settings when the client owns them.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposing)
        {
            return;
        }
        if (session != null)
        {
            session.Dispose();
            session = null;
        }
        if (ownsSource)
        {
            (source as IDisposable)?.Dispose();
        }
    }
}
