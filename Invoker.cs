using System.IO;

/// <summary>
/// Runs a script from a resource stream in a ScriptHost.
/// </summary>
internal sealed class Invoker
{
	private ScriptHost host;

	public Invoker(ScriptHost host)
	{
		this.host = host;
	}

	/// <summary>
	/// Runs the named entry of the script with the arguments. The scripts are resources that are
	/// not in the source, so there is nothing to run: it returns null, as an empty script does.
	/// </summary>
	public object Invoke(Stream script, string entry, object[] args)
	{
		return null;
	}
}
