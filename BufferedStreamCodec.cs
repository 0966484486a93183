/*
 * Hands byte ranges back either unchanged or through one of two FrameWriter instances, depending
 * on an active flag that subclasses set. Each direction owns a MemoryStream that its FrameWriter
 * writes into. Encode and Decode empty that stream, write the requested range and return the
 * stream's bytes, so each result holds only that call's output. The visitor stored by
 * AttachContext reaches subclasses only through GetContext, and disposing releases both memory
 * streams.
 */
using System;
using System.IO;

/// <summary>
/// Codec that passes data through a frame writer when active, or returns it unchanged otherwise
/// </summary>
internal abstract class BufferedStreamCodec : CodecBase, IDisposable
{
    private readonly FrameWriter mEncoder;
    private readonly FrameWriter mDecoder;
    private MemoryStream mEncodedStream;
    private MemoryStream mDecodedStream;
    private bool mActive;
    private IMessageVisitor mContext;
    private bool mDisposed;

    protected BufferedStreamCodec()
    {
        mEncodedStream = new MemoryStream();
        mDecodedStream = new MemoryStream();
        mEncoder = new FrameWriter(mEncodedStream, StreamMode.Encode);
        mDecoder = new FrameWriter(mDecodedStream, StreamMode.Decode);
    }

    protected bool IsActive()
    {
        return mActive;
    }

    protected void SetActive(bool value)
    {
        mActive = value;
    }

    protected IMessageVisitor GetContext()
    {
        return mContext;
    }

    private void SetContext(IMessageVisitor value)
    {
        mContext = value;
    }

    public virtual void AttachContext(IMessageVisitor context)
    {
        SetContext(context);
    }

    public virtual byte[] Encode(byte[] data)
    {
        return Encode(data, 0, data.Length);
    }

    public virtual byte[] Encode(byte[] data, int offset, int count)
    {
        if (!IsActive())
            return CopyRange(data, offset, count);

        // Truncating first drops the previous call's output, which ToArray would otherwise return
        // again in front of the new bytes.
        mEncodedStream.SetLength(0L);
        mEncoder.WriteBuffer(data, offset, count);
        return mEncodedStream.ToArray();
    }

    public virtual byte[] Decode(byte[] data)
    {
        return Decode(data, 0, data.Length);
    }

    public virtual byte[] Decode(byte[] data, int offset, int count)
    {
        if (!IsActive())
            return CopyRange(data, offset, count);

        mDecodedStream.SetLength(0L);
        mDecoder.WriteBuffer(data, offset, count);
        return mDecodedStream.ToArray();
    }

    private static byte[] CopyRange(byte[] data, int offset, int count)
    {
        // The whole buffer is handed back as it is
        if (offset == 0 && count == data.Length)
            return data;

        // A narrower range is copied into a new array of count bytes. The whole-array case above
        // returns the caller's own array, so a change to that result also shows in the input.
        byte[] result = new byte[count];
        Buffer.BlockCopy(data, offset, result, 0, count);
        return result;
    }

    public void Dispose()
    {
        DisposeCore(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void DisposeCore(bool disposing)
    {
        if (mDisposed)
            return;

        // The memory streams are released only on the Dispose path. The finalizer does nothing
        // here and leaves mDisposed false.
        if (disposing)
        {
            if (mEncodedStream != null)
            {
                mEncodedStream.Dispose();
                mEncodedStream = null;
            }
            if (mDecodedStream != null)
            {
                mDecodedStream.Dispose();
                mDecodedStream = null;
            }
            mDisposed = true;
        }
    }

    ~BufferedStreamCodec()
    {
        DisposeCore(false);
    }
}
