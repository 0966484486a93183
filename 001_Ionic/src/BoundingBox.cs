#nullable enable

using SharpGL;
using SharpGL.SceneGraph;
using System;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// Axis-aligned box kept as eight corners. Each corner takes the min or max of every point on each
/// of xbc, xbd and xbe, in the pattern shown in FitToVertices.
/// </summary>
internal sealed class BoundingBox : IGLRenderable
{
    public BoundingBox()
    {
    }

    private Vertex _first;
    private Vertex _second;
    private Vertex _third;
    private Vertex _fourth;
    private Vertex _fifth;
    private Vertex _sixth;
    private Vertex _seventh;
    private Vertex _eighth;

    /// <summary>
    /// With fewer than two points the box keeps its previous corners. Otherwise every corner starts
    /// at the first point and is widened one point at a time.
    /// </summary>
    public void FitToVertices(IEnumerable<Vertex> vertices)
    {
        List<Vertex> points = vertices.ToList<Vertex>();
        if (points.Count < 2)
            return;
        this._first = points[0];
        this._second = points[0];
        this._third = points[0];
        this._fourth = points[0];
        this._fifth = points[0];
        this._sixth = points[0];
        this._seventh = points[0];
        this._eighth = points[0];
        for (int index = 1; index < points.Count; ++index)
        {
            // The min/max pattern per corner must match the sign pattern in Inflate and the face
            // groups in the draw method. GetExtents also relies on _second, _third and _fourth
            // differing from _first on a single component each.
            this._first.xbc = Math.Min(this._first.xbc, points[index].xbc);
            this._first.xbd = Math.Min(this._first.xbd, points[index].xbd);
            this._first.xbe = Math.Min(this._first.xbe, points[index].xbe);
            this._second.xbc = Math.Max(this._second.xbc, points[index].xbc);
            this._second.xbd = Math.Min(this._second.xbd, points[index].xbd);
            this._second.xbe = Math.Min(this._second.xbe, points[index].xbe);
            this._third.xbc = Math.Min(this._third.xbc, points[index].xbc);
            this._third.xbd = Math.Max(this._third.xbd, points[index].xbd);
            this._third.xbe = Math.Min(this._third.xbe, points[index].xbe);
            this._fourth.xbc = Math.Min(this._fourth.xbc, points[index].xbc);
            this._fourth.xbd = Math.Min(this._fourth.xbd, points[index].xbd);
            this._fourth.xbe = Math.Max(this._fourth.xbe, points[index].xbe);
            this._fifth.xbc = Math.Max(this._fifth.xbc, points[index].xbc);
            this._fifth.xbd = Math.Max(this._fifth.xbd, points[index].xbd);
            this._fifth.xbe = Math.Min(this._fifth.xbe, points[index].xbe);
            this._sixth.xbc = Math.Max(this._sixth.xbc, points[index].xbc);
            this._sixth.xbd = Math.Min(this._sixth.xbd, points[index].xbd);
            this._sixth.xbe = Math.Max(this._sixth.xbe, points[index].xbe);
            this._seventh.xbc = Math.Min(this._seventh.xbc, points[index].xbc);
            this._seventh.xbd = Math.Max(this._seventh.xbd, points[index].xbd);
            this._seventh.xbe = Math.Max(this._seventh.xbe, points[index].xbe);
            this._eighth.xbc = Math.Max(this._eighth.xbc, points[index].xbc);
            this._eighth.xbd = Math.Max(this._eighth.xbd, points[index].xbd);
            this._eighth.xbe = Math.Max(this._eighth.xbe, points[index].xbe);
        }
    }

    /// <summary>
    /// Gives a cube of side 2 * margin around center. For example, margin 0.5 gives extents 1, 1,
    /// 1.
    /// </summary>
    public void ResetAround(Vertex center, float margin)
    {
        this._first = center;
        this._second = center;
        this._third = center;
        this._fourth = center;
        this._fifth = center;
        this._sixth = center;
        this._seventh = center;
        this._eighth = center;
        this.Inflate(margin);
    }

    /// <summary>
    /// Spans origin to origin + height on xbe, and plus or minus the larger radius on xbc and xbd.
    /// For example, height 2, baseRadius 1 and topRadius 0.5 give extents 2, 2, 2.
    /// </summary>
    public void BuildMarker(Vertex origin, float height, float baseRadius, float topRadius)
    {
        Vertex[] vertexArray = new Vertex[]
        {
            origin,
            origin + new Vertex(0.0f, 0.0f, height),
            origin + new Vertex(baseRadius, baseRadius, 0.0f),
            origin + new Vertex(-baseRadius, -baseRadius, 0.0f),
            origin + new Vertex(0.0f, 0.0f, height) + new Vertex(topRadius, topRadius, 0.0f),
            origin + new Vertex(0.0f, 0.0f, height) + new Vertex(-topRadius, -topRadius, 0.0f)
        };
        this.FitToVertices(vertexArray);
    }

    /// <summary>
    /// A negative amount shrinks the box. Past zero size the corners cross, and GetExtents still
    /// reports positive sizes because it takes absolute values.
    /// </summary>
    public void Inflate(float amount)
    {
        this._first.xbc -= amount;
        this._first.xbd -= amount;
        this._first.xbe -= amount;
        this._second.xbc += amount;
        this._second.xbd -= amount;
        this._second.xbe -= amount;
        this._third.xbc -= amount;
        this._third.xbd += amount;
        this._third.xbe -= amount;
        this._fourth.xbc -= amount;
        this._fourth.xbd -= amount;
        this._fourth.xbe += amount;
        this._fifth.xbc += amount;
        this._fifth.xbd += amount;
        this._fifth.xbe -= amount;
        this._sixth.xbc += amount;
        this._sixth.xbd -= amount;
        this._sixth.xbe += amount;
        this._seventh.xbc -= amount;
        this._seventh.xbd += amount;
        this._seventh.xbe += amount;
        this._eighth.xbc += amount;
        this._eighth.xbd += amount;
        this._eighth.xbe += amount;
    }

    /// <summary>
    /// Each extent is measured between _first and the corner that differs from it on one component
    /// only.
    /// </summary>
    public void GetExtents(out float width, out float height, out float depth)
    {
        width = Math.Abs(this._first.xbc - this._second.xbc);
        height = Math.Abs(this._first.xbd - this._third.xbd);
        depth = Math.Abs(this._first.xbe - this._fourth.xbe);
    }

    public void __nf36eec69e9e553c65b7deefc(OpenGL gl, DrawPhase phase)
    {
        // Attributes are pushed first and popped last, so the disabled states, line width, colour
        // and polygon mode do not leak into later drawing.
        gl.PushAttrib(8205U);
        gl.Disable(2896U);
        gl.Disable(3553U);
        gl.LineWidth(1f);
        gl.Color(1f, 0.2f, 0.2f, 0.6f);
        // Hit testing and normal drawing use different polygon modes.
        gl.PolygonMode(1032U, phase == DrawPhase.HitTest ? 6914U : 6913U);
        gl.Begin(7U);
        // 24 vertices in six groups of four, one group per face: max xbd, min xbd, max xbe, min
        // xbe, min xbc, max xbc. Every group must name corners of a single face.
        gl.Vertex((float[])this._fifth);
        gl.Vertex((float[])this._third);
        gl.Vertex((float[])this._seventh);
        gl.Vertex((float[])this._eighth);
        gl.Vertex((float[])this._sixth);
        gl.Vertex((float[])this._fourth);
        gl.Vertex((float[])this._first);
        gl.Vertex((float[])this._second);
        gl.Vertex((float[])this._eighth);
        gl.Vertex((float[])this._seventh);
        gl.Vertex((float[])this._fourth);
        gl.Vertex((float[])this._sixth);
        gl.Vertex((float[])this._second);
        gl.Vertex((float[])this._first);
        gl.Vertex((float[])this._third);
        gl.Vertex((float[])this._fifth);
        gl.Vertex((float[])this._seventh);
        gl.Vertex((float[])this._third);
        gl.Vertex((float[])this._first);
        gl.Vertex((float[])this._fourth);
        gl.Vertex((float[])this._fifth);
        gl.Vertex((float[])this._eighth);
        gl.Vertex((float[])this._sixth);
        gl.Vertex((float[])this._second);
        gl.End();
        gl.PopAttrib();
    }
}
