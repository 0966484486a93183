/// <summary>
/// UserAuthentication is zero, so default(SshServiceType) is UserAuthentication.
/// </summary>
internal enum Connection
{
    UserAuthentication = 0,

    Connection = 1
}
