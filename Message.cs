/// <summary>
/// Base of the SFTP responses: after the kind byte comes the id of the request answered. The
/// protocol version the response was read under is kept for fields that depend on it.
/// </summary>
internal abstract class Message : FramedPacket
{
    private readonly uint protocolVersion;
    private uint requestId;

    protected Message(uint protocolVersion)
    {
        this.protocolVersion = protocolVersion;
    }

    /// <summary>
    /// The protocol version given at construction.
    /// </summary>
    protected uint GetProtocolVersion()
    {
        return protocolVersion;
    }

    protected override int GetInitialCapacity()
    {
        // Four bytes for the request id.
        return base.GetInitialCapacity() + 4;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        requestId = ReadUInt32();
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        Write(requestId);
    }
}
