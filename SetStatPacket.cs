using System;

/// <summary>
/// FSetStat packet: a length-prefixed payload followed by the raw metadata bytes.
/// </summary>
internal sealed class SetStatPacket : DispatchableMessage
{
    private byte[] metadataBytes;

    private byte[] payload;

    private EntryMetadata metadata;

    public SetStatPacket(uint version, uint requestId, byte[] payload, EntryMetadata metadata, Action<ConnectionInfo> callback) : base(version, requestId, callback)
    {
        SetPayload(payload);
        SetMetadata(metadata);
    }

    public override SftpPacketType GetKind()
    {
        return SftpPacketType.FSetStat;
    }

    public byte[] GetPayload()
    {
        return payload;
    }

    private void SetPayload(byte[] value)
    {
        payload = value;
    }

    private EntryMetadata GetMetadata()
    {
        return metadata;
    }

    private void SetMetadata(EntryMetadata value)
    {
        metadata = value;
    }

    private byte[] GetMetadataBytes()
    {
        // The bytes are built once and cached, so the capacity estimate and the write use the same
        // array.
        if (metadataBytes == null)
        {
            metadataBytes = GetMetadata().ToBytes();
        }
        return metadataBytes;
    }

    protected override int GetInitialCapacity()
    {
        return base.GetInitialCapacity() + 4 + GetPayload().Length + GetMetadataBytes().Length;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        // The read order must match WriteFields: the payload first, then the metadata.
        SetPayload(ReadBuffer());
        SetMetadata(ReadItem());
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        WriteBlob(GetPayload());
        // The metadata is written without a length prefix. ReadItem has to find its end from the
        // metadata format itself.
        Write(GetMetadataBytes());
    }
}
