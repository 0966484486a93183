using System;

/// <summary>
/// Packet that carries one UTF-8 name after the fields of its base message. Its kind is always
/// Extended.
/// </summary>
internal abstract class ExtendedRequestMessage : DispatchableMessage
{
    private byte[] nameBytes;

    private string name;

    protected ExtendedRequestMessage(uint version, uint requestId, Action<ConnectionInfo> callback, string name) : base(version, requestId, callback)
    {
        SetName(name);
    }

    public override SftpPacketType GetKind()
    {
        return SftpPacketType.Extended;
    }

    public string GetName()
    {
        return name;
    }

    private void SetName(string value)
    {
        name = value;
        // The name is encoded once here, so the capacity estimate and the written bytes use the
        // same array. A null name throws at this point.
        nameBytes = BinaryCodec.Utf8.GetBytes(value);
    }

    protected override int GetInitialCapacity()
    {
        // Reserves 4 bytes plus the encoded name on top of the base size. This is only the
        // starting capacity, not a limit on what is written.
        return base.GetInitialCapacity() + 4 + nameBytes.Length;
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        WriteBlob(nameBytes);
    }
}
