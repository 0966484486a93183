/*
 * Creates the parts a connection is built from: packet handlers, sessions, readers, signed
 * packages, record sets, transport channels and XML providers. Most builders take an IAsyncSession
 * context.
 */
using System.Collections.Generic;
using System.Text;

internal interface IServiceFactory
{
    IPacketHandler CreatePacketHandler();

    /// <summary>
    /// One IAsyncSession from here can feed CreateRemoteSession, CreateRecordSet and
    /// CreateXmlProvider.
    /// </summary>
    IAsyncSession CreateMessage(CaptureFileBase connectionInfo);

    /// <summary>
    /// Also needs an IPacketFactory, such as one made by CreateContext.
    /// </summary>
    IRemoteSession CreateRemoteSession(IAsyncSession context, int value, Encoding encoding, IPacketFactory runtimeContext);

    BufferedPipeStream CreateSessionPool();

    ISignedPackage CreateSignedPackage(IDictionary<string, System.Type> types, string[] names);

    /// <summary>
    /// Builds a reader over an existing IRemoteSession, so that session must exist first.
    /// </summary>
    IBufferedReader CreateBufferedReader(string text, IRemoteSession session, uint size);

    IPacketFactory CreateContext();

    RecordEntry CreateRecordSet(IAsyncSession context, string path, uint value1, uint value2, uint value3, uint value4, IDictionary<UniformKey, uint> entries, int count);

    TransportChannel CreateTransportChannel();

    IXmlDocumentProvider CreateXmlProvider(IAsyncSession context, int value);
}
