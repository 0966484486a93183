using System;
using System.IO;
using System.Windows.Forms;

internal static class AppLauncher
{
	/// <summary>
	/// Sets up Windows Forms and the embedded assembly resolver, creates the main window for the
	/// sweep file named on the command line (if any), shows the About box as the splash until the
	/// window has loaded, and runs the window. A failure is appended to the crash log the main
	/// window's constructor writes.
	/// </summary>
	internal static void Run()
	{
		Run(Environment.GetCommandLineArgs());
	}

	/// <summary>
	/// commandLine is the program's command line: the program, then the file to open, if any.
	/// </summary>
	internal static void Run(string[] commandLine)
	{
		EmbeddedAssemblyResolver.RegisterResolver();
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		string filePath = commandLine.Length > 1 ? commandLine[1] : string.Empty;
		try
		{
			// The OpenGL waterfall is left out only where the platform probe recognises the host
			// that SharpGL cannot draw on.
			MainForm2 form = new MainForm2(filePath, !DeviceController.IsSupportedPlatform());
			form.Session = new AboutDialog();
			form.Session.Show();
			form.Session.Refresh();
			Application.Run(form);
		}
		catch (Exception ex)
		{
			using (StreamWriter writer = new StreamWriter(Environment.GetEnvironmentVariable(ResourceStrings.GetString(23452171)) + ResourceStrings.GetString(23455725), true))
			{
				writer.WriteLine(Environment.NewLine + Environment.NewLine + ResourceStrings.GetString(23455681) + Environment.NewLine + ResourceStrings.GetString(23455630) + DateTime.Now.ToString() + Environment.NewLine);
				writer.WriteLine(ResourceStrings.GetString(23452627) + ex.ToString());
				writer.Flush();
			}
		}
	}
}
