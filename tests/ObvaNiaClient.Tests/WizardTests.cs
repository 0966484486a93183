using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class WizardTests
{
	static string Root()
	{
		string dir = AppDomain.CurrentDomain.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "stubs")))
			dir = Path.GetDirectoryName(dir.TrimEnd('/'));
		return dir;
	}

	[Fact]
	public void LicenceRequestIsRefusedByTheWebServiceStandIn()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		var psi = new ProcessStartInfo("python3", Path.Combine(Root(), "stubs/WebService/webservice.py") + " " + port)
			{ UseShellExecute = false, RedirectStandardOutput = true };
		using (var stub = Process.Start(psi))
		{
			try
			{
				stub.StandardOutput.ReadLine(); // listening
				Environment.SetEnvironmentVariable(DiagnosticReporter.SERVER_SETTING, "http://127.0.0.1:" + port + "/");
				MemoryStream response;
				Assert.False(DiagnosticReporter.ExecuteStreamTask(null, out response, "123;456", false, false, true, false));
				Assert.Equal(DiagnosticReporter.ResultKind.Unauthorized, DiagnosticReporter.TakePendingResult());
				Assert.Equal("GET /123%3B456 (0 bytes) -> 403", stub.StandardOutput.ReadLine());
			}
			finally
			{
				stub.Kill();
			}
		}
	}
}
