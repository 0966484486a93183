/// <summary>
/// Selects the SSH service requested: user authentication (0) or connection (1).
/// </summary>
internal enum SshServiceType
{
    UserAuthentication = 0,

    Connection = 1
}
