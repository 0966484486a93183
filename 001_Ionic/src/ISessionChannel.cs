/// <summary>
/// The channel an IAsyncSession hands out. The channel engine is not in the tree; no member of it
/// is called.
/// </summary>
internal interface ISessionChannel
{
}
