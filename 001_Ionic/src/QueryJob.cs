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
	public override string __n78fe2f62105a4cadc3c33da0()
	{
		return ResourceStrings.GetString(23506551);
	}

	public override ResolveState __ndd66f81fafe7eba467962a24(IMessageVisitor messageBroker)
	{
		if (messageBroker == null)
		{
			throw new ArgumentNullException("messageBroker");
		}
		// The handlers are attached before sending so that a quick reply is not lost. The finally
		// block detaches them even if the send or the wait throws.
		messageBroker.ubr(OnSuccessReceived);
		messageBroker.ubp(OnDataReceived);
		try
		{
			messageBroker.ubw(new rp(Connection.Connection, base.GetName()));
			messageBroker.ubv(waitHandle);
		}
		finally
		{
			messageBroker.ubs(OnSuccessReceived);
			messageBroker.ubq(OnDataReceived);
		}
		// State starts as Unresolved and holds whatever the last handler wrote.
		return state;
	}

	private void OnSuccessReceived(object sender, ValueEventArgs2<UserAuthSuccessMessage> e)
	{
		state = ResolveState.None;
		waitHandle.Set();
	}

	private void OnDataReceived(object sender, ValueEventArgs2<oc> e)
	{
		if (e.GetValue().fsf())
		{
			state = ResolveState.Resolved;
		}
		else
		{
			state = ResolveState.Unresolved;
		}
		base.SetAliases(e.GetValue().fsb());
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
