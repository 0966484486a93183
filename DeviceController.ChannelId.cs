using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Channel sent to the device as its byte value by SelectChannel.
	/// </summary>
	public enum ChannelId
	{
		DSP_FAST = 0
	}
}
