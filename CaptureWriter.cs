/*
 * Wraps one frame payload in a FrameSource and hands it to CaptureFileBase together with the item
 * metadata. The payload is either bytes or a string encoded to bytes. Every constructor overload
 * funnels into the nine-argument one. That constructor subscribes the writer to each FrameSource
 * packet that GetPackets() returns, and the writer re-raises those notifications to handlers added
 * through a lock-free add/remove pair. Dispose disposes every disposable packet once, while the
 * finalizer path leaves the packets alone.
 */
using System;
using System.Text;
using System.Threading;

internal sealed class CaptureWriter : CaptureFileBase, IDisposable
{
    /// <summary>
    /// Backing delegate for the re-raised frame notifications. It is only replaced through
    /// Interlocked.CompareExchange in the add and remove methods, never changed in place.
    /// </summary>
    private EventHandler<FrameEventArgs> frameReceived;

    /// <summary>
    /// Set by the first Dispose5(true) call, so later calls return at once and packets are not
    /// disposed twice.
    /// </summary>
    private bool disposed;

    /// <summary>
    /// String payloads are encoded as UTF-8 bytes. Overloads without a format use
    /// CaptureFileBase.DefaultPort. A missing comment or tag becomes empty, and a missing sequence becomes
    /// 0.
    /// </summary>
    public CaptureWriter(string name, string frameName, string payload)
        : this(name, CaptureFileBase.DefaultPort, frameName, Encoding.UTF8.GetBytes(payload))
    {
    }

    /// <summary>
    /// The short forms also pass default(ItemFlags) and an empty title.
    /// </summary>
    public CaptureWriter(string name, int format, string frameName, string payload)
        : this(name, format, frameName, Encoding.UTF8.GetBytes(payload), default(ItemFlags), string.Empty, 0, string.Empty, string.Empty)
    {
    }

    public CaptureWriter(string name, int format, string frameName, string payload, ItemFlags flags, string title, int sequence)
        : this(name, format, frameName, Encoding.UTF8.GetBytes(payload), flags, title, sequence, string.Empty, string.Empty)
    {
    }

    public CaptureWriter(string name, int format, string frameName, string payload, ItemFlags flags, string title, int sequence, string comment)
        : this(name, format, frameName, Encoding.UTF8.GetBytes(payload), flags, title, sequence, comment, string.Empty)
    {
    }

    public CaptureWriter(string name, string frameName, string payload, ItemFlags flags, string title, int sequence)
        : this(name, CaptureFileBase.DefaultPort, frameName, Encoding.UTF8.GetBytes(payload), flags, title, sequence, string.Empty, string.Empty)
    {
    }

    public CaptureWriter(string name, string frameName, string payload, ItemFlags flags, string title, int sequence, string comment)
        : this(name, CaptureFileBase.DefaultPort, frameName, Encoding.UTF8.GetBytes(payload), flags, title, sequence, comment, string.Empty)
    {
    }

    public CaptureWriter(string name, string frameName, string payload, ItemFlags flags, string title, int sequence, string comment, string tag)
        : this(name, CaptureFileBase.DefaultPort, frameName, Encoding.UTF8.GetBytes(payload), flags, title, sequence, comment, tag)
    {
    }

    public CaptureWriter(string name, string frameName, byte[] payload)
        : this(name, CaptureFileBase.DefaultPort, frameName, payload)
    {
    }

    public CaptureWriter(string name, int format, string frameName, byte[] payload)
        : this(name, format, frameName, payload, default(ItemFlags), string.Empty, 0, string.Empty, string.Empty)
    {
    }

    public CaptureWriter(string name, int format, string frameName, byte[] payload, ItemFlags flags, string title, int sequence)
        : this(name, format, frameName, payload, flags, title, sequence, string.Empty, string.Empty)
    {
    }

    public CaptureWriter(string name, int format, string frameName, byte[] payload, ItemFlags flags, string title, int sequence, string comment)
        : this(name, format, frameName, payload, flags, title, sequence, comment, string.Empty)
    {
    }

    public CaptureWriter(string name, string frameName, byte[] payload, ItemFlags flags, string title, int sequence)
        : this(name, CaptureFileBase.DefaultPort, frameName, payload, flags, title, sequence, string.Empty, string.Empty)
    {
    }

    public CaptureWriter(string name, string frameName, byte[] payload, ItemFlags flags, string title, int sequence, string comment)
        : this(name, CaptureFileBase.DefaultPort, frameName, payload, flags, title, sequence, comment, string.Empty)
    {
    }

    public CaptureWriter(string name, string frameName, byte[] payload, ItemFlags flags, string title, int sequence, string comment, string tag)
        : this(name, CaptureFileBase.DefaultPort, frameName, payload, flags, title, sequence, comment, tag)
    {
    }

    /// <summary>
    /// Every other overload ends here. The base constructor runs first and receives a one-element
    /// packet array holding a FrameSource built from frameName and payload, so packets exist before
    /// the subscription loop below runs.
    /// </summary>
    public CaptureWriter(string name, int format, string frameName, byte[] payload, ItemFlags flags, string title, int sequence, string comment, string tag)
        : base(name, format, frameName, flags, title, sequence, comment, tag, new NamedPacket[1] { new FrameSource(frameName, payload) })
    {
        // Only FrameSource packets get OnFrameReceived; any other packet kind that GetPackets() returns
        // is skipped.
        NamedPacket[] packets = GetPackets();
        foreach (NamedPacket packet in packets)
        {
            FrameSource frameSource = packet as FrameSource;
            if (frameSource != null)
            {
                frameSource.AddPasswordExpiredHandler(OnFrameReceived);
            }
        }
    }

    /// <summary>
    /// Lock-free subscribe: combines the handler with a snapshot of the field and publishes the
    /// result only if the field still holds that snapshot. If another thread changed the field
    /// meanwhile, CompareExchange returns the newer value and the loop retries with it, so no
    /// concurrent subscription is lost. A null handler leaves the list unchanged.
    /// </summary>
    public void AddFrameReceivedHandler(EventHandler<FrameEventArgs> handler)
    {
        EventHandler<FrameEventArgs> eventHandler = frameReceived;
        EventHandler<FrameEventArgs> original;
        do
        {
            original = eventHandler;
            EventHandler<FrameEventArgs> combined = (EventHandler<FrameEventArgs>)Delegate.Combine(original, handler);
            eventHandler = Interlocked.CompareExchange(ref frameReceived, combined, original);
        } while ((object)eventHandler != original);
    }

    /// <summary>
    /// Mirrors the add loop using Delegate.Remove, which drops the last occurrence of the handler
    /// and returns the list unchanged when the handler is absent. Removing the only handler sets
    /// the field to null.
    /// </summary>
    public void RemoveFrameReceivedHandler(EventHandler<FrameEventArgs> handler)
    {
        EventHandler<FrameEventArgs> eventHandler = frameReceived;
        EventHandler<FrameEventArgs> original;
        do
        {
            original = eventHandler;
            EventHandler<FrameEventArgs> remaining = (EventHandler<FrameEventArgs>)Delegate.Remove(original, handler);
            eventHandler = Interlocked.CompareExchange(ref frameReceived, remaining, original);
        } while ((object)eventHandler != original);
    }

    private void OnFrameReceived(object sender, FrameEventArgs e)
    {
        // The null-conditional call reads the field once, so a concurrent removal cannot cause a
        // null invocation. The packet's sender is passed through unchanged rather than replaced by
        // this writer.
        frameReceived?.Invoke(sender, e);
    }

    public void Dispose()
    {
        Dispose5(true);
        // SuppressFinalize follows the packet disposal so the finalizer does not run afterwards.
        GC.SuppressFinalize(this);
    }

    protected void Dispose5(bool disposing)
    {
        if (disposed)
        {
            return;
        }

        if (disposing)
        {
            // Only the disposing path touches packets, because during finalization they may
            // already have been finalized. The disposed flag is also set only here.
            if (GetPackets() != null)
            {
                NamedPacket[] packets = GetPackets();
                foreach (NamedPacket packet in packets)
                {
                    (packet as IDisposable)?.Dispose();
                }
            }

            disposed = true;
        }
    }

    ~CaptureWriter()
    {
        Dispose5(false);
    }
}
