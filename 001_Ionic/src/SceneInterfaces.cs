using System;
using SharpGL;
using SharpGL.SceneGraph.Assets;

internal interface IMaterialHolder
{
    Material GetMaterial();
    void SetMaterial(Material material);
}

internal interface IGLComponent
{
    void Attach(OpenGL gl);
    void Detach(OpenGL gl);
    bool IsReady();
}

internal interface IGLRenderable
{
    void Render(OpenGL gl, DrawPhase phase);
}

internal interface IGLSceneElement
{
    void Load(OpenGL gl);
    void Unload(OpenGL gl);
    void Draw(OpenGL gl);
}

// PointList, the point list contract of the charts, is ZedGraph's IPointList under the tree's
// name (see ChartAliases.cs); it was declared here as a copy of it.
