using System;

/// <summary>
/// The "keyboard-interactive" authentication method for a user name. The session exchange that
/// runs it and raises its prompts is not in the tree, so resolving it is not supported here.
/// </summary>
internal sealed class ChildItem : NamedPacket
{
    private EventHandler<DetailedEventArgs> changed;

    public ChildItem(string userName)
        : base(userName)
    {
    }

    public override string GetDisplayName()
    {
        return "keyboard-interactive";
    }

    /// <summary>
    /// Adds a handler for the server's prompts.
    /// </summary>
    public void AddChanged(EventHandler<DetailedEventArgs> handler)
    {
        changed += handler;
    }

    public override ResolveState Resolve(IMessageVisitor visitor)
    {
        throw new NotSupportedException();
    }
}
