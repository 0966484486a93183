using System;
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
	/// Starts the program as Main does with a sweep file of the sweeps given, runs inspect on the
	/// main window once it shows, closes it, and checks that the splash was closed and the window
	/// went away.
	/// </summary>
	private static void RunMainWindow(double[][] sweeps, Action<MainForm2> inspect)
	{
		string path = DeviceTests.TempFile(ResourceStrings.GetString(23436759));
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
			AppLauncher.Run(new[] { "ObvaNiaClient.exe", path });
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
}
