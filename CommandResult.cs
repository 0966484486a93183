/// <summary>
/// The kind of an SSH channel, as ViewportBase.Kind reports it.
/// </summary>
internal enum CommandResult
{
    /// <summary>
    /// A channel the server opened for a forwarded port.
    /// </summary>
    Started
}
