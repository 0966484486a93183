using System;

/// <summary>
/// Event data for a password the server says has expired. Nothing in the tree raises it; only the
/// type the password method and CaptureWriter name is here.
/// </summary>
internal sealed class FrameEventArgs : EventArgs
{
}
