/// <summary>
/// Distinguishes a console program (0) from a Windows Forms program (1).
/// </summary>
internal enum ApplicationType
{
    ConsoleApplication = 0,

    WinFormsApplication = 1
}
