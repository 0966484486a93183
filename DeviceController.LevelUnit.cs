using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Unit of an amplitude: dBm, dBuV (dBm + 107) or watts.
	/// </summary>
	public enum LevelUnit
	{
		dBm = 0,
		dBuV = 1,
		Watt = 2
	}
}
