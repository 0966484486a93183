/// <summary>
/// What an SSH client connects with: host, port, user name, proxy settings and the authentication
/// methods to try. The client that reads the rest of it is not in the tree; only the members its
/// subclasses call are here.
/// </summary>
internal class CaptureFileBase
{
    /// <summary>
    /// The SSH port.
    /// </summary>
    public const int DefaultPort = 22;

    private readonly string host;
    private readonly int port;
    private readonly string userName;
    private readonly ItemFlags proxyType;
    private readonly string proxyHost;
    private readonly int proxyPort;
    private readonly string proxyUserName;
    private readonly string proxyPassword;
    private readonly NamedPacket[] packets;

    public CaptureFileBase(string host, int port, string userName, ItemFlags proxyType, string proxyHost, int proxyPort, string proxyUserName, string proxyPassword, params NamedPacket[] packets)
    {
        this.host = host;
        this.port = port;
        this.userName = userName;
        this.proxyType = proxyType;
        this.proxyHost = proxyHost;
        this.proxyPort = proxyPort;
        this.proxyUserName = proxyUserName;
        this.proxyPassword = proxyPassword;
        this.packets = packets;
    }

    /// <summary>
    /// The authentication methods, in the order given.
    /// </summary>
    public NamedPacket[] GetPackets()
    {
        return packets;
    }
}
