#pragma warning disable 436

/// <summary>
/// Payload must be set before Serialize, because a null payload throws there on Length.
/// </summary>
sealed class RawDataMessage
    : Message
{
    private byte[] payload;

    public RawDataMessage(uint channel)
        : base(channel)
    {
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override PacketKind Kind()
    {
        return PacketKind.Data;
    }

    public byte[] Payload()
    {
        return payload;
    }

    public void SetPayload(byte[] value)
    {
        payload = value;
    }

    protected override void __n49cdac221b9b3c469129af1e()
    {
        base.__n49cdac221b9b3c469129af1e();
        SetPayload(ReadBuffer());
    }

    protected override void Serialize()
    {
        base.Serialize();
        WriteSegment(Payload(), 0, Payload().Length);
    }
}
