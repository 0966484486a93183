/// <summary>
/// Filter that passes a file path or archive entry when its size, compared with Operator against
/// Threshold, holds. Paths are measured on disk and entries by their uncompressed size.
/// </summary>
internal sealed class FileSizeCriterion : FileFilterBase
{
	internal Ionic.ComparisonOperator Operator;

	internal long Threshold;

	public FileSizeCriterion()
	{
	}

	public override string ToString()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder( ResourceStrings.GetString( 23366101 ) );
		builder.Append( EnumFormatter.GetDescription( this.Operator ) ).Append( ' ' ).Append( Threshold.ToString() );
		return builder.ToString();
	}

	internal override bool Evaluate( string filename )
	{
		// FileInfo.Length reads the file system, so a path that does not exist throws
		// FileNotFoundException instead of evaluating to false.
		System.IO.FileInfo info = new System.IO.FileInfo( filename );
		return CompareSize( info.Length );
	}

	/// <summary>
	/// With Threshold 1024, GreaterThan rejects a 1024-byte file while GreaterThanOrEqualTo accepts
	/// it.
	/// </summary>
	private bool CompareSize( long size )
	{
		bool result = false;
		switch ( this.Operator )
		{
			case Ionic.ComparisonOperator.GreaterThanOrEqualTo:
				result = size >= this.Threshold;
				break;

			case Ionic.ComparisonOperator.GreaterThan:
				result = size > this.Threshold;
				break;

			case Ionic.ComparisonOperator.LesserThanOrEqualTo:
				result = size <= this.Threshold;
				break;

			case Ionic.ComparisonOperator.LesserThan:
				result = size < this.Threshold;
				break;

			case Ionic.ComparisonOperator.EqualTo:
				result = size == this.Threshold;
				break;

			case Ionic.ComparisonOperator.NotEqualTo:
				result = size != this.Threshold;
				break;

			default:
				// An operator value outside the six handled cases throws instead of evaluating to
				// false.
				throw new System.ArgumentException( ResourceStrings.GetString( 23366105 ) );
		}
		return result;
	}

	internal override bool Evaluate( ArchiveEntry entry )
	{
		return CompareSize( entry.GetUncompressedSize() );
	}
}
