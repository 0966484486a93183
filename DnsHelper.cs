/*
 * Resolves a host string to its IP addresses through Dns.
 */
#pragma warning disable 436
using System.Net;
using System.Net.Sockets;

static class DnsHelper
{
    public static IPAddress[] ResolveHostAddresses(string host)
    {
        return Dns.GetHostAddresses(host);
    }
}
