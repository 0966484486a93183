using System;

/// <summary>
/// Event data for a message received on a connection. Nothing in the tree raises it; only the type the connection interfaces
/// name is here.
/// </summary>
internal sealed class MessageReceivedEventArgs : EventArgs
{
}
