/*
 * Disposable data channel. Callers register status, error, progress, completion and close handlers
 * through paired Add and Remove methods, send data whole or as a range, and query buffer size,
 * byte counters and connection state.
 */
using System;

internal interface IDataChannel : IDisposable
{
    void AddStatusListener(EventHandler<StatusEventArgs> handler);

    void RemoveStatusListener(EventHandler<StatusEventArgs> handler);

    void AddErrorListener(EventHandler<ErrorEventArgs2> handler);

    void RemoveErrorListener(EventHandler<ErrorEventArgs2> handler);

    void AddProgressListener(EventHandler<ProgressEventArgs> handler);

    void RemoveProgressListener(EventHandler<ProgressEventArgs> handler);

    void AddCompletedListener(EventHandler<CompletedEventArgs> handler);

    void RemoveCompletedListener(EventHandler<CompletedEventArgs> handler);

    void AddClosedListener(EventHandler<ClosedEventArgs> handler);

    void RemoveClosedListener(EventHandler<ClosedEventArgs> handler);

    uint GetBufferSize();

    uint GetBytesSent();

    uint GetBytesReceived();

    bool IsConnected();

    void SendData(byte[] data);

    /// <summary>
    /// Range form of SendData, where offset and count select the slice of data to send.
    /// </summary>
    void SendDataRange(byte[] data, int offset, int count);

    void Flush();
}
