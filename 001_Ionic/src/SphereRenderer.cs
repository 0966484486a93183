#nullable enable

using SharpGL;
using SharpGL.SceneGraph;
using SharpGL.SceneGraph.Quadrics;

internal sealed class SphereRenderer : arl
{
    /// <summary>
    /// One sphere is shared by all instances and created on the first draw.
    /// </summary>
    protected static Sphere SharedSphere;

    public SphereRenderer()
    {
    }

    public override void __nf4362bece8bc013850d7faf7(OpenGL gl)
    {
        if (SphereRenderer.SharedSphere == null)
            SphereRenderer.SharedSphere = new Sphere();
        // Because the sphere is shared, its position is overwritten with this instance's tcv on
        // every call, right before drawing.
        SphereRenderer.SharedSphere.xaw.wsg = this.tcv.xbc;
        SphereRenderer.SharedSphere.xaw.wsh = this.tcv.xbd;
        SphereRenderer.SharedSphere.xaw.wsi = this.tcv.xbe;
        SphereRenderer.SharedSphere.__nf36eec69e9e553c65b7deefc(gl, DrawPhase.Render);
    }
}
