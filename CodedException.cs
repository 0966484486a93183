using System;

[Serializable()]
internal sealed class CodedException : ActivationException
{
    /// <summary>
    /// Only the message constructors set this; the parameterless one leaves the enum's zero value.
    /// SetCode is private, so the code cannot change after construction.
    /// </summary>
    private DisconnectReason m_deviceCode;

    //! Standard construction
    public CodedException()
    {
    }

    //! Exception constructor, with message only
    public CodedException(string sMessage) : base(sMessage)
    {
        // Message-only errors carry DisconnectReason.None explicitly.
        SetCode(DisconnectReason.None);
    }

    //! Exception constructor, with the reason code
    public CodedException(string sMessage, DisconnectReason sendingDevice) : base(sMessage)
    {
        SetCode(sendingDevice);
    }

    //! Exception constructor, with the reason code and previous exception chain
    public CodedException(string sMessage, DisconnectReason sendingDevice, System.Exception inner) : base(sMessage, inner)
    {
        SetCode(sendingDevice);
    }

    //! Serialization stub required for serialization
    private CodedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }

    //! Returns the reason code of the error
    public DisconnectReason GetCode()
    {
        return m_deviceCode;
    }

    //! Sets the reason code of the error. Internal use
    private void SetCode(DisconnectReason deviceCode)
    {
        m_deviceCode = deviceCode;
    }
}
