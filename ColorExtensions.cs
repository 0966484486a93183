/// <summary>
/// Converts a color to gray with weighted channels (0.299 R, 0.587 G, 0.114 B), so pure red gives
/// 76. Transparent comes back unchanged, and every other result is fully opaque.
/// </summary>
internal static class ColorExtensions
{
	public static System.Drawing.Color ToGrayscale( this System.Drawing.Color color )
	{
		bool isTransparent = color.Equals( System.Drawing.Color.Transparent );
		System.Drawing.Color result;

		if ( !isTransparent )
		{
			int gray = (int)( color.R * 0.299 + color.G * 0.587 + color.B * 0.114 );
			result = System.Drawing.Color.FromArgb( gray, gray, gray );
		}
		else
		{
			result = color;
		}
		return result;
	}
}
