/*
 * Manages event subscriptions, state accessors, log text, platform detection, sample-timing
 * statistics and a saved-settings snapshot for a serial-port device controller. Each Add/Remove
 * pair swaps a multicast delegate field in a lock-free compare-and-swap loop, and each On method
 * invokes that field when it is non-null. OnDataReceived holds text events in logBuffer until a
 * DataReceived subscriber exists, then replays them in order before the current one. SaveSettings
 * records a snapshot that RestoreSettings later replays to the open port, sending only the
 * settings that differ. IsSupportedPlatform probes a native call once and caches the answer in a
 * static field shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

public sealed partial class DeviceController : System.IDisposable
{
	/// <summary>
	/// Subscribes a handler without taking a lock. It reads the current delegate, combines the
	/// handler into a new delegate and publishes it only if the field still holds the value that
	/// was read. Otherwise it retries against whatever another thread wrote, so two concurrent
	/// subscribers cannot overwrite each other. Combining with a null field yields the handler
	/// alone, and combining a null handler leaves the list unchanged.
	/// </summary>
	public void AddStatusChanged(EventHandler handler)
	{
		EventHandler eventHandler = StatusChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			// CompareExchange returns what the field held before the call. If that is not the
			// snapshot taken on this pass, another thread changed the field, and the loop repeats
			// with that newer value.
			eventHandler = Interlocked.CompareExchange(ref StatusChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	/// <summary>
	/// Unsubscribes with the same compare-and-swap retry as the Add method. Delegate.Remove drops
	/// the last matching occurrence of the handler and leaves the list unchanged if the handler is
	/// absent. Removing the only handler leaves the field null, which the On method treats as
	/// having no subscribers.
	/// </summary>
	public void RemoveStatusChanged(EventHandler handler)
	{
		EventHandler eventHandler = StatusChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref StatusChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	/// <summary>
	/// Raises StatusChanged with this object as sender. With no subscribers it does nothing, and
	/// the event is not queued.
	/// </summary>
	private void OnStatusChanged(TextEventArgs e)
	{
		if (StatusChanged != null)
		{
			StatusChanged(this, e);
		}
	}

	public void AddDataReceived(EventHandler handler)
	{
		EventHandler eventHandler = DataReceived;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref DataReceived, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveDataReceived(EventHandler handler)
	{
		EventHandler eventHandler = DataReceived;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref DataReceived, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	/// <summary>
	/// Delivers text events, buffering them while nobody listens. Without a subscriber, each event
	/// is stored in logBuffer while there is room. The first call that finds a subscriber replays
	/// every stored event in arrival order, discards the buffer for good, and then delivers the
	/// current event. After that, or whenever logBuffer is null, events raised with no subscriber
	/// are lost.
	/// </summary>
	private void OnDataReceived(TextEventArgs e)
	{
		if (DataReceived != null)
		{
			if (logBuffer != null)
			{
				// The inclusive bound is safe because buffering stops at Length - 1, so
				// bufferCount never exceeds the last index. The slot at bufferCount was never
				// filled, so it is null and the null check skips it.
				for (int i = 0; i <= bufferCount; i++)
				{
					TextEventArgs pending = logBuffer[i];
					if (pending != null)
					{
						DataReceived(this, pending);
					}
					// Clearing each slot releases the replayed events before the array itself is
					// dropped.
					logBuffer[i] = null;
				}
				logBuffer = null;
				bufferCount = 0;
			}
			DataReceived(this, e);
			return;
		}
		// One slot is kept free. With a buffer of length 4, events are stored at indices 0, 1 and
		// 2, bufferCount stops at 3, and a fourth or later event is dropped.
		if (logBuffer != null && bufferCount < logBuffer.Length - 1)
		{
			logBuffer[bufferCount] = e;
			bufferCount++;
		}
	}

	/// <summary>
	/// This pair and the later Add/Remove pairs repeat the StatusChanged compare-and-swap pattern
	/// exactly; only the delegate field they swap differs.
	/// </summary>
	public void AddModeChanged(EventHandler handler)
	{
		EventHandler eventHandler = ModeChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ModeChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveModeChanged(EventHandler handler)
	{
		EventHandler eventHandler = ModeChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ModeChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	/// <summary>
	/// Notifies ModeChanged subscribers. As with the other simple raisers, nothing is buffered when
	/// the list is empty.
	/// </summary>
	private void OnModeChanged(EventArgs e)
	{
		if (ModeChanged != null)
		{
			ModeChanged(this, e);
		}
	}

	public void AddRangeChanged(EventHandler handler)
	{
		EventHandler eventHandler = RangeChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref RangeChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveRangeChanged(EventHandler handler)
	{
		EventHandler eventHandler = RangeChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref RangeChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	private void OnRangeChanged(EventArgs e)
	{
		if (RangeChanged != null)
		{
			RangeChanged(this, e);
		}
	}

	public void AddGainChanged(EventHandler handler)
	{
		EventHandler eventHandler = GainChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref GainChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveGainChanged(EventHandler handler)
	{
		EventHandler eventHandler = GainChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref GainChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	private void OnGainChanged(EventArgs e)
	{
		if (GainChanged != null)
		{
			GainChanged(this, e);
		}
	}

	public void AddScanCompleted(EventHandler handler)
	{
		EventHandler eventHandler = ScanCompleted;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ScanCompleted, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveScanCompleted(EventHandler handler)
	{
		EventHandler eventHandler = ScanCompleted;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ScanCompleted, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	/// <summary>
	/// Before notifying subscribers, a wireless model that is initialized and has ChannelFlag
	/// cleared is sent one raw command, and IsInitialized is cleared. That command is therefore
	/// sent at most once until IsInitialized is set true again. Handlers run only after the command
	/// has gone out.
	/// </summary>
	private void OnScanCompleted(EventArgs e)
	{
		if (IsInitialized && !ChannelFlag && IsWirelessModel())
		{
			SendRaw(ResourceStrings.GetString(23333229));
			IsInitialized = false;
		}
		if (ScanCompleted != null)
		{
			ScanCompleted(this, e);
		}
	}

	public void AddOffsetChanged(EventHandler handler)
	{
		EventHandler eventHandler = OffsetChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref OffsetChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveOffsetChanged(EventHandler handler)
	{
		EventHandler eventHandler = OffsetChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref OffsetChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	private void OnOffsetChanged(EventArgs e)
	{
		if (OffsetChanged != null)
		{
			OffsetChanged(this, e);
		}
	}

	public void AddHoldChanged(EventHandler handler)
	{
		EventHandler eventHandler = HoldChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref HoldChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveHoldChanged(EventHandler handler)
	{
		EventHandler eventHandler = HoldChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref HoldChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	private void OnHoldChanged(EventArgs e)
	{
		if (HoldChanged != null)
		{
			HoldChanged(this, e);
		}
	}

	public void AddTriggerChanged(EventHandler handler)
	{
		EventHandler eventHandler = TriggerChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref TriggerChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveTriggerChanged(EventHandler handler)
	{
		EventHandler eventHandler = TriggerChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref TriggerChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	private void OnTriggerChanged(EventArgs e)
	{
		if (TriggerChanged != null)
		{
			TriggerChanged(this, e);
		}
	}

	public void AddSyncChanged(EventHandler handler)
	{
		EventHandler eventHandler = SyncChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref SyncChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveSyncChanged(EventHandler handler)
	{
		EventHandler eventHandler = SyncChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref SyncChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	private void OnSyncChanged(EventArgs e)
	{
		if (SyncChanged != null)
		{
			SyncChanged(this, e);
		}
	}

	public void AddErrorRaised(EventHandler handler)
	{
		EventHandler eventHandler = ErrorRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ErrorRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveErrorRaised(EventHandler handler)
	{
		EventHandler eventHandler = ErrorRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ErrorRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	private void OnErrorRaised(EventArgs e)
	{
		if (ErrorRaised != null)
		{
			ErrorRaised(this, e);
		}
	}

	public void AddClosingRaised(EventHandler handler)
	{
		EventHandler eventHandler = ClosingRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ClosingRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveClosingRaised(EventHandler handler)
	{
		EventHandler eventHandler = ClosingRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ClosingRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	/// <summary>
	/// Protected in a sealed class, so in practice only members of this class can raise
	/// ClosingRaised.
	/// </summary>
	protected void OnClosing(EventArgs e)
	{
		if (ClosingRaised != null)
		{
			ClosingRaised(this, e);
		}
	}

	/// <summary>
	/// Returns the stored flag only; neither this nor SetIsConnected touches the port or raises
	/// ConnectedRaised or DisconnectedRaised.
	/// </summary>
	public bool GetIsConnected()
	{
		return isConnected;
	}

	public void SetIsConnected(bool value)
	{
		isConnected = value;
	}

	public bool GetAutoStart()
	{
		return autoStart;
	}

	public void SetAutoStart(bool value)
	{
		autoStart = value;
	}

	public bool GetIsEnabled()
	{
		return isEnabled;
	}

	public void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	/// <summary>
	/// Returns the stored history reference, which is null after ClearInfo.
	/// </summary>
	public SampleHistory GetPendingInfo()
	{
		return pendingInfo;
	}

	public Sample GetActiveInfo()
	{
		return activeInfo;
	}

	/// <summary>
	/// Replaces the sample that HasValidReading inspects; null makes HasValidReading return false.
	/// </summary>
	public void SetActiveInfo(Sample value)
	{
		activeInfo = value;
	}

	/// <summary>
	/// A reading counts as valid when the active sample has at least one point and its peak
	/// amplitude is above -80 shifted by offsetValue and by the gain offset converted with
	/// Convert.ToInt32. For example, offsetValue 5 and a gain offset of 10 give a threshold of -65.
	/// A peak of -60 passes, and a peak of -65 or below fails. The point-count test runs first, so
	/// FindMaxIndex is never reached for an empty sample.
	/// </summary>
	public bool HasValidReading()
	{
		bool result = false;
		if (activeInfo != null)
		{
			result = activeInfo.GetPointCount() > 0 && activeInfo.GetAmplitude(activeInfo.FindMaxIndex()) > -80.0 + offsetValue + Convert.ToInt32(GetGainOffset());
		}
		return result;
	}

	/// <summary>
	/// Drops both the active sample and the pending history, so HasValidReading returns false until
	/// a new sample is set.
	/// </summary>
	public void ClearInfo()
	{
		activeInfo = null;
		pendingInfo = null;
	}

	public void AddConnectedRaised(EventHandler handler)
	{
		EventHandler eventHandler = ConnectedRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ConnectedRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveConnectedRaised(EventHandler handler)
	{
		EventHandler eventHandler = ConnectedRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ConnectedRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	/// <summary>
	/// Raises ConnectedRaised; SetIsConnected does not call this, so callers must raise it
	/// themselves when the connection state changes.
	/// </summary>
	protected void OnConnected(EventArgs e)
	{
		if (ConnectedRaised != null)
		{
			ConnectedRaised(this, e);
		}
	}

	public void AddDisconnectedRaised(EventHandler handler)
	{
		EventHandler eventHandler = DisconnectedRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref DisconnectedRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveDisconnectedRaised(EventHandler handler)
	{
		EventHandler eventHandler = DisconnectedRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref DisconnectedRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	protected void OnDisconnected(EventArgs e)
	{
		if (DisconnectedRaised != null)
		{
			DisconnectedRaised(this, e);
		}
	}

	public void AddProgressChanged(EventHandler handler)
	{
		EventHandler eventHandler = ProgressChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ProgressChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveProgressChanged(EventHandler handler)
	{
		EventHandler eventHandler = ProgressChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ProgressChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	/// <summary>
	/// Raises ProgressChanged with the caller's arguments unchanged.
	/// </summary>
	protected void OnProgress(EventArgs e)
	{
		if (ProgressChanged != null)
		{
			ProgressChanged(this, e);
		}
	}

	public void AddTimeoutRaised(EventHandler handler)
	{
		EventHandler eventHandler = TimeoutRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref TimeoutRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveTimeoutRaised(EventHandler handler)
	{
		EventHandler eventHandler = TimeoutRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref TimeoutRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	protected void OnTimeout(EventArgs e)
	{
		if (TimeoutRaised != null)
		{
			TimeoutRaised(this, e);
		}
	}

	public void AddWarningRaised(EventHandler handler)
	{
		EventHandler eventHandler = WarningRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref WarningRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveWarningRaised(EventHandler handler)
	{
		EventHandler eventHandler = WarningRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref WarningRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	protected void OnWarning(EventArgs e)
	{
		if (WarningRaised != null)
		{
			WarningRaised(this, e);
		}
	}

	public void AddResetRaised(EventHandler handler)
	{
		EventHandler eventHandler = ResetRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ResetRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveResetRaised(EventHandler handler)
	{
		EventHandler eventHandler = ResetRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ResetRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	protected void OnReset(EventArgs e)
	{
		if (ResetRaised != null)
		{
			ResetRaised(this, e);
		}
	}

	public void AddFrameReceived(EventHandler handler)
	{
		EventHandler eventHandler = FrameReceived;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref FrameReceived, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveFrameReceived(EventHandler handler)
	{
		EventHandler eventHandler = FrameReceived;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref FrameReceived, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	protected void OnFrameReceived(EventArgs e)
	{
		if (FrameReceived != null)
		{
			FrameReceived(this, e);
		}
	}

	public void AddReadyRaised(EventHandler handler)
	{
		EventHandler eventHandler = ReadyRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ReadyRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveReadyRaised(EventHandler handler)
	{
		EventHandler eventHandler = ReadyRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref ReadyRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	protected void OnReady(EventArgs e)
	{
		if (ReadyRaised != null)
		{
			ReadyRaised(this, e);
		}
	}

	public void AddBusyChanged(EventHandler handler)
	{
		EventHandler eventHandler = BusyChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref BusyChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveBusyChanged(EventHandler handler)
	{
		EventHandler eventHandler = BusyChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref BusyChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	protected void OnBusyChanged(EventArgs e)
	{
		if (BusyChanged != null)
		{
			BusyChanged(this, e);
		}
	}

	public void AddIdleRaised(EventHandler handler)
	{
		EventHandler eventHandler = IdleRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref IdleRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveIdleRaised(EventHandler handler)
	{
		EventHandler eventHandler = IdleRaised;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref IdleRaised, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	/// <summary>
	/// Private, unlike the protected raisers nearby, so only this class raises IdleRaised.
	/// </summary>
	private void OnIdle(EventArgs e)
	{
		if (IdleRaised != null)
		{
			IdleRaised(this, e);
		}
	}

	public void AddPowerChanged(EventHandler handler)
	{
		EventHandler eventHandler = PowerChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref PowerChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemovePowerChanged(EventHandler handler)
	{
		EventHandler eventHandler = PowerChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref PowerChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	private void OnPowerChanged(EventArgs e)
	{
		if (PowerChanged != null)
		{
			PowerChanged(this, e);
		}
	}

	public void AddMessageLogged(EventHandler handler)
	{
		EventHandler eventHandler = MessageLogged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref MessageLogged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveMessageLogged(EventHandler handler)
	{
		EventHandler eventHandler = MessageLogged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref MessageLogged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	/// <summary>
	/// MessageLogged has no buffer, unlike DataReceived, so messages raised before anyone
	/// subscribes are lost.
	/// </summary>
	private void OnMessageLogged(TextEventArgs e)
	{
		if (MessageLogged != null)
		{
			MessageLogged(this, e);
		}
	}

	/// <summary>
	/// Wraps the string in a TextEventArgs and raises MessageLogged; the text is not added to
	/// logText.
	/// </summary>
	private void LogMessage2(string message)
	{
		OnMessageLogged(new TextEventArgs(message));
	}

	public void AddLevelChanged(EventHandler handler)
	{
		EventHandler eventHandler = LevelChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref LevelChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	public void RemoveLevelChanged(EventHandler handler)
	{
		EventHandler eventHandler = LevelChanged;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
			eventHandler = Interlocked.CompareExchange(ref LevelChanged, value, eventHandler2);
		}
		while ((object)eventHandler != eventHandler2);
	}

	private void OnLevelChanged(EventArgs e)
	{
		if (LevelChanged != null)
		{
			LevelChanged(this, e);
		}
	}

	/// <summary>
	/// Hands over the accumulated text and empties the store, so each call returns only what was
	/// appended since the previous call. It returns an empty string when nothing was appended.
	/// </summary>
	public string TakeLogText()
	{
		string text = logText;
		logText = string.Empty;
		return text;
	}

	/// <summary>
	/// Controls only AppendLog; AppendStatusLine keeps writing whatever this flag holds.
	/// </summary>
	public void SetIsLogging(bool value)
	{
		isLogging = value;
	}

	/// <summary>
	/// Appends one line per command while logging is on: a resource prefix, the command's ToString
	/// text, a resource separator, the given text and a newline. When logging is off the call is
	/// ignored and nothing is kept for later.
	/// </summary>
	public void AppendLog(CommandId command, string text)
	{
		if (isLogging)
		{
			logText = logText + ResourceStrings.GetString(23340296) + command.ToString() + ResourceStrings.GetString(23366184) + text + Environment.NewLine;
		}
	}

	/// <summary>
	/// Appends a line with the time text and the current StatusText using the same separator as
	/// AppendLog, but does so whether or not logging is on.
	/// </summary>
	private void AppendStatusLine()
	{
		logText = logText + ResourceStrings.GetString(23498068) + GetTimeText() + ResourceStrings.GetString(23366184) + StatusText + Environment.NewLine;
	}

	/// <summary>
	/// Checks once per process whether the host platform is supported and caches the answer in a
	/// static field shared by every instance. Any value other than the two cached states means no
	/// probe has run yet. The probe asks CheckHostPlatform to fill an 8192-byte unmanaged buffer
	/// and compares the returned ANSI text with an expected resource string.
	/// </summary>
	public static bool IsSupportedPlatform()
	{
		if (platformStatus == FlagCache.NotSupported)
		{
			return false;
		}
		if (platformStatus == FlagCache.Supported)
		{
			return true;
		}
		IntPtr hGlobal = IntPtr.Zero;
		bool flag = false;
		try
		{
			hGlobal = Marshal.AllocHGlobal(8192);
			// A return value of 0 is the only case treated as success; the buffer is read as a
			// null-terminated ANSI string only then.
			if (CheckHostPlatform(hGlobal) == 0)
			{
				string text = Marshal.PtrToStringAnsi(hGlobal);
				if (text == ResourceStrings.GetString(23497784))
				{
					flag = true;
				}
			}
		}
		catch
		{
		}
		finally
		{
			// The unmanaged buffer is freed in finally, so it is released even when the native
			// call or string conversion throws.
			if (hGlobal != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(hGlobal);
			}
			// The result is cached here, so a probe that throws is caught, recorded as not
			// supported and never retried.
			platformStatus = (flag ? FlagCache.Supported : FlagCache.NotSupported);
		}
		return flag;
	}

	/// <summary>
	/// Clears the result log, then empties the shared sample queue under its lock and sets its
	/// capacity to stepIndex + 1. The optional reset request is set inside the same lock, so code
	/// that locks SampleQueueStore sees the emptied queue and the flag together. The unchecked cast
	/// keeps only the low 16 bits, so a stepIndex of 99 gives 100, while a sum of 65536 would
	/// become 0.
	/// </summary>
	public void ResetSync(bool requestReset)
	{
		ResultLog.Reset();
		try
		{
			Monitor.Enter(SampleQueueStore);
			SampleQueueStore.SetCount(0);
			SampleQueueStore.SetCapacity((ushort)unchecked(stepIndex + 1));
			if (requestReset)
			{
				resetPending = true;
			}
		}
		finally
		{
			Monitor.Exit(SampleQueueStore);
		}
	}

	/// <summary>
	/// Joins a resource prefix to the operating system name from GetOsName.
	/// </summary>
	public static string GetPlatformName()
	{
		return ResourceStrings.GetString(23336715) + GetOsName();
	}

	/// <summary>
	/// Maps Environment.OSVersion to a resource-string name. Major 10, 4 and 3 map directly, while
	/// majors 6 and 5 are split further by the minor number. Any version not matched, including an
	/// unmatched minor under major 6 or 5, keeps the default string loaded first.
	/// </summary>
	public static string GetOsName()
	{
		OperatingSystem oSVersion = Environment.OSVersion;
		string result = ResourceStrings.GetString(23497771);
		switch (oSVersion.Version.Major)
		{
		case 10:
			result = ResourceStrings.GetString(23498085);
			break;
		case 6:
			switch (oSVersion.Version.Minor)
			{
			case 3:
				result = ResourceStrings.GetString(23498103);
				break;
			case 2:
				result = ResourceStrings.GetString(23498119);
				break;
			case 1:
				result = ResourceStrings.GetString(23498135);
				break;
			case 0:
				result = ResourceStrings.GetString(23498171);
				break;
			}
			break;
		case 5:
			switch (oSVersion.Version.Minor)
			{
			case 2:
				result = ResourceStrings.GetString(23498190);
				break;
			case 1:
				result = ResourceStrings.GetString(23498207);
				break;
			case 0:
				result = ResourceStrings.GetString(23498210);
				break;
			}
			break;
		case 4:
			result = ResourceStrings.GetString(23498231);
			break;
		case 3:
			result = ResourceStrings.GetString(23497757);
			break;
		}
		return result;
	}

	/// <summary>
	/// Rebuilds the display strings from the sample count and time, then updates a running average
	/// of the gap between calls. Gaps under 60 seconds accumulate, and a gap of 60 seconds or more
	/// resets all statistics. LastSeenAt is updated last, so the next call measures from this one.
	/// </summary>
	private void UpdateSampleTiming(uint count, DateTime time)
	{
		hardwareRevision = time.ToString(ResourceStrings.GetString(23384004));
		buildDate = count.ToString() + ResourceStrings.GetString(23500985);
		productName = hardwareRevision + ResourceStrings.GetString(23336715) + buildDate;
		// Elapsed time since the previous call; this is the interval the statistics average.
		TimeSpan timeSpan = time - LastSeenAt;
		if (timeSpan.TotalSeconds < 60.0)
		{
			sampleCount++;
			intervalSum += timeSpan;
			// A new average is computed after 10 gaps, or after the very first gap when no average
			// exists yet. For example, with no average and a first gap of 0.5 s, the average
			// becomes 0.5 at once. Later gaps then collect until 10 of them replace it. The sum
			// and count restart after each average.
			if (sampleCount >= 10 || (sampleCount >= 1 && averageInterval <= 0.0))
			{
				averageInterval = intervalSum.TotalSeconds / (double)sampleCount;
				sampleCount = 0;
				intervalSum = TimeSpan.Zero;
			}
			if (averageInterval > 0.0)
			{
				// The average is appended to productName only once one exists, so the first call
				// after a reset shows the plain text.
				productName = string.Concat(productName + ResourceStrings.GetString(23498072), averageInterval.ToString(ResourceStrings.GetString(23394367)), ResourceStrings.GetString(23498038));
				// Sub-second averages are shown in milliseconds, with a per-second rate added. For
				// example, an average of 0.25 s is shown as 250 with a rate of 4. Longer averages
				// are shown in seconds with no rate.
				if (averageInterval < 1.0)
				{
					buildDate = ResourceStrings.GetString(23500975) + (averageInterval * 1000.0).ToString(ResourceStrings.GetString(23384057)) + ResourceStrings.GetString(23500948) + buildDate;
					productName = productName + ResourceStrings.GetString(23498043) + (1.0 / averageInterval).ToString(ResourceStrings.GetString(23394367));
				}
				else
				{
					buildDate = ResourceStrings.GetString(23500975) + averageInterval.ToString(ResourceStrings.GetString(23394367)) + ResourceStrings.GetString(23500953) + buildDate;
				}
			}
		}
		else
		{
			// A long gap means sampling paused, so the old average is discarded instead of being
			// mixed with the new rhythm.
			sampleCount = 0;
			intervalSum = TimeSpan.Zero;
			averageInterval = 0.0;
		}
		LastSeenAt = time;
	}

	public byte GetChannelA()
	{
		return channelA;
	}

	/// <summary>
	/// Only stores the value; no command is sent to the device, and the same holds for SetChannelB.
	/// </summary>
	public void SetChannelA(byte value)
	{
		channelA = value;
	}

	public byte GetChannelB()
	{
		return channelB;
	}

	public void SetChannelB(byte value)
	{
		channelB = value;
	}

	/// <summary>
	/// Returns the last stored temperature; nothing here refreshes it from the device.
	/// </summary>
	public float GetTemperature()
	{
		return temperature;
	}

	/// <summary>
	/// Returns the stored flag in isCalibrated3 only; SetIsCalibrated writes the same field without
	/// contacting the device.
	/// </summary>
	public bool GetIsCalibrated()
	{
		return isCalibrated3;
	}

	public void SetIsCalibrated(bool value)
	{
		isCalibrated3 = value;
	}

	/// <summary>
	/// Captures the current settings into the single snapshot that RestoreSettings reads. The
	/// snapshot is reset to default first, so no field from an earlier save survives. Each call
	/// overwrites the previous snapshot, and the end value comes from GetSweepEnd rather than a
	/// stored field.
	/// </summary>
	public void SaveSettings()
	{
		savedSettings = default(SettingsSnapshot);
		savedSettings.StepIndex = stepIndex;
		savedSettings.Channel = channel;
		savedSettings.Mode = channelMode;
		savedSettings.Connection = ConnectionMode;
		savedSettings.Offset = offsetValue;
		savedSettings.Correction = correction;
		savedSettings.StartValue = StartDistance;
		savedSettings.EndValue = GetSweepEnd();
		savedSettings.ReferenceDistance = ReferenceDistance;
		savedSettings.ReferenceTilt = ReferenceTilt;
	}

	/// <summary>
	/// Replays the snapshot to the device, sending only the settings that differ from the current
	/// ones and pacing commands 100 ms apart. The correction value is restored locally without a
	/// send. The sweep command and SendFlag(false) are always sent last, with fixed extra arguments
	/// 0.0 and 500. With the port closed, a resource message is logged instead and nothing changes.
	/// </summary>
	public void RestoreSettings()
	{
		if (IsPortOpen)
		{
			if (correction != savedSettings.Correction)
			{
				correction = savedSettings.Correction;
			}
			if (stepIndex != savedSettings.StepIndex)
			{
				// The resolution command takes the step index plus one, matching the stepIndex + 1
				// capacity used in ResetSync.
				SendNewResolution(unchecked(savedSettings.StepIndex + 1));
				System.Threading.Thread.Sleep(100);
			}
			// Hold is sent only when the saved mode is MAX_HOLD and the current mode differs;
			// restoring away from MAX_HOLD sends nothing.
			if (channelMode != savedSettings.Mode && savedSettings.Mode == ChannelMode.MAX_HOLD)
			{
				SendHold();
				System.Threading.Thread.Sleep(100);
			}
			if (channel != savedSettings.Channel)
			{
				SelectChannel(savedSettings.Channel);
				System.Threading.Thread.Sleep(100);
			}
			if (offsetValue != savedSettings.Offset)
			{
				SendByteLevel(savedSettings.Offset);
				System.Threading.Thread.Sleep(100);
			}
			if (ConnectionMode != savedSettings.Connection)
			{
				SetGainSetting(savedSettings.Connection);
				System.Threading.Thread.Sleep(100);
			}
			SendSweepCommand(savedSettings.StartValue, savedSettings.EndValue, savedSettings.ReferenceDistance, savedSettings.ReferenceTilt, 0.0, 500);
			SendFlag(false);
			System.Threading.Thread.Sleep(100);
		}
		else
		{
			Log(ResourceStrings.GetString(23498014), false);
		}
	}

	/// <summary>
	/// Returns the result of IsFirmwareAtLeast(3.31) unchanged.
	/// </summary>
	private bool IsLegacyOutput()
	{
		return IsFirmwareAtLeast(3.31);
	}

	/// <summary>
	/// Reports cachedOutputMode only when IsLegacyOutput returns true; otherwise the answer is
	/// always HOLD, whatever is cached.
	/// </summary>
	public OperatingState GetOutputMode()
	{
		if (IsLegacyOutput())
		{
			return cachedOutputMode;
		}
		return OperatingState.HOLD;
	}
}
