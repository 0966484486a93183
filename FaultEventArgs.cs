using System;

/// <summary>
/// Event data for a connection fault. Nothing in the tree raises it; only the type the connection interfaces
/// name is here.
/// </summary>
internal sealed class FaultEventArgs : EventArgs
{
}
