/// <summary>
/// A global request: the request name, then the want-reply flag. Subclasses append the fields of
/// their request.
/// </summary>
[MessageType("SSH_MSG_GLOBAL_REQUEST", 80)]
internal class GlobalRequestMessage : SshMessageBase
{
    private byte[] requestName;
    private bool wantReply;

    public GlobalRequestMessage()
    {
    }

    protected GlobalRequestMessage(byte[] requestName, bool wantReply)
    {
        this.requestName = requestName;
        this.wantReply = wantReply;
    }

    protected override int GetInitialCapacity()
    {
        // A 4-byte length before the name, and one byte for the flag.
        return base.GetInitialCapacity() + 4 + requestName.Length + 1;
    }

    protected override void ReadFields()
    {
        requestName = ReadBuffer();
        wantReply = ReadBool();
    }

    protected override void WriteFields()
    {
        WriteBlob(requestName);
        Write(wantReply);
    }

    internal override void Accept(IMessageVisitor visitor)
    {
        visitor.Visit(this);
    }
}
