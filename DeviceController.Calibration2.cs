using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Calibration choice kept by GetCalibration4 and SetCalibration; nothing reads a member of it.
	/// </summary>
	public enum Calibration2
	{
	}
}
