/// <summary>
/// Message holding a name, a mode, a value and a size; the two strings are kept as UTF-8 bytes and
/// decoded on each get. The text constructor encodes them, and the byte constructor fills the
/// fields by deserializing. ReadFields and WriteFields use the same order (name blob, mode, value
/// blob, size), so changing one requires changing the other.
/// </summary>
internal sealed class NameAndValuePacket : TaskBase
{
    private byte[] m_arrName;
    private byte[] m_arrValue;
    private uint m_nMode;
    private uint m_nSize;

    public NameAndValuePacket(byte[] arrData)
    {
        Deserialize(arrData);
    }

    public NameAndValuePacket(string sName, uint nMode, string sValue, uint nSize)
    {
        SetName(sName);
        SetMode(nMode);
        SetValue(sValue);
        SetSize(nSize);
    }

    public override string DescribeState()
    {
        return ResourceStrings.GetString(23505895);
    }

    public string GetName()
    {
        // Decodes the stored bytes on every call, so the result is a new string each time.
        return BinaryCodec.Utf8.GetString(m_arrName, 0, m_arrName.Length);
    }

    private void SetName(string sName)
    {
        m_arrName = BinaryCodec.Utf8.GetBytes(sName);
    }

    public uint GetMode()
    {
        return m_nMode;
    }

    private void SetMode(uint nMode)
    {
        m_nMode = nMode;
    }

    public string GetValue()
    {
        return BinaryCodec.Utf8.GetString(m_arrValue, 0, m_arrValue.Length);
    }

    private void SetValue(string sValue)
    {
        m_arrValue = BinaryCodec.Utf8.GetBytes(sValue);
    }

    public uint GetSize()
    {
        return m_nSize;
    }

    private void SetSize(uint nSize)
    {
        m_nSize = nSize;
    }

    protected override int GetInitialCapacity()
    {
        // Each blob has a 4-byte length prefix, and mode and size take 4 bytes each: a 3-byte name
        // and a 5-byte value add 4+3+4+4+5+4 = 24.
        return base.GetInitialCapacity() + 4 + m_arrName.Length + 4 + 4 + m_arrValue.Length + 4;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        // Fields must be read in exactly the order WriteFields writes them.
        m_arrName = ReadBuffer();
        SetMode(ReadUInt32());
        m_arrValue = ReadBuffer();
        SetSize(ReadUInt32());
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        WriteBlob(m_arrName);
        Write(GetMode());
        WriteBlob(m_arrValue);
        Write(GetSize());
    }
}
