/*
 * Holds the message numbered 31 in its MessageType attribute as three length-prefixed blobs. They
 * are read and written in the order signature data, host key, hash data. Only ReadFields fills the
 * fields, so GetInitialCapacity and WriteFields need a message that has been read.
 */
using System.Security.Cryptography;

[MessageType("SSH_MSG_KEXDH_REPLY", 31)]
internal sealed class KeyExchangeReplyMessage : SshMessageBase
{
    private byte[] hostKey;

    private byte[] signatureData;

    private byte[] hashData;
    public KeyExchangeReplyMessage()
    {
    }

    public byte[] GetSignatureData()
    {
        return this.signatureData;
    }

    private void SetSignatureData(byte[] value)
    {
        this.signatureData = value;
    }

    public ByteBuffer GetHostKey()
    {
        return ArgumentGuard.CreateBuffer(this.hostKey);
    }

    public byte[] GetHashData()
    {
        return this.hashData;
    }

    private void SetHashData(byte[] value)
    {
        this.hashData = value;
    }

    protected override int GetInitialCapacity()
    {
        // One message number byte plus a 4-byte prefix per blob. Blobs of 10, 20 and 30 bytes give
        // 1+12+60 = 73.
        return base.GetInitialCapacity() + 4 + this.GetSignatureData().Length + 4 + this.hostKey.Length + 4 + this.GetHashData().Length;
    }

    protected override void ReadFields()
    {
        this.SetSignatureData(this.ReadBuffer());
        this.hostKey = this.ReadBuffer();
        this.SetHashData(this.ReadBuffer());
    }

    protected override void WriteFields()
    {
        this.WriteBlob(this.GetSignatureData());
        this.WriteBlob(this.hostKey);
        this.WriteBlob(this.GetHashData());
    }

    internal override void Accept(IMessageVisitor visitor)
    {
        visitor.VisitKeyExchangeReply(this);
    }
}
