using System.Text;

/// <summary>
/// Makes the SFTP packet for a received type byte.
/// </summary>
internal interface IPacketFactory
{
    FramedPacket CreatePacket(uint nRequestId, byte nType, Encoding objEncoding);
}
