using System;
using System.Globalization;
using System.Text;

internal sealed class PacketFactory : IPacketFactory
{
    public PacketFactory()
    {
    }

    /// <summary>
    /// Maps the type byte to a packet class. Only Name packets receive the text encoding, and
    /// Version packets get no request id.
    /// </summary>
    public FramedPacket CreatePacket(uint nRequestId, byte nType, Encoding objEncoding)
    {
        PacketKind eKind = (PacketKind)nType;
        FramedPacket objPacket;
        switch (eKind)
        {
            case PacketKind.Version:
                objPacket = new HeaderInfo();
                break;
            case PacketKind.Status:
                objPacket = new ConnectionInfo(nRequestId);
                break;
            case PacketKind.Data:
                objPacket = new RawDataMessage(nRequestId);
                break;
            case PacketKind.Handle:
                objPacket = new HandlePacket(nRequestId);
                break;
            case PacketKind.Name:
                objPacket = new NamedEntryListPacket(nRequestId, objEncoding);
                break;
            case PacketKind.Attrs:
                objPacket = new FileStatMessage(nRequestId);
                break;
            case PacketKind.ExtendedReply:
                objPacket = new ExtendedReplyMessage(nRequestId);
                break;
            // An unknown type byte throws NotSupportedException naming the kind instead of
            // returning null.
            default:
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(23515002), eKind));
        }
        return objPacket;
    }
}
