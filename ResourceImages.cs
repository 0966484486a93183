using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;

[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ResourceImages
{
	internal ResourceImages()
	{
	}

	internal static ResourceManager GetResourceManager()
	{
		if (ResourceImages.resourceManager == null)
		{
			ResourceImages.resourceManager = new ResourceManager("ObvaNia.Properties.Resources", typeof(ResourceImages).Assembly);
		}
		return ResourceImages.resourceManager;
	}

	internal static CultureInfo GetResourceCulture()
	{
		return ResourceImages.resourceCulture;
	}

	internal static void SetResourceCulture(CultureInfo value)
	{
		ResourceImages.resourceCulture = value;
	}

	internal static Bitmap GetBitmap1()
	{
		return (Bitmap)ResourceImages.GetResourceManager().GetObject("Active", ResourceImages.resourceCulture);
	}

	internal static Bitmap GetBitmap2()
	{
		return (Bitmap)ResourceImages.GetResourceManager().GetObject("Add64", ResourceImages.resourceCulture);
	}

	internal static Bitmap GetBitmap3()
	{
		return (Bitmap)ResourceImages.GetResourceManager().GetObject("Add32", ResourceImages.resourceCulture);
	}

	internal static Bitmap GetBitmap4()
	{
		return (Bitmap)ResourceImages.GetResourceManager().GetObject("Add24", ResourceImages.resourceCulture);
	}

	internal static Bitmap GetBitmap5()
	{
		return (Bitmap)ResourceImages.GetResourceManager().GetObject("Add16", ResourceImages.resourceCulture);
	}

	internal static UnmanagedMemoryStream GetStreamResource()
	{
		return ResourceImages.GetResourceManager().GetStream("coolColors", ResourceImages.resourceCulture);
	}

	internal static Bitmap GetBitmap6()
	{
		return (Bitmap)ResourceImages.GetResourceManager().GetObject("drawline", ResourceImages.resourceCulture);
	}

	internal static Bitmap GetBitmap7()
	{
		return (Bitmap)ResourceImages.GetResourceManager().GetObject("InactiveTime", ResourceImages.resourceCulture);
	}

	private static ResourceManager resourceManager;

	private static CultureInfo resourceCulture;
}
