internal sealed partial class SurfaceView
{
	/// <summary>
	/// Where the waterfall is seen from. The main window names two of the modes by their use:
	/// Standard is the Perspective view (the one a new view starts in) and Compact is the Flat
	/// view.
	/// </summary>
	public enum ViewMode
	{
		Perspective,
		Side,
		Top,
		Flat,
		Standard = Perspective,
		Compact = Flat
	}
}
