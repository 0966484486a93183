/*
 * Holds and serializes the message numbered 1 in its MessageType attribute. On the wire it is a
 * uint32 reason code followed by a description and a language tag, both as length-prefixed UTF-8
 * blobs. The two-argument constructor fills all three fields for sending. The parameterless one
 * leaves them for ReadFields to fill from received bytes.
 */
using System.Text;

[MessageType("SSH_MSG_DISCONNECT", 1)]
internal sealed class DisconnectMessage : SshMessageBase, IDisconnectMessage
{
    private byte[] description;

    private byte[] languageTag;

    private DisconnectReason reasonCode;


    public DisconnectMessage()
    {
    }

    public DisconnectMessage(DisconnectReason reason, string text)
    {
        this.SetReasonCode(reason);
        this.SetDescription(text);
        this.SetLanguageTag(ResourceStrings.GetString(23510320));
    }

    public DisconnectReason GetReasonCode()
    {
        return this.reasonCode;
    }

    private void SetReasonCode(DisconnectReason value)
    {
        this.reasonCode = value;
    }

    public string GetDescription()
    {
        // Needs description set first, by the two-argument constructor or by ReadFields; the same
        // holds for the language tag and for GetInitialCapacity.
        return BinaryCodec.Utf8.GetString(this.description, 0, this.description.Length);
    }

    private void SetDescription(string value)
    {
        this.description = BinaryCodec.Utf8.GetBytes(value);
    }

    public string GetLanguageTag()
    {
        return BinaryCodec.Utf8.GetString(this.languageTag, 0, this.languageTag.Length);
    }

    private void SetLanguageTag(string value)
    {
        this.languageTag = BinaryCodec.Utf8.GetBytes(value);
    }
    protected override int GetInitialCapacity()
    {
        // Message number byte from the base, then 4 for the reason code and a 4-byte prefix per
        // blob. Description "bye" with a 2-byte tag gives 1+4+4+3+4+2 = 18.
        return base.GetInitialCapacity() + 4 + 4 + this.description.Length + 4 + this.languageTag.Length;
    }

    protected override void ReadFields()
    {
        // Reads in the same order WriteFields writes.
        this.SetReasonCode((DisconnectReason)(int)this.ReadUInt32());
        this.description = this.ReadBuffer();
        this.languageTag = this.ReadBuffer();
    }

    protected override void WriteFields()
    {
        this.Write((uint)((int)this.GetReasonCode()));
        this.WriteBlob(this.description);
        this.WriteBlob(this.languageTag);
    }

    internal override void Accept(IMessageVisitor visitor)
    {
        visitor.VisitDisconnect(this);
    }
}
