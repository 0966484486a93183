using System;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Analyzer and generator models. The value is the model code the device reports; it indexes the
	/// model name table built in InitializeModelNames, and MODEL_NONE (255) is its fallback slot.
	/// </summary>
	public enum DeviceModel
	{
		MODEL_433 = 0,
		MODEL_868 = 1,
		MODEL_915 = 2,
		MODEL_WSUB1G = 3,
		MODEL_2400 = 4,
		MODEL_WSUB3G = 5,
		MODEL_6G = 6,
		MODEL_WSUB1G_PLUS = 10,
		MODEL_AUDIOPRO = 11,
		MODEL_2400_PLUS = 12,
		MODEL_4G_PLUS = 13,
		MODEL_6G_PLUS = 14,
		MODEL_W5G3G = 16,
		MODEL_W5G4G = 17,
		MODEL_W5G5G = 18,
		MODEL_RFETABPRO = 20,
		MODEL_RFGEN = 60,
		MODEL_RFGEN_EXPANSION = 61,
		MODEL_NONE = 255
	}
}
