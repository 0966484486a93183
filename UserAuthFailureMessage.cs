using System;

/// <summary>
/// The server's answer to a failed or partly successful authentication: the methods that may
/// continue, then whether this one partly succeeded.
/// </summary>
[MessageType("SSH_MSG_USERAUTH_FAILURE", 51)]
internal sealed class UserAuthFailureMessage : SshMessageBase
{
    private string[] allowedMethods;
    private bool partialSuccess;

    public UserAuthFailureMessage()
    {
    }

    public string[] GetAllowedMethods()
    {
        return allowedMethods;
    }

    public bool IsPartialSuccess()
    {
        return partialSuccess;
    }

    protected override void ReadFields()
    {
        allowedMethods = ReadStringArray();
        partialSuccess = ReadBool();
    }

    /// <summary>
    /// Only the server sends this message.
    /// </summary>
    protected override void WriteFields()
    {
        throw new NotSupportedException();
    }

    internal override void Accept(IMessageVisitor visitor)
    {
        visitor.Visit(this);
    }
}
