/// <summary>
/// What the remote side reports about the file system holding a path. The SFTP session that reads
/// it is not in the tree; only the type IRemoteSession names is here.
/// </summary>
internal sealed class DirectoryHandle
{
}
