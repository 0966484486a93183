using SharpGL;

/// <summary>
/// Something that changes the current OpenGL matrix when it is applied.
/// </summary>
internal abstract class SceneObject
{
    public abstract void ApplyTransform(OpenGL gl);
}
