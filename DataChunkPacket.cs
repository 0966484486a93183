/*
 * Message that carries a byte payload, a 64-bit timestamp and 32-bit flags. ReadFields and
 * WriteFields handle these after the base fields, in the same order, and Dispatch sends
 * RawDataMessage instances to the handler given at construction.
 */
using System;

/// <summary>
/// Message carrying a binary payload together with a 64-bit timestamp and 32-bit flags
/// </summary>
internal sealed class DataChunkPacket : DispatchableMessage
{
    private readonly Action<RawDataMessage> rawDataHandler;
    private byte[] payload;
    private ulong timestamp;
    private uint flags;

    public DataChunkPacket(uint internalModuleIndex, uint fieldsPresent, byte[] payload, ulong timestamp, uint flags, Action<RawDataMessage> rawDataHandler, Action<ConnectionInfo> outputMessage)
        : base(internalModuleIndex, fieldsPresent, outputMessage)
    {
        SetPayload(payload);
        SetTimestamp(timestamp);
        SetFlags(flags);
        this.rawDataHandler = rawDataHandler;
    }

    public override SftpPacketType GetKind()
    {
        return SftpPacketType.Read;
    }

    public byte[] Payload()
    {
        return payload;
    }

    private void SetPayload(byte[] value)
    {
        payload = value;
    }

    public ulong Timestamp()
    {
        return timestamp;
    }

    private void SetTimestamp(ulong value)
    {
        timestamp = value;
    }

    public uint Flags()
    {
        return flags;
    }

    private void SetFlags(uint value)
    {
        flags = value;
    }

    /// <summary>
    /// Adds a 4-byte length prefix, the payload bytes, 8 bytes for the timestamp and 4 for the
    /// flags, so a 100-byte payload adds 116 to the base size; Payload must not be null here.
    /// </summary>
    protected override int GetInitialCapacity()
    {
        return base.GetInitialCapacity()
            + 4 // Payload length
            + Payload().Length
            + 8 // Timestamp
            + 4; // Flags
    }

    /// <summary>
    /// Reads payload, timestamp and flags in the order WriteFields writes them; changing either
    /// order breaks round trips.
    /// </summary>
    protected override void ReadFields()
    {
        base.ReadFields();
        SetPayload(ReadBuffer());
        SetTimestamp(ReadUInt64());
        SetFlags(ReadUInt32());
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        WriteBlob(Payload());
        Write(Timestamp());
        Write(Flags());
    }

    /// <summary>
    /// RawDataMessage instances go only to rawDataHandler, and every other message falls through to
    /// the base dispatch.
    /// </summary>
    public override void Dispatch(Message message)
    {
        RawDataMessage t = message as RawDataMessage;
        if (t != null)
        {
            rawDataHandler.Invoke(t);
            return;
        }

        base.Dispatch(message);
    }
}
