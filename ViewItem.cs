/// <summary>
/// Abstract base for items drawn in a SharpGL OpenGL scene. Subclasses implement DrawScene and
/// EndScene, and each item starts labelled "texture" and enabled.
/// </summary>
internal abstract class ViewItem
{
    public abstract void DrawScene(SharpGL.OpenGL gl, SceneElement context);

    public abstract void EndScene(SharpGL.OpenGL gl, SceneElement context);

    public ViewItem()
    {
        this.SetLabel("texture");
        this.SetEnabled(true);
    }


    private string label;
    private bool enabled;

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }

    public bool IsEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }
}
