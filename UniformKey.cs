/// <summary>
/// Key of the mode values passed to IConnectionState.TryTransfer. No values are named in the tree.
/// </summary>
internal enum UniformKey : byte
{
}
