/*
 * Draws a grid of gray lines in the z = 0 plane during the main draw phase, compiling it into a
 * display list on first use and replaying that list afterwards.
 */
using System.Xml.Serialization;
using SharpGL;

/// <summary>
/// Draws a 20x20 reference grid in the 3D view, cached in a display list
/// </summary>
internal sealed class GridLayer : SceneElement, IGLRenderable
{
    [XmlIgnore]
    private GlHelper displayList;

    public GridLayer()
    {
        Name = ResourceStrings.GetString(23526629);
    }

    /// <summary>
    /// The first main-phase call builds the list in compile-and-execute mode, so the grid is drawn
    /// on that frame too; later calls only replay it.
    /// </summary>
    public void Render(OpenGL gl, DrawPhase phase)
    {
        if (phase != DrawPhase.Main)
        {
            return;
        }

        if (displayList == null)
        {
            BuildDisplayList(gl);
            return;
        }

        displayList.Call(gl);
    }

    private void BuildDisplayList(OpenGL gl)
    {
        displayList = new GlHelper();
        displayList.Create(gl);
        displayList.NewList(gl, GlHelper.GlState.CompileAndExecute);

        gl.PushAttrib(OpenGL.GL_ENABLE_BIT | OpenGL.GL_LINE_BIT | OpenGL.GL_CURRENT_BIT);
        gl.Disable(OpenGL.GL_LIGHTING);
        gl.Disable(OpenGL.GL_TEXTURE_2D);
        gl.LineWidth(1f);
        gl.Begin(OpenGL.GL_LINES);
        // Draws 21 lines in each direction from -10 to 10; the lines at -10, 0 and 10 use the
        // brighter 0.3 shade.
        for (int i = -10; i <= 10; i++)
        {
            float shade = i % 10 == 0 ? 0.3f : 0.15f;
            gl.Color(shade, shade, shade);
            gl.Vertex(i, -10, 0);
            gl.Vertex(i, 10, 0);
            gl.Vertex(-10, i, 0);
            gl.Vertex(10, i, 0);
        }
        gl.End();
        gl.PopAttrib();

        displayList.EndList(gl);
    }
}
