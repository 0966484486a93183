/// <summary>
/// Message registered under type number 30 that carries a single public-key byte array: WriteFields
/// writes it as a blob, ReadFields reads it back, and GetInitialCapacity reserves 4 length bytes
/// plus the key's size.
/// </summary>
[MessageType("SSH_MSG_KEXDH_INIT", 30)]
internal sealed class KexDhInitPacket : SshMessageBase, IDisconnectMessage
{
    private byte[] m_arrPublicKey;

    public KexDhInitPacket(byte[] publicKey)
    {
        m_arrPublicKey = publicKey;
    }

    public ByteBuffer GetPublicKey()
    {
        return ArgumentGuard.CreateBuffer(m_arrPublicKey);
    }

    protected override int GetInitialCapacity()
    {
        return base.GetInitialCapacity() + 4 + m_arrPublicKey.Length;
    }

    protected override void ReadFields()
    {
        m_arrPublicKey = ReadBuffer();
    }

    protected override void WriteFields()
    {
        WriteBlob(m_arrPublicKey);
    }

    internal override void Accept(IMessageVisitor visitor)
    {
        visitor.Visit(this);
    }
}
