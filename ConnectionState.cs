/// <summary>
/// The status code of an SFTP status reply. Values are wire codes and must not change.
/// </summary>
internal enum ConnectionState : uint
{
    Ok = 0,
    EndOfFile = 1,
    NoSuchFile = 2,
    PermissionDenied = 3,
    Failure = 4,
    BadMessage = 5,
    NoConnection = 6,
    ConnectionLost = 7,
    OperationUnsupported = 8
}
