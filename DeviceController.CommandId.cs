using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Commands written to the command log by AppendLog.
	/// </summary>
	public enum CommandId
	{
		CONNECT = 0,
		DISCONNECT = 1,
		MODULE_MAIN = 2,
		MODULE_EXP = 3,
		NEW_RES = 4,
		START_TRACKING = 5,
		STOP_TRACKING = 6
	}
}
