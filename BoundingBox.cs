#nullable enable

using SharpGL;
using SharpGL.SceneGraph;
using System;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// Axis-aligned box kept as eight corners. Each corner takes the min or max of every point on each
/// of X, Y and Z, in the pattern shown in FitToVertices.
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
            this._first.X = Math.Min(this._first.X, points[index].X);
            this._first.Y = Math.Min(this._first.Y, points[index].Y);
            this._first.Z = Math.Min(this._first.Z, points[index].Z);
            this._second.X = Math.Max(this._second.X, points[index].X);
            this._second.Y = Math.Min(this._second.Y, points[index].Y);
            this._second.Z = Math.Min(this._second.Z, points[index].Z);
            this._third.X = Math.Min(this._third.X, points[index].X);
            this._third.Y = Math.Max(this._third.Y, points[index].Y);
            this._third.Z = Math.Min(this._third.Z, points[index].Z);
            this._fourth.X = Math.Min(this._fourth.X, points[index].X);
            this._fourth.Y = Math.Min(this._fourth.Y, points[index].Y);
            this._fourth.Z = Math.Max(this._fourth.Z, points[index].Z);
            this._fifth.X = Math.Max(this._fifth.X, points[index].X);
            this._fifth.Y = Math.Max(this._fifth.Y, points[index].Y);
            this._fifth.Z = Math.Min(this._fifth.Z, points[index].Z);
            this._sixth.X = Math.Max(this._sixth.X, points[index].X);
            this._sixth.Y = Math.Min(this._sixth.Y, points[index].Y);
            this._sixth.Z = Math.Max(this._sixth.Z, points[index].Z);
            this._seventh.X = Math.Min(this._seventh.X, points[index].X);
            this._seventh.Y = Math.Max(this._seventh.Y, points[index].Y);
            this._seventh.Z = Math.Max(this._seventh.Z, points[index].Z);
            this._eighth.X = Math.Max(this._eighth.X, points[index].X);
            this._eighth.Y = Math.Max(this._eighth.Y, points[index].Y);
            this._eighth.Z = Math.Max(this._eighth.Z, points[index].Z);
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
    /// Spans origin to origin + height on Z, and plus or minus the larger radius on X and Y.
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
        this._first.X -= amount;
        this._first.Y -= amount;
        this._first.Z -= amount;
        this._second.X += amount;
        this._second.Y -= amount;
        this._second.Z -= amount;
        this._third.X -= amount;
        this._third.Y += amount;
        this._third.Z -= amount;
        this._fourth.X -= amount;
        this._fourth.Y -= amount;
        this._fourth.Z += amount;
        this._fifth.X += amount;
        this._fifth.Y += amount;
        this._fifth.Z -= amount;
        this._sixth.X += amount;
        this._sixth.Y -= amount;
        this._sixth.Z += amount;
        this._seventh.X -= amount;
        this._seventh.Y += amount;
        this._seventh.Z += amount;
        this._eighth.X += amount;
        this._eighth.Y += amount;
        this._eighth.Z += amount;
    }

    /// <summary>
    /// Each extent is measured between _first and the corner that differs from it on one component
    /// only.
    /// </summary>
    public void GetExtents(out float width, out float height, out float depth)
    {
        width = Math.Abs(this._first.X - this._second.X);
        height = Math.Abs(this._first.Y - this._third.Y);
        depth = Math.Abs(this._first.Z - this._fourth.Z);
    }

    public void Render(OpenGL gl, DrawPhase phase)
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
        // 24 vertices in six groups of four, one group per face: max Y, min Y, max Z, min
        // Z, min X, max X. Every group must name corners of a single face.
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
