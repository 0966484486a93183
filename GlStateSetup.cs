using System.Windows.Forms;
using SharpGL;

/// <summary>
/// Helper class to set up the OpenGL rendering state
/// </summary>
internal sealed class GlStateSetup
{
    static public void ConfigureGl(OpenGL GL)
    {
        GL.Enable(OpenGL.GL_DEPTH_TEST);
        GL.Enable(OpenGL.GL_NORMALIZE);
        GL.Enable(OpenGL.GL_LIGHTING);
        GL.Enable(OpenGL.GL_TEXTURE_2D);
        GL.ShadeModel(OpenGL.GL_SMOOTH);                // Enable Smooth Shading
        GL.LightModel(OpenGL.GL_LIGHT_MODEL_TWO_SIDE, 1f);
        GL.Enable(OpenGL.GL_BLEND);                  // Enable Alpha Blending
        // A fragment with alpha 0.25 adds 25% of its colour over 75% of the colour already drawn.
        GL.BlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
    }
}
