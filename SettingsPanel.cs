using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// User control with a group of settings controls
/// </summary>
internal sealed class SettingsPanel : System.Windows.Forms.UserControl
{
	/// <summary>
	/// Reference to the owner device controller
	/// </summary>
	private DeviceController ownerApp;

	/// <summary>
	/// Reference to the current device controller
	/// </summary>
	private DeviceController currentApp;

	/// <summary>
	/// Event called when the apply button is confirmed
	/// </summary>
	private System.EventHandler valueChanged;

	/// <summary>
	/// Event called when the tracking button is pressed
	/// </summary>
	private System.EventHandler checkedChanged;

	/// <summary>
	/// Event called when the start button is pressed
	/// </summary>
	private System.EventHandler accepted;

	/// <summary>
	/// Event called when the channel selection changes
	/// </summary>
	private System.EventHandler cancelled;

	///<summary>
	///Designer members
	///</summary>
	private System.ComponentModel.IContainer components = null;

	///<summary>
	///Numeric value box
	///</summary>
	internal System.Windows.Forms.NumericUpDown CountBox;

	/// <summary>
	/// Apply button
	/// </summary>
	internal System.Windows.Forms.Button ApplyButton;

	/// <summary>
	/// Tracking button
	/// </summary>
	internal System.Windows.Forms.Button TrackingButton;

	/// <summary>
	/// Start button
	/// </summary>
	internal System.Windows.Forms.Button StartButton;

	/// <summary>
	/// Channel selecting combo
	/// </summary>
	internal System.Windows.Forms.ComboBox ChannelBox;

	/// <summary>
	/// Enable checkbox
	/// </summary>
	internal System.Windows.Forms.CheckBox EnableCheck;

	/// <summary>
	/// Caption label of the numeric value box
	/// </summary>
	internal System.Windows.Forms.Label CaptionLabel;

	/// <summary>
	/// Box where the different controls are placed
	/// </summary>
	internal ResizingGroupBox GroupFrame;

	/// <summary>
	/// Tooltip where custome messages are shown while hovering mouse over control
	/// </summary>
	private System.Windows.Forms.ToolTip toolTip;

	/// <summary>
	/// Constructor of command settings form group element
	/// </summary>
	public SettingsPanel()
	   : base()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Set reference to the owner device controller
	/// </summary>
	/// <param name="a">Reference to the owner</param>
	public void SetOwnerApp(DeviceController a)
	{
		ownerApp = a;
	}

	/// <summary>
	/// Get the current device controller
	/// </summary>
	/// <returns>Current device controller</returns>
	public DeviceController GetCurrentApp()
	{
		return currentApp;
	}

	/// <summary>
	/// Set the current device controller
	/// </summary>
	public void SetCurrentApp(DeviceController g)
	{
		currentApp = g;
	}

	/// <summary>
	/// Get the current numeric value set
	/// </summary>
	/// <returns>The value currently set</returns>
	public ushort GetCount()
	{
		// The cast is safe because the box range is 1..99.
		return (UInt16)CountBox.Value;
	}

	/// <summary>
	/// Set the current value manually
	/// </summary>
	/// <param name="g">The value to set</param>
	public void SetCount(UInt16 g)
	{
		// Values outside 1..99 make NumericUpDown throw ArgumentOutOfRangeException.
		CountBox.Value = g;
	}

	/// <summary>
	/// Get the current status of the enable checkbox
	/// </summary>
	/// <returns>True if checked</returns>
	public bool GetEnableCheck()
	{
		return EnableCheck.Checked;
	}

	/// <summary>
	/// Sets the current status of the enable checkbox
	/// </summary>
	/// <param name="g">True if checked</param>
	public void SetEnableCheck(bool g)
	{
		EnableCheck.Checked = g;
	}

	/// <summary>
	/// Get the enabled state of the start button
	/// </summary>
	public bool IsStartEnabled()
	{
		return StartButton.Enabled;
	}

	/// <summary>
	/// Enable or disable start button
	/// </summary>
	/// <param name="g">Enabled or not property</param>
	public void SetStartEnabled(bool g)
	{
		StartButton.Enabled = g;
	}

	/// <summary>
	/// Get the currently selected channel 
	/// </summary>
	/// <returns>Selected channel in text format</returns>
	public String GetSelectedChannel()
	{
		// Throws when nothing is selected; EnsureChannelSelected prevents that.
		return ChannelBox.SelectedItem.ToString();
	}

	/// <summary>
	/// Get the currently selected channel 
	/// </summary>
	/// <returns>Selected channel as combo index number</returns>
	public int GetChannelIndex()
	{
		// Returns -1 when nothing is selected.
		return ChannelBox.SelectedIndex;
	}

	/// <summary>
	/// Select the desired channel
	/// </summary>
	/// <param name="g">Channel index to set</param>
	public void SetChannelIndex(int g)
	{
		// Changing the index raises SelectedIndexChanged, which fires the cancelled event. Indexes
		// above 2 throw.
		ChannelBox.SelectedIndex = g;
	}

	/// <summary>
	/// Event when the apply button is confirmed
	/// </summary>
	public void AddValueChanged(System.EventHandler a)
	{
		// Lock-free add: retries until no other thread replaced the delegate between the read and
		// the exchange, so concurrent subscriptions are not lost. The other Add and Remove methods
		// follow the same pattern.
		System.EventHandler g = valueChanged;
		System.EventHandler h;
		do
		{
			h = g;
			System.EventHandler k = (System.EventHandler)System.Delegate.Combine(h, a);
			g = System.Threading.Interlocked.CompareExchange(ref valueChanged, k, h);
		} while (g != h);
	}

	/// <summary>
	/// Event when the apply button is confirmed
	/// </summary>
	public void RemoveValueChanged(System.EventHandler a)
	{
		System.EventHandler g = valueChanged;
		System.EventHandler h;
		do
		{
			h = g;
			System.EventHandler k = (System.EventHandler)System.Delegate.Remove(h, a);
			g = System.Threading.Interlocked.CompareExchange(ref valueChanged, k, h);
		} while (g != h);
	}

	/// <summary>
	/// Event to fire when the apply button is confirmed
	/// </summary>
	/// <param name="b">EventArgs</param>
	void OnValueChanged(System.EventArgs b)
	{
		// Reached only after the user confirms in OnApplyButtonClick.
		if (valueChanged != null)
			valueChanged(this, b);
	}

	/// <summary>
	/// Event when the tracking button is pressed
	/// </summary>
	public void AddCheckedChanged(System.EventHandler a)
	{
		System.EventHandler g = checkedChanged;
		System.EventHandler h;
		do
		{
			h = g;
			System.EventHandler k = (System.EventHandler)System.Delegate.Combine(h, a);
			g = System.Threading.Interlocked.CompareExchange(ref checkedChanged, k, h);
		} while (g != h);
	}

	/// <summary>
	/// Event when the tracking button is pressed
	/// </summary>
	public void RemoveCheckedChanged(System.EventHandler a)
	{
		System.EventHandler g = checkedChanged;
		System.EventHandler h;
		do
		{
			h = g;
			System.EventHandler k = (System.EventHandler)System.Delegate.Remove(h, a);
			g = System.Threading.Interlocked.CompareExchange(ref checkedChanged, k, h);
		} while (g != h);
	}

	/// <summary>
	/// Event to fire when the tracking button is pressed
	/// </summary>
	/// <param name="b">EventArgs</param>
	void OnCheckedChanged(System.EventArgs b)
	{
		if (checkedChanged != null)
			checkedChanged(this, b);
	}

	/// <summary>
	/// Event when the start button is pressed
	/// </summary>
	public void AddAccepted(System.EventHandler a)
	{
		System.EventHandler g = accepted;
		System.EventHandler h;
		do
		{
			h = g;
			System.EventHandler k = (System.EventHandler)System.Delegate.Combine(h, a);
			g = System.Threading.Interlocked.CompareExchange(ref accepted, k, h);
		} while (g != h);
	}

	/// <summary>
	/// Event when the start button is pressed
	/// </summary>
	public void RemoveAccepted(System.EventHandler a)
	{
		System.EventHandler g = accepted;
		System.EventHandler h;
		do
		{
			h = g;
			System.EventHandler k = (System.EventHandler)System.Delegate.Remove(h, a);
			g = System.Threading.Interlocked.CompareExchange(ref accepted, k, h);
		} while (g != h);
	}

	/// <summary>
	/// Event to fire when the start button is pressed
	/// </summary>
	/// <param name="b">EventArgs</param>
	void OnAccepted(System.EventArgs b)
	{
		if (accepted != null)
			accepted(this, b);
	}

	/// <summary>
	/// Event when the channel selection changes
	/// </summary>
	public void AddCancelled(System.EventHandler a)
	{
		System.EventHandler g = cancelled;
		System.EventHandler h;
		do
		{
			h = g;
			System.EventHandler k = (System.EventHandler)System.Delegate.Combine(h, a);
			g = System.Threading.Interlocked.CompareExchange(ref cancelled, k, h);
		} while (g != h);
	}

	/// <summary>
	/// Event when the channel selection changes
	/// </summary>
	public void RemoveCancelled(System.EventHandler a)
	{
		System.EventHandler g = cancelled;
		System.EventHandler h;
		do
		{
			h = g;
			System.EventHandler k = (System.EventHandler)System.Delegate.Remove(h, a);
			g = System.Threading.Interlocked.CompareExchange(ref cancelled, k, h);
		} while (g != h);
	}

	/// <summary>
	/// Event to fire when the channel selection changes
	/// </summary>
	/// <param name="b">EventArgs</param>
	void OnCancelled(System.EventArgs b)
	{
		if (cancelled != null)
			cancelled(this, b);
	}

	/// <summary>
	/// Attach this panel to its group box and lay out the controls
	/// </summary>
	public void AttachGroup()
	{
		// Panel must be set before AdjustLayout, which returns early otherwise.
		GroupFrame.Panel = this;
		GroupFrame.AdjustLayout();
	}

	/// <summary>
	/// Select first channel if currently no channel is selected
	/// </summary>
	/// <param name="b">Global enabled flag</param>
	public void EnsureChannelSelected(bool b)
	{
		if (b == true)
		{
			// Index 0 is the first of the three channel items. Setting it raises the cancelled
			// event.
			if (ChannelBox.SelectedItem == null || ChannelBox.SelectedItem.ToString() == String.Empty)
				ChannelBox.SelectedIndex = 0;
		}
	}

	/// <summary>
	/// Enable or disable the controls of this group 
	/// </summary>
	/// <param name="b">Running state used to enable the buttons</param>
	public void UpdateButtonStates(bool b)
	{
		// currentApp must be set first, and ownerApp too for the online branch. When offline, the
		// panel stays enabled but its children are disabled, except the overlay toggle.
		if (currentApp.IsDeviceOnline() == false)
		{
			Enabled = true;
			GroupFrame.SetChildrenEnabled(currentApp.IsDeviceOnline());
		}
		else
		{
			CountBox.Enabled = true;
			CaptionLabel.Enabled = true;
			EnableCheck.Enabled = true;
			ChannelBox.Enabled = true;
			// While running, Apply and Start are disabled. Start also needs a valid reading, and
			// Tracking is enabled only while running in tracking mode.
			ApplyButton.Enabled = !b;
			StartButton.Enabled = !b && ownerApp.HasValidReading();
			TrackingButton.Enabled = (ownerApp.GetOperatingMode() == DeviceController.OperatingMode.MODE_TRACKING) && b;
		}
	}

	/// <summary>
	/// Collapse the title overlay of the group box
	/// </summary>
	public void RefreshOverlay()
	{
		// Overlay exists only after AttachGroup has run AdjustLayout.
		GroupFrame.Overlay.SetCollapsed(true);
	}

	/// <summary>
	/// Apply button clicked, asks for confirmation
	/// </summary>
	/// <param name="a">Sender</param>
	/// <param name="b">args</param>
	void OnApplyButtonClick(object a, EventArgs b)
	{
		// Cancel returns without raising any event.
		if (DialogResult.Cancel == MessageBox.Show(ResourceStrings.GetString(23393091), ResourceStrings.GetString(23393026), MessageBoxButtons.OKCancel))
			return;

		OnValueChanged(new EventArgs());
	}

	/// <summary>
	/// Tracking button clicked
	/// </summary>
	/// <param name="a">Sender</param>
	/// <param name="b">args</param>
	void OnTrackingButtonClick(object a, EventArgs b)
	{
		OnCheckedChanged(new EventArgs());
	}

	/// <summary>
	/// Start button clicked
	/// </summary>
	/// <param name="a">Sender</param>
	/// <param name="b">args</param>
	void OnStartButtonClick(object a, EventArgs b)
	{
		OnAccepted(new EventArgs());
	}

	/// <summary>
	/// Channel selection changed
	/// </summary>
	/// <param name="a">Sender</param>
	/// <param name="b">args</param>
	void OnChannelBoxSelectedIndexChanged(object a, EventArgs b)
	{
		OnCancelled(new EventArgs());
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="a">true if all resource disposed</param>
	protected override void Dispose(bool a)
	{
		// The tooltip was created inside components, so disposing the container disposes it as
		// well.
		if (a && components != null)
		{
			components.Dispose();
		}
		base.Dispose(a);
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Loads all display elements and functions bindings
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.GroupFrame = new ResizingGroupBox();
		this.CountBox = new System.Windows.Forms.NumericUpDown();
		this.ApplyButton = new System.Windows.Forms.Button();
		this.TrackingButton = new System.Windows.Forms.Button();
		this.StartButton = new System.Windows.Forms.Button();
		this.ChannelBox = new System.Windows.Forms.ComboBox();
		this.EnableCheck = new System.Windows.Forms.CheckBox();
		this.CaptionLabel = new System.Windows.Forms.Label();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.GroupFrame.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.CountBox)).BeginInit();
		this.SuspendLayout();

		// GroupFrame
		this.GroupFrame.AutoSize = true;
		this.GroupFrame.Controls.Add(this.CountBox);
		this.GroupFrame.Controls.Add(this.ApplyButton);
		this.GroupFrame.Controls.Add(this.TrackingButton);
		this.GroupFrame.Controls.Add(this.StartButton);
		this.GroupFrame.Controls.Add(this.ChannelBox);
		this.GroupFrame.Controls.Add(this.EnableCheck);
		this.GroupFrame.Controls.Add(this.CaptionLabel);
		this.GroupFrame.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.GroupFrame.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25f);
		this.GroupFrame.Location = new System.Drawing.Point((Int32)0, (Int32)0);
		this.GroupFrame.Margin = new System.Windows.Forms.Padding(0);
		this.GroupFrame.MinimumSize = new System.Drawing.Size((Int32)268, (Int32)116);
		this.GroupFrame.Name = ResourceStrings.GetString(23392483);
		this.GroupFrame.Padding = new System.Windows.Forms.Padding(0);
		this.GroupFrame.Size = new System.Drawing.Size((Int32)268, (Int32)118);
		this.GroupFrame.TabIndex = (Int32)52;
		this.GroupFrame.TabStop = false;
		this.GroupFrame.Text = ResourceStrings.GetString(23392462);
		this.toolTip.SetToolTip(this.GroupFrame, ResourceStrings.GetString(23392407));

		// CountBox
		this.CountBox.AutoSize = true;
		this.CountBox.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.CountBox.Location = new System.Drawing.Point((Int32)194, (Int32)24);
		this.CountBox.Margin = new System.Windows.Forms.Padding((Int32)3, (Int32)0, (Int32)3, (Int32)0);
		this.CountBox.Maximum = new System.Decimal(new System.Int32[] { (Int32)99, (Int32)0, (Int32)0, (Int32)0 });
		this.CountBox.Minimum = new System.Decimal(new System.Int32[] { (Int32)1, (Int32)0, (Int32)0, (Int32)0 });
		this.CountBox.Name = ResourceStrings.GetString(23392366);
		this.CountBox.Size = new System.Drawing.Size((Int32)64, (Int32)23);
		this.CountBox.TabIndex = (Int32)68;
		this.CountBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.toolTip.SetToolTip(this.CountBox, ResourceStrings.GetString(23392335));
		this.CountBox.Value = new System.Decimal(new System.Int32[] { (Int32)1, (Int32)0, (Int32)0, (Int32)0 });

		// ApplyButton
		this.ApplyButton.AutoSize = true;
		this.ApplyButton.Location = new System.Drawing.Point((Int32)6, (Int32)24);
		this.ApplyButton.Margin = new System.Windows.Forms.Padding((Int32)3, (Int32)0, (Int32)3, (Int32)0);
		this.ApplyButton.Name = ResourceStrings.GetString(23392743);
		this.ApplyButton.Size = new System.Drawing.Size((Int32)119, (Int32)26);
		this.ApplyButton.TabIndex = (Int32)64;
		this.ApplyButton.Text = ResourceStrings.GetString(23392730);
		this.toolTip.SetToolTip(this.ApplyButton, ResourceStrings.GetString(23392691));
		this.ApplyButton.UseVisualStyleBackColor = true;
		this.ApplyButton.Click += new System.EventHandler(OnApplyButtonClick);

		// TrackingButton
		this.TrackingButton.AutoSize = true;
		this.TrackingButton.Location = new System.Drawing.Point((Int32)6, (Int32)78);
		this.TrackingButton.Margin = new System.Windows.Forms.Padding((Int32)3, (Int32)0, (Int32)3, (Int32)0);
		this.TrackingButton.Name = ResourceStrings.GetString(23392651);
		this.TrackingButton.Size = new System.Drawing.Size((Int32)119, (Int32)26);
		this.TrackingButton.TabIndex = (Int32)65;
		this.TrackingButton.Text = ResourceStrings.GetString(23392611);
		this.toolTip.SetToolTip(this.TrackingButton, ResourceStrings.GetString(23392596));
		this.TrackingButton.UseVisualStyleBackColor = true;
		this.TrackingButton.Click += new System.EventHandler(OnTrackingButtonClick);

		// StartButton
		this.StartButton.AutoSize = true;
		this.StartButton.Location = new System.Drawing.Point((Int32)6, (Int32)51);
		this.StartButton.Name = ResourceStrings.GetString(23392576);
		this.StartButton.Size = new System.Drawing.Size((Int32)119, (Int32)26);
		this.StartButton.TabIndex = (Int32)66;
		this.StartButton.Text = ResourceStrings.GetString(23392551);
		this.toolTip.SetToolTip(this.StartButton, ResourceStrings.GetString(23392532));
		this.StartButton.UseVisualStyleBackColor = true;
		this.StartButton.Click += new System.EventHandler(OnStartButtonClick);

		// ChannelBox
		this.ChannelBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ChannelBox.FormattingEnabled = true;
		this.ChannelBox.Items.AddRange(new object[] { ResourceStrings.GetString(23391953), ResourceStrings.GetString(23391927), ResourceStrings.GetString(23391904) });
		this.ChannelBox.Location = new System.Drawing.Point((Int32)134, (Int32)82);
		this.ChannelBox.Margin = new System.Windows.Forms.Padding((Int32)3, (Int32)0, (Int32)3, (Int32)0);
		this.ChannelBox.Name = ResourceStrings.GetString(23391879);
		this.ChannelBox.Size = new System.Drawing.Size((Int32)124, (Int32)21);
		this.ChannelBox.TabIndex = (Int32)70;
		this.toolTip.SetToolTip(this.ChannelBox, ResourceStrings.GetString(23391856));
		this.ChannelBox.SelectedIndexChanged += new System.EventHandler(OnChannelBoxSelectedIndexChanged);

		// EnableCheck
		this.EnableCheck.AutoSize = true;
		this.EnableCheck.Location = new System.Drawing.Point((Int32)134, (Int32)57);
		this.EnableCheck.Name = ResourceStrings.GetString(23391801);
		this.EnableCheck.Size = new System.Drawing.Size((Int32)117, (Int32)17);
		this.EnableCheck.TabIndex = (Int32)69;
		this.EnableCheck.Text = ResourceStrings.GetString(23391762);
		this.toolTip.SetToolTip(this.EnableCheck, ResourceStrings.GetString(23391754));
		this.EnableCheck.UseVisualStyleBackColor = true;

		// CaptionLabel
		this.CaptionLabel.AutoSize = true;
		this.CaptionLabel.Location = new System.Drawing.Point((Int32)136, (Int32)28);
		this.CaptionLabel.Name = ResourceStrings.GetString(23392179);
		this.CaptionLabel.Size = new System.Drawing.Size((Int32)52, (Int32)13);
		this.CaptionLabel.TabIndex = (Int32)67;
		this.CaptionLabel.Text = ResourceStrings.GetString(23392171);
		this.CaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

		// toolTip
		this.toolTip.AutomaticDelay = (Int32)1500;
		this.toolTip.AutoPopDelay = (Int32)15000;
		this.toolTip.ForeColor = System.Drawing.Color.Blue;
		this.toolTip.InitialDelay = (Int32)500;
		this.toolTip.ReshowDelay = (Int32)300;

		// SettingsPanel
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.AutoSize = true;
		this.Controls.Add(this.GroupFrame);
		this.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 8.25f);
		this.Margin = new System.Windows.Forms.Padding(0);
		this.Name = ResourceStrings.GetString(23392156);
		this.Size = new System.Drawing.Size((Int32)268, (Int32)118);
		this.GroupFrame.ResumeLayout(false);
		this.GroupFrame.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.CountBox)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	#endregion
}
