/*
 * Lays out a preset list, an editable history box, a broadcast checkbox and four send buttons
 * inside one group box, and turns button clicks into raw text sent through one of two
 * DeviceController instances supplied by SetPrimaryApp and SetSecondaryApp. Results and caught
 * exceptions leave the control only as LogMessage events carrying TextEventArgs, new history
 * entries raise ItemAdded, and the checkbox raises SettingChanged. The three handler lists are
 * fields changed under the instance lock and read without it when raised.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


/// <summary>
/// Sends preset or typed commands to one of two devices; the primary and secondary buttons choose
/// which DeviceController gets the text.
/// </summary>
internal sealed class InputPanel : UserControl
{
	/// <summary>
	/// Set only through SetPrimaryApp; the send paths call it without a null check, so a send
	/// before it is set ends in the catch and is logged.
	/// </summary>
	private DeviceController primaryDevice;

	private DeviceController secondaryDevice;

	/// <summary>
	/// Null when no handler is attached; changed only by the synchronized Add and Remove methods
	/// below.
	/// </summary>
	private EventHandler settingChanged;

	private EventHandler logMessage;

	private EventHandler itemAdded;

	private IContainer components;

	/// <summary>
	/// Parent of every child control; RegisterWithHost hands this control to it as its layout.
	/// </summary>
	private MultiFieldGroupBox hostPanel;

	/// <summary>
	/// Editable: its Text is what SendHexText decodes and sends, and new texts are appended to its
	/// Items.
	/// </summary>
	internal ComboBox historyComboBox;

	/// <summary>
	/// A sorted DropDownList, so its Text is either empty or one of the preset items.
	/// </summary>
	internal ComboBox presetComboBox;

	internal Button primaryPresetButton;

	internal System.Windows.Forms.Label presetLabel;

	internal System.Windows.Forms.Label historyLabel;

	internal Button primaryHexButton;

	internal CheckBox broadcastCheckBox;

	internal Button secondaryPresetButton;

	internal Button secondaryHexButton;

	public InputPanel()
	{
		InitializeComponent();
	}

	public void SetPrimaryApp(DeviceController device)
	{
		primaryDevice = device;
	}

	public void SetSecondaryApp(DeviceController device)
	{
		secondaryDevice = device;
	}

	public bool IsBroadcastEnabled()
	{
		return broadcastCheckBox.Checked;
	}

	public void SetBroadcastEnabled(bool enabled)
	{
		broadcastCheckBox.Checked = enabled;
	}

	public string GetHistoryText()
	{
		return historyComboBox.Text;
	}

	public void AddHistoryItem(string item)
	{
		historyComboBox.Items.Add(item);
	}

	/// <summary>
	/// Synchronized locks on this instance, so a concurrent add and remove cannot lose a handler.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddSettingChanged(EventHandler handler)
	{
		settingChanged = (EventHandler)Delegate.Combine(settingChanged, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveSettingChanged(EventHandler handler)
	{
		settingChanged = (EventHandler)Delegate.Remove(settingChanged, handler);
	}

	private void OnSettingChanged(EventArgs e)
	{
		if (settingChanged != null)
		{
			settingChanged(this, e);
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddLogMessage(EventHandler handler)
	{
		logMessage = (EventHandler)Delegate.Combine(logMessage, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveLogMessage(EventHandler handler)
	{
		logMessage = (EventHandler)Delegate.Remove(logMessage, handler);
	}

	/// <summary>
	/// With no handlers attached, the message is dropped.
	/// </summary>
	private void OnLogMessage(TextEventArgs e)
	{
		logMessage?.Invoke(this, e);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddItemAdded(EventHandler handler)
	{
		itemAdded = (EventHandler)Delegate.Combine(itemAdded, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveItemAdded(EventHandler handler)
	{
		itemAdded = (EventHandler)Delegate.Remove(itemAdded, handler);
	}

	private void OnItemAdded(EventArgs e)
	{
		if (itemAdded != null)
		{
			itemAdded(this, e);
		}
	}

	public void RegisterWithHost()
	{
		// Any exception from the host's layout update is swallowed, so registration never fails
		// the caller.
		try
		{
			hostPanel.Layout = this;
			hostPanel.UpdateLayout();
		}
		catch
		{
		}
	}

	/// <summary>
	/// Button states stay as they are until both devices are set; each button then follows its own
	/// device's online state.
	/// </summary>
	public void UpdateButtonStates()
	{
		if (primaryDevice != null && secondaryDevice != null)
		{
			// IsDeviceOnline is queried once per button, so each device is asked twice.
			primaryPresetButton.Enabled = primaryDevice.IsDeviceOnline();
			primaryHexButton.Enabled = primaryDevice.IsDeviceOnline();
			secondaryPresetButton.Enabled = secondaryDevice.IsDeviceOnline();
			secondaryHexButton.Enabled = secondaryDevice.IsDeviceOnline();
		}
	}

	/// <summary>
	/// Sends the preset text that follows its last ':' and one more character, e.g. "Reset: RST"
	/// sends "RST". An empty choice shows a message and sends nothing.
	/// </summary>
	private void SendPreset(bool toPrimary)
	{
		try
		{
			string text = string.Empty;
			if (presetComboBox.Text.Length > 0)
			{
				text = presetComboBox.Text;
				// The +2 skips the colon and the character after it, the space in "Reset: RST".
				text = text.Substring(text.LastIndexOf(':') + 2);
			}
			if (text.Length > 0)
			{
				if (toPrimary)
				{
					primaryDevice.SendRaw(text);
				}
				else
				{
					secondaryDevice.SendRaw(text);
				}
				Log(ResourceStrings.GetString(23380093) + text);
			}
			else
			{
				MessageBox.Show(ResourceStrings.GetString(23380072));
			}
		}
		catch (Exception ex)
		{
			Log(ex.ToString());
		}
	}

	/// <summary>
	/// Typed text is sent with each "\xHH" replaced by one character, e.g. "A\x0D" sends 'A' then
	/// character 13. Exceptions are logged, not rethrown.
	/// </summary>
	private void SendHexText(bool toPrimary)
	{
		try
		{
			string text = historyComboBox.Text;
			if (text.Length > 0)
			{
				// Only new text goes into the history; an exact match already listed is not added
				// again and raises no ItemAdded.
				if (historyComboBox.FindStringExact(text) == -1)
				{
					historyComboBox.Items.Add(text);
					historyComboBox.Text = text;
					OnItemAdded(new EventArgs());
				}
				string text2 = string.Empty;
				for (int i = 0; i < text.Length; i++)
				{
					// Example "\x41B": at i=0 the escape matches, "41" gives 'A', i becomes 3 and
					// the loop's i++ makes it 4, so 'B' is copied next.
					if ('\\' == text[i] && 'x' == text[i + 1])
					{
						// A non-hex digit makes Convert.ToByte throw FormatException; the catch
						// logs it and nothing is sent.
						byte value = Convert.ToByte(string.Empty + text[i + 2] + text[i + 3], 16);
						text2 += Convert.ToChar(value);
						// With the loop's i++, this moves past all four characters of the escape.
						i += 3;
					}
					else
					{
						text2 += text[i];
					}
				}
				if (toPrimary)
				{
					primaryDevice.SendRaw(text2);
				}
				else
				{
					secondaryDevice.SendRaw(text2);
				}
				// Logs the text as typed, with its escapes, not the decoded form.
				Log(ResourceStrings.GetString(23380093) + text);
			}
			else
			{
				MessageBox.Show(ResourceStrings.GetString(23380072));
			}
		}
		catch (Exception ex)
		{
			Log(ex.ToString());
		}
	}

	private void Log(string message)
	{
		OnLogMessage(new TextEventArgs(message));
	}

	/// <summary>
	/// SettingChanged fires even when there is no primary device; only the primary follows the
	/// checkbox.
	/// </summary>
	private void broadcastCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		// Listeners are told before the primary device is updated, so they see the new checkbox
		// state but not yet the device's.
		OnSettingChanged(new EventArgs());
		if (primaryDevice != null)
		{
			primaryDevice.SetSending(broadcastCheckBox.Checked);
			primaryDevice.SetVerbose(broadcastCheckBox.Checked);
		}
	}

	private void primaryPresetButton_Click(object sender, EventArgs e)
	{
		SendPreset(true);
	}

	private void secondaryHexButton_Click(object sender, EventArgs e)
	{
		SendHexText(false);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds a fixed 572 by 116 layout. Each primary button shares one caption and each secondary
	/// button another; all four clicks end in SendPreset or SendHexText with true for the primary
	/// device and false for the secondary.
	/// </summary>
	private void InitializeComponent()
	{
		hostPanel = new MultiFieldGroupBox();
		presetComboBox = new ComboBox();
		historyComboBox = new ComboBox();
		primaryPresetButton = new Button();
		presetLabel = new System.Windows.Forms.Label();
		historyLabel = new System.Windows.Forms.Label();
		primaryHexButton = new Button();
		broadcastCheckBox = new CheckBox();
		secondaryPresetButton = new Button();
		secondaryHexButton = new Button();
		hostPanel.SuspendLayout();
		SuspendLayout();
		hostPanel.Controls.Add(presetComboBox);
		hostPanel.Controls.Add(historyComboBox);
		hostPanel.Controls.Add(primaryPresetButton);
		hostPanel.Controls.Add(presetLabel);
		hostPanel.Controls.Add(historyLabel);
		hostPanel.Controls.Add(primaryHexButton);
		hostPanel.Controls.Add(broadcastCheckBox);
		hostPanel.Controls.Add(secondaryPresetButton);
		hostPanel.Controls.Add(secondaryHexButton);
		hostPanel.FlatStyle = FlatStyle.System;
		hostPanel.Location = new Point(0, 0);
		hostPanel.Margin = new Padding(0);
		hostPanel.Name = ResourceStrings.GetString(23380006);
		hostPanel.Padding = new Padding(0);
		hostPanel.Size = new Size(572, 116);
		hostPanel.TabIndex = 51;
		hostPanel.TabStop = false;
		hostPanel.Text = ResourceStrings.GetString(23379992);
		presetComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		presetComboBox.FormattingEnabled = true;
		presetComboBox.Items.AddRange(new object[12]
		{
			ResourceStrings.GetString(23380457), ResourceStrings.GetString(23380430), ResourceStrings.GetString(23380388), ResourceStrings.GetString(23380379), ResourceStrings.GetString(23380338), ResourceStrings.GetString(23380311), ResourceStrings.GetString(23380301), ResourceStrings.GetString(23380282), ResourceStrings.GetString(23380264), ResourceStrings.GetString(23396087),
			ResourceStrings.GetString(23396066), ResourceStrings.GetString(23396059)
		});
		presetComboBox.Location = new Point(114, 54);
		presetComboBox.Name = ResourceStrings.GetString(23396020);
		presetComboBox.Size = new Size(200, 21);
		presetComboBox.Sorted = true;
		presetComboBox.TabIndex = 17;
		historyComboBox.FormattingEnabled = true;
		historyComboBox.Location = new Point(113, 85);
		historyComboBox.Name = ResourceStrings.GetString(23396000);
		historyComboBox.Size = new Size(200, 21);
		historyComboBox.TabIndex = 14;
		primaryPresetButton.Location = new Point(324, 53);
		primaryPresetButton.Name = ResourceStrings.GetString(23395973);
		primaryPresetButton.Size = new Size(120, 23);
		primaryPresetButton.TabIndex = 13;
		primaryPresetButton.Text = ResourceStrings.GetString(23395962);
		primaryPresetButton.UseVisualStyleBackColor = true;
		primaryPresetButton.Click += primaryPresetButton_Click;
		presetLabel.AutoSize = true;
		presetLabel.Location = new Point(7, 56);
		presetLabel.Name = ResourceStrings.GetString(23395926);
		presetLabel.Size = new Size(100, 13);
		presetLabel.TabIndex = 16;
		presetLabel.Text = ResourceStrings.GetString(23395910);
		presetLabel.TextAlign = ContentAlignment.MiddleRight;
		historyLabel.AutoSize = true;
		historyLabel.Location = new Point(7, 88);
		historyLabel.Name = ResourceStrings.GetString(23395903);
		historyLabel.Size = new Size(92, 13);
		historyLabel.TabIndex = 15;
		historyLabel.Text = ResourceStrings.GetString(23395887);
		historyLabel.TextAlign = ContentAlignment.MiddleRight;
		primaryHexButton.Location = new Point(324, 84);
		primaryHexButton.Name = ResourceStrings.GetString(23395866);
		primaryHexButton.Size = new Size(120, 23);
		primaryHexButton.TabIndex = 18;
		primaryHexButton.Text = ResourceStrings.GetString(23395962);
		primaryHexButton.UseVisualStyleBackColor = true;
		primaryHexButton.Click += delegate(object sender, EventArgs e)
		{
			SendHexText(true);
		};
		broadcastCheckBox.AutoSize = true;
		broadcastCheckBox.Location = new Point(9, 26);
		broadcastCheckBox.Name = ResourceStrings.GetString(23396345);
		broadcastCheckBox.Size = new Size(285, 17);
		broadcastCheckBox.TabIndex = 19;
		broadcastCheckBox.Text = ResourceStrings.GetString(23396306);
		broadcastCheckBox.UseVisualStyleBackColor = true;
		broadcastCheckBox.CheckedChanged += broadcastCheckBox_CheckedChanged;
		secondaryPresetButton.Location = new Point(450, 53);
		secondaryPresetButton.Name = ResourceStrings.GetString(23396242);
		secondaryPresetButton.Size = new Size(120, 23);
		secondaryPresetButton.TabIndex = 20;
		secondaryPresetButton.Text = ResourceStrings.GetString(23396236);
		secondaryPresetButton.UseVisualStyleBackColor = true;
		secondaryPresetButton.Click += delegate(object sender, EventArgs e)
		{
			SendPreset(false);
		};
		secondaryHexButton.Location = new Point(450, 84);
		secondaryHexButton.Name = ResourceStrings.GetString(23396199);
		secondaryHexButton.Size = new Size(120, 23);
		secondaryHexButton.TabIndex = 21;
		secondaryHexButton.Text = ResourceStrings.GetString(23396236);
		secondaryHexButton.UseVisualStyleBackColor = true;
		secondaryHexButton.Click += secondaryHexButton_Click;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(hostPanel);
		base.Margin = new Padding(0);
		base.MaximumSize = new Size(572, 116);
		base.Name = ResourceStrings.GetString(23396187);
		base.Size = new Size(572, 116);
		hostPanel.ResumeLayout(performLayout: false);
		hostPanel.PerformLayout();
		ResumeLayout(performLayout: false);
	}
}
