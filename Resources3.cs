using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal sealed class Resources3
{
    private static ResourceManager resourceManager;
    private static CultureInfo culture;

    internal Resources3()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        if (Resources3.resourceManager == null)
            Resources3.resourceManager = new ResourceManager("PC_Software.Properties.Resources", typeof(Resources3).Assembly);
        return Resources3.resourceManager;
    }

    internal static CultureInfo GetCulture()
    {
        return Resources3.culture;
    }

    internal static void SetCulture(CultureInfo value)
    {
        Resources3.culture = value;
    }
}
