/*
 * Request packet of kind LStat that carries one name, encoded once with the caller's encoding,
 * after the fields the base writes. Replies come back through Dispatch. A FileStatMessage goes to
 * the stat handler given at construction, and any other message goes to the base class, which
 * received the status handler.
 */
using System;
using System.Text;

internal sealed class FileStatRequestPacket : DispatchableMessage
{
    private byte[] nameBytes;

    private readonly Action<FileStatMessage> statHandler;
    private Encoding encoding;

    public FileStatRequestPacket(uint requestId, uint protocolVersion, string name, Encoding nameEncoding, Action<FileStatMessage> messageHandler, Action<ConnectionInfo> statusHandler) : base(requestId, protocolVersion, statusHandler)
    {
        // Encoding must be set before the name, because SetName encodes with GetEncoding.
        this.SetEncoding(nameEncoding);
        this.SetName(name);
        this.statHandler = messageHandler;
    }
    public override SftpPacketType GetKind()
    {
        return SftpPacketType.LStat;
    }
    public string GetName()
    {
        return this.GetEncoding().GetString(this.nameBytes, 0, this.nameBytes.Length);
    }

    private void SetName(string name)
    {
        this.nameBytes = this.GetEncoding().GetBytes(name);
    }

    public Encoding GetEncoding()
    {
        return this.encoding;
    }

    private void SetEncoding(Encoding value)
    {
        this.encoding = value;
    }

    protected override int GetInitialCapacity()
    {
        // A 4-byte length prefix plus the encoded name, so "a/b" in UTF-8 adds 7 to the base size.
        return base.GetInitialCapacity() + 4 + this.nameBytes.Length;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        this.nameBytes = this.ReadBuffer();
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        this.WriteBlob(this.nameBytes);
    }

    public override void Dispatch(Message message)
    {
        FileStatMessage statMessage = message as FileStatMessage;
        if (statMessage != null)
        {
            this.statHandler(statMessage);
            return;
        }
        base.Dispatch(message);
    }
}
