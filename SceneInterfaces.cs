using System;
using SharpGL;
using SharpGL.SceneGraph.Assets;
using ZedGraph;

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

// A copy of ZedGraph's IPointList: the package's interface is built in its place (ChartAliases.cs).
#if ZEDGRAPH_COPY
/// <summary>
/// Public, unlike the other contracts here; through ICloneable, implementers must also provide
/// Clone.
/// </summary>
public interface IPointList : ICloneable
{
    ZedGraph.PointPair this[int index] { get; }
    int Count { get; }
}
#endif
