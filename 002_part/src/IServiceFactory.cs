using System.Collections.Generic;
using System.Text;

internal interface IServiceFactory
{
    IPacketHandler CreatePacketHandler();

    /// <summary>
    /// One SessionContext from here can feed CreateRemoteSession, CreateRecordSet and
    /// CreateXmlProvider.
    /// </summary>
    SessionContext CreateMessage(ConnectionInfo connectionInfo);

    IRemoteSession CreateRemoteSession(SessionContext context, int value, Encoding encoding, RuntimeContext runtimeContext);

    SessionPool CreateSessionPool();

    ISignedPackage CreateSignedPackage(IDictionary<string, System.Type> types, string[] names);

    IBufferedReader CreateBufferedReader(string text, IRemoteSession session, uint size);

    RuntimeContext CreateContext();

    /// <summary>
    /// Compared with IRecordSession.TryAddRecord, count is the only extra parameter.
    /// </summary>
    RecordEntry CreateRecordSet(SessionContext context, string path, uint value1, uint value2, uint value3, uint value4, IDictionary<EntryKey, uint> entries, int count);

    TransportChannel CreateTransportChannel();

    IXmlDocumentProvider CreateXmlProvider(SessionContext context, int value);
}
