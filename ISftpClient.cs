/// <summary>
/// The SFTP client as a remote entry (RemoteEntry) sees it. The client is not in the tree; only
/// the members the entry calls are declared.
/// </summary>
internal interface ISftpClient
{
    void RemoveDirectory(string path);

    void RemoveFile(string path);

    void RenameFile(string oldPath, string newPath);

    /// <summary>
    /// The absolute remote path for path.
    /// </summary>
    string GetFullPath(string path);

    void SetAttributes(string path, EntryMetadata metadata);
}
