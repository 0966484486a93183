/// <summary>
/// Kind of a FileEventArgs raised while an archive is read, saved or checked.
/// </summary>
internal enum ErrorInfo2
{
	None,
	Error,
	Skipped,
	SPECIFIC_FIN,
	SPECIFIC_FTI,
	SPECIFIC_FPLL,
	SPECIFIC_OFFSET_CUSTOM,
	OFFSET_NEGATIVE,
	OFFSET_POSITIVE,
	AmpStep,
	TimeStep,
	InputStage,
	TTC_Attenuation,
	TG_Power,
}
