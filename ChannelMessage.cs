/// <summary>
/// Base of the connection-protocol messages: the body starts with the recipient channel number.
/// </summary>
internal abstract class ChannelMessage : SshMessageBase
{
    private uint channelNumber;

    protected ChannelMessage()
    {
    }

    protected ChannelMessage(uint channelNumber)
    {
        this.channelNumber = channelNumber;
    }

    protected override int GetInitialCapacity()
    {
        // Four bytes for the channel number.
        return base.GetInitialCapacity() + 4;
    }

    protected override void ReadFields()
    {
        channelNumber = ReadUInt32();
    }

    protected override void WriteFields()
    {
        Write(channelNumber);
    }
}
