/// <summary>
/// The flags a file is opened with on the remote side. No flag is named in the tree.
/// </summary>
[System.Flags]
internal enum ReadOptions : uint
{
}
