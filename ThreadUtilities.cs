/*
 * Runs delegates off the calling thread, either on a new dedicated thread or queued to the thread
 * pool. Each path wraps the Action in a small holder whose method matches the delegate type that
 * API expects.
 */
using System;
using System.Threading;

internal static class ThreadUtilities
{
	public static void Pause(int milliseconds)
	{
		Thread.Sleep(milliseconds);
	}

	public static void RunInBackground(Action action)
	{
		var starter = new ThreadStarter();
		starter.Callback = action;
		var thread = new Thread(starter.Run);
		thread.Start();
	}

	public static void QueueOnThreadPool(Action action)
	{
		var state = new PoolCallbackState();
		state.Callback = action;
		// The null check runs before queuing, so the exception is raised on the caller's own
		// thread.
		if (state.Callback == null)
		{
			throw new ArgumentNullException(ResourceStrings.GetString(2078472475));
		}
		ThreadPool.QueueUserWorkItem(state.RunCallback);
	}

	sealed class PoolCallbackState
	{
		public Action Callback;

		internal void RunCallback(object state)
		{
			Callback();
		}
	}

	sealed class ThreadStarter
	{
		public Action Callback;

		internal void Run()
		{
			Callback();
		}
	}

}
