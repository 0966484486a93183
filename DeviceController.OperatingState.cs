using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Sweep mode of firmware 3.31 and later; older firmware always reports HOLD.
	/// </summary>
	public enum OperatingState
	{
		HOLD = 0,
		QUICKSEARCH_QUICK = 1,
		QUICKSEARCH_ATTENUATOR = 2,
		QUICKSEARCH_HYPERSWEEP = 3
	}
}
