/// <summary>
/// The outcome of an authentication method.
/// </summary>
internal enum ResolveState
{
    /// <summary>
    /// Authenticated.
    /// </summary>
    None,

    /// <summary>
    /// Partly authenticated: another method must follow.
    /// </summary>
    Resolved,

    /// <summary>
    /// Not authenticated.
    /// </summary>
    Unresolved
}
