/// <summary>
/// Progress payload for one file: its path, bytes transferred so far and total size. The setters
/// are private, so the constructor fixes these values.
/// </summary>
internal sealed class ProgressEventArgs : System.EventArgs
{
	private string filePath;
	private long bytesTransferred;
	private long bytesTotal;

	/// <summary>
	/// offset becomes the bytes transferred and size the total, both stored as given.
	/// </summary>
	public ProgressEventArgs( string fileName, long offset, long size )
	{
		this.SetFilePath( fileName );
		this.SetBytesTransferred( offset );
		this.SetBytesTotal( size );
	}

	public string GetFilePath()
	{
		return this.filePath;
	}

	private void SetFilePath( string value )
	{
		this.filePath = value;
	}

	public long GetBytesTransferred()
	{
		return this.bytesTransferred;
	}

	private void SetBytesTransferred( long value )
	{
		this.bytesTransferred = value;
	}

	public long GetBytesTotal()
	{
		return this.bytesTotal;
	}

	private void SetBytesTotal( long value )
	{
		this.bytesTotal = value;
	}
}
