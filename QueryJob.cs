using System;
using System.Runtime.CompilerServices;
using System.Threading;

/// <summary>
/// Sends a request for this name through the broker and waits on the handle until a reply handler
/// sets it.
/// </summary>
sealed class QueryJob : NamedPacket, IDisposable
{
	private bool disposed;
	private ResolveState state = ResolveState.Unresolved;

	private EventWaitHandle waitHandle = new AutoResetEvent(initialState: false);

	public QueryJob(string name)
		: base(name)
	{
	}

	[SpecialName]
	public override string GetDisplayName()
	{
		return ResourceStrings.GetString(23506551);
	}

	public override ResolveState Resolve(IMessageVisitor messageBroker)
	{
		if (messageBroker == null)
		{
			throw new ArgumentNullException("messageBroker");
		}
		// The handlers are attached before sending so that a quick reply is not lost. The finally
		// block detaches them even if the send or the wait throws.
		messageBroker.AddUserAuthSuccessHandler(OnSuccessReceived);
		messageBroker.AddUserAuthFailureHandler(OnDataReceived);
		try
		{
			messageBroker.SendMessage(new UserAuthNoneRequestMessage(SshServiceType.Connection, base.GetName()));
			messageBroker.WaitOnHandle(waitHandle);
		}
		finally
		{
			messageBroker.RemoveUserAuthSuccessHandler(OnSuccessReceived);
			messageBroker.RemoveUserAuthFailureHandler(OnDataReceived);
		}
		// State starts as Unresolved and holds whatever the last handler wrote.
		return state;
	}

	private void OnSuccessReceived(object sender, ValueEventArgs<UserAuthSuccessMessage> e)
	{
		state = ResolveState.None;
		waitHandle.Set();
	}

	private void OnDataReceived(object sender, ValueEventArgs<UserAuthFailureMessage> e)
	{
		if (e.GetValue().IsPartialSuccess())
		{
			state = ResolveState.Resolved;
		}
		else
		{
			state = ResolveState.Unresolved;
		}
		base.SetAliases(e.GetValue().GetAllowedMethods());
		waitHandle.Set();
	}

	public void Dispose()
	{
		ReleaseResources(disposing: true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Only the disposing path closes the handle and sets the flag, so repeated Dispose calls do
	/// nothing.
	/// </summary>
	protected void ReleaseResources(bool disposing)
	{
		if (!disposed)
		{
			if (disposing)
			{
				waitHandle?.Close();
				waitHandle = null;
				disposed = true;
			}
		}
	}

	~QueryJob()
	{
		ReleaseResources(disposing: false);
	}
}
