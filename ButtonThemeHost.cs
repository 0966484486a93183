/// <summary>
/// Scene element that stores one SceneView through a plain getter and setter, and names itself from
/// a resource string.
/// </summary>
internal sealed class ButtonThemeHost : SceneElement
{
    private SceneView mTheme;

    public ButtonThemeHost()
    {
        Name = ResourceStrings.GetString(23511673);
    }

    public SceneView GetTheme()
    {
        return mTheme;
    }

    public void SetTheme(SceneView theme)
    {
        mTheme = theme;
    }
}
