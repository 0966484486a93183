using System;

/// <summary>
/// Event data for an opened session. Nothing in the tree raises it; only the type the connection interfaces
/// name is here.
/// </summary>
internal sealed class PayloadEventArgs : EventArgs
{
}
