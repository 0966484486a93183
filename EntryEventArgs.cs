using System;

/// <summary>
/// All values are set once in the constructor. The setters are private, so an instance does not
/// change after creation.
/// </summary>
internal sealed class EntryEventArgs : EventArgs
{
    private string entryName;

    private long offset;

    private long length;

    public EntryEventArgs(string entryName, long offset, long length)
    {
        SetEntryName(entryName);
        SetOffset(offset);
        SetLength(length);
    }

    public string GetEntryName()
    {
        return entryName;
    }

    private void SetEntryName(string value)
    {
        entryName = value;
    }

    public long GetOffset()
    {
        return offset;
    }

    private void SetOffset(long value)
    {
        offset = value;
    }

    public long GetLength()
    {
        return length;
    }

    private void SetLength(long value)
    {
        length = value;
    }
}
