using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

public class WizardTests
{
	internal static string Root()
	{
		string dir = AppDomain.CurrentDomain.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "stubs")))
			dir = Path.GetDirectoryName(dir.TrimEnd('/'));
		return dir;
	}

	/// <summary>
	/// The wizard's licence activation asks the licence server, whose stand-in refuses: the
	/// refusal is shown as the server's, and the activation fails.
	/// </summary>
	[Fact]
	public void LicenceActivationEndsInTheServersRefusal()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		var psi = new ProcessStartInfo("python3", Path.Combine(Root(), "stubs/WebService/webservice.py") + " " + port)
			{ UseShellExecute = false, RedirectStandardOutput = true };
		var shown = new System.Collections.Generic.List<string>();
		bool watching = true;
		// Each message box is closed once it is up, as a user would.
		DialogHelper.AddMessageHandler((o, e) =>
		{
			if (!watching)
				return;
			shown.Add(((TextEventArgs)e).GetText());
			var close = new System.Windows.Forms.Timer { Interval = 100 };
			close.Tick += (s, a) =>
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (form.Modal)
					{
						close.Dispose();
						form.Close();
						return;
					}
				}
			};
			close.Start();
		});
		using (var stub = Process.Start(psi))
		{
			try
			{
				stub.StandardOutput.ReadLine(); // listening
				Environment.SetEnvironmentVariable(DiagnosticReporter.SERVER_SETTING, "http://127.0.0.1:" + port + "/");
				using (var device = new DeviceController(true, false))
				using (var wizard = new UpgradeWizardForm(string.Empty, device))
				{
					Assert.False((bool)typeof(UpgradeWizardForm).GetMethod("ActivateLicense", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(wizard, null));
				}
			}
			finally
			{
				watching = false;
				Environment.SetEnvironmentVariable(DiagnosticReporter.SERVER_SETTING, null);
				stub.Kill();
			}
		}
		// The licence server's refusal, then the failed activation.
		Assert.Equal(new[] { ResourceStrings.GetString(23333843), ResourceStrings.GetString(23332740) }, shown);
	}

	static string Package(bool goodChecksum)
	{
		byte[] data = { 0x10, 0x20, 0x30, 0x40, 0x50 };
		uint crc = 0;
		for (int i = 0; i < data.Length; i++)
			crc += (uint)(i ^ data[i]);
		if (!goodChecksum)
			crc++;
		byte[] header = Encoding.ASCII.GetBytes("#FWHDR;OPT1;MODEL:00A;VERSION:01.30;#HDR_END\x1A");
		byte[] descriptor = { 0, 0, 0, 0, 0, 0, 0, 4, 14, (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc, 4 };
		string path = Path.GetTempFileName();
		File.WriteAllBytes(path, header.Concat(descriptor).Concat(data).ToArray());
		return path;
	}

	[Fact]
	public void OfflinePackageIsParsedAndABadChecksumRejected()
	{
		Assert.True(DialogHelper.LoadOfflinePackage(Package(true)));
		Assert.True(Activation.LoadPackage(DialogHelper.StatusMessages.FirmwarePackage, true));
		Assert.Equal("01.30", Activation.GetProductVersion());
		Assert.Equal("OPT1", Activation.GetProductIdentifier());
		Assert.True(DialogHelper.LoadOfflinePackage(Package(false)));
		Assert.False(Activation.LoadPackage(DialogHelper.StatusMessages.FirmwarePackage, true));
	}

	/// <summary>
	/// Lines the bootloader sends reach the upgrade through the device's receive dispatcher: the
	/// model report sets the model, and the version and address reports make it ready.
	/// </summary>
	[Fact]
	public void BootloaderReportsReachTheUpgradeThroughTheDispatcher()
	{
		var device = new DeviceController(true, false);
		Activation.SetDevice(device);
		Activation.RegisterDeviceHandlers();
		string log = string.Empty;
		EventHandler handler = (o, e) => log += ((TextEventArgs)e).GetText();
		Activation.AddMessageLogged(handler);
		var queue = (System.Collections.Queue)typeof(DeviceController).GetField("PendingMessages", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(device);
		queue.Enqueue("PVER:8");
		queue.Enqueue("VERSION:010KxCA1");
		queue.Enqueue("ADDR:00000800");
		device.ProcessReceivedData(true, out string text);
		Activation.RemoveMessageLogged(handler);
		Assert.True(Activation.IsEightStatus());
		Assert.Contains("Bootloader is ready for firmware upgrades.", log);
	}

	[Fact]
	public void DeviceWithoutAKnownFirmwareIsNotEligibleForUpgrade()
	{
		string errors = string.Empty;
		EventHandler log = (o, e) => errors += ((TextEventArgs)e).GetText();
		Activation.AddMessageLogged(log);
		Activation.SetDevice(new DeviceController(true, false));
		Assert.False(Activation.CheckVersion());
		Activation.RemoveMessageLogged(log);
		Assert.Equal(string.Empty, errors); // refused by the rule, not by an exception
	}

	[Fact]
	public void CommandReachesTheDeviceStandInFramed()
	{
		string port = "/dev/ttyUSB" + (900 + Process.GetCurrentProcess().Id % 100);
		var psi = new ProcessStartInfo("bash", Path.Combine(Root(), "stubs/Device/start.sh") + " " + port)
			{ UseShellExecute = false, RedirectStandardOutput = true };
		using (var stub = Process.Start(psi))
		{
			var device = new DeviceController(true, false);
			try
			{
				stub.StandardOutput.ReadLine(); // the stand-in is up
				Assert.True(device.AutoDetectPort(false)); // no USB registry key here: the system's port list
				Assert.Contains(port, device.GetCandidatePorts());
				device.OpenPort(port, 500000, false, false);
				Assert.True(device.IsPortOpen2());
				device.SendRaw("C0");
				// prefix (GetString(23415167) without the string table), length 2 + 2, payload
				string expected = "frame " + BitConverter.ToString(Encoding.ASCII.GetBytes("23415167\u0004C0")).Replace("-", "").ToLower() + " payload 'C0'";
				string line = null;
				for (int i = 0; i < 5 && line != expected; i++) // OpenPort's own first commands come first
				{
					var next = stub.StandardOutput.ReadLineAsync();
					line = next.Wait(5000) ? next.Result : null;
				}
				Assert.Equal(expected, line);
			}
			finally
			{
				device.ClosePort(false);
				Process.Start("kill", stub.Id.ToString()).WaitForExit();
			}
		}
	}

	[Fact]
	public void OpeningAPortThatDoesNotExistLeavesItClosed()
	{
		var device = new DeviceController(true, false);
		device.OpenPort("/dev/ttyUSB-none", 500000, false, false);
		Assert.False(device.IsPortOpen2());
	}
}
