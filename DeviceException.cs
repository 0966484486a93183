/*
 * Exception type derived from DataFormatException that adds no state; its constructors pass the
 * message or serialization data unchanged to the base.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

[Serializable]
[Guid("ebc25cf6-9120-4283-b972-0e5520d00008")]
internal sealed class DeviceException : DataFormatException
{
    public DeviceException()
    {
    }

    public DeviceException(string message)
        : base(message)
    {
    }

    protected DeviceException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
