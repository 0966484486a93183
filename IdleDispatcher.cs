/*
 * Runs registered callbacks over and over while the Windows Forms message queue is empty. The
 * static constructor subscribes to Application.Idle once, when the class is first used. Each Idle
 * event then loops, calling the combined handler until PeekMessage reports a waiting message.
 * Handlers are added and removed by locked methods that rebuild the multicast delegate.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

internal static class IdleDispatcher
{
	private static EventHandler idleHandlers;

	[StructLayout(LayoutKind.Sequential)]
	private struct NativeMessage
	{
		public IntPtr handle;
		public uint msg;
		public IntPtr wParam;
		public IntPtr lParam;
		public uint time;
		public int pointX;
		public int pointY;
	}

	[DllImport("user32.dll", EntryPoint = "PeekMessage", CharSet = CharSet.Auto, SetLastError = true), SuppressUnmanagedCodeSecurity]
	private static extern bool PeekMessage(out NativeMessage message, IntPtr window, uint filterMin, uint filterMax, uint flags);

	static IdleDispatcher()
	{
		Application.Idle += OnApplicationIdle;
	}

	private static void OnApplicationIdle(object sender, EventArgs e)
	{
		EventArgs eventArgs = new EventArgs();
		// The handler list is read once here, so adds or removes made during this loop take effect
		// only at the next Idle event.
		EventHandler eventHandler = idleHandlers;
		// Flags 0 leave any message in the queue, so this only checks for one and hands control
		// back to the message loop as soon as input arrives.
		while (!PeekMessage(out var _, IntPtr.Zero, 0u, 0u, 0u))
		{
			if (eventHandler != null)
			{
				eventHandler(null, eventArgs);
			}
		}
	}

	/// <summary>
	/// On a static method, Synchronized locks on the type, so concurrent add and remove calls
	/// cannot overwrite each other's delegate.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void AddIdleHandler(EventHandler handler)
	{
		idleHandlers = (EventHandler)Delegate.Combine(idleHandlers, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static void RemoveIdleHandler(EventHandler handler)
	{
		idleHandlers = (EventHandler)Delegate.Remove(idleHandlers, handler);
	}
}
