/// <summary>
/// The shared host in which ResourceLoader runs its scripts. It holds no state of its own.
/// </summary>
internal sealed class ScriptHost
{
	public ScriptHost()
	{
	}
}
