/// <summary>
/// Represents SSH_MSG_SERVICE_ACCEPT message.
/// </summary>
/// <remarks>
/// <para>
/// The sending of this message indicates acceptance of a service. 
/// The service identifier is the full name of the service with clearly 
/// specified syntax and semantics of the requested service.
/// </para>
/// </remarks>
[MessageType("SSH_MSG_SERVICE_ACCEPT", 6)]
internal sealed class ServiceAcceptPacket : SshMessageBase
{
    /// <summary>
    /// Holds its default value until ReadFields runs, so a packet made with the parameterless
    /// constructor has no service name to return.
    /// </summary>
    private SshServiceType _serviceName;

    public ServiceAcceptPacket()
    {
    }

    /// <summary>
    /// Gets the service name.
    /// </summary>
    /// <returns>
    /// The service name.
    /// </returns>
    public SshServiceType GetPayload()
    {
        return _serviceName;
    }

    private void SetPayload(SshServiceType value)
    {
        _serviceName = value;
    }

    /// <summary>
    /// Called when type specific data need to be loaded.
    /// </summary>
    protected override void ReadFields()
    {
        // The service name is the only type-specific field this message reads.
        SetPayload(ArgumentGuard.DecodeServiceName(ReadBuffer()));
    }

    protected override void WriteFields()
    {
        WriteBlob(ArgumentGuard.EncodeServiceName(GetPayload()));
    }

    internal override void Accept(IMessageVisitor visitor)
    {
        visitor.VisitServiceAccept(this);
    }
}
