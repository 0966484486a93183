using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// What the device is doing, as reported in its configuration.
	/// </summary>
	public enum OperatingMode
	{
		MODE_SPECTRUM_ANALYZER = 0,
		MODE_TRACKING = 1,
		MODE_SNIFFER = 2,
		MODE_GEN_SWEEP_AMP = 3,
		MODE_GEN_SWEEP_FREQ = 4,
		MODE_WIFI_ANALYZER = 5,
		MODE_NONE = 255
	}
}
