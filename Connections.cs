/*
 * Contracts for a connection layer: plain event sources, retryable operations, data connections,
 * connection state with path operations, endpoint connectors, peer sessions, wait-handle groups
 * and an asynchronous session that hands out several of these. Each subscription is an explicit
 * Add/Remove method pair rather than a C# event, so each implementer decides how handlers are
 * stored. IAsyncSession is the hub: it returns the channel, the connection state, the peer, and a
 * connector from Connect, and it has one handler pair for each message type. Connectors and peer
 * sessions are given an IPlainEventSource when they connect or open. Every interface here except
 * IPlainEventSource and IRetryable is disposable.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Uses the non-generic EventHandler, so handlers get only a sender and a plain EventArgs.
/// </summary>
internal interface IPlainEventSource
{
    void AddEventHandler(EventHandler handler);
    void RemoveEventHandler(EventHandler handler);
}

internal interface IRetryable
{
    void Retry();
    void Cancel();
}

/// <summary>
/// Counts come back as uint, so they cannot be negative, while the ranged Write takes an int offset
/// and count in the Stream style.
/// </summary>
internal interface IDataConnection : IDisposable
{
    void AddDataReceivedHandler(EventHandler<BinaryPayload> handler);
    void RemoveDataReceivedHandler(EventHandler<BinaryPayload> handler);
    void AddDisconnectedHandler(EventHandler<ErrorEventArgs> handler);
    void RemoveDisconnectedHandler(EventHandler<ErrorEventArgs> handler);
    void AddMessageReceivedHandler(EventHandler<MessageReceivedEventArgs> handler);
    void RemoveMessageReceivedHandler(EventHandler<MessageReceivedEventArgs> handler);
    void AddFaultedHandler(EventHandler<FaultEventArgs> handler);
    void RemoveFaultedHandler(EventHandler<FaultEventArgs> handler);
    void AddCompletedHandler(EventHandler<BytesProcessedEventArgs> handler);
    void RemoveCompletedHandler(EventHandler<BytesProcessedEventArgs> handler);
    uint GetAvailable();
    uint GetBufferSize();
    uint GetPendingCount();
    bool IsOpen();
    void Write(byte[] data);
    void Write(byte[] data, int offset, int count);
    void Flush();
}

/// <summary>
/// Adds path and position operations to IDataConnection, and each Try method returns a bool
/// outcome; naming IDisposable again changes nothing, since IDataConnection already extends it.
/// </summary>
internal interface IConnectionState : IDataConnection, IDisposable
{
    void Open();
    /// <summary>
    /// The values are keyed by UniformKey, and an IDictionary holds each key at most once, so one
    /// call carries at most one value per key.
    /// </summary>
    bool TryTransfer(string path, uint first, uint second, uint third, uint fourth, IDictionary<UniformKey, uint> values);
    bool TryWrite(bool flag, string path, byte[] data, uint length);
    bool TryRename(string oldName, string newName);
    bool TryStart();
    bool TryOpenPath(string path);
    bool TrySeek(uint position);
    bool TryRemove(string path);
    bool TryResize(uint first, uint second, uint third, uint fourth);
    bool TrySetFlag(bool value);
    bool TryLoad(string path);
    bool TrySkip(uint count);
    bool TryImport(string path, bool flag, string first, string second);
    /// <summary>
    /// HasPending and IsComplete are bool queries that sit beside the GetPendingCount count
    /// inherited from IDataConnection.
    /// </summary>
    bool HasPending();
    bool IsComplete();
}

/// <summary>
/// Connect takes an IPEndPoint, an address and port that are already resolved, unlike
/// IPeerSession.Open, which takes a host string, a uint port and an existing Socket.
/// </summary>
internal interface IEndpointConnector : IDisposable
{
    void AddDisconnectedHandler(EventHandler<ErrorEventArgs> handler);
    void RemoveDisconnectedHandler(EventHandler<ErrorEventArgs> handler);
    void Connect(IPEndPoint endPoint, IPlainEventSource eventSource);
}

internal interface IPeerSession : IDisposable
{
    void AddDisconnectedHandler(EventHandler<ErrorEventArgs> handler);
    void RemoveDisconnectedHandler(EventHandler<ErrorEventArgs> handler);
    bool IsOpen();
    uint GetAvailable();
    /// <summary>
    /// The port is a uint, so the type itself does not rule out values above 65535, the largest TCP
    /// port.
    /// </summary>
    void Open(string host, uint port, IPlainEventSource eventSource, Socket socket);
    void Close();
}

internal interface IWaitHandleGroup : IDisposable
{
    int GetCount();
    bool IsOpen();
    void Start();
    void Stop();
    void WaitOne(WaitHandle handle, int timeout);
    bool TryWaitOne(WaitHandle handle, int timeout);
    /// <summary>
    /// WaitAny and GetSignaled each come in two overloads, one taking an array of handles and one
    /// taking exactly two.
    /// </summary>
    int WaitAny(WaitHandle first, WaitHandle second, int timeout);
    int WaitAny(WaitHandle[] handles, int timeout);
    WaitHandle[] GetSignaled(WaitHandle[] handles);
    WaitHandle[] GetSignaled(WaitHandle first, WaitHandle second);
}

/// <summary>
/// WaitOne comes with and without a TimeSpan timeout here, while IWaitHandleGroup takes its
/// timeouts as int.
/// </summary>
internal interface IAsyncSession : IDisposable
{
    IConfigurationSource GetChannel();
    bool IsConnected();
    CountingSemaphore GetConfiguration();
    WaitHandle GetWaitHandle();
    void Start();
    IConnectionState GetSession();
    IPeerSession GetPeer();
    /// <summary>
    /// Connect yields an IEndpointConnector, which is itself IDisposable, and its three uint
    /// arguments cannot be negative.
    /// </summary>
    IEndpointConnector Connect(uint localChannel, uint windowSize, uint packetSize);
    void Stop();
    void Reconnect();
    void SendText(string text);
    /// <summary>
    /// SendMessage returns nothing, while TrySendMessage returns a bool outcome for the same kind
    /// of message.
    /// </summary>
    void SendMessage(SshMessageBase message);
    bool TrySendMessage(SshMessageBase message);
    void SendCommand(string command);
    void WaitOne(WaitHandle handle);
    void WaitOne(WaitHandle handle, TimeSpan timeout);
    /// <summary>
    /// Each pair is bound by its type argument rather than its name, e.g. AddFailedHandler gets
    /// ChannelOpenMessage and AddTimedOutHandler gets ChannelSuccessMessage.
    /// </summary>
    void AddValueChangedHandler(EventHandler<ValueEventArgs<ChannelCloseMessage>> handler);
    void RemoveValueChangedHandler(EventHandler<ValueEventArgs<ChannelCloseMessage>> handler);
    void AddItemChangedHandler(EventHandler<ValueEventArgs<ChannelDataMessage>> handler);
    void RemoveItemChangedHandler(EventHandler<ValueEventArgs<ChannelDataMessage>> handler);
    void AddStatusChangedHandler(EventHandler<ValueEventArgs<ChannelEofMessage>> handler);
    void RemoveStatusChangedHandler(EventHandler<ValueEventArgs<ChannelEofMessage>> handler);
    void AddSessionStartedHandler(EventHandler<ValueEventArgs<ChannelExtendedDataMessage>> handler);
    void RemoveSessionStartedHandler(EventHandler<ValueEventArgs<ChannelExtendedDataMessage>> handler);
    void AddSessionEndedHandler(EventHandler<ValueEventArgs<ChannelFailureMessage>> handler);
    void RemoveSessionEndedHandler(EventHandler<ValueEventArgs<ChannelFailureMessage>> handler);
    void AddRequestedHandler(EventHandler<ValueEventArgs<ConnectionOpenedMessage>> handler);
    void RemoveRequestedHandler(EventHandler<ValueEventArgs<ConnectionOpenedMessage>> handler);
    void AddRespondedHandler(EventHandler<ValueEventArgs<ChannelOpenFailureMessage>> handler);
    void RemoveRespondedHandler(EventHandler<ValueEventArgs<ChannelOpenFailureMessage>> handler);
    void AddFailedHandler(EventHandler<ValueEventArgs<ChannelOpenMessage>> handler);
    void RemoveFailedHandler(EventHandler<ValueEventArgs<ChannelOpenMessage>> handler);
    void AddCancelledHandler(EventHandler<ValueEventArgs<ChannelRequestMessage>> handler);
    void RemoveCancelledHandler(EventHandler<ValueEventArgs<ChannelRequestMessage>> handler);
    void AddTimedOutHandler(EventHandler<ValueEventArgs<ChannelSuccessMessage>> handler);
    void RemoveTimedOutHandler(EventHandler<ValueEventArgs<ChannelSuccessMessage>> handler);
    void AddExpiredHandler(EventHandler<ValueEventArgs<WindowAdjustPacket>> handler);
    void RemoveExpiredHandler(EventHandler<ValueEventArgs<WindowAdjustPacket>> handler);
    /// <summary>
    /// Closing carries plain EventArgs and Opened carries PayloadEventArgs; together with
    /// Disconnected, these are the only handler pairs not typed by ValueEventArgs.
    /// </summary>
    void AddClosingHandler(EventHandler<EventArgs> handler);
    void RemoveClosingHandler(EventHandler<EventArgs> handler);
    /// <summary>
    /// The same ErrorEventArgs pair also appears on IDataConnection, IEndpointConnector and
    /// IPeerSession.
    /// </summary>
    void AddDisconnectedHandler(EventHandler<ErrorEventArgs> handler);
    void RemoveDisconnectedHandler(EventHandler<ErrorEventArgs> handler);
    void AddOpenedHandler(EventHandler<PayloadEventArgs> handler);
    void RemoveOpenedHandler(EventHandler<PayloadEventArgs> handler);
    void AddUpdatedHandler(EventHandler<ValueEventArgs<RequestSuccessMessage>> handler);
    void RemoveUpdatedHandler(EventHandler<ValueEventArgs<RequestSuccessMessage>> handler);
    void AddRefreshedHandler(EventHandler<ValueEventArgs<GlobalRequestMessage>> handler);
    void RemoveRefreshedHandler(EventHandler<ValueEventArgs<GlobalRequestMessage>> handler);
    void AddSynchronizedHandler(EventHandler<ValueEventArgs<BannerMessage>> handler);
    void RemoveSynchronizedHandler(EventHandler<ValueEventArgs<BannerMessage>> handler);
}
