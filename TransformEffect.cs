// ReSharper disable once CheckNamespace

using System.ComponentModel;

using SharpGL;



/// <summary>
/// Draws scene content inside a saved OpenGL matrix. DrawScene pushes the matrix and applies the
/// held transformation, and EndScene pops it, so the two calls must always be paired in that order.
/// </summary>
internal sealed class TransformEffect : ViewItem
{
    private Transformation transform = new Transformation();

    public TransformEffect()
    {
    }

    public override void DrawScene(OpenGL gl, SceneElement context)
    {
        gl.PushMatrix();
        transform.ApplyTransform(gl);
    }

    public override void EndScene(OpenGL gl, SceneElement context)
    {
        gl.PopMatrix();
    }

    [System.ComponentModel.Description("The linear transformation.")]
    [Category("Effect")]
    public Transformation Transform
    {
        get => transform;
        set => transform = value;
    }
}
