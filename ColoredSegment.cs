#nullable enable

using SharpGL.SceneGraph;

internal sealed class ColoredSegment
{
    public Vertex Start;
    public Vertex End;
    /// <summary>
    /// Alpha is zero, so the segment stays transparent until a colour is assigned.
    /// </summary>
    public GLColor Color = new GLColor(0.0f, 0.0f, 0.0f, 0.0f);
}
