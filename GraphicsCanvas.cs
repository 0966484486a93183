using System;
using System.Drawing;

/// <summary>
/// Event data for a drawing pass of an OpenGL control: the GDI+ surface of the paint being done.
/// </summary>
internal sealed class GraphicsCanvas : EventArgs
{
	private readonly Graphics graphics;

	public GraphicsCanvas(Graphics graphics)
	{
		this.graphics = graphics;
	}
}
