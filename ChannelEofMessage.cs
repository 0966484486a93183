using System;

/// <summary>
/// SSH_MSG_CHANNEL_EOF (96). The session that reads and handles it is not in the tree: only the shape that
/// the message registry and the session interface name is here, and its fields are not read or
/// written.
/// </summary>
[MessageType("SSH_MSG_CHANNEL_EOF", 96)]
internal sealed class ChannelEofMessage : SshMessageBase
{
    protected override void ReadFields()
    {
        throw new NotSupportedException();
    }

    protected override void WriteFields()
    {
        throw new NotSupportedException();
    }

    internal override void Accept(IMessageVisitor visitor)
    {
        throw new NotSupportedException();
    }
}
