/// <summary>
/// One criterion of a FileSelector: it tests a file on disk or an archive entry.
/// </summary>
internal abstract class FileFilterBase
{
	internal abstract bool Evaluate(string filename);

	internal abstract bool Evaluate(ArchiveEntry entry);
}
