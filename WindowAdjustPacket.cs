/// <summary>
/// Channel message registered under type number 93 that adds one uint, the number of bytes to add,
/// after the base channel fields, which it reads and writes after the base class's own.
/// </summary>
[MessageType("SSH_MSG_CHANNEL_WINDOW_ADJUST", 93)]
internal sealed class WindowAdjustPacket : ChannelMessage
{
    private uint m_nBytesToAdd;

    /// <summary>
    /// Leaves the count at zero until ReadFields fills it from received data.
    /// </summary>
    public WindowAdjustPacket()
    {
    }

    public WindowAdjustPacket(uint nChannel, uint nBytesToAdd) : base(nChannel)
    {
        SetBytesToAdd(nBytesToAdd);
    }

    public uint GetBytesToAdd()
    {
        return m_nBytesToAdd;
    }

    private void SetBytesToAdd(uint nBytesToAdd)
    {
        m_nBytesToAdd = nBytesToAdd;
    }

    protected override int GetInitialCapacity()
    {
        // Reserves 4 bytes for the uint count.
        return base.GetInitialCapacity() + 4;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        SetBytesToAdd(ReadUInt32());
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        Write(GetBytesToAdd());
    }

    internal override void Accept(IMessageVisitor objVisitor)
    {
        objVisitor.Visit(this);
    }
}
