/// <summary>
/// Reply message of kind SftpPacketType.Handle that carries one opaque byte array after the base
/// fields: ReadFields stores it through SetData, and WriteFields writes it back whole as one
/// segment.
/// </summary>
internal sealed class HandlePacket : Message
{
    private byte[] m_arrData;

    public HandlePacket(uint nRequestId) : base(nRequestId)
    {
    }

    public override SftpPacketType GetKind()
    {
        return SftpPacketType.Handle;
    }

    public byte[] GetData()
    {
        return m_arrData;
    }

    public void SetData(byte[] arrData)
    {
        m_arrData = arrData;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        SetData(ReadBuffer());
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        WriteSegment(GetData(), 0, GetData().Length);
    }
}
