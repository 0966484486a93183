/// <summary>
/// An interactive shell stream on a session. It is not in the tree; only the type IServiceFactory
/// names is here.
/// </summary>
internal sealed class RecordEntry
{
}
