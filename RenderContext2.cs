using System.Collections.Generic;

/// <summary>
/// An element of the scene tree. It can be hidden, holds its child elements, and holds the effects
/// that are applied before and after it is drawn.
/// </summary>
internal class RenderContext2
{
    private readonly List<RenderContext2> children = new List<RenderContext2>();
    private readonly List<ViewItem> components = new List<ViewItem>();

    public RenderContext2()
    {
        this.IsVisible = true;
    }

    public string Name { get; set; }

    public bool IsVisible { get; set; }

    public List<RenderContext2> GetChildren()
    {
        return this.children;
    }

    public List<ViewItem> GetComponents()
    {
        return this.components;
    }
}
