using System.Text;

/// <summary>
/// The archive settings the directory writer reads. The zip engine that holds them is not in this
/// program, so only their shape is here.
/// </summary>
internal abstract class EntryReader
{
	internal abstract EncodingUsage GetEncodingUsage();

	internal abstract Encoding GetDefaultEncoding();

	internal abstract Encoding GetAlternateEncoding();
}
