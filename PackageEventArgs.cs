using System;

/// <summary>
/// Event data of ISignedPackage's package event (the server's host key). Nothing in the tree raises
/// it; only the type the interface names is here.
/// </summary>
internal sealed class PackageEventArgs : EventArgs
{
}
