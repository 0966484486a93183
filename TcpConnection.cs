/*
 * Forwarded-port channel that opens a TCP socket to an endpoint and pairs it with an SSH channel.
 * Connect requires the session to be open, subscribes to a signal source that half-closes the
 * socket, connects, announces the opened channel or reports an open failure, then runs a receive
 * loop that passes each chunk to SendData. Socket shutdown and disposal are serialized by a lock.
 */
#pragma warning disable 436
using System;
using System.Net.Sockets;
using System.Net;

sealed class TcpConnection
    : BufferedRenderable, IEndpointConnector, IDisposable
{
    private readonly object socketLock = new object();
    private Socket socket;
    private IPlainEventSource signalSource;

    internal TcpConnection(IAsyncSession session, uint value1, uint value2, uint value3, uint value4, uint value5, uint value6)
        : base(session, value1, value2, value3, value4, value5, value6)
    {
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override CommandResult Kind()
    {
        return CommandResult.Started;
    }

    public void Connect(IPEndPoint endPoint, IPlainEventSource source)
    {
        if (!IsConnected())
        {
            // Fails before touching the source or socket when the SSH connection is not open.
            throw new ActivationException("SSH connection is not open.");
        }

        signalSource = source;
        signalSource.AddEventHandler(OnSourceSignaled);

        try
        {
            socket = SocketHelper.ConnectWithTimeout(endPoint, GetConnectionInfo().GetTimeout());
            Attach(new ConnectionOpenedMessage(GetRemoteChannel(), GetLocalChannel(), GetLocalWindowSize(), GetLocalPacketSize()));
        }
        catch (Exception ex)
        {
            // Tells the peer the open failed, with code 2 and the exception text, then rethrows so
            // the caller sees the error too.
            SendMessage(new ChannelOpenFailureMessage(GetRemoteChannel(), ex.ToString(), 2, "Error while creating socket to port-forwarded port."));
            throw;
        }

        byte[] buffer = new byte[GetRemotePacketSize()];

        SocketHelper.ReceiveLoop(socket, buffer, 0, buffer.Length, SendData);
    }

    protected override void OnFailed(Exception exception)
    {
        base.OnFailed(exception);

        ShutdownSocket(SocketShutdown.Send);
    }

    private void OnSourceSignaled(object sender, EventArgs e)
    {
        ShutdownSocket(SocketShutdown.Send);
    }

    private void ShutdownSocket(SocketShutdown how)
    {
        // The unlocked null check is only a quick exit; the lock below guards the actual shutdown.
        if (socket == null)
        {
            return;
        }

        lock (socketLock)
        {
            var current = socket;

            if (ArgumentGuard.IsConnected(current))
            {
                try
                {
                    // SocketException from Shutdown is ignored so a half-close does not throw out
                    // of the close or failure paths.
                    current.Shutdown(how);
                }
                catch (SocketException)
                {
                }
            }
        }
    }

    private void CloseSocket()
    {
        if (socket == null)
        {
            return;
        }

        lock (socketLock)
        {
            var current = socket;
            if (current != null)
            {
                // The field is cleared inside the lock before disposing, so a later ShutdownSocket
                // or CloseSocket sees null and returns early.
                socket = null;

                current.Dispose();
            }
        }
    }

    protected override void Close()
    {
        var source = signalSource;
        if (source != null)
        {
            source.RemoveEventHandler(OnSourceSignaled);
            signalSource = null;
        }

        // Half-closes the socket first, then runs the base close, and disposes the socket last.
        ShutdownSocket(SocketShutdown.Send);

        base.Close();

        CloseSocket();
    }

    protected override void SendData(byte[] data)
    {
        base.SendData(data);

        var current = socket;
        if (ArgumentGuard.IsConnected(current))
        {
            SocketHelper.SendAll(current, data, 0, data.Length);
        }
    }
}
