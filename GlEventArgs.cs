/*
 * Event data carrying one SharpGL OpenGL instance, set at construction and returned by GetOpenGL.
 */
using System;
using SharpGL;

internal sealed class GlEventArgs : EventArgs
{
    private OpenGL _gl;

    public GlEventArgs(OpenGL gl)
    {
        SetOpenGL(gl);
    }

    public OpenGL GetOpenGL()
    {
        return _gl;
    }

    private void SetOpenGL(OpenGL gl)
    {
        _gl = gl;
    }
}
