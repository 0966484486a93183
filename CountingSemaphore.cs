/*
 * Counting semaphore built on a monitor lock. count holds the free permits: Acquire and TryAcquire
 * wait on syncRoot until it is positive and take one, and Release adds permits and wakes every
 * waiter with PulseAll. An optional ManualResetEvent, created on the first GetWaitHandle call,
 * mirrors whether any permit is free. It is set when a release lifts the count from zero and reset
 * when an acquire brings it to zero. Dispose frees that event.
 */
using System;
using System.Threading;

internal sealed class CountingSemaphore : IDisposable {
	private ManualResetEvent waitHandle;
	private int count;
	private readonly object syncRoot = new object();

	public CountingSemaphore(int initialCount) {
		if (initialCount < 0) {
			throw new ArgumentOutOfRangeException(ResourceStrings.GetString(23508446), ResourceStrings.GetString(23508419));
		}
		this.count = initialCount;
	}

	/// <summary>
	/// This read takes no lock, so the value may already be stale when the caller uses it.
	/// </summary>
	public int GetCount() {
		return count;
	}

	/// <summary>
	/// The event starts in the state that matches the count at creation. From then on, Release and
	/// acquire keep it in step.
	/// </summary>
	public WaitHandle GetWaitHandle() {
		if (waitHandle == null) {
			lock (syncRoot) {
				if (waitHandle == null) {
					waitHandle = new ManualResetEvent(count > 0);
				}
			}
		}
		return waitHandle;
	}

	public int Release() {
		return Release(1);
	}

	/// <summary>
	/// Returns the count from before the release. For example, with a count of 0, Release(2)
	/// returns 0, leaves 2 permits and sets the event.
	/// </summary>
	public int Release(int releaseCount) {
		lock (syncRoot) {
			int previous = count;
			count += releaseCount;
			// The event only needs setting when leaving zero, because any positive count already
			// leaves it set.
			if (waitHandle != null && (previous == 0)) {
				waitHandle.Set();
			}
			Monitor.PulseAll(syncRoot);
			return previous;
		}
	}

	public void Acquire() {
		lock (syncRoot) {
			// The wait sits in a loop because PulseAll wakes every waiter, and another thread may
			// take the permit first.
			while (count < 1) {
				Monitor.Wait(syncRoot);
			}
			count--;
			if (waitHandle != null && (count == 0)) {
				waitHandle.Reset();
			}
			Monitor.PulseAll(syncRoot);
		}
	}

	public bool TryAcquire(int millisecondsTimeout) {
		if (millisecondsTimeout < -1) {
			throw new ArgumentOutOfRangeException(ResourceStrings.GetString(23508399), ResourceStrings.GetString(23508372));
		}
		return TryAcquireCore(millisecondsTimeout);
	}

	public bool TryAcquire(TimeSpan timeout) {
		double milliseconds = timeout.TotalMilliseconds;
		if (milliseconds < -1 || milliseconds > Int32.MaxValue) {
			throw new ArgumentOutOfRangeException(ResourceStrings.GetString(23508289), ResourceStrings.GetString(23508372));
		}
		return TryAcquireCore((int)milliseconds);
	}

	/// <summary>
	/// Timeout.Infinite waits without limit, zero only checks once, and a positive value waits at
	/// most that many milliseconds in total across all wake-ups.
	/// </summary>
	bool TryAcquireCore(int millisecondsTimeout) {
		lock (syncRoot) {
			if (millisecondsTimeout == Timeout.Infinite) {
				while (count < 1) {
					Monitor.Wait(syncRoot);
				}
			}
			else if (count < 1) {
				// With a zero timeout and no free permit, this returns false at once without
				// waiting.
				if (millisecondsTimeout == 0) {
					return false;
				}

				int remaining = millisecondsTimeout;
				int start = Environment.TickCount;
				while (count < 1) {
					if (!Monitor.Wait(syncRoot, remaining)) {
						return false;
					}

					// The remaining time is recomputed from the start tick, so several wake-ups do
					// not extend the total wait. For example, a 500 ms timeout woken after 200 ms
					// without a permit waits at most 300 ms more.
					int elapsed = Environment.TickCount - start;
					remaining = millisecondsTimeout - elapsed;
					if (remaining < 0) {
						return false;
					}
				}
			}
			count--;
			if (waitHandle != null && (count == 0)) {
				waitHandle.Reset();
			}
			Monitor.PulseAll(syncRoot);
			return true;
		}
	}

	~CountingSemaphore() {
		DisposeResources(false);
	}

	public void Dispose() {
		DisposeResources(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Only the managed event is released, and only on the Dispose path. The finalizer call frees
	/// nothing.
	/// </summary>
	protected void DisposeResources(bool disposing) {
		if (disposing) {
			if (waitHandle != null) {
				waitHandle.Dispose();
				waitHandle = null;
			}
		}
	}
}
