using System;
using System.Collections.Generic;

/// <summary>
/// Defines the contract for a SFTP session.
/// </summary>
internal interface IRemoteSession : IWaitHandleSet, IDisposable
{
    /// <summary>
    /// Gets the protocol version associated with the SFTP session.
    /// </summary>
    uint GetProtocolVersion();

    string GetCurrentDirectory();

    /// <summary>
    /// Changes the remote directory.
    /// </summary>
    /// <param name="path">The path of the remote directory to change to.</param>
    void ChangeDirectory(string path);

    /// <summary>
    /// Resolves the absolute path for the specified <paramref name="path"/>.
    /// </summary>
    /// <param name="path">The path to resolve.</param>
    /// <returns>
    /// The absolute path for the specified <paramref name="path"/>.
    /// </returns>
    string ResolveRealPath(string path);

    /// <summary>
    /// Unlike OpenFileHandle, this takes data rather than a path.
    /// </summary>
    EntryMetadata WriteFileData(byte[] data, bool option);

    EntryMetadata OpenFileHandle(string path, bool option);

    /// <summary>
    /// Pass the AsyncOpenResult only to EndOpenFile. EndOpenFileByPath accepts the same type, so
    /// the compiler will not catch a swapped pair.
    /// </summary>
    AsyncOpenResult BeginOpenFile(string path, AsyncCallback callback, object state);

    EntryMetadata EndOpenFile(AsyncOpenResult asyncResult);

    EntryMetadata OpenFileByPath(string path);

    /// <summary>
    /// Finish with EndOpenFileByPath, not EndOpenFile, even though both take AsyncOpenResult.
    /// </summary>
    AsyncOpenResult BeginOpenFileByPath(string path, AsyncCallback callback, object state);

    EntryMetadata EndOpenFileByPath(AsyncOpenResult asyncResult);

    /// <summary>
    /// Removes a remote file.
    /// </summary>
    /// <param name="path">The path of the remote file to delete.</param>
    void DeleteFile(string path);

    byte[] ReadFileBytes(string path, ReadOptions options, bool option);

    /// <summary>
    /// The asynchronous form has no bool argument, so it cannot carry the flag that ReadFileBytes
    /// takes.
    /// </summary>
    AsyncReadResult BeginReadFileBytes(string path, ReadOptions options, AsyncCallback callback, object state);

    byte[] EndReadFileBytes(AsyncReadResult asyncResult);

    byte[] ReadWholeFile(string path, bool option);

    /// <summary>
    /// Renames a remote file.
    /// </summary>
    /// <param name="oldPath">The path of the remote file to rename.</param>
    /// <param name="newPath">The new path of the remote file after renaming.</param>
    void RenameFile(string oldPath, string newPath);

    /// <summary>
    /// The offset is 64-bit, so positions past 4 GiB can be reached. One call can ask for at most
    /// uint.MaxValue bytes.
    /// </summary>
    byte[] ReadBlock(byte[] handle, ulong offset, uint length);

    /// <summary>
    /// Finish with EndReadBlock, which takes the AsyncBlockResult returned here.
    /// </summary>
    AsyncBlockResult BeginReadBlock(byte[] handle, ulong offset, uint length, AsyncCallback callback, object state);

    byte[] EndReadBlock(AsyncBlockResult asyncResult);

    /// <summary>
    /// This returns an array of pairs rather than a dictionary, so duplicate names and their order
    /// are kept.
    /// </summary>
    System.Collections.Generic.KeyValuePair<string, EntryMetadata>[] ParseEntryMap(byte[] data);

    /// <summary>
    /// EndQueryDirectory yields one string for the query.
    /// </summary>
    AsyncStringResult BeginQueryDirectory(string path, AsyncCallback callback, object state);

    string EndQueryDirectory(AsyncStringResult asyncResult);

    void CreateDirectory(string path);

    void CopyFile(string sourcePath, string targetPath);

    void RemoveDirectory(string path);

    /// <summary>
    /// Sets the file attributes of a remote file or directory.
    /// </summary>
    /// <param name="path">The path of the remote file or directory for which to set the file attributes.</param>
    /// <param name="attributes">The file attributes to set.</param>
    void SetFileAttributes(string path, EntryMetadata attributes);

    DirectoryHandle OpenDirectoryHandle(string path, bool option);

    void CreateSymbolicLink(string linkPath, string targetPath);

    /// <summary>
    /// This takes a EntryMetadata, while QueueWriteBlock takes raw handle bytes plus an explicit
    /// 64-bit offset.
    /// </summary>
    void WriteBlock(byte[] data, EntryMetadata handle);

    /// <summary>
    /// Writes bytes at specific offset in the specific file.
    /// </summary>
    /// <param name="handle">The file handle.</param>
    /// <param name="offset">The file offset where the write operation should start.</param>
    /// <param name="input">The data to write.</param>
    /// <param name="inputOffset">The offset at which to begin reading <paramref name="input"/>.</param>
    /// <param name="length">The number of bytes to write into the remote file.</param>
    /// <param name="asyncWaitHandle">The event, upon which to wait until the write operation is finished.</param>
    /// <param name="uploadCallback">The callback to invoke against each write operation, thus providing progress update.</param>
    void QueueWriteBlock(byte[] handle, ulong offset, byte[] input, int inputOffset, int length, System.Threading.AutoResetEvent asyncWaitHandle, Action<ConnectionInfo> uploadCallback);

    void ParseHandleBytes(byte[] data);

    /// <summary>
    /// Pair with EndSendPacket, passing back this AsyncSendResult.
    /// </summary>
    AsyncSendResult BeginSendPacket(byte[] data, AsyncCallback callback, object state);

    void EndSendPacket(AsyncSendResult asyncResult);

    uint ComputeChecksum(uint value);

    uint UpdateChecksum(uint value, byte[] data);

    /// <summary>
    /// The limit is nullable, so a caller may leave it unset.
    /// </summary>
    IBufferedReader CreateChannelReader(byte[] data, IRemoteSession session, uint size, int count, Nullable<long> limit);
}
