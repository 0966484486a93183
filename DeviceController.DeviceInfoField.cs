using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Device information blocks that RequestDeviceInfo reads from memory.
	/// </summary>
	public enum DeviceInfoField
	{
		EXPANSION_TEMPERATURE = 0,
		DATE = 1,
		MAIN_SN = 2,
		EXPANSION_FW_CAL = 3,
		GENERATOR_EXPANSION_SN = 4
	}
}
