/// <summary>
/// Makes the sockets a session connects over. It is not in the tree; only the type IServiceFactory
/// names is here.
/// </summary>
internal interface TransportChannel
{
}
