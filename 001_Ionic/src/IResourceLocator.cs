/// <summary>
/// An authentication method as the session runs it.
/// </summary>
internal interface IResourceLocator
{
    ResolveState Resolve(IAsyncSession session);
}
