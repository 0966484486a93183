/// <summary>
/// Whether an archive's directory is written with the Zip64 records: never, or always.
/// </summary>
internal enum Zip64Mode
{
	Never,
	Zip64,
}
