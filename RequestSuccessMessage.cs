/*
 * SSH request-success message whose bound port is optional: it is written and counted in the size
 * only when set, and read only when unread bytes remain.
 */
#pragma warning disable 436

[MessageType("SSH_MSG_REQUEST_SUCCESS", 81)]
sealed class RequestSuccessMessage
    : SshMessageBase
{
    private uint? port;

    public RequestSuccessMessage()
    {
    }

    public RequestSuccessMessage(uint boundPort)
    {
        SetPort(boundPort);
    }

    public uint? Port()
    {
        return port;
    }

    private void SetPort(uint? value)
    {
        port = value;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    protected override int GetInitialCapacity()
    {
        int capacity = base.GetInitialCapacity();

        if (Port().HasValue)
        {
            // The port is a 4-byte uint.
            capacity += 4;
        }

        return capacity;
    }

    protected override void ReadFields()
    {
        // An empty body leaves Port null, so a reply with no port data still parses.
        if (IsAtEnd())
        {
            return;
        }

        SetPort(ReadUInt32());
    }

    protected override void WriteFields()
    {
        if (Port().HasValue)
        {
            Write(Port().Value);
        }
    }

    internal override void Accept(IMessageVisitor visitor)
    {
        visitor.VisitRequestSuccess(this);
    }
}
