#nullable enable

using SharpGL;
using SharpGL.SceneGraph;
using SharpGL.SceneGraph.Quadrics;

internal sealed class SphereRenderer : PositionedRenderer
{
    /// <summary>
    /// One sphere is shared by all instances and created on the first draw.
    /// </summary>
    protected static Sphere SharedSphere;

    public SphereRenderer()
    {
    }

    public override void Draw(OpenGL gl)
    {
        if (SphereRenderer.SharedSphere == null)
            SphereRenderer.SharedSphere = new Sphere();
        // Because the sphere is shared, its position is overwritten with this instance's Position on
        // every call, right before drawing.
        SphereRenderer.SharedSphere.Transformation.TranslateX = this.Position.X;
        SphereRenderer.SharedSphere.Transformation.TranslateY = this.Position.Y;
        SphereRenderer.SharedSphere.Transformation.TranslateZ = this.Position.Z;
        SphereRenderer.SharedSphere.Render(gl, DrawPhase.Render);
    }
}
