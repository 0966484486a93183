/*
 * Data message that carries a byte payload on a channel; it writes the payload after the base
 * fields and reads it back as a buffer.
 */
#pragma warning disable 436

sealed class RawDataMessage
    : Message
{
    private byte[] payload;

    public RawDataMessage(uint channel)
        : base(channel)
    {
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override SftpPacketType GetKind()
    {
        return SftpPacketType.Data;
    }

    public byte[] Payload()
    {
        return payload;
    }

    public void SetPayload(byte[] value)
    {
        payload = value;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        SetPayload(ReadBuffer());
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        // Writes the full payload from offset 0, after the base channel fields.
        WriteSegment(Payload(), 0, Payload().Length);
    }
}
