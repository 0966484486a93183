using SharpGL;

/// <summary>
/// A scene element that moves everything drawn under it: the scene pushes its transformation
/// before the element and its children are drawn, and pops it afterwards.
/// </summary>
internal interface TransformNode
{
    void PushTransform(OpenGL gl);

    void PopTransform(OpenGL gl);
}
