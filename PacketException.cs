/*
 * Exception derived from DataFormatException that offers the message constructors and the
 * serialization constructor needed to rebuild it from SerializationInfo.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

[Serializable]
[Guid("ebc25cf6-9120-4283-b972-0e5520d00009")]
internal sealed class PacketException : DataFormatException
{
    public PacketException()
    {
    }

    public PacketException(string sMessage) : base(sMessage)
    {
    }

    private PacketException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
