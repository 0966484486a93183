/*
 * An in-memory byte pipe in which writers enqueue bytes into a shared queue and readers block
 * until enough bytes are queued. The queue object serves both as the lock and as the Monitor
 * signal between the two sides. Write waits while the queue holds maxBufferSize bytes or more, and
 * Read waits until HasEnoughData is true or the stream is disposed. Flush lets a reader take fewer
 * bytes than it asked for. Pausing holds readers back until one byte beyond the request is queued.
 * Disposing wakes a waiting reader, which then returns 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

internal sealed class BufferedPipeStream : Stream
{
	private bool flushed;

	private bool paused;

	private bool disposed;

	private readonly Queue<byte> queue = new Queue<byte>();

	/// <summary>
	/// The default cap is 200 * 1024 * 1024 bytes.
	/// </summary>
	private long maxBufferSize = 209715200L;

	public long GetMaxBufferSize()
	{
		return maxBufferSize;
	}

	public void SetMaxBufferSize(long value)
	{
		maxBufferSize = value;
	}

	public bool IsPaused()
	{
		if (disposed)
		{
			throw CreateDisposedException();
		}
		return paused;
	}

	public void SetPaused(bool value)
	{
		if (disposed)
		{
			throw CreateDisposedException();
		}
		paused = value;
		if (paused)
		{
			return;
		}
		lock (queue)
		{
			Monitor.Pulse(queue);
		}
	}

	public override void Flush()
	{
		if (disposed)
		{
			throw CreateDisposedException();
		}
		flushed = true;
		lock (queue)
		{
			Monitor.Pulse(queue);
		}
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		if (offset != 0)
		{
			throw new NotSupportedException(ResourceStrings.GetString(23508200));
		}
		if (buffer == null)
		{
			throw new ArgumentNullException(ResourceStrings.GetString(23508129));
		}
		if (offset + count > buffer.Length)
		{
			throw new ArgumentException(ResourceStrings.GetString(23508118));
		}
		if (offset < 0 || count < 0)
		{
			throw new ArgumentOutOfRangeException(ResourceStrings.GetString(23508049), ResourceStrings.GetString(23508038));
		}
		// A paused read at or above the cap is rejected with a message that names both count and
		// the cap.
		if (IsPaused() && count >= maxBufferSize)
		{
			string arg = string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(23508003), new object[2] { count, maxBufferSize });
			throw new ArgumentException(arg);
		}
		if (disposed)
		{
			throw CreateDisposedException();
		}
		if (count == 0)
		{
			return 0;
		}
		int num = 0;
		lock (queue)
		{
			// The condition is rechecked after every wake, because a pulse may come from a write
			// that still leaves too few bytes.
			while (!disposed && !HasEnoughData(count))
			{
				Monitor.Wait(queue);
			}
			if (disposed)
			{
				return 0;
			}
			// Bytes are placed from index 0, since offset is always 0 by this point.
			while (num < count && queue.Count > 0)
			{
				buffer[num] = queue.Dequeue();
				num++;
			}
			// Pulses so a writer blocked on a full queue can continue.
			Monitor.Pulse(queue);
		}
		return num;
	}

	private bool HasEnoughData(int count)
	{
		long num = Length;
		// For example, with count=4 and 4 bytes queued, an unpaused reader gets true, while a
		// paused one needs 5 bytes. With flushed set and only 2 bytes queued, an unpaused reader
		// gets true and takes those 2.
		return (flushed || num >= count) && (num >= count + 1 || !IsPaused());
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException(ResourceStrings.GetString(23507978));
		}
		if (offset + count > buffer.Length)
		{
			throw new ArgumentException(ResourceStrings.GetString(23508118));
		}
		if (offset < 0 || count < 0)
		{
			throw new ArgumentOutOfRangeException(ResourceStrings.GetString(23508479), ResourceStrings.GetString(23508038));
		}
		if (disposed)
		{
			throw CreateDisposedException();
		}
		if (count == 0)
		{
			return;
		}
		lock (queue)
		{
			// Fullness is checked only before enqueueing, so a single write may push the queue
			// past the cap.
			while (Length >= maxBufferSize)
			{
				Monitor.Wait(queue);
			}
			// Each write clears flushed, so readers again wait for a full count until the next
			// Flush.
			flushed = false;
			for (int i = offset; i < offset + count; i++)
			{
				queue.Enqueue(buffer[i]);
			}
			Monitor.Pulse(queue);
		}
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		// Sets disposed under the lock and pulses so a blocked reader wakes, sees disposed and
		// returns 0.
		if (!disposed)
		{
			lock (queue)
			{
				disposed = true;
				Monitor.Pulse(queue);
			}
		}
	}

	public override bool CanRead => !disposed;

	public override bool CanSeek => false;

	public override bool CanWrite => !disposed;

	public override long Length
	{
		get
		{
			if (disposed)
			{
				throw CreateDisposedException();
			}
			return queue.Count;
		}
	}

	public override long Position
	{
		get
		{
			return 0L;
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	private ObjectDisposedException CreateDisposedException()
	{
		return new ObjectDisposedException(GetType().FullName);
	}
}
