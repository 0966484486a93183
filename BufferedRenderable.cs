#nullable enable

internal abstract class BufferedRenderable : ViewportBase
{
    /// <summary>
    /// Local channel values go to the base constructor, and the remote ones are passed to qmb.
    /// </summary>
    protected BufferedRenderable(IAsyncSession session, uint localChannel, uint localWindowSize, uint localPacketSize, uint remoteChannel, uint remoteWindowSize, uint remotePacketSize) : base(session, localChannel, localWindowSize, localPacketSize) => this.InitializeRemote(remoteChannel, remoteWindowSize, remotePacketSize);

    protected void Attach(ConnectionOpenedMessage message)
    {
        // The message is sent before SetOpen is called with true.
        this.GetSession().SendMessage(message);
        this.SetOpen(true);
    }
}
