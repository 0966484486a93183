/*
 * Turns a received type byte into an empty packet object of the matching SftpPacketType for later
 * reading. Every kind except Version gets the request id, and only Name also gets the text
 * encoding. Any other byte throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed class PacketFactory : IPacketFactory
{
    public PacketFactory()
    {
    }

    public FramedPacket CreatePacket(uint nRequestId, byte nType, Encoding objEncoding)
    {
        // The cast does no validation, so undefined byte values fall through to the default
        // branch.
        SftpPacketType eKind = (SftpPacketType)nType;
        FramedPacket objPacket;
        switch (eKind)
        {
            case SftpPacketType.Version:
                objPacket = new HeaderInfo();
                break;
            case SftpPacketType.Status:
                objPacket = new ConnectionInfo(nRequestId);
                break;
            case SftpPacketType.Data:
                objPacket = new RawDataMessage(nRequestId);
                break;
            case SftpPacketType.Handle:
                objPacket = new HandlePacket(nRequestId);
                break;
            case SftpPacketType.Name:
                // Name entries receive the encoding so their text can be decoded with the caller's
                // choice.
                objPacket = new NamedEntryListPacket(nRequestId, objEncoding);
                break;
            case SftpPacketType.Attrs:
                objPacket = new FileStatMessage(nRequestId);
                break;
            case SftpPacketType.ExtendedReply:
                objPacket = new ExtendedReplyMessage(nRequestId);
                break;
            default:
                // The message is built with the current culture and names the unknown kind.
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(23515002), eKind));
        }
        return objPacket;
    }
}
