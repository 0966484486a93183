using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// First byte of a device memory page. Data rows start with 0 (ParseSweepData checks it), and
	/// erased memory reads 255.
	/// </summary>
	public enum EntryKind
	{
		Data = 0,
		Header = 1,
		Expansion = 2,
		Invalid = 255
	}
}
