using System;
using System.Windows.Forms;

internal static class AppLauncher
{
	internal static void Run()
	{
		EmbeddedAssemblyResolver.RegisterResolver();
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
	}
}
