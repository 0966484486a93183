using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Outcome of an alignment step.
	/// </summary>
	public enum OpResult
	{
		OK = 0,
		NO_ACCURATE = 1,
		FAILED = 2
	}
}
