using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal sealed class ImageResources2
{
    private static ResourceManager resourceManager;
    private static CultureInfo resourceCulture;

    internal ImageResources2()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        if (resourceManager == null)
        {
            resourceManager = new ResourceManager(ResourceStrings.GetString(23384495), typeof(ImageResources2).Assembly);
        }
        return resourceManager;
    }

    internal static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo value)
    {
        resourceCulture = value;
    }

    internal static Bitmap GetBitmap01()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23384468), resourceCulture);
    }

    internal static Bitmap GetBitmap02()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23384462), resourceCulture);
    }

    internal static Bitmap GetBitmap03()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23384441), resourceCulture);
    }

    internal static Bitmap GetBitmap04()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23384426), resourceCulture);
    }

    internal static Bitmap GetBitmap05()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23384411), resourceCulture);
    }

    internal static Bitmap GetBitmap06()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23384375), resourceCulture);
    }

    internal static Bitmap GetBitmap07()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23384355), resourceCulture);
    }

    internal static Bitmap GetBitmap08()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23384351), resourceCulture);
    }

    internal static Bitmap GetBitmap09()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23384331), resourceCulture);
    }

    internal static Bitmap GetBitmap10()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23383780), resourceCulture);
    }

    internal static Bitmap GetBitmap11()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23383774), resourceCulture);
    }

    internal static Bitmap GetBitmap12()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23383734), resourceCulture);
    }

    internal static Bitmap GetBitmap13()
    {
        return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23383724), resourceCulture);
    }
}
