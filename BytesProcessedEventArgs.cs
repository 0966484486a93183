using System;

/// <summary>
/// Event data that carries a count of processed bytes.
/// </summary>
internal class BytesProcessedEventArgs : EventArgs
{
    private readonly uint bytesProcessed;

    public BytesProcessedEventArgs(uint bytesProcessed)
    {
        this.bytesProcessed = bytesProcessed;
    }
}
