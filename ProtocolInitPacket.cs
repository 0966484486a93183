/// <summary>
/// Init packet carrying one uint32 version after the base fields. The constructor sets it for
/// sending, and ReadFields replaces it with the received value at the same position WriteFields
/// writes it. GetInitialCapacity adds those 4 bytes to the base size.
/// </summary>
internal sealed class ProtocolInitPacket : FramedPacket
{
    private uint version;

    public ProtocolInitPacket(uint protocolVersion)
    {
        this.SetVersion(protocolVersion);
    }

    public override SftpPacketType GetKind()
    {
        return SftpPacketType.Init;
    }

    public uint GetVersion()
    {
        return this.version;
    }

    private void SetVersion(uint value)
    {
        this.version = value;
    }

    protected override int GetInitialCapacity()
    {
        return base.GetInitialCapacity() + 4;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        this.SetVersion(this.ReadUInt32());
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        this.Write(this.GetVersion());
    }
}
