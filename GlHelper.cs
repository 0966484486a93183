using SharpGL;

/// <summary>
/// One OpenGL display list: its name is made by Create, filled between NewList and EndList, drawn
/// by Call and released by Delete.
/// </summary>
internal sealed class GlHelper
{
    /// <summary>
    /// How the commands given between NewList and EndList are treated.
    /// </summary>
    public enum GlState : uint
    {
        Compile = OpenGL.GL_COMPILE,
        CompileAndExecute = OpenGL.GL_COMPILE_AND_EXECUTE
    }

    private uint listName;

    public void Create(OpenGL gl)
    {
        this.listName = gl.GenLists(1);
    }

    public void NewList(OpenGL gl, GlState state)
    {
        gl.NewList(this.listName, (uint)state);
    }

    public void EndList(OpenGL gl)
    {
        gl.EndList();
    }

    public void Call(OpenGL gl)
    {
        gl.CallList(this.listName);
    }

    public void Delete(OpenGL gl)
    {
        gl.DeleteLists(this.listName, 1);
        this.listName = 0;
    }
}
