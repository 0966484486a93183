/// <summary>
/// Layout kept by ProjectSettings; nothing reads a member of it.
/// </summary>
internal sealed class LayoutInfo
{
}
