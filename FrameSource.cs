using System;

/// <summary>
/// The "password" authentication method: a user name and the password's bytes. The session
/// exchange that runs it is not in the tree, so resolving it is not supported here.
/// </summary>
internal sealed class FrameSource : NamedPacket
{
    private readonly byte[] password;
    private EventHandler<FrameEventArgs> passwordExpired;

    public FrameSource(string userName, byte[] password)
        : base(userName)
    {
        this.password = password;
    }

    public override string GetDisplayName()
    {
        return "password";
    }

    /// <summary>
    /// Adds a handler for an expired password.
    /// </summary>
    public void AddPasswordExpiredHandler(EventHandler<FrameEventArgs> handler)
    {
        passwordExpired += handler;
    }

    public override ResolveState Resolve(IMessageVisitor visitor)
    {
        throw new NotSupportedException();
    }
}
