/// <summary>
/// When an OpenGL control repaints: on every tick of its frame timer, or only when asked.
/// </summary>
internal enum RenderMode
{
	TimerBased,
	OnDemand
}
