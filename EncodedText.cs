/*
 * Carries a text string as bytes in a chosen encoding, together with entry metadata, as a
 * dispatchable message whose GetKind reports SetStat. The constructor sets the encoding before the
 * text because SetText encodes through it. Metadata bytes are computed once and cached, so
 * capacity sizing and writing share one serialization.
 */
using System;
using System.Text;

internal sealed class EncodedText : DispatchableMessage
{
    public EncodedText(uint id, uint sequence, string text, Encoding encoding, EntryMetadata metadata, Action<ConnectionInfo> callback) : base(id, sequence, callback)
    {
        this.SetEncoding(encoding);
        this.SetText(text);
        this.SetMetadata(metadata);
    }
    public override SftpPacketType GetKind()
    {
        return SftpPacketType.SetStat;
    }
    public string GetText()
    {
        return this.GetEncoding().GetString(this.textBytes);
    }
    private void SetText(string text)
    {
        this.textBytes = this.GetEncoding().GetBytes(text);
    }
    public Encoding GetEncoding()
    {
        return this.encoding;
    }
    private void SetEncoding(Encoding value)
    {
        this.encoding = value;
    }
    private EntryMetadata GetMetadata()
    {
        return this.metadata;
    }
    private void SetMetadata(EntryMetadata value)
    {
        this.metadata = value;
    }
    private byte[] GetMetadataBytes()
    {
        if (this.metadataBytes == null)
        {
            this.metadataBytes = this.GetMetadata().ToBytes();
        }
        return this.metadataBytes;
    }
    protected override int GetInitialCapacity()
    {
        // Adds 4 bytes beyond the raw text and metadata sizes; with 10 text bytes and 20 metadata
        // bytes this is the base capacity plus 34.
        return base.GetInitialCapacity() + 4 + this.textBytes.Length + this.GetMetadataBytes().Length;
    }
    protected override void ReadFields()
    {
        base.ReadFields();
        // The raw text bytes are kept as read and are decoded only when GetText is called.
        this.textBytes = this.ReadBuffer();
        this.SetMetadata(this.ReadItem());
    }
    protected override void WriteFields()
    {
        base.WriteFields();
        // The text goes out as a blob and the metadata as raw bytes, in the same order that
        // ReadFields reads them with ReadBuffer and ReadItem.
        this.WriteBlob(this.textBytes);
        this.Write(this.GetMetadataBytes());
    }
    private byte[] textBytes;
    private byte[] metadataBytes;
    private Encoding encoding;
    private EntryMetadata metadata;
}
