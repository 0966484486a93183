/// <summary>
/// File system statistics of an SFTP statvfs reply: eleven 64-bit values in the order the reply
/// sends them.
/// </summary>
internal sealed class FileSystemStatistics
{
    private readonly ulong[] values;

    public FileSystemStatistics(ulong blockSize, ulong fragmentSize, ulong blocks, ulong freeBlocks, ulong availableBlocks, ulong files, ulong freeFiles, ulong availableFiles, ulong fileSystemId, ulong flags, ulong maxNameLength)
    {
        values = new ulong[] { blockSize, fragmentSize, blocks, freeBlocks, availableBlocks, files, freeFiles, availableFiles, fileSystemId, flags, maxNameLength };
    }
}
