using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;


[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
internal sealed class Resources2
{
	private static ResourceManager resourceMan;

	private static CultureInfo resourceCulture;

	internal static ResourceManager GetResourceManager()
	{
		if (resourceMan == null)
		{
			resourceMan = new ResourceManager(ResourceStrings.GetString(23344935), typeof(Resources2).Assembly);
		}
		return resourceMan;
	}

	internal static CultureInfo GetResourceCulture()
	{
		return resourceCulture;
	}

	internal static void SetResourceCulture(CultureInfo culture)
	{
		resourceCulture = culture;
	}

	internal static Bitmap GetBitmapResource1()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344940), resourceCulture);
	}

	internal static Bitmap GetBitmapResource2()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344897), resourceCulture);
	}

	internal static Bitmap GetBitmapResource3()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344357), resourceCulture);
	}

	internal static Bitmap GetBitmapResource4()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344350), resourceCulture);
	}

	internal static Bitmap GetBitmapResource5()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344306), resourceCulture);
	}

	internal static Bitmap GetBitmapResource6()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344277), resourceCulture);
	}

	internal static Bitmap GetBitmapResource7()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344269), resourceCulture);
	}

	internal static Bitmap GetBitmapResource8()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344225), resourceCulture);
	}

	internal static Bitmap GetBitmapResource9()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344197), resourceCulture);
	}

	internal static Bitmap GetBitmapResource10()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344184), resourceCulture);
	}

	internal static Bitmap GetBitmapResource11()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344145), resourceCulture);
	}

	internal static Bitmap GetBitmapResource12()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344628), resourceCulture);
	}

	internal static Bitmap GetBitmapResource13()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344598), resourceCulture);
	}

	internal static Bitmap GetBitmapResource14()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344563), resourceCulture);
	}

	internal static Bitmap GetBitmapResource15()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344553), resourceCulture);
	}

	internal static Bitmap GetBitmapResource16()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344514), resourceCulture);
	}

	internal static Bitmap GetBitmapResource17()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344486), resourceCulture);
	}

	internal static Bitmap GetBitmapResource18()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344473), resourceCulture);
	}

	internal static Bitmap GetBitmapResource19()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344442), resourceCulture);
	}

	internal static Bitmap GetBitmapResource20()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344410), resourceCulture);
	}

	internal static Bitmap GetBitmapResource21()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343859), resourceCulture);
	}

	internal static Bitmap GetBitmapResource22()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343828), resourceCulture);
	}

	internal static Bitmap GetBitmapResource23()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343796), resourceCulture);
	}

	internal static Bitmap GetBitmapResource24()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343787), resourceCulture);
	}

	internal static string GetStringResource1()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343758), resourceCulture);
	}

	internal static string GetStringResource2()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343720), resourceCulture);
	}

	internal static string GetStringResource3()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343689), resourceCulture);
	}

	internal static string GetStringResource4()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343632), resourceCulture);
	}

	internal static Bitmap GetBitmapResource25()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344126), resourceCulture);
	}

	internal static Bitmap GetBitmapResource26()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344086), resourceCulture);
	}

	internal static Bitmap GetBitmapResource27()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344078), resourceCulture);
	}

	internal static Bitmap GetBitmapResource28()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23344021), resourceCulture);
	}

	internal static Bitmap GetBitmapResource29()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343997), resourceCulture);
	}

	internal static Bitmap GetBitmapResource30()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343976), resourceCulture);
	}

	internal static Bitmap GetBitmapResource31()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343938), resourceCulture);
	}

	internal static Bitmap GetBitmapResource32()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343932), resourceCulture);
	}

	internal static Bitmap GetBitmapResource33()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343901), resourceCulture);
	}

	internal static Bitmap GetBitmapResource34()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343882), resourceCulture);
	}

	internal static Bitmap GetBitmapResource35()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343335), resourceCulture);
	}

	internal static Bitmap GetBitmapResource36()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343327), resourceCulture);
	}

	internal static Bitmap GetBitmapResource37()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343282), resourceCulture);
	}

	internal static Bitmap GetBitmapResource38()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343273), resourceCulture);
	}

	internal static Bitmap GetBitmapResource39()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343233), resourceCulture);
	}

	internal static Bitmap GetBitmapResource40()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343226), resourceCulture);
	}

	internal static Icon GetIcon()
	{
		return (Icon)GetResourceManager().GetObject(ResourceStrings.GetString(23343187), resourceCulture);
	}

	internal static string GetStringResource5()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343172), resourceCulture);
	}

	internal static string GetStringResource6()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343141), resourceCulture);
	}

	internal static string GetStringResource7()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343116), resourceCulture);
	}

	internal static string GetStringResource8()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343571), resourceCulture);
	}

	internal static string GetStringResource9()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343539), resourceCulture);
	}

	internal static string GetStringResource10()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343508), resourceCulture);
	}

	internal static string GetStringResource11()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343474), resourceCulture);
	}

	internal static string GetStringResource12()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343449), resourceCulture);
	}

	internal static string GetStringResource13()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343393), resourceCulture);
	}

	internal static string GetStringResource14()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23343374), resourceCulture);
	}

	internal static string GetStringResource15()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23342826), resourceCulture);
	}

	internal static string GetStringResource16()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23342796), resourceCulture);
	}

	internal static string GetStringResource17()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23342755), resourceCulture);
	}

	internal static string GetStringResource18()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23342722), resourceCulture);
	}

	internal static string GetStringResource19()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23342694), resourceCulture);
	}

	internal static string GetStringResource20()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23342658), resourceCulture);
	}

	internal static string GetStringResource21()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23342637), resourceCulture);
	}

	internal static string GetStringResource22()
	{
		return GetResourceManager().GetString(ResourceStrings.GetString(23342600), resourceCulture);
	}

	internal static Bitmap GetBitmapResource41()
	{
		return (Bitmap)GetResourceManager().GetObject(ResourceStrings.GetString(23343059), resourceCulture);
	}

	internal Resources2()
	{
	}
}
