using System;

/// <summary>
/// The "publickey" authentication method: a user name and the key files to try. The session
/// exchange that runs it is not in the tree, so resolving it is not supported here.
/// </summary>
internal sealed class ItemGroup : NamedPacket
{
    private readonly Parameter[] keyFiles;

    public ItemGroup(string userName, params Parameter[] keyFiles)
        : base(userName)
    {
        this.keyFiles = keyFiles;
    }

    public override string GetDisplayName()
    {
        return "publickey";
    }

    public override ResolveState Resolve(IMessageVisitor visitor)
    {
        throw new NotSupportedException();
    }
}
