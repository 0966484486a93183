using System.IO;

/// <summary>
/// Output of an archive split over several files (segments). The zip engine that writes it is not
/// in this program, so only its shape is here.
/// </summary>
internal abstract class SegmentedStream : Stream
{
	/// <summary>
	/// While set, writes are kept whole in the current segment.
	/// </summary>
	internal abstract void SetContiguousWrite(bool value);

	internal abstract uint GetCurrentSegment();

	/// <summary>
	/// The segment that a write of the given length will land in.
	/// </summary>
	internal abstract uint ComputeSegment(int length);
}
