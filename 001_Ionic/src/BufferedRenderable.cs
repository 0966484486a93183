#nullable enable

internal abstract class BufferedRenderable : ViewportBase
{
    /// <summary>
    /// Local channel values go to the base constructor, and the remote ones are passed to qmb.
    /// </summary>
    protected BufferedRenderable(IAsyncSession session, uint localChannel, uint localWindowSize, uint localPacketSize, uint remoteChannel, uint remoteWindowSize, uint remotePacketSize) : base(session, localChannel, localWindowSize, localPacketSize) => this.qmb(remoteChannel, remoteWindowSize, remotePacketSize);

    protected void Attach(ConnectionOpenedMessage message)
    {
        // The message is sent before qlr is called with true.
        this.qlh().SendMessage(message);
        this.qlr(true);
    }
}
