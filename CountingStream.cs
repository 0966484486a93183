using System.IO;

/// <summary>
/// Output stream that counts what is written to it. The zip engine that writes through it is not
/// in this program, so only its shape is here.
/// </summary>
internal abstract class CountingStream : Stream
{
	/// <summary>
	/// Offset where the stream started plus the bytes written since.
	/// </summary>
	internal abstract long GetComputedPosition();
}
