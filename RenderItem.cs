#nullable enable

using SharpGL.SceneGraph;

internal sealed class RenderItem
{
    /// <summary>
    /// Tint and Segment are never null on a new item.
    /// </summary>
    public GLColor Tint = new GLColor();
    public ColoredSegment Segment = new ColoredSegment();

    public int SourceIndex;
    public int TargetIndex;
    public Vertex Position;
}
