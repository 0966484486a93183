using System;

public partial class FileHeader
{
	/// <summary>
	/// Layout of the samples in a native file. SaveBinary writes Standard (1) for ordinary sweeps
	/// and SPAN_RESOLUTION_115M (4) for the 13 and 28 point layouts.
	/// </summary>
	public enum FormatKind : ushort
	{
		None = 0,
		Standard = 1,
		Legacy = 2,
		Extended = 3,
		SPAN_RESOLUTION_115M = 4
	}
}
