/// <summary>
/// Two application kinds with fixed values; default(ApplicationKind) is ConsoleApplication, value
/// 0.
/// </summary>
internal enum ApplicationKind
{
    ConsoleApplication = 0,
    WinFormsApplication = 1,
}
