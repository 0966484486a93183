using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZedGraph;

/// <summary>
/// The main window runs its own message loop; it runs alone, not beside the other tests' forms.
/// </summary>
[CollectionDefinition("MainWindow", DisableParallelization = true)]
public class MainWindowCollection
{
}

[Collection("MainWindow")]
public class MainWindowTests
{
	/// <summary>
	/// Runs body on a single-threaded apartment thread, as the program's Main does.
	/// </summary>
	private static void RunSta(Action body)
	{
		Exception error = null;
		Thread thread = new Thread(() =>
		{
			try { body(); } catch (Exception ex) { error = ex; }
		});
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		Assert.True(thread.Join(60000));
		if (error != null)
			throw new Exception("on the UI thread", error);
	}

	private static T Field<T>(MainForm2 main, string name)
	{
		return (T)typeof(MainForm2).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
	}

	/// <summary>
	/// Starts the program as Main does, with a sweep file of the sweeps given (none when null), runs
	/// inspect on the main window once it shows, closes it, and checks that the splash was closed
	/// and the window went away.
	/// </summary>
	private static void RunMainWindow(double[][] sweeps, Action<MainForm2> inspect)
	{
		string path = DeviceTests.TempFile(ResourceStrings.GetString(23436759));
		if (sweeps != null)
			DeviceTests.WriteSweepFile(path, 430.0, 0.5, sweeps);
		MainForm2 window = null;
		bool splashClosed = false;
		RunSta(() =>
		{
			Application.Idle += (sender, e) =>
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is MainForm2 main && main.Visible && window == null)
					{
						window = main;
						splashClosed = main.Session == null;
						inspect(main);
						main.BeginInvoke(new MethodInvoker(main.Close));
						return;
					}
				}
			};
			AppLauncher.Run(sweeps == null ? new[] { "ObvaNiaClient.exe" } : new[] { "ObvaNiaClient.exe", path });
		});
		File.Delete(path);
		Assert.True(splashClosed);
		Assert.True(window.IsDisposed);
	}

	/// <summary>
	/// The sweep file named on the command line is drawn: the frequency axis starts at the file's
	/// start and the realtime trace holds the last sweep's levels.
	/// </summary>
	[Fact]
	public void AppLauncherShowsTheMainWindowWithTheFileNamedThenClosesIt()
	{
		double axisStart = 0, peak = 0;
		RunMainWindow(new[] { new[] { -90.0, -80.0, -90.0 }, new[] { -95.0, -60.5, -95.0 } }, main =>
		{
			GraphPane pane = Field<ZedGraphControl>(main, "primaryGraph").GraphPane;
			axisStart = pane.XAxis.Scale.Min;
			peak = pane.CurveList[0].Points[1].Y;
		});
		Assert.Equal(430.0, axisStart);
		Assert.Equal(-60.5, peak, 3);
	}

	/// <summary>
	/// Once loaded the window is laid out: the side buttons show and the spectrum graph reaches
	/// down to the status bar.
	/// </summary>
	[Fact]
	public void TheLoadedWindowIsLaidOut()
	{
		bool buttonShown = false;
		int graphBottom = 0, statusTop = 0;
		RunMainWindow(new[] { new[] { -90.0, -80.0, -90.0 } }, main =>
		{
			buttonShown = main.AlertResetButton.Visible;
			graphBottom = Field<ZedGraphControl>(main, "primaryGraph").Bottom;
			statusTop = main.StatusBar.Top;
		});
		Assert.True(buttonShown);
		Assert.Equal(statusTop - 3, graphBottom);
	}

	/// <summary>
	/// Moving the playback position to the first of three sweeps draws that sweep.
	/// </summary>
	[Fact]
	public void ThePlaybackPositionDrawsTheSweepThere()
	{
		double peak = 0;
		RunMainWindow(new[] { new[] { -90.0, -40.0, -90.0 }, new[] { -90.0, -50.0, -90.0 }, new[] { -90.0, -70.0, -90.0 } }, main =>
		{
			Field<AppConfiguration>(main, "configuration").SetSweepIndex(0);
			peak = Field<ZedGraphControl>(main, "primaryGraph").GraphPane.CurveList[0].Points[1].Y;
		});
		Assert.Equal(-40.0, peak, 3);
	}

	/// <summary>
	/// Connect on the analyzer's port panel opens the device stand-in's port, and the window's
	/// opened handler shows the port as connected with Disconnect enabled.
	/// </summary>
	[Fact]
	public void ConnectingTheAnalyzerReachesTheMainWindow()
	{
		string port = "/dev/ttyUSB" + (800 + Process.GetCurrentProcess().Id % 100);
		var psi = new ProcessStartInfo("bash", Path.Combine(WizardTests.Root(), "stubs/Device/start.sh") + " " + port)
			{ UseShellExecute = false, RedirectStandardOutput = true };
		string state = null;
		bool disconnect = false;
		using (var stub = Process.Start(psi))
		{
			stub.StandardOutput.ReadLine(); // the stand-in is up
			RunMainWindow(null, main =>
			{
				main.SettingsResetMenuItem.PerformClick(); // the option bar with the port panels shows
				object panel = Field<object>(main, "explorerTracker");
				Func<string, Control> control = name => (Control)panel.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
				((ComboBox)control("portBox")).SelectedItem = port;
				((Button)control("connectButton")).PerformClick();
				state = control("stateLabel").Text;
				disconnect = control("disconnectButton").Enabled;
			});
			Process.Start("kill", stub.Id.ToString()).WaitForExit();
		}
		Assert.Equal(port, state);
		Assert.True(disconnect);
	}

	/// <summary>
	/// The preset editor keeps the top level at least 10 dB above the bottom one: bottom -50 with
	/// top -45 gives top -40.
	/// </summary>
	[Fact]
	public void PresetEditorKeepsTheTopTenDecibelsAboveTheBottom()
	{
		string top = null;
		{
			using (DeviceController device = new DeviceController(true))
			using (MainForm editor = new MainForm())
			{
				editor.SetDevice(device);
				TextBox bottomBox = (TextBox)typeof(MainForm).GetField("textBoxAmpBottom", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
				TextBox topBox = (TextBox)typeof(MainForm).GetField("textBoxAmpTop", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
				bottomBox.Text = "-50";
				topBox.Text = "-45";
				typeof(MainForm).GetMethod("OnAmpBottomLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { bottomBox, EventArgs.Empty });
				top = topBox.Text;
			}
		}
		Assert.Equal(-40.0, Convert.ToDouble(top));
	}

	/// <summary>
	/// Apply in the sweep settings takes the levels in the shown unit: 100 dBuV as the top level
	/// sets the reference to -7 dBm.
	/// </summary>
	[Fact]
	public void ApplyConvertsTheShownLevelsToDbm()
	{
		using (DeviceController device = new DeviceController(true))
		using (SweepSettingsControl settings = new SweepSettingsControl())
		{
			settings.AttachModel(device);
			device.SetPowerUnit(DeviceController.LevelUnit.dBuV);
			settings.upperBox.Text = "100";
			settings.lowerBox.Text = "40";
			typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(settings.applyButton, new object[] { EventArgs.Empty });
			Assert.Equal(-7.0, device.GetReferenceWithScale(), 6);
		}
	}

	/// <summary>
	/// A stored preset the device sends (a $C frame, queued as ReadLoop queues it) reaches the
	/// preset editor: device slot 0 becomes preset 1 with its name, range and top level.
	/// </summary>
	[Fact]
	public void PresetFrameFromTheDeviceReachesThePresetEditor()
	{
		byte[] frame = new byte[35];
		System.Text.Encoding.ASCII.GetBytes("$Cb").CopyTo(frame, 0);
		System.Text.Encoding.ASCII.GetBytes("Test").CopyTo(frame, 5);
		BitConverter.GetBytes(433920u).CopyTo(frame, 19);
		BitConverter.GetBytes(434920u).CopyTo(frame, 23);
		frame[28] = 236;
		Environment.SetEnvironmentVariable("APPDATA", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName);
		System.Data.DataRow row;
		using (DeviceController device = new DeviceController(true))
		using (MainForm editor = new MainForm())
		{
			editor.SetDevice(device);
			typeof(MainForm).GetMethod("OnFormLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { editor, EventArgs.Empty });
			var queue = (System.Collections.Queue)typeof(DeviceController).GetField("PendingMessages", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(device);
			queue.Enqueue(new string(Array.ConvertAll(frame, b => (char)b)));
			device.ProcessReceivedData(true, out string text);
			var presets = (System.Data.DataSet)typeof(MainForm).GetField("presetData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
			row = presets.Tables["RFEModule"].Select("Index = '1'")[0];
		}
		Assert.Equal("Test", row["Label"]);
		Assert.Equal(433.92, (double)row["StartMHz"], 6);
		Assert.Equal(-20.0, (double)row["AmpTop"]);
	}

	/// <summary>
	/// Tracking samples the analyzer receives while tracking (queued as ReadLoop queues them)
	/// fill the tracking graph: the newest sample and the average of those kept.
	/// </summary>
	[Fact]
	public void TrackingSamplesFillTheTrackingGraph()
	{
		double newest = 0, average = 0;
		RunMainWindow(null, main =>
		{
			var analyzer = Field<DeviceController>(main, "analyzer");
			typeof(DeviceController).GetField("IsRunning", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(analyzer, true);
			var queue = (System.Collections.Queue)typeof(DeviceController).GetField("PendingMessages", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(analyzer);
			foreach (float peak in new[] { -40f, -60f })
			{
				float[] levels = { -90f, peak, -90f };
				queue.Enqueue(new Sample(100.0, 1.0, ref levels, DateTime.Now));
			}
			analyzer.ProcessReceivedData(true, out string text);
			typeof(MainForm2).GetMethod("RefreshTrackingView", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
			newest = Field<PointPairList>(main, "pointsNinth")[1].Y;
			average = Field<PointPairList>(main, "historyData")[1].Y;
		});
		Assert.Equal(-60.0, newest);
		Assert.Equal(-50.0, average);
	}
}
