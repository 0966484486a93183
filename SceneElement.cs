using System.Collections.Generic;

/// <summary>
/// An element of the scene tree. It can be hidden, holds its child elements, and holds the effects
/// that are applied before and after it is drawn.
/// </summary>
internal class SceneElement
{
    private readonly List<SceneElement> children = new List<SceneElement>();
    private readonly List<ViewItem> components = new List<ViewItem>();

    public SceneElement()
    {
        this.IsVisible = true;
    }

    public string Name { get; set; }

    public bool IsVisible { get; set; }

    public List<SceneElement> GetChildren()
    {
        return this.children;
    }

    public List<ViewItem> GetComponents()
    {
        return this.components;
    }
}
