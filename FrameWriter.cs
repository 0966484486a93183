using System;
using System.IO;

/// <summary>
/// The zlib stream engine behind BufferedStreamCodec. The engine is not in the tree; only the
/// shape that BufferedStreamCodec calls is here, and writing through it is not supported.
/// </summary>
internal sealed class FrameWriter
{
    private readonly Stream output;
    private readonly StreamMode mode;

    public FrameWriter(Stream output, StreamMode mode)
    {
        this.output = output;
        this.mode = mode;
    }

    public void WriteBuffer(byte[] data, int offset, int count)
    {
        throw new NotSupportedException();
    }
}
