// Stand-in for the toggle-switch library's renderer base (the library is not served).
using System.Drawing;

/// <summary>
/// Paints an AlignmentKinds switch in four parts: background, the field left of the button (shown
/// when checked), the field right of it, and the button itself.
/// </summary>
public abstract class RendererBase
{
	internal AlignmentKinds owner;

	/// <summary>
	/// The switch this renderer paints, set by AlignmentKinds.ApplyRenderer.
	/// </summary>
	public AlignmentKinds GetOwner()
	{
		return owner;
	}

	public abstract void DrawBackground(Graphics graphics, Rectangle bounds);

	/// <summary>
	/// bounds runs from the left edge to the button; width is the field's full width.
	/// </summary>
	public abstract void DrawLeftSide(Graphics graphics, Rectangle bounds, int width);

	/// <summary>
	/// bounds runs from the button to the right edge; width is the field's full width.
	/// </summary>
	public abstract void DrawRightSide(Graphics graphics, Rectangle bounds, int width);

	public abstract void DrawContent(Graphics graphics, Rectangle bounds);

	/// <summary>
	/// The width of the button.
	/// </summary>
	public abstract int GetKnobDiameter();

	public abstract Rectangle GetDefaultBounds();

	public abstract Rectangle GetBoundsForWidth(int width);
}
