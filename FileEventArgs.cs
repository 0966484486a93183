using System;

/// <summary>
/// Result and progress data for a single file operation. Every field can also be set after
/// construction.
/// </summary>
internal class FileEventArgs : EventArgs
{
    private int errorCode;

    private bool failed;

    private ArchiveEntry metadata;

    private ErrorInfo2 source;

    private string path;

    private long offset;

    private long length;

    internal FileEventArgs()
    {
    }

    internal FileEventArgs(string path, ErrorInfo2 source)
    {
        this.path = path;
        this.source = source;
    }

    public int GetErrorCode()
    {
        return errorCode;
    }

    public void SetErrorCode(int value)
    {
        errorCode = value;
    }

    public ArchiveEntry GetMetadata()
    {
        return metadata;
    }

    public void SetMetadata(ArchiveEntry value)
    {
        metadata = value;
    }

    public bool IsFailed()
    {
        return failed;
    }

    public void MarkFailed(bool value)
    {
        // The flag is OR-ed in, so once it is set it stays set. Passing false never clears an
        // earlier failure.
        failed |= value;
    }

    public ErrorInfo2 GetSource()
    {
        return source;
    }

    public void SetSource(ErrorInfo2 value)
    {
        source = value;
    }

    public string GetPath()
    {
        return path;
    }

    public void SetPath(string value)
    {
        path = value;
    }

    public long GetOffset()
    {
        return offset;
    }

    public void SetOffset(long value)
    {
        offset = value;
    }

    public long GetLength()
    {
        return length;
    }

    public void SetLength(long value)
    {
        length = value;
    }
}
