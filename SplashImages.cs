using System.Drawing;

/// <summary>
/// Art of the splash window. The picture is not in the source, so a blank placeholder of the
/// splash's client size stands in for it.
/// </summary>
internal static class SplashImages
{
    private static Bitmap background;

    internal static Bitmap GetBackground()
    {
        if (background == null)
        {
            background = new Bitmap(380, 78);
        }
        return background;
    }
}
