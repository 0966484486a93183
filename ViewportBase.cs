using System;

/// <summary>
/// An SSH channel: its session, the local and remote channel numbers, window and packet sizes.
/// The channel engine that moves data and handles close and failure is not in the tree; only the
/// shape its subclasses call is here, and sending data through it is not supported.
/// </summary>
internal abstract class ViewportBase : IDisposable
{
    private readonly IAsyncSession session;
    private readonly uint localChannel;
    private readonly uint localWindowSize;
    private readonly uint localPacketSize;
    private uint remoteChannel;
    private uint remoteWindowSize;
    private uint remotePacketSize;
    private bool open;
    private EventHandler<ErrorEventArgs> disconnected;

    protected ViewportBase(IAsyncSession session, uint localChannel, uint localWindowSize, uint localPacketSize)
    {
        this.session = session;
        this.localChannel = localChannel;
        this.localWindowSize = localWindowSize;
        this.localPacketSize = localPacketSize;
    }

    public abstract CommandResult Kind();

    public void AddDisconnectedHandler(EventHandler<ErrorEventArgs> handler)
    {
        disconnected += handler;
    }

    public void RemoveDisconnectedHandler(EventHandler<ErrorEventArgs> handler)
    {
        disconnected -= handler;
    }

    protected IAsyncSession GetSession()
    {
        return session;
    }

    protected IConfigurationSource GetConnectionInfo()
    {
        return session.GetChannel();
    }

    protected bool IsConnected()
    {
        return session.IsConnected();
    }

    protected uint GetLocalChannel()
    {
        return localChannel;
    }

    protected uint GetLocalWindowSize()
    {
        return localWindowSize;
    }

    protected uint GetLocalPacketSize()
    {
        return localPacketSize;
    }

    protected uint GetRemoteChannel()
    {
        return remoteChannel;
    }

    protected uint GetRemotePacketSize()
    {
        return remotePacketSize;
    }

    protected void InitializeRemote(uint remoteChannel, uint remoteWindowSize, uint remotePacketSize)
    {
        this.remoteChannel = remoteChannel;
        this.remoteWindowSize = remoteWindowSize;
        this.remotePacketSize = remotePacketSize;
    }

    protected void SetOpen(bool value)
    {
        open = value;
    }

    protected void SendMessage(SshMessageBase message)
    {
        session.SendMessage(message);
    }

    protected virtual void SendData(byte[] data)
    {
        throw new NotSupportedException();
    }

    protected void SendData(byte[] data, int offset, int count)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Raises the disconnected event with the exception.
    /// </summary>
    protected virtual void OnFailed(Exception exception)
    {
        EventHandler<ErrorEventArgs> handler = disconnected;
        if (handler != null)
        {
            handler(this, new ErrorEventArgs(exception));
        }
    }

    protected virtual void Close()
    {
        SetOpen(false);
    }

    public void Dispose()
    {
        Close();
    }
}
