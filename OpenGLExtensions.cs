/*
 * Extension methods on SharpGL's OpenGL object that read or feed fixed-function state. The readers
 * query the current context's matrices and viewport at call time, so results follow whatever
 * transforms are active; matrices come back as 4x4 Matrix2 values built from OpenGL's column-major
 * order.
 */
using System.Reflection.Emit;
using System.Security.AccessControl;
using System.Drawing;
using System.Data;
using System.Runtime.InteropServices;
using SharpGL;

static class OpenGLExtensions
{
    public static void SetColor(this OpenGL gl, SharpGL.SceneGraph.GLColor color)
    {
        gl.Color(color.R, color.G, color.B, color.A);
    }
    public static SharpGL.SceneGraph.Vertex ProjectVertex(this OpenGL gl, SharpGL.SceneGraph.Vertex vertex)
    {
        double[] projection = new double[16];
        double[] modelView = new double[16];
        int[] viewport = new int[4];

        gl.GetDouble(OpenGL.GL_PROJECTION_MATRIX, projection);
        gl.GetDouble(OpenGL.GL_MODELVIEW_MATRIX, modelView);
        gl.GetInteger(OpenGL.GL_VIEWPORT, viewport);

        double[] resultx = new double[1];
        double[] resulty = new double[1];
        double[] resultz = new double[1];
        // Maps the object-space vertex through model-view and projection, then the viewport,
        // giving window x, y and depth z in the one-element output arrays.
        gl.Project(vertex.X, vertex.Y, (double)vertex.Z, modelView, projection, viewport, resultx, resulty, resultz);
        return new SharpGL.SceneGraph.Vertex((float)resultx[0], (float)resulty[0], (float)resultz[0]);
    }

    public static Matrix2 GetModelViewMatrix(this OpenGL gl)
    {
        double[] values = new double[16];
        gl.GetDouble(OpenGL.GL_MODELVIEW_MATRIX, values);
        // OpenGL returns the 16 values column by column, so they are read as column-major into a
        // 4x4 matrix.
        return Matrix2.FromColumnMajor(values, 4, 4);
    }

    public static Matrix2 GetProjectionMatrix(this OpenGL gl)
    {
        double[] values = new double[16];
        gl.GetDouble(OpenGL.GL_PROJECTION_MATRIX, values);
        return Matrix2.FromColumnMajor(values, 4, 4);
    }

    public static Matrix2 GetTextureMatrix(this OpenGL gl)
    {
        double[] values = new double[16];
        gl.GetDouble(OpenGL.GL_TEXTURE_MATRIX, values);
        return Matrix2.FromColumnMajor(values, 4, 4);
    }

    public static void SetVertexPointer(this OpenGL gl, int size, uint type, int stride, SharpGL.SceneGraph.Vertex[] vertices)
    {
        // Pins the array so its address stays fixed while VertexPointer receives it; the pin is
        // released right after the call.
        GCHandle handle = GCHandle.Alloc(vertices, GCHandleType.Pinned);
        gl.VertexPointer(size, type, stride, handle.AddrOfPinnedObject());
        handle.Free();
    }
}
