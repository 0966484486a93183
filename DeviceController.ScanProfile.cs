using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Scan profile kept by GetScanProfile and SetScanProfile; nothing reads a member of it.
	/// </summary>
	public enum ScanProfile
	{
	}
}
