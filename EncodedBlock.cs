/*
 * Message that carries a payload, start and end offsets and a flags word, and reports itself as
 * SftpPacketType.Block. The constructor passes expiry, mac and callback to the base and stores the
 * rest through private setters, so only construction or ReadFields change them. ReadFields and
 * WriteFields handle the base fields first, then payload, start, end and flags. Both must keep
 * that same order for a written block to read back.
 */
using System;

internal sealed class EncodedBlock : DispatchableMessage
{
    private byte[] payload;

    private ulong startOffset;

    private ulong endOffset;

    private uint flags;

    public EncodedBlock(uint expiry, uint mac,
        byte[] payload, ulong startOffset, ulong endOffset,
        uint flags, Action<ConnectionInfo> callback)
        : base(expiry, mac, callback)
    {
        SetPayload(payload);
        SetStartOffset(startOffset);
        SetEndOffset(endOffset);
        SetFlags(flags);
    }

    public override SftpPacketType GetKind() => 
        SftpPacketType.Block;

    public byte[] GetPayload()
    {
        return this.payload;
    }

    private void SetPayload(byte[] value)
    {
        this.payload = value;
    }

    public ulong GetStartOffset()
    {
        return this.startOffset;
    }

    private void SetStartOffset(ulong value)
    {
        this.startOffset = value;
    }

    public ulong GetEndOffset()
    {
        return this.endOffset;
    }

    private void SetEndOffset(ulong value)
    {
        this.endOffset = value;
    }

    public uint GetFlags()
    {
        return this.flags;
    }

    private void SetFlags(uint value)
    {
        this.flags = value;
    }

    protected override int GetInitialCapacity()
    {
        // The estimate adds a uint next to the payload length, two ulongs for the offsets and a
        // uint for the flags. A 100-byte payload adds 124 bytes to the base figure.
        return 
            base.GetInitialCapacity() + 
            sizeof(uint) + 
            GetPayload().Length + 
            sizeof(ulong) +
            sizeof(ulong) + 
            sizeof(uint);
    }
    protected override void ReadFields()
    {
        base.ReadFields();
        SetPayload(ReadBuffer());
        SetStartOffset(ReadUInt64());
        SetEndOffset(ReadUInt64());
        SetFlags(ReadUInt32());
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        WriteBlob(GetPayload());
        Write(GetStartOffset());
        Write(GetEndOffset());
        Write(GetFlags());
    }
}
