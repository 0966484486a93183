/// <summary>
/// Kind of a NextByteCursor; the cursor only keeps its default.
/// </summary>
internal enum CursorKind
{
}
