using System;
using System.Text;

internal sealed class EncodedNameRecord : DispatchableMessage
{
    byte[] nameBytes;

    byte[] trailerBytes;

    SftpOpenFlags recordType;

    readonly Action<HandlePacket> handleCallback;

    Encoding encoding;

    public EncodedNameRecord(uint channelId, uint requestId, string name, Encoding nameEncoding, SftpOpenFlags type, Action<HandlePacket> onHandle, Action<ConnectionInfo> onStatus)
        : this(channelId, requestId, name, nameEncoding, type, EntryMetadata.Empty, onHandle, onStatus)
    {
    }

    private EncodedNameRecord(uint channelId, uint requestId, string name, Encoding nameEncoding, SftpOpenFlags type, EntryMetadata trailer, Action<HandlePacket> onHandle, Action<ConnectionInfo> onStatus)
        : base(channelId, requestId, onStatus)
    {
        // The encoding must be set before the name, because SetName encodes with GetEncoding.
        SetEncoding(nameEncoding);
        SetName(name);
        SetRecordType(type);
        SetTrailer(trailer);
        handleCallback = onHandle;
    }

    public override SftpPacketType GetKind()
    {
        return SftpPacketType.Open;
    }

    public string GetName()
    {
        return GetEncoding().GetString(nameBytes, 0, nameBytes.Length);
    }

    private void SetName(string value)
    {
        nameBytes = GetEncoding().GetBytes(value);
    }

    public SftpOpenFlags GetRecordType()
    {
        return recordType;
    }

    private void SetRecordType(SftpOpenFlags value)
    {
        recordType = value;
    }

    public EntryMetadata GetTrailer()
    {
        return EntryMetadata.FromBytes(trailerBytes);
    }

    private void SetTrailer(EntryMetadata value)
    {
        trailerBytes = value.ToBytes();
    }

    public Encoding GetEncoding()
    {
        return encoding;
    }

    private void SetEncoding(Encoding value)
    {
        encoding = value;
    }

    protected override int GetInitialCapacity()
    {
        // Adds 4 plus the name length and 4 plus the trailer length to the base size.
        return base.GetInitialCapacity() + 4 + nameBytes.Length + 4 + trailerBytes.Length;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        // This record is only ever written. Reading one always throws after the base fields.
        throw new NotSupportedException();
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        WriteBlob(nameBytes);
        Write((uint)GetRecordType());
        Write(trailerBytes);
    }

    public override void Dispatch(Message message)
    {
        // HandlePacket replies go to the handle callback, and every other message goes to the base
        // dispatch.
        HandlePacket handle = message as HandlePacket;
        if (handle != null)
        {
            handleCallback(handle);
            return;
        }
        base.Dispatch(message);
    }
}
