using SharpGL;
using SharpGL.SceneGraph;

/// <summary>
/// Something drawn at one position in the scene.
/// </summary>
internal abstract class PositionedRenderer
{
    /// <summary>
    /// Starts at the origin.
    /// </summary>
    protected Vertex Position = new Vertex();

    public abstract void Draw(OpenGL gl);
}
