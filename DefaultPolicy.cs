using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The service factory an SSH client uses by default. It makes the SFTP packet factory and the pipe
/// stream; the other services are not in the tree, so making them is not supported here.
/// </summary>
internal sealed class DefaultPolicy : IServiceFactory
{
    public IPacketHandler CreatePacketHandler() => throw new NotSupportedException();

    public IAsyncSession CreateMessage(CaptureFileBase connectionInfo) => throw new NotSupportedException();

    public IRemoteSession CreateRemoteSession(IAsyncSession context, int value, Encoding encoding, IPacketFactory runtimeContext) => throw new NotSupportedException();

    public BufferedPipeStream CreateSessionPool() => new BufferedPipeStream();

    public ISignedPackage CreateSignedPackage(IDictionary<string, Type> types, string[] names) => throw new NotSupportedException();

    public IBufferedReader CreateBufferedReader(string text, IRemoteSession session, uint size) => throw new NotSupportedException();

    public IPacketFactory CreateContext() => new PacketFactory();

    public RecordEntry CreateRecordSet(IAsyncSession context, string path, uint value1, uint value2, uint value3, uint value4, IDictionary<UniformKey, uint> entries, int count) => throw new NotSupportedException();

    public TransportChannel CreateTransportChannel() => throw new NotSupportedException();

    public IXmlDocumentProvider CreateXmlProvider(IAsyncSession context, int value) => throw new NotSupportedException();
}
