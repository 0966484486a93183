using System.Drawing;

/// <summary>
/// The logo images shown over the waterfall. The art is not in the source, so each is a blank,
/// transparent placeholder of the logo's size.
/// </summary>
internal static class ImageResources
{
	private const int LogoWidth = 240;
	private const int LogoHeight = 60;

	internal static Bitmap GetLogo()
	{
		return new Bitmap(LogoWidth, LogoHeight);
	}

	internal static Bitmap GetLogoDark()
	{
		return new Bitmap(LogoWidth, LogoHeight);
	}

	internal static Bitmap GetLogoLight()
	{
		return new Bitmap(LogoWidth, LogoHeight);
	}
}
