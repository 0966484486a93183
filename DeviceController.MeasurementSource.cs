using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Which trace a level or marker is taken from. The value is the index of the matching menu item
	/// and averaging box entry.
	/// </summary>
	public enum MeasurementSource
	{
		Realtime = 0,
		Average = 1,
		MaxHold = 2,
		MaxPeak = 3,
		Min = 4
	}
}
