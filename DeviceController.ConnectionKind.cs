using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Input stage in front of the analyzer. The value indexes gainOffsets (0, 30, -25, 60 dB);
	/// LNA_12dB lies past its end and gets no offset.
	/// </summary>
	public enum ConnectionKind
	{
		Direct = 0,
		Attenuator_30dB = 1,
		LNA_25dB = 2,
		Attenuator_60dB = 3,
		LNA_12dB = 4
	}
}
