/*
 * Shows a dialog for the records held by a DeviceController, where the user can save one or all of
 * them to a folder and delete one or all, and any progress or error text is passed to listeners as
 * TextEventArgs. AttachHost must be called before the form loads or closes, because Load,
 * FormClosing and the handlers use the device without a null check. Load resets and pauses an
 * online device, checks its records and then fills the combo box. From then on the combo box
 * (0-based) and the numeric index (1-based) are kept in step, and both of them drive the info
 * label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

public sealed class SettingsForm : Form
{
	/// <summary>
	/// Set to this by ArrangeControls. ResizeControls does nothing while it is null, so the layout
	/// only changes after ArrangeControls has run.
	/// </summary>
	internal SettingsForm instance;

	private DeviceController device;

	/// <summary>
	/// Multicast delegate that Add/RemoveMessageListener update without a lock; it is null while
	/// there are no listeners, and then reported text is dropped.
	/// </summary>
	private EventHandler messageHandler;

	private IContainer components;

	private Label lblRecord;

	private Button btnSaveSelected;

	private ComboBox cmbRecords;

	private Button btnSaveAll;

	private Button btnDeleteSelected;

	private Button btnDeleteAll;

	private NumericUpDown numRecordIndex;

	private Button btnOK;

	private Label lblRecordInfo;

	private GroupBox grpSelected;

	private GroupBox grpAll;

	private Label lblRecordCount;

	private Button btnHelp;

	/// <summary>
	/// Folder passed to SaveRecords by both save buttons; it stays empty until SetSourcePath is
	/// called.
	/// </summary>
	private string sourceFolder = string.Empty;

	public SettingsForm()
	{
		InitializeComponent();
	}

	public void AttachHost(DeviceController qComm)
	{
		device = qComm;
		device.GetSecondaryTrace().Reset();
	}

	public void SetSourcePath(string sFolderToLoad)
	{
		sourceFolder = sFolderToLoad;
	}

	private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		// Every way of closing, OK included, ends here and clears the device's records.
		device.ClearRecords();
	}

	private void SettingsForm_Load(object sender, EventArgs e)
	{
		Cursor.Current = Cursors.WaitCursor;
		try
		{
			// When the device is offline nothing is loaded and no controls are enabled, so OK and
			// Help keep their designer state of disabled.
			if (device.IsDeviceOnline())
			{
				Cursor.Current = Cursors.WaitCursor;
				// These sleeps block the UI thread for about 2.1 seconds in total. The reset and
				// the pause are sent before the wait, and the wait comes before VerifyRecords.
				Thread.Sleep(100);
				device.SendReset();
				device.SetPaused(true);
				Thread.Sleep(2000);
				if (!device.VerifyRecords())
				{
					MessageBox.Show(ResourceStrings.GetString(23456920), ResourceStrings.GetString(23456858));
					CloseAndRestore();
				}
				// Enables every top-level control, including OK and Help, which the designer
				// creates disabled.
				EnableControls();
				LoadRecordList();
			}
		}
		catch (Exception ex)
		{
			ReportMessage(ResourceStrings.GetString(23452627) + ex.ToString());
		}
	}

	private void btnSaveSelected_Click(object sender, EventArgs e)
	{
		SaveRecords(sourceFolder, numRecordIndex.Value);
	}

	private void btnSaveAll_Click(object sender, EventArgs e)
	{
		SaveRecords(sourceFolder);
	}

	private void btnDeleteSelected_Click(object sender, EventArgs e)
	{
		DeleteRecords(numRecordIndex.Value);
	}

	private void numRecordIndex_ValueChanged(object sender, EventArgs e)
	{
		try
		{
			if (device.GetRecordCount() > 0)
			{
				// Values from 1 to Count select combo index Value-1. For example, with 3 items a
				// value of 4 fails this test and is set back to 3, which raises ValueChanged again
				// and selects index 2.
				if (numRecordIndex.Value < (decimal)(cmbRecords.Items.Count + 1))
				{
					cmbRecords.SelectedIndex = (int)numRecordIndex.Value - 1;
				}
				else
				{
					numRecordIndex.Value = cmbRecords.Items.Count;
				}
				UpdateRecordInfo();
			}
		}
		catch (Exception ex)
		{
			ReportMessage(ex.ToString());
		}
	}

	private void cmbRecords_SelectedIndexChanged(object sender, EventArgs e)
	{
		try
		{
			if (device.GetRecordCount() > 0)
			{
				// This and numRecordIndex_ValueChanged set each other. The loop ends because
				// NumericUpDown raises ValueChanged only when its value really changes.
				numRecordIndex.Value = cmbRecords.SelectedIndex + 1;
				UpdateRecordInfo();
			}
		}
		catch (Exception ex)
		{
			ReportMessage(ResourceStrings.GetString(23452627) + ex.ToString());
		}
	}

	private void btnHelp_Click(object sender, EventArgs e)
	{
		DialogHelper.OpenWebsite(this);
	}

	private void btnOK_Click(object sender, EventArgs e)
	{
		CloseAndRestore();
	}

	public void AddMessageListener(EventHandler qHandler)
	{
		// Lock-free add: it combines the handler with a snapshot and publishes the result with
		// CompareExchange. If another thread replaced the delegate in between, it retries with the
		// newer value.
		EventHandler eventHandler = messageHandler;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, qHandler);
			eventHandler = Interlocked.CompareExchange(ref messageHandler, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	public void RemoveMessageListener(EventHandler qHandler)
	{
		// Same retry loop as AddMessageListener, but it uses Delegate.Remove.
		EventHandler eventHandler = messageHandler;
		EventHandler eventHandler2;
		do
		{
			eventHandler2 = eventHandler;
			EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, qHandler);
			eventHandler = Interlocked.CompareExchange(ref messageHandler, value, eventHandler2);
		}
		while (eventHandler != eventHandler2);
	}

	private void RaiseMessage(TextEventArgs qEventArg)
	{
		if (messageHandler != null)
		{
			messageHandler(this, qEventArg);
		}
	}

	/// <summary>
	/// Arranges the controls of the panel; errors are ignored
	/// </summary>
	public void ArrangeControls()
	{
		try
		{
			// Has to be set before ResizeControls, which returns at once while instance is null.
			instance = this;
			ResizeControls();
		}
		catch
		{
		}
	}

	/// <summary>
	/// Sets position, sizes and margins of controls
	/// </summary>
	private void ResizeControls()
	{
		if (instance == null)
		{
			return;
		}
		AutoSize = true;
		// OK and Help are each a quarter of the form width and the groups are 40 px narrower than
		// the form. For example, a 400 px form gives 100 px buttons, 360 px groups and a 120 px
		// combo box.
		instance.btnOK.Width = (instance.btnHelp.Width = (int)((double)instance.Width * 0.25));
		instance.grpSelected.Width = (instance.grpAll.Width = instance.Width - 40);
		instance.cmbRecords.Width = instance.grpSelected.Width / 3;
		instance.lblRecord.Left = instance.grpSelected.Left + 5;
		instance.cmbRecords.Left = instance.lblRecord.Right + 10;
		instance.numRecordIndex.Left = cmbRecords.Right + 5;
		instance.lblRecordCount.Top = instance.Top + 20;
		// Vertical stacking: each Top is taken from the Bottom of the control above, so these
		// lines depend on their order.
		instance.grpSelected.Top = instance.lblRecordCount.Bottom + 20;
		instance.grpAll.Top = instance.grpSelected.Bottom + 10;
		instance.btnOK.Top = (instance.btnHelp.Top = instance.grpAll.Bottom + 9);
		instance.btnSaveAll.Left = instance.grpAll.Left + 5;
		instance.btnDeleteAll.Left = instance.btnSaveAll.Right + 14;
		instance.lblRecordCount.Left = instance.Left + 13;
		instance.grpSelected.Left = (instance.grpAll.Left = instance.lblRecordCount.Left);
		// OK is placed 28 px in from the form's right edge, and Help sits 5 px to the left of OK.
		instance.btnOK.Left = instance.Right - (instance.btnOK.Width + 28);
		instance.btnHelp.Left = instance.btnOK.Left - (instance.btnHelp.Width + 5);
	}

	private void CloseAndRestore()
	{
		try
		{
			Cursor.Current = Cursors.WaitCursor;
			// Buffers are reinitialised before Close, and Close then raises FormClosing, which
			// clears the records.
			device.InitializeBuffers(false);
			Close();
		}
		catch (Exception ex)
		{
			ReportMessage(ResourceStrings.GetString(23452627) + ex.ToString());
		}
	}

	/// <summary>
	/// 255 means all records; any other value is a 1-based index. Selected index 3, for example,
	/// reads the label of record 2 and passes 3 to RemoveRecordsAndConfirm as a byte.
	/// </summary>
	private void DeleteRecords(decimal qFileIndexToDelete = 255)
	{
		try
		{
			// Cancel, which is also the default button, only reports a message and leaves the
			// device untouched.
			if (!DialogHelper.ShowMessage(ResourceStrings.GetString(23456821), this, (DialogHelper.DialogFlags)0, ResourceStrings.GetString(23456858), MessageBoxButtons.OKCancel, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2))
			{
				ReportMessage(ResourceStrings.GetString(23456784));
				return;
			}
			TraceLog.AppendRequest(AnalyticsEvent.DEL_RECORD, string.Empty);
			ReportMessage(ResourceStrings.GetString(23457259));
			Cursor.Current = Cursors.WaitCursor;
			DisableControls();
			string text = ResourceStrings.GetString(23457214);
			if (qFileIndexToDelete != 255)
			{
				ZipEntryHeader entry = device.GetPrimaryRecord(Convert.ToUInt16(qFileIndexToDelete - decimal.One));
				text = ResourceStrings.GetString(23457195) + entry.GetLabel();
			}
			if (device.RemoveRecordsAndConfirm(Convert.ToByte(qFileIndexToDelete)))
			{
				ReportMessage(ResourceStrings.GetString(23457180) + text);
				lblRecordInfo.Text = ResourceStrings.GetString(23457180) + text;
				MessageBox.Show(text + ResourceStrings.GetString(23457165), ResourceStrings.GetString(23456858));
			}
			else
			{
				ReportMessage(ResourceStrings.GetString(23457134) + text);
				lblRecordInfo.Text = Environment.NewLine + ResourceStrings.GetString(23457091) + text;
				MessageBox.Show(text + ResourceStrings.GetString(23457087), ResourceStrings.GetString(23456858));
			}
			LoadRecordList();
			EnableControls();
		}
		catch (Exception ex)
		{
			ReportMessage(ResourceStrings.GetString(23452627) + ex.ToString());
		}
		finally
		{
			// Sets only the form's own Enabled property; the controls that DisableControls turned
			// off are switched back on by EnableControls.
			Enabled = true;
		}
	}

	/// <summary>
	/// The default of 0 saves every record, and a positive value saves that 1-based record.
	/// </summary>
	private void SaveRecords(string sFolderToLoad, decimal qFileIndexToLoad = default(decimal))
	{
		try
		{
			TraceLog.AppendRequest(AnalyticsEvent.GET_RECORD, string.Empty);
			Cursor.Current = Cursors.WaitCursor;
			DisableControls();
			// Convert.ToUInt16 throws for values outside its range; the catch below reports the
			// exception.
			ushort num = Convert.ToUInt16(qFileIndexToLoad);
			if (device.SaveSweepFiles(num, sFolderToLoad))
			{
				if (qFileIndexToLoad > decimal.Zero)
				{
					// A single save shows only the first saved file path.
					MessageBox.Show(ResourceStrings.GetString(23457030) + num.ToString() + ResourceStrings.GetString(23457032) + Environment.NewLine + Environment.NewLine + ResourceStrings.GetString(23456460) + Environment.NewLine + device.GetSavedFile(0), ResourceStrings.GetString(23456858));
				}
				else
				{
					int num2 = device.GetRecordCount();
					string text = ResourceStrings.GetString(23456411) + Path.GetDirectoryName(device.GetSavedFile(0)) + Environment.NewLine + Environment.NewLine;
					// Lists at most the first 10 saved file names. At 10 or more records an extra
					// line is added, so 12 records give 10 names plus that line, and exactly 10
					// records do as well.
					for (int i = 0; i < 10 && i < num2; i++)
					{
						text = text + ResourceStrings.GetString(23383831) + Path.GetFileName(device.GetSavedFile(i)) + Environment.NewLine;
					}
					if (num2 >= 10)
					{
						text = text + ResourceStrings.GetString(23456396) + Environment.NewLine;
					}
					MessageBox.Show(ResourceStrings.GetString(23456369) + num2.ToString() + ResourceStrings.GetString(23456367) + Environment.NewLine + ResourceStrings.GetString(23456306) + Environment.NewLine + Environment.NewLine + text, ResourceStrings.GetString(23456858));
				}
			}
			// Runs whether SaveSweepFiles returned true or false.
			EnableControls();
		}
		catch (Exception ex)
		{
			ReportMessage(ResourceStrings.GetString(23452627) + ex.ToString());
		}
		finally
		{
			Enabled = true;
		}
	}

	private void LoadRecordList()
	{
		cmbRecords.Items.Clear();
		// The count is read again on each pass; the labels are added in device order, so combo
		// index equals record index.
		for (ushort num = 0; num < device.GetRecordCount(); num = (ushort)(num + 1))
		{
			cmbRecords.Items.Add(device.GetPrimaryRecord(num).GetLabel());
		}
		if (device.GetRecordCount() > 0)
		{
			// Setting SelectedIndex raises SelectedIndexChanged, which updates the numeric index
			// and the info label.
			cmbRecords.SelectedIndex = 0;
			numRecordIndex.Value = cmbRecords.SelectedIndex + 1;
			btnDeleteSelected.Enabled = (btnDeleteAll.Enabled = (btnSaveSelected.Enabled = (btnSaveAll.Enabled = true)));
		}
		else
		{
			// With no records the numeric index goes back to its minimum of 1 and all four record
			// buttons are disabled.
			numRecordIndex.Value = decimal.One;
			btnDeleteSelected.Enabled = (btnDeleteAll.Enabled = (btnSaveSelected.Enabled = (btnSaveAll.Enabled = false)));
		}
		// Delete-selected is hidden after each reload, whatever the count.
		btnDeleteSelected.Visible = false;
		UpdateRecordInfo();
	}

	private void UpdateRecordInfo()
	{
		if (device.GetRecordCount() > 0)
		{
			ZipEntryHeader entry = device.GetPrimaryRecord((ushort)cmbRecords.SelectedIndex);
			double num = (double)entry.GetLength() / 1000.0;
			// For example, length 5000, address 2000000 and index 3 give num = 5 and num2 = 5 + 2
			// × 3 = 11.
			double num2 = num + (double)entry.GetAddress() / 1000000.0 * (double)entry.GetIndex();
			lblRecordInfo.Text = ResourceStrings.GetString(23456296) + num.ToString(ResourceStrings.GetString(23383947)) + ResourceStrings.GetString(23456271) + num2.ToString(ResourceStrings.GetString(23383947)) + ResourceStrings.GetString(23449600) + Environment.NewLine + ResourceStrings.GetString(23456752) + entry.GetFlags().ToString(ResourceStrings.GetString(23456725)) + Environment.NewLine + ResourceStrings.GetString(23456732) + entry.GetTag().ToString(ResourceStrings.GetString(23456725)) + Environment.NewLine;
		}
		else
		{
			lblRecordInfo.Text = ResourceStrings.GetString(23456689);
		}
		lblRecordCount.Text = ResourceStrings.GetString(23456669) + device.GetRecordCount().ToString(ResourceStrings.GetString(23456725));
	}

	private void DisableControls()
	{
		// Only direct children are changed; controls inside the group boxes follow the Enabled
		// state of their group.
		foreach (Control control in base.Controls)
		{
			control.Enabled = false;
		}
	}

	private void EnableControls()
	{
		foreach (Control control in base.Controls)
		{
			control.Enabled = true;
		}
	}

	private void ReportMessage(string sDebugText)
	{
		RaiseMessage(new TextEventArgs(sDebugText));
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
	/// Builds the controls and wires their events. btnDeleteAll passes 255 to DeleteRecords, which
	/// selects every record.
	/// </summary>
	private void InitializeComponent()
	{
		lblRecord = new Label();
		btnSaveSelected = new Button();
		cmbRecords = new ComboBox();
		btnSaveAll = new Button();
		btnDeleteSelected = new Button();
		btnDeleteAll = new Button();
		numRecordIndex = new NumericUpDown();
		btnOK = new Button();
		btnHelp = new Button();
		lblRecordInfo = new Label();
		grpSelected = new GroupBox();
		grpAll = new GroupBox();
		lblRecordCount = new Label();
		((ISupportInitialize)numRecordIndex).BeginInit();
		grpSelected.SuspendLayout();
		grpAll.SuspendLayout();
		SuspendLayout();
		lblRecord.AutoSize = true;
		lblRecord.Location = new Point(14, 24);
		lblRecord.Name = ResourceStrings.GetString(23456611);
		lblRecord.Size = new Size(101, 14);
		lblRecord.TabIndex = 16;
		lblRecord.Text = ResourceStrings.GetString(23456601);
		btnSaveSelected.Location = new Point(17, 105);
		btnSaveSelected.Name = ResourceStrings.GetString(23456562);
		btnSaveSelected.Size = new Size(155, 40);
		btnSaveSelected.TabIndex = 14;
		btnSaveSelected.Text = ResourceStrings.GetString(23456555);
		btnSaveSelected.UseVisualStyleBackColor = true;
		btnSaveSelected.Click += btnSaveSelected_Click;
		cmbRecords.DropDownStyle = ComboBoxStyle.DropDownList;
		cmbRecords.Font = new Font(ResourceStrings.GetString(23383205), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		cmbRecords.FormattingEnabled = true;
		cmbRecords.Location = new Point(121, 21);
		cmbRecords.MaxLength = 100;
		cmbRecords.Name = ResourceStrings.GetString(23456516);
		cmbRecords.Size = new Size(160, 22);
		cmbRecords.TabIndex = 12;
		cmbRecords.SelectedIndexChanged += cmbRecords_SelectedIndexChanged;
		btnSaveAll.Location = new Point(17, 27);
		btnSaveAll.Name = ResourceStrings.GetString(23455993);
		btnSaveAll.Size = new Size(155, 40);
		btnSaveAll.TabIndex = 14;
		btnSaveAll.Text = ResourceStrings.GetString(23455954);
		btnSaveAll.UseVisualStyleBackColor = true;
		btnSaveAll.Click += btnSaveAll_Click;
		btnDeleteSelected.Location = new Point(185, 105);
		btnDeleteSelected.Name = ResourceStrings.GetString(23455950);
		btnDeleteSelected.Size = new Size(155, 40);
		btnDeleteSelected.TabIndex = 14;
		btnDeleteSelected.Text = ResourceStrings.GetString(23455929);
		btnDeleteSelected.UseVisualStyleBackColor = true;
		btnDeleteSelected.Click += btnDeleteSelected_Click;
		btnDeleteAll.Location = new Point(185, 27);
		btnDeleteAll.Name = ResourceStrings.GetString(23455892);
		btnDeleteAll.Size = new Size(155, 40);
		btnDeleteAll.TabIndex = 14;
		btnDeleteAll.Text = ResourceStrings.GetString(23455887);
		btnDeleteAll.UseVisualStyleBackColor = true;
		btnDeleteAll.Click += delegate
		{
			DeleteRecords(new decimal(255));
		};
		numRecordIndex.Font = new Font(ResourceStrings.GetString(23383205), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		numRecordIndex.Location = new Point(287, 21);
		numRecordIndex.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
		numRecordIndex.Name = ResourceStrings.GetString(23455866);
		numRecordIndex.Size = new Size(63, 22);
		numRecordIndex.TabIndex = 13;
		numRecordIndex.TextAlign = HorizontalAlignment.Center;
		numRecordIndex.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		numRecordIndex.ValueChanged += numRecordIndex_ValueChanged;
		btnOK.DialogResult = DialogResult.OK;
		btnOK.Enabled = false;
		btnOK.Location = new Point(266, 311);
		btnOK.Name = ResourceStrings.GetString(23345897);
		btnOK.Size = new Size(102, 40);
		btnOK.TabIndex = 14;
		btnOK.Text = ResourceStrings.GetString(23455829);
		btnOK.UseVisualStyleBackColor = true;
		btnOK.Click += btnOK_Click;
		btnHelp.Enabled = false;
		btnHelp.Location = new Point(158, 311);
		btnHelp.Name = ResourceStrings.GetString(23345866);
		btnHelp.Size = new Size(102, 40);
		btnHelp.TabIndex = 14;
		btnHelp.Text = ResourceStrings.GetString(23345850);
		btnHelp.UseVisualStyleBackColor = true;
		btnHelp.Click += btnHelp_Click;
		lblRecordInfo.AutoSize = true;
		lblRecordInfo.Location = new Point(14, 49);
		lblRecordInfo.Name = ResourceStrings.GetString(23455832);
		lblRecordInfo.Size = new Size(0, 14);
		lblRecordInfo.TabIndex = 17;
		grpSelected.Controls.Add(cmbRecords);
		grpSelected.Controls.Add(lblRecordInfo);
		grpSelected.Controls.Add(numRecordIndex);
		grpSelected.Controls.Add(lblRecord);
		grpSelected.Controls.Add(btnDeleteSelected);
		grpSelected.Controls.Add(btnSaveSelected);
		grpSelected.Location = new Point(12, 54);
		grpSelected.Name = ResourceStrings.GetString(23455792);
		grpSelected.Size = new Size(356, 161);
		grpSelected.TabIndex = 18;
		grpSelected.TabStop = false;
		grpSelected.Text = ResourceStrings.GetString(23455766);
		grpAll.Controls.Add(btnSaveAll);
		grpAll.Controls.Add(btnDeleteAll);
		grpAll.Location = new Point(12, 221);
		grpAll.Name = ResourceStrings.GetString(23455746);
		grpAll.Size = new Size(356, 84);
		grpAll.TabIndex = 19;
		grpAll.TabStop = false;
		grpAll.Text = ResourceStrings.GetString(23456250);
		lblRecordCount.AutoSize = true;
		lblRecordCount.Location = new Point(12, 21);
		lblRecordCount.Name = ResourceStrings.GetString(23456232);
		lblRecordCount.Size = new Size(186, 14);
		lblRecordCount.TabIndex = 20;
		lblRecordCount.Text = ResourceStrings.GetString(23456206);
		AcceptButton = btnOK;
		base.AutoScaleDimensions = new SizeF(96f, 96f);
		base.AutoScaleMode = AutoScaleMode.Dpi;
		AutoSize = true;
		ClientSize = new Size(382, 370);
		base.Controls.Add(lblRecordCount);
		base.Controls.Add(grpAll);
		base.Controls.Add(grpSelected);
		base.Controls.Add(btnHelp);
		base.Controls.Add(btnOK);
		Font = new Font(ResourceStrings.GetString(23383205), 9f);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = ResourceStrings.GetString(23456149);
		ShowIcon = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = ResourceStrings.GetString(23456142);
		FormClosing += SettingsForm_FormClosing;
		Load += SettingsForm_Load;
		((ISupportInitialize)numRecordIndex).EndInit();
		grpSelected.ResumeLayout(false);
		grpSelected.PerformLayout();
		grpAll.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}
}
