using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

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

	[Fact]
	public void AppLauncherCreatesAndShowsTheMainWindowThenClosesIt()
	{
		MainForm2 window = null;
		bool visible = false;
		bool splashClosed = false;
		RunSta(() =>
		{
			EventHandler idle = null;
			idle = (sender, e) =>
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is MainForm2 main && main.Visible && window == null)
					{
						window = main;
						visible = main.Visible;
						splashClosed = main.Session == null;
						main.BeginInvoke(new MethodInvoker(main.Close));
						return;
					}
				}
			};
			Application.Idle += idle;
			AppLauncher.Run(new[] { "ObvaNiaClient.exe" });
		});
		Assert.NotNull(window);
		Assert.True(visible);
		Assert.True(splashClosed);
		Assert.True(window.IsDisposed);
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
