using System;

/// <summary>
/// Capture file container holding a child item and forwarding its change notifications.
/// </summary>
internal sealed class NotifyingContainer : CaptureFileBase, IDisposable
{
	private event EventHandler<DetailedEventArgs> ItemChanged;
	private bool disposed;

	/// <summary>
	/// Shorter constructors fill missing arguments with empty strings, zero, ItemFlags.None or
	/// CaptureFileBase.DefaultPort, then chain to the full one.
	/// </summary>
	public NotifyingContainer(string sName, string sTitle)
		: this(sName, CaptureFileBase.DefaultPort, sTitle, ItemFlags.None, string.Empty, 0, string.Empty, string.Empty)
	{
	}

	public NotifyingContainer(string sName, int nId, string sTitle)
		: this(sName, nId, sTitle, ItemFlags.None, string.Empty, 0, string.Empty, string.Empty)
	{
	}

	public NotifyingContainer(string sName, int nId, string sTitle, ItemFlags flags, string sDescription, int nIndex)
		: this(sName, nId, sTitle, flags, sDescription, nIndex, string.Empty, string.Empty)
	{
	}

	public NotifyingContainer(string sName, int nId, string sTitle, ItemFlags flags, string sDescription, int nIndex, string sExtra)
		: this(sName, nId, sTitle, flags, sDescription, nIndex, sExtra, string.Empty)
	{
	}

	public NotifyingContainer(string sName, string sTitle, ItemFlags flags, string sDescription, int nIndex)
		: this(sName, CaptureFileBase.DefaultPort, sTitle, flags, sDescription, nIndex, string.Empty, string.Empty)
	{
	}

	public NotifyingContainer(string sName, string sTitle, ItemFlags flags, string sDescription, int nIndex, string sExtra)
		: this(sName, CaptureFileBase.DefaultPort, sTitle, flags, sDescription, nIndex, sExtra, string.Empty)
	{
	}

	public NotifyingContainer(string sName, string sTitle, ItemFlags flags, string sDescription, int nIndex, string sExtra, string sComment)
		: this(sName, CaptureFileBase.DefaultPort, sTitle, flags, sDescription, nIndex, sExtra, sComment)
	{
	}

	/// <summary>
	/// The base receives a single ChildItem titled with sTitle.
	/// </summary>
	public NotifyingContainer(string sName, int nId, string sTitle, ItemFlags flags, string sDescription, int nIndex, string sExtra, string sComment)
		: base(sName, nId, sTitle, flags, sDescription, nIndex, sExtra, sComment, new NamedPacket[] { new ChildItem(sTitle) })
	{
		// Every ChildItem among the items is subscribed so its changes are re-raised here; items
		// of other types are skipped.
		foreach (NamedPacket objItem in GetPackets())
		{
			ChildItem objChild = objItem as ChildItem;
			if (objChild != null)
			{
				objChild.AddChanged(new EventHandler<DetailedEventArgs>(OnItemChanged));
			}
		}
	}

	/// <summary>
	/// Adds a handler called when any child item changes.
	/// </summary>
	public void AddItemChanged(EventHandler<DetailedEventArgs> handler)
	{
		ItemChanged += handler;
	}

	/// <summary>
	/// Removes a handler called when any child item changes.
	/// </summary>
	public void RemoveItemChanged(EventHandler<DetailedEventArgs> handler)
	{
		ItemChanged -= handler;
	}

	private void OnItemChanged(object sender, DetailedEventArgs e)
	{
		if (ItemChanged != null)
		{
			// The sender stays the child item, not this container, so handlers can tell which item
			// changed.
			ItemChanged(sender, e);
		}
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	public void Dispose()
	{
		DisposeResources(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Disposes the child items that hold resources.
	/// </summary>
	/// <param name="disposing">True when called from Dispose().</param>
	protected void DisposeResources(bool disposing)
	{
		if (disposed)
			return;

		// From the finalizer nothing is disposed and disposed stays false; only Dispose marks the
		// instance.
		if (disposing)
		{
			// Items that implement IDisposable are disposed; the others are left as they are.
			if (GetPackets() != null)
			{
				foreach (NamedPacket objItem in GetPackets())
				{
					IDisposable objDisposable = objItem as IDisposable;
					if (objDisposable != null)
					{
						objDisposable.Dispose();
					}
				}
			}
			disposed = true;
		}
	}

	~NotifyingContainer()
	{
		DisposeResources(false);
	}
}
