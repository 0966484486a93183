/*
 * Base for messages that record a local and a remote channel number and route replies to a handler
 * given at construction. Dispatch forwards only ConnectionInfo replies to that handler; any other
 * message type raises InvalidOperationException. Serialization writes the base fields followed by
 * the local channel, while reading is refused outright.
 */
#pragma warning disable 436
using System;
using System.Net.Sockets;

abstract class DispatchableMessage
    : FramedPacket
{
    private readonly Action<ConnectionInfo> handler;
    private uint localChannel;
    private uint remoteChannel;

    protected DispatchableMessage(uint remote, uint local, Action<ConnectionInfo> messageHandler)
    {
        SetLocalChannel(local);
        SetRemoteChannel(remote);
        handler = messageHandler;
    }

    public uint LocalChannel()
    {
        return localChannel;
    }

    private void SetLocalChannel(uint value)
    {
        localChannel = value;
    }

    public uint RemoteChannel()
    {
        return remoteChannel;
    }

    private void SetRemoteChannel(uint value)
    {
        remoteChannel = value;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    protected override int GetInitialCapacity()
    {
        // Four extra bytes for the local channel number written in WriteFields.
        return base.GetInitialCapacity() + 4;
    }

    public virtual void Dispatch(Message message)
    {
        ConnectionInfo info = message as ConnectionInfo;

        if (info != null)
        {
            handler(info);
        }
        else
        {
            throw new InvalidOperationException(string.Format("Cannot handle messages of type '{0}'.", message.GetType().Name));
        }
    }

    protected override void ReadFields()
    {
        // Deserializing is rejected, so instances are only built through the constructor.
        throw new InvalidOperationException("Don\\'t use Load to conserve separate identifiers across transfers.");
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        Write(LocalChannel());
    }
}
