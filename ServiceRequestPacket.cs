using System;

/// <summary>
/// Represents SSH_MSG_SERVICE_REQUEST message.
/// </summary>
/// <remarks>
/// <para>
/// The sending of this message indicates acceptance of a service.
/// The service identifier is the full name of the service with clearly specified syntax and semantics of the requested service.
/// </para>
/// </remarks>
[MessageType("SSH_MSG_SERVICE_REQUEST", 5)]
internal sealed class ServiceRequestPacket : SshMessageBase
{
    /// <summary>
    /// Readonly and set once in the constructor, so the size counted in GetInitialCapacity always
    /// matches what WriteFields writes.
    /// </summary>
    private readonly byte[] _serviceName;

    /// <summary>
    /// Gets the name of the service.
    /// </summary>
    /// <returns>
    /// The name of the service.
    /// </returns>
    public SshServiceType GetRequestData()
    {
        return ArgumentGuard.DecodeServiceName(_serviceName);
    }

    /// <summary>
    /// Gets the size of the message in bytes.
    /// </summary>
    /// <returns>
    /// The size of the messages in bytes.
    /// </returns>
    protected override int GetInitialCapacity()
    {
        // Example: a 12-byte service name adds 16 bytes, 4 for the length and 12 for the name.
        var capacity = base.GetInitialCapacity();
        capacity += 4; // ServiceName length
        capacity += _serviceName.Length; // ServiceName
        return capacity;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ServiceRequestPacket"/> class.
    /// </summary>
    /// <param name="serviceName">Name of the service.</param>
    public ServiceRequestPacket(SshServiceType serviceName)
    {
        _serviceName = ArgumentGuard.EncodeServiceName(serviceName);
    }

    /// <summary>
    /// Called when type specific data need to be loaded.
    /// </summary>
    protected override void ReadFields()
    {
        // This packet is only ever written; reading one throws instead of parsing.
        throw new InvalidOperationException("This message is only send by the client.");
    }

    /// <summary>
    /// Called when type specific data need to be saved.
    /// </summary>
    protected override void WriteFields()
    {
        // Written as a blob, the same name whose length and bytes GetInitialCapacity counts.
        WriteBlob(_serviceName);
    }

    internal override void Accept(IMessageVisitor visitor)
    {
        visitor.VisitServiceRequest(this);
    }
}
