/// <summary>
/// Processes one CaptureFileBase packet within the given IAsyncSession context.
/// </summary>
internal interface IPacketHandler
{
    void HandlePacket(CaptureFileBase packet, IAsyncSession context);
}
