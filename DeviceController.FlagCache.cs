using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Cached answer of a check that runs once: Unknown until it has run.
	/// </summary>
	public enum FlagCache
	{
		Unknown = 0,
		Yes = 1,
		No = 2,
		Supported = 3,
		NotSupported = 4
	}
}
