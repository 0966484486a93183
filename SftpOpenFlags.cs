/// <summary>
/// Flags of an SFTP open request (read, write, append, create...), sent as a 32-bit value.
/// </summary>
[System.Flags]
internal enum SftpOpenFlags : uint
{
}
