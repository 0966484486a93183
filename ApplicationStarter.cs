/*
 * Process entry point, run on an STA thread, handing startup to AppLauncher.Run.
 */
using System;

internal static class ApplicationStarter
{
	[STAThread]
	private static void Main()
	{
		AppLauncher.Run();
	}
}
