using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The external decoders: every file in the Decoders folder beside the program.
/// </summary>
internal sealed class DecoderList
{
	private readonly List<ExternalCommandRunner> runners = new List<ExternalCommandRunner>();

	/// <summary>
	/// Reads the folder again. False when there is no such folder.
	/// </summary>
	public bool Load()
	{
		string folder = Path.Combine(Application.StartupPath, "Decoders");
		if (!Directory.Exists(folder))
			return false;
		runners.Clear();
		foreach (string file in Directory.GetFiles(folder))
			runners.Add(new ExternalCommandRunner(file));
		return true;
	}

	public int GetCount()
	{
		return runners.Count;
	}

	public ExternalCommandRunner GetRunner(int index)
	{
		return runners[index];
	}

	/// <summary>
	/// The decoder with that working file, or null
	/// </summary>
	public ExternalCommandRunner GetRunner(string workingFile)
	{
		return runners.Find(runner => runner.GetWorkingFile() == workingFile);
	}

	public void AddMessageHandler(EventHandler handler)
	{
		foreach (ExternalCommandRunner runner in runners)
			runner.AddMessageHandler(handler);
	}
}
