using System.Collections.Generic;

/// <summary>
/// Status, error, progress and close events come from IDataChannel.
/// </summary>
internal interface IRecordSession : IDataChannel, System.IDisposable
{
    void Reinitialize();

    /// <summary>
    /// These parameters match IServiceFactory.CreateRecordSet without its trailing count, so keep
    /// the two in step.
    /// </summary>
    bool TryAddRecord(string path, uint value1, uint value2, uint value3, uint value4, IDictionary<EntryKey, uint> entries);

    bool TryWriteData(bool flag, string path, byte[] data, uint length);

    /// <summary>
    /// Renames the specified current file name to the new file name.
    /// </summary>
    /// <param name="oldPath">The remote file path relative to the current directory, to rename.</param>
    /// <param name="newPath">The new remote file path relative to the current directory.</param>
    /// <returns>
    /// A value indicating whether the rename operation succeeded.
    /// </returns>
    bool TryRename(string oldPath, string newPath);

    bool TryCommit();

    bool TryOpen(string path);

    bool TrySeek(uint position);

    bool TryDelete(string path);

    bool TrySetRange(uint value1, uint value2, uint value3, uint value4);

    bool TrySetFlag(bool flag);

    bool TryLoad(string path);

    bool TryTruncate(uint length);

    bool TryConfigure(string name, bool flag, string value1, string value2);

    bool TryFlush();

    bool TryClose();
}
