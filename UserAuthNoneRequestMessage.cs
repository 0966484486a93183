using System;

/// <summary>
/// Authentication request with the "none" method (RFC 4252, 5.2): user name, service name, method
/// name.
/// </summary>
[MessageType("SSH_MSG_USERAUTH_REQUEST", 50)]
internal sealed class UserAuthNoneRequestMessage : SshMessageBase
{
    private readonly byte[] userName;
    private readonly byte[] serviceName;
    private readonly byte[] methodName = Ascii.GetBytes("none");

    public UserAuthNoneRequestMessage(SshServiceType service, string userName)
    {
        this.userName = Utf8.GetBytes(userName);
        this.serviceName = ArgumentGuard.EncodeServiceName(service);
    }

    protected override int GetInitialCapacity()
    {
        return base.GetInitialCapacity() + 4 + userName.Length + 4 + serviceName.Length + 4 + methodName.Length;
    }

    /// <summary>
    /// Only the client sends this message.
    /// </summary>
    protected override void ReadFields()
    {
        throw new NotSupportedException();
    }

    protected override void WriteFields()
    {
        WriteBlob(userName);
        WriteBlob(serviceName);
        WriteBlob(methodName);
    }

    internal override void Accept(IMessageVisitor visitor)
    {
        visitor.Visit(this);
    }
}
