/*
 * Lazily opens an embedded resource through StreamDecryptor and runs it on one shared ScriptHost.
 * The synchronized GetSharedHost creates the host on its first call and then initializes it with
 * the new invoker. Later calls only wrap the existing host in a new Invoker.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal static class ResourceLoader
{
	private static ScriptHost sharedHost = null;

	/// <summary>
	/// Thread-static, so each thread opens and keeps its own stream.
	/// </summary>
	[ThreadStatic]
	private static Stream resourceStream = null;

	public static string GetResourceKey()
	{
		return ResourceStrings.GetString(23371284);
	}

	public static Stream GetResourceStream()
	{
		if (resourceStream == null)
		{
			resourceStream = StreamDecryptor.dbb(typeof(ResourceLoader).Assembly.GetManifestResourceStream("1532a795314040382bbf59d2b5be47bc"), new byte[0], GetResourceKey());
		}
		return resourceStream;
	}

	internal static void InitializeHost(Invoker invoker)
	{
		object[] array = new object[1] { invoker };
		GetSharedHost().Invoke(GetResourceStream(), "", array);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static Invoker GetSharedHost()
	{
		bool created = false;
		if (sharedHost == null)
		{
			sharedHost = new ScriptHost();
			created = true;
		}
		Invoker invoker = new Invoker(sharedHost);
		if (created)
		{
			// InitializeHost calls back into GetSharedHost on the same thread. That call re-enters
			// the synchronized lock, finds the host already set and does not initialize again.
			InitializeHost(invoker);
		}
		return invoker;
	}
}
