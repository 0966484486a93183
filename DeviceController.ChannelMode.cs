using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Trace calculation mode of the device.
	/// </summary>
	public enum ChannelMode
	{
		None = 0,
		MAX_HOLD = 1,
		RBW_Auto = 2
	}
}
