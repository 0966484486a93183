/// <summary>
/// The state of a forwarded port. Between Stopped and Running it passes through starting, and
/// back through stopping; the Try methods move a state field into those.
/// </summary>
internal sealed class ListenerState
{
    public static readonly ListenerState Stopped = new ListenerState();
    public static readonly ListenerState Running = new ListenerState();
    private static readonly ListenerState Starting = new ListenerState();
    private static readonly ListenerState Stopping = new ListenerState();

    private ListenerState()
    {
    }

    /// <summary>
    /// False when the port is already running or starting; otherwise marks it starting.
    /// </summary>
    public static bool TryBeginStart(ref ListenerState state)
    {
        if (state == Running || state == Starting)
        {
            return false;
        }
        state = Starting;
        return true;
    }

    /// <summary>
    /// False when the port is already stopped or stopping; otherwise marks it stopping.
    /// </summary>
    public static bool TryBeginStop(ref ListenerState state)
    {
        if (state == Stopped || state == Stopping)
        {
            return false;
        }
        state = Stopping;
        return true;
    }
}
