using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// One external decoder: a program that reads a capture's sample file and writes the decoded
/// values to an output file, named on its command line.
/// </summary>
internal sealed class ExternalCommandRunner
{
	private readonly string path;
	private EventHandler messageHandler;

	public ExternalCommandRunner(string path)
	{
		this.path = path;
	}

	public void AddMessageHandler(EventHandler handler)
	{
		messageHandler += handler;
	}

	/// <summary>
	/// The program's file name, the key the decoder is selected by
	/// </summary>
	public string GetWorkingFile()
	{
		return Path.GetFileName(path);
	}

	public string GetLabel()
	{
		return path;
	}

	public bool IsEnabled()
	{
		return File.Exists(path);
	}

	/// <summary>
	/// Runs the program on the input file and waits for it. Each line it prints goes to the
	/// message handlers. True when it exits with 0 and the output file exists.
	/// </summary>
	public bool RunCommand(string inputFile, string outputFile)
	{
		ProcessStartInfo startInfo = new ProcessStartInfo
		{
			FileName = path,
			Arguments = "\"" + inputFile + "\" \"" + outputFile + "\"",
			UseShellExecute = false,
			RedirectStandardOutput = true
		};
		using (Process process = Process.Start(startInfo))
		{
			string line;
			while ((line = process.StandardOutput.ReadLine()) != null)
				messageHandler?.Invoke(this, new TextEventArgs(line));
			process.WaitForExit();
			return process.ExitCode == 0 && File.Exists(outputFile);
		}
	}
}
