/*
 * Design-time collection editor that restricts newly added items to cylinder, disk and sphere
 * quadrics.
 */
using System;
using System.ComponentModel.Design;
using SharpGL.SceneGraph.Quadrics;

internal sealed class ShapeCollectionEditor : CollectionEditor
{
    public ShapeCollectionEditor(Type type) : base(type)
    {
    }

    protected override Type[] CreateNewItemTypes()
    {
        // Only these three types are offered when adding an item through the editor.
        return new Type[] { typeof(Cylinder), typeof(Disk), typeof(Sphere) };
    }
}
