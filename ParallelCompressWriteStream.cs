/// <summary>
/// Deflate-compresses written data in parallel. Input is copied into fixed-size pool buffers, each
/// full buffer is compressed on a thread-pool thread, and the calling thread writes finished blocks
/// to the output strictly in fill order. Index queues pass buffers around: toFill holds free pool
/// slots and toWrite holds slots whose compressed data awaits writing, while ordinals checked
/// against lastWritten keep the output in sequence. Each block ends with a sync flush, Close
/// appends one final block and records the CRC-32 of all input, and worker failures are stored and
/// rethrown by the next Write, Flush or Close.
/// </summary>
internal sealed class ParallelCompressWriteStream : System.IO.Stream
{
	/// <summary>
	/// Work items indexed by their own index field, built on the first Write after construction or
	/// Reset.
	/// </summary>
	private System.Collections.Generic.List<WorkItem> pool;

	private bool leaveOpen;

	/// <summary>
	/// Reentrancy guard. While an emit is in progress, EmitPendingBuffers and FlushOutput return at
	/// once.
	/// </summary>
	private bool handlingFlush;

	private System.IO.Stream output;

	/// <summary>
	/// Cap on pool size. The pool actually built holds the smaller of this and four buffers per
	/// processor.
	/// </summary>
	private int maxBufferPairs;

	private int bufferSize = DefaultBufferSize;

	/// <summary>
	/// Set by each worker after it queues a finished block, and waited on when the writer needs a
	/// block that is not ready yet.
	/// </summary>
	private System.Threading.AutoResetEvent newlyCompressedBlob;

	private bool isClosed;

	private bool firstWriteDone;

	/// <summary>
	/// Pool index of the partly filled buffer, or -1 when the next Write must take a free slot from
	/// toFill.
	/// </summary>
	private int currentlyFilling;

	/// <summary>
	/// Ordinal given to the most recently started buffer. It starts at -1, so the first buffer gets
	/// 0.
	/// </summary>
	private int lastFilled;

	/// <summary>
	/// Ordinal of the last block written. A block may be written only when its ordinal is this plus
	/// one.
	/// </summary>
	private int lastWritten;

	/// <summary>
	/// Highest ordinal any worker has finished compressing, updated under latestLock.
	/// </summary>
	private int latestCompressed;

	/// <summary>
	/// Final CRC, assigned only when the final block is emitted.
	/// </summary>
	private int crc32;

	private Crc32 runningCrc;

	private object latestLock = new object();

	/// <summary>
	/// Also serves as the lock object shared by the workers and the writing thread.
	/// </summary>
	private System.Collections.Generic.Queue<int> toWrite;

	/// <summary>
	/// Used only from Write, Flush, Close and Reset, never by DeflateOne, so it is accessed without
	/// a lock.
	/// </summary>
	private System.Collections.Generic.Queue<int> toFill;

	private long totalBytesProcessed;

	private CompressionLevel compressLevel;

	/// <summary>
	/// First exception raised by a worker. Later ones are dropped while this one is still set.
	/// </summary>
	private volatile System.Exception pendingException;

	/// <summary>
	/// Set once a stored exception has been rethrown, so later Flush and Close calls return without
	/// writing.
	/// </summary>
	private bool handlingException;

	private object exceptionLock = new object();

	private CompressionStrategy strategy;

	public ParallelCompressWriteStream( System.IO.Stream stream ) : this( stream, CompressionLevel.Default, CompressionStrategy.Default, false )
	{
	}

	public ParallelCompressWriteStream( System.IO.Stream stream, CompressionLevel level ) : this( stream, level, CompressionStrategy.Default, false )
	{
	}

	public ParallelCompressWriteStream( System.IO.Stream stream, bool leaveOpen ) : this( stream, CompressionLevel.Default, CompressionStrategy.Default, leaveOpen )
	{
	}

	public ParallelCompressWriteStream( System.IO.Stream stream, CompressionLevel level, bool leaveOpen ) : this( stream, level, CompressionStrategy.Default, leaveOpen )
	{
	}

	public ParallelCompressWriteStream( System.IO.Stream stream, CompressionLevel level, CompressionStrategy strategy, bool leaveOpen )
	{
		this.output = stream;
		this.compressLevel = level;
		this.SetStrategy( strategy );
		this.leaveOpen = leaveOpen;
		// On a machine with fewer than four cores, the pool holds fewer than these 16 buffers.
		this.SetBufferCount( 16 );
	}

	private static readonly int DefaultBufferSize = 64*1024;

	private static readonly int BufferPairsPerCore = 4;

	public CompressionStrategy GetStrategy()
	{
		return this.strategy;
	}

	private void SetStrategy( CompressionStrategy value )
	{
		this.strategy = value;
	}

	public int GetBufferCount()
	{
		return this.maxBufferPairs;
	}

	/// <summary>
	/// Read only when the pool is built, so a change after the first Write does not resize a live
	/// pool.
	/// </summary>
	public void SetBufferCount( int value )
	{
		if ( value < 4 )
		{
			throw new System.ArgumentException( ResourceStrings.GetString( 23385668 ), ResourceStrings.GetString( 23366844 ) );
		}
		this.maxBufferPairs = value;
	}

	public int GetBufferSize()
	{
		return this.bufferSize;
	}

	/// <summary>
	/// Like the buffer count, this takes effect only when InitializePool next runs.
	/// </summary>
	public void SetBufferSize( int value )
	{
		if ( value < 1024 )
		{
			throw new System.ArgumentOutOfRangeException( ResourceStrings.GetString( 23385663 ), ResourceStrings.GetString( 23385646 ) );
		}
		this.bufferSize = value;
	}

	/// <summary>
	/// Zero until Close emits the final block.
	/// </summary>
	public int GetChecksum()
	{
		return this.crc32;
	}

	public long GetTotalBytes()
	{
		return this.totalBytesProcessed;
	}

	/// <summary>
	/// With 2 cores and 16 buffer pairs, min(8, 16) gives 8 work items, all queued as free. The
	/// counters start at -1, so the first filled buffer gets ordinal 0.
	/// </summary>
	private void InitializePool()
	{
		this.toWrite = new System.Collections.Generic.Queue<int>();
		this.toFill = new System.Collections.Generic.Queue<int>();
		this.pool = new System.Collections.Generic.List<WorkItem>();
		int count = BufferPairsPerCore*System.Environment.ProcessorCount;
		count = System.Math.Min( count, this.maxBufferPairs );

		for ( int i = 0; i < count; i++ )
		{
			this.pool.Add( new WorkItem( this.bufferSize, this.compressLevel, this.GetStrategy(), i ) );
			this.toFill.Enqueue( i );
		}

		this.newlyCompressedBlob = new System.Threading.AutoResetEvent( false );
		this.runningCrc = new Crc32();
		this.currentlyFilling = -1;
		this.lastFilled = -1;
		this.lastWritten = -1;
		this.latestCompressed = -1;
	}

	/// <summary>
	/// Copies input into the current buffer and sends each buffer to the thread pool as soon as it
	/// fills. Before each chunk it writes whatever blocks are already compressed. When no free
	/// buffer exists, it loops with mustWait set, so the next emit blocks until a block has been
	/// written and its buffer freed.
	/// </summary>
	public override void Write( byte[] buffer, int offset, int count )
	{
		bool mustWait = false;

		if ( this.isClosed )
		{
			throw new System.InvalidOperationException();
		}

		// A worker's failure surfaces here and is cleared, so it is thrown only once.
		if ( this.pendingException != null )
		{
			this.handlingException = true;
			System.Exception pending = this.pendingException;
			this.pendingException = null;
			throw pending;
		}

		// Zero-length writes return before the pool is created.
		if ( count == 0 )
		{
			return;
		}

		if ( !this.firstWriteDone )
		{
			this.InitializePool();
			this.firstWriteDone = true;
		}

		do
		{
			this.EmitPendingBuffers( false, mustWait );
			mustWait = false;

			int index = -1;
			if ( this.currentlyFilling >= 0 )
			{
				index = this.currentlyFilling;
			}
			else
			{
				if ( this.toFill.Count == 0 )
				{
					// continue jumps to the loop test, which still holds because count is above
					// zero, so the next pass waits for a buffer to free up.
					mustWait = true;
					continue;
				}
				index = this.toFill.Dequeue();
				this.lastFilled++;
			}

			WorkItem workitem = this.pool[ index ];
			// Copies whatever fits. With 64 KiB buffers already holding 60,000 bytes and count
			// 10,000, limit is 5,536 and the remaining 4,464 bytes go to the next buffer.
			int limit = ( workitem.buffer.Length - workitem.inputBytesAvailable > count ) ? count : workitem.buffer.Length - workitem.inputBytesAvailable;
			// The ordinal records fill order, which EmitPendingBuffers uses to write blocks in
			// sequence.
			workitem.ordinal = this.lastFilled;

			System.Buffer.BlockCopy( buffer, offset, workitem.buffer, workitem.inputBytesAvailable, limit );
			count -= limit;
			offset += limit;
			workitem.inputBytesAvailable += limit;

			// A full buffer is handed to a worker. A partial one stays current for the next Write
			// or a flush.
			if ( workitem.inputBytesAvailable == workitem.buffer.Length )
			{
				if ( !System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback( this.DeflateOne ), workitem ) )
				{
					throw new System.Exception( ResourceStrings.GetString( 23366810 ) );
				}
				this.currentlyFilling = -1;
			}
			else
			{
				this.currentlyFilling = index;
			}
		}
		while ( count > 0 );
	}

	/// <summary>
	/// Runs a fresh encoder over empty input with Finish, which produces the closing deflate block
	/// after the sync-flushed data blocks. It then stores the CRC accumulated over all written
	/// blocks.
	/// </summary>
	private void EmitFinalBlock()
	{
		byte[] working = new byte[128];
		DeflateEncoder compressor = new DeflateEncoder();
		int rc = compressor.InitializeDeflate( this.compressLevel, false );
		compressor.InputBuffer = null;
		compressor.NextIn = 0;
		compressor.AvailableBytesIn = 0;
		compressor.OutputBuffer = working;
		compressor.NextOut = 0;
		compressor.AvailableBytesOut = working.Length;
		rc = compressor.Deflate( DeflateStrategy.Finish );
		if ( rc != 1 && rc != 0 )
		{
			throw new System.Exception( ResourceStrings.GetString( 23386109 ) + compressor.Message );
		}
		if ( working.Length - compressor.AvailableBytesOut > 0 )
		{
			this.output.Write( working, 0, working.Length - compressor.AvailableBytesOut );
		}
		compressor.EndDeflate();
		this.crc32 = this.runningCrc.GetCrc();
	}

	/// <summary>
	/// Compresses any partly filled buffer on the calling thread rather than queuing it, then
	/// writes pending blocks. With lastInput, it waits for every block and appends the final block.
	/// </summary>
	private void FlushOutput( bool lastInput )
	{
		if ( this.isClosed )
		{
			throw new System.InvalidOperationException();
		}
		if ( this.handlingFlush )
		{
			return;
		}

		if ( this.currentlyFilling >= 0 )
		{
			WorkItem workitem = this.pool[ this.currentlyFilling ];
			this.DeflateOne( workitem );
			this.currentlyFilling = -1;
		}

		if ( lastInput )
		{
			this.EmitPendingBuffers( true, false );
			this.EmitFinalBlock();
			return;
		}
		this.EmitPendingBuffers( false, false );
	}

	public override void Flush()
	{
		if ( this.pendingException != null )
		{
			this.handlingException = true;
			System.Exception pending = this.pendingException;
			this.pendingException = null;
			throw pending;
		}

		// Once a worker failure has been rethrown, flushing does nothing.
		if ( this.handlingException )
		{
			return;
		}
		this.FlushOutput( false );
	}

	public override void Close()
	{
		this.CloseStream();
	}

	/// <summary>
	/// Repeated closes return early, and the output is disposed only when leaveOpen is false.
	/// </summary>
	private void CloseStream()
	{
		if ( this.pendingException != null )
		{
			this.handlingException = true;
			System.Exception pending = this.pendingException;
			this.pendingException = null;
			throw pending;
		}

		if ( this.handlingException )
		{
			return;
		}

		if ( this.isClosed )
		{
			return;
		}
		this.FlushOutput( true );

		if ( !this.leaveOpen )
		{
			this.output.Dispose();
		}
		this.isClosed = true;
	}

	/// <summary>
	/// Disposing closes the stream, flushing pending data, before the pool is dropped.
	/// </summary>
	public void ReleaseResources()
	{
		this.Dispose( true );
		this.pool = null;
	}

	/// <summary>
	/// Disposal flushes through CloseStream, and a second dispose returns early because isClosed is
	/// already set.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		base.Dispose( disposing );
		this.CloseStream();
	}

	/// <summary>
	/// Clears the queues and counters and swaps in the new output. Clearing firstWriteDone makes
	/// the next Write run InitializePool again. Before the first Write, the call returns without
	/// replacing the output.
	/// </summary>
	public void Reset( System.IO.Stream stream )
	{
		if ( !this.firstWriteDone )
		{
			return;
		}
		this.toWrite.Clear();
		this.toFill.Clear();

		foreach ( WorkItem workitem in this.pool )
		{
			this.toFill.Enqueue( workitem.index );
			workitem.ordinal = -1;
		}
		this.firstWriteDone = false;
		this.totalBytesProcessed = 0L;
		this.runningCrc = new Crc32();
		this.isClosed = false;
		this.currentlyFilling = -1;
		this.lastFilled = -1;
		this.lastWritten = -1;
		this.latestCompressed = -1;
		this.output = stream;
	}

	/// <summary>
	/// Writes compressed blocks in ordinal order. An out-of-order block is requeued, and when the
	/// same block comes round again with no progress, the method waits for a worker signal. With
	/// doAll it repeats until every filled buffer is compressed and written; otherwise it takes
	/// only what is ready, blocking first when mustWait is set.
	/// </summary>
	private void EmitPendingBuffers( bool doAll, bool mustWait )
	{
		if ( this.handlingFlush )
		{
			return;
		}
		this.handlingFlush = true;

		// Waits up front when the caller must make progress, or when a full drain still has blocks
		// being compressed.
		if ( ( doAll && this.latestCompressed != this.lastFilled ) || mustWait )
		{
			this.newlyCompressedBlob.WaitOne();
		}

		// The outer loop repeats only with doAll, until the written, compressed and filled
		// ordinals all agree.
		do
		{
			int firstSkip = -1;
			// Lock timeout is 200 ms when draining everything, infinite when a free buffer is
			// needed, and 0 when only polling.
			int millisecondsToWait = doAll ? 200 : ( mustWait ? System.Threading.Timeout.Infinite : 0 );
			int nextToWrite = -1;

			do
			{
				if ( System.Threading.Monitor.TryEnter( this.toWrite, millisecondsToWait ) )
				{
					nextToWrite = -1;
					try
					{
						if ( this.toWrite.Count > 0 )
						{
							nextToWrite = this.toWrite.Dequeue();
						}
					}
					finally
					{
						System.Threading.Monitor.Exit( this.toWrite );
					}

					if ( nextToWrite >= 0 )
					{
						WorkItem workitem = this.pool[ nextToWrite ];

						if ( workitem.ordinal != this.lastWritten + 1 )
						{
							lock ( this.toWrite )
							{
								this.toWrite.Enqueue( nextToWrite );
							}

							// Coming back round to the first skipped block means no needed block
							// is ready, so the loop waits for a worker.
							if ( firstSkip == nextToWrite )
							{
								this.newlyCompressedBlob.WaitOne();
								firstSkip = -1;
							}
							else
							{
								if ( firstSkip == -1 )
								{
									firstSkip = nextToWrite;
								}
							}
						}
						else
						{
							firstSkip = -1;
							this.output.Write( workitem.compressed, 0, workitem.compressedBytesAvailable );
							// Folds this block's CRC into the running one using its input length,
							// so the final CRC covers the input in order.
							this.runningCrc.AdvanceBy( workitem.crc, workitem.inputBytesAvailable );
							this.totalBytesProcessed += workitem.inputBytesAvailable;
							workitem.inputBytesAvailable = 0;

							this.lastWritten = workitem.ordinal;
							// The written buffer returns to toFill for reuse.
							this.toFill.Enqueue( workitem.index );

							// After one block is written, later lock attempts stop blocking
							// indefinitely.
							if ( millisecondsToWait == -1 )
							{
								millisecondsToWait = 0;
							}
						}
					}
				}
				else
				{
					nextToWrite = -1;
				}
			}
			while ( nextToWrite >= 0 );

		}
		while ( doAll && ( this.lastWritten != this.latestCompressed || this.lastWritten != this.lastFilled ) );

		this.handlingFlush = false;
	}

	/// <summary>
	/// Serves as the thread-pool callback and as the synchronous flush path. It takes the CRC over
	/// the raw input, compresses, records the highest finished ordinal, queues the index for
	/// writing and signals. Failures are stored in pendingException instead of escaping the worker
	/// thread.
	/// </summary>
	private void DeflateOne( System.Object state )
	{
		WorkItem workitem = (WorkItem)state;

		try
		{
			Crc32 crc = new Crc32();
			crc.Update( workitem.buffer, 0, workitem.inputBytesAvailable );
			this.DeflateBuffer( workitem );
			workitem.crc = crc.GetCrc();

			lock ( this.latestLock )
			{
				if ( workitem.ordinal > this.latestCompressed )
				{
					this.latestCompressed = workitem.ordinal;
				}
			}

			lock ( this.toWrite )
			{
				this.toWrite.Enqueue( workitem.index );
			}
			this.newlyCompressedBlob.Set();
		}
		catch ( System.Exception exc1 )
		{
			lock ( this.exceptionLock )
			{
				if ( this.pendingException == null )
				{
					this.pendingException = exc1;
				}
			}
		}
	}

	/// <summary>
	/// Resets and reuses the item's own encoder, deflating until no input remains and output space
	/// is not exhausted. A Sync flush then ends the block, and TotalBytesOut is taken as the
	/// block's compressed length.
	/// </summary>
	private bool DeflateBuffer( WorkItem workitem )
	{
		DeflateEncoder compressor = workitem.compressor;
		compressor.ResetDeflate();
		compressor.NextIn = 0;
		compressor.AvailableBytesIn = workitem.inputBytesAvailable;
		compressor.NextOut = 0;
		compressor.AvailableBytesOut = workitem.compressed.Length;

		do
		{
			compressor.Deflate( DeflateStrategy.None );
		}
		while ( compressor.AvailableBytesIn > 0 || compressor.AvailableBytesOut == 0 );
		compressor.Deflate( DeflateStrategy.Sync );
		workitem.compressedBytesAvailable = (int)compressor.TotalBytesOut;
		return true;
	}

	public override bool CanSeek
	{
		get {
			return false;
		}
	}

	public override bool CanRead
	{
		get {
			return false;
		}
	}

	public override bool CanWrite
	{
		get {
			// Writability follows the underlying output stream.
			return this.output.CanWrite;
		}
	}

	public override long Length
	{
		get {
			throw new System.NotSupportedException();
		}
	}

	public override long Position
	{
		get {
			// Reports the output stream's position, which counts compressed bytes rather than
			// input taken in.
			return this.output.Position;
		}

		set {
			throw new System.NotSupportedException();
		}
	}

	public override int Read( byte[] buffer, int offset, int count )
	{
		throw new System.NotSupportedException();
	}

	public override long Seek( long offset, System.IO.SeekOrigin origin )
	{
		throw new System.NotSupportedException();
	}

	public override void SetLength( long value )
	{
		throw new System.NotSupportedException();
	}
}
