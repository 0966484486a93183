using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Device settings saved by SaveSettings and sent back by RestoreSettings.
	/// </summary>
	public struct SettingsSnapshot
	{
		public ushort StepIndex;
		public ChannelId Channel;
		public ChannelMode Mode;
		public ConnectionKind Connection;
		public float Offset;
		public double Correction;
		public double StartValue;
		public double EndValue;
		public double ReferenceDistance;
		public double ReferenceTilt;
	}
}
