/*
 * Tests for the device model: each one builds its input (a temp file in a sweep, CSV, screen-dump
 * or calibration layout, a byte header and row, or frames written to a pseudo-terminal) and checks
 * what the public getters report afterwards. Private fields such as the receive queue, the record
 * list and a capture panel's counter are reached by reflection, so a test can queue items as the
 * read loop would and then drain them with ProcessReceivedData. The last test needs the socat tool
 * to link two pseudo-terminals.
 */
using System;
using System.IO;
using Xunit;

public class DeviceTests
{
	/// <summary>
	/// A fresh GUID in the name keeps concurrent tests from sharing a file; each caller deletes the
	/// file itself.
	/// </summary>
	internal static string TempFile(string extension)
	{
		return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
	}

	/// <summary>
	/// A version 1 sweep file (no times, uncompressed): version text, start, step, sweep count,
	/// point count, then the amplitudes of each sweep. With a header it is version 2: a 32-bit
	/// count, a title and the header (each read with its first 2 characters cut), and an empty
	/// time before each sweep.
	/// </summary>
	internal static void WriteSweepFile(string path, double start, double step, double[][] sweeps, string header = null)
	{
		using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
		{
			// BinaryWriter prefixes each string with its length, so the version text and the later
			// strings are read back length-first.
			writer.Write(ResourceStrings.GetString(23495710) + (header == null ? "1" : "2"));
			writer.Write(start);
			writer.Write(step);
			// The sweep count is 16 bits wide in version 1 and 32 bits wide in version 2.
			if (header == null)
				writer.Write((ushort)sweeps.Length);
			else
				writer.Write((uint)sweeps.Length);
			// The point count comes from the first sweep, so every sweep must have that many
			// points; an empty sweeps array throws IndexOutOfRangeException here.
			writer.Write((ushort)sweeps[0].Length);
			if (header != null)
			{
				// Both strings get two throwaway characters, because the reader cuts the first 2
				// of each.
				writer.Write("xx");
				writer.Write("xx" + header);
			}
			foreach (double[] sweep in sweeps)
			{
				if (header != null)
				{
					// The per-sweep time is written as a 32-bit zero followed by an empty string.
					writer.Write(0);
					writer.Write(string.Empty);
				}
				foreach (double amplitude in sweep)
				{
					writer.Write(amplitude);
				}
			}
		}
	}

	[Fact]
	public void LoadSweepFillsTheHistoryAndTheSweepRange()
	{
		string path = TempFile(ResourceStrings.GetString(23436759));
		// With start 2400, step 0.5 and 3 points, the sweep ends at 2400 + 0.5 × 2 = 2401. Two
		// sweeps make the next version 2.
		WriteSweepFile(path, 2400.0, 0.5, new[] { new[] { -80.0, -60.5, -90.0 }, new[] { -70.0, -65.0, -95.0 } });
		using (DeviceController analyzer = new DeviceController(true))
		{
			Assert.True(analyzer.LoadSweep(path));
			SampleHistory history = analyzer.GetSecondaryTrace();
			Assert.Equal(2u, history.GetNextVersion());
			Assert.Equal(-60.5f, history.GetSample(0).GetAmplitude(1));
			Assert.Equal(-95f, history.GetSample(1).GetAmplitude(2));
			Assert.Equal(2400.0, analyzer.GetStartFrequency());
			Assert.Equal(2401.0, analyzer.GetSweepEnd());
		}
		// A header line of three fields names no levels, and the file still loads.
		WriteSweepFile(path, 2400.0, 0.5, new[] { new[] { -80.0, -60.5, -90.0 } }, "a@b@c");
		// A new controller loads the header variant, so nothing is left over from the first load.
		using (DeviceController analyzer = new DeviceController(true))
		{
			Assert.True(analyzer.LoadSweep(path));
		}
		File.Delete(path);
	}

	/// <summary>
	/// A valid sweep file under a name without the sweep file's extension is not loaded.
	/// </summary>
	[Fact]
	public void LoadSweepRefusesAnUnknownExtension()
	{
		string path = TempFile(".txt");
		WriteSweepFile(path, 2400.0, 0.5, new[] { new[] { -80.0, -60.5, -90.0 } });
		using (DeviceController analyzer = new DeviceController(true))
		{
			// The content is valid; only the name differs from a file that loads.
			Assert.False(analyzer.LoadSweep(path));
		}
		File.Delete(path);
	}

	[Fact]
	public void HistoryKeepsMaxHoldAverageAndMedianOverSweeps()
	{
		// Point 0 takes -80, -60 and -100: the maximum is -60 and the average is -80, which shows
		// AverageOver(0, 2) includes index 2. Point 1 sorts to -70, -50, -40, so the median is
		// -50.
		SampleHistory history = new SampleHistory(10, true);
		float[][] levels = { new[] { -80f, -50f }, new[] { -60f, -70f }, new[] { -100f, -40f } };
		foreach (float[] sweep in levels)
		{
			// A foreach variable can't be passed by ref, so it is copied into a local first.
			float[] copy = sweep;
			history.Add(new Sample(100.0, 1.0, ref copy, DateTime.Now));
		}
		Assert.Equal(-60f, history.GetMaximum().GetAmplitude(0));
		Assert.Equal(-40f, history.GetMaximum().GetAmplitude(1));
		Assert.Equal(-80f, history.AverageOver(0, 2).GetAmplitude(0));
		Assert.Equal(-50f, history.MedianOver(0, 2).GetAmplitude(1));
	}

	[Fact]
	public void CsvImportBecomesTheActiveSweep()
	{
		string separator = ResourceStrings.GetString(23500699);
		string path = TempFile(".csv");
		// The step of 0.5 comes from the gap between neighbouring frequencies.
		File.WriteAllLines(path, new[] { "100.0" + separator + "-50.5", "100.5" + separator + "-60", "101.0" + separator + "-70" });
		using (DeviceController analyzer = new DeviceController(true))
		{
			Assert.True(analyzer.ImportCsvTrace(path));
			Sample sample = analyzer.GetActiveInfo();
			Assert.Equal(3, sample.GetPointCount());
			Assert.Equal(0.5, sample.GetStepFrequency());
			Assert.Equal(-50.5f, sample.GetAmplitude(0));
			Assert.Equal(-70f, sample.GetAmplitude(2));
		}
		File.Delete(path);
	}

	[Fact]
	public void PageStoreLoadsALegacyScreenDumpFile()
	{
		string path = TempFile(".rfs");
		using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
		{
			// After the header text come two 16-bit counts and 1024 bytes of page memory. The i %
			// 251 pattern makes byte 261 hold 10, which shows the byte was read from its own
			// offset.
			writer.Write(ResourceStrings.GetString(23495950));
			writer.Write((ushort)1);
			writer.Write((ushort)1);
			for (int i = 0; i < 1024; i++)
			{
				writer.Write((byte)(i % 251));
			}
		}
		PageStore store = new PageStore();
		Assert.True(store.Load(path));
		Assert.Equal(1, store.GetPageCount());
		Assert.Equal((byte)(261 % 251), store.GetPage(1).GetMemMapValue(261));
		// The file carries no date, and the page is expected to report the fixed date asserted
		// here.
		Assert.Equal(new DateTime(2000, 1, 1), store.GetPage(1).GetDate());
		File.Delete(path);
	}

	/// <summary>
	/// Screen pages queued as ReadLoop queues them reach the capture panel's count, which runs to
	/// the newest page number: 0 with no page, 1 with one, 3 with three.
	/// </summary>
	[Fact]
	public void CaptureCountRunsToTheNewestPage()
	{
		using (DeviceController device = new DeviceController(true))
		using (ScreenCaptureOptions options = new ScreenCaptureOptions())
		{
			CaptureView view = new CaptureView();
			view.SetSession(device);
			options.SetCaptureView(view);
			options.SetPrimarySession(device);
			var count = (System.Windows.Forms.NumericUpDown)typeof(ScreenCaptureOptions).GetField("CountUpDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(options);
			var queue = (System.Collections.Queue)typeof(DeviceController).GetField("PendingMessages", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(device);
			var newest = new System.Collections.Generic.List<decimal>();
			// Pages add up across rounds: 0, then 1, then 2 more, so the newest page numbers are
			// 0, 1 and 3.
			foreach (int pages in new[] { 0, 1, 2 })
			{
				for (int i = 0; i < pages; i++)
					queue.Enqueue(new Page(128, 8));
				// ProcessReceivedData drains the queue, and ResetState makes the panel pick up the
				// new page count.
				device.ProcessReceivedData(true, out string text);
				options.ResetState();
				newest.Add(count.Maximum);
			}
			Assert.Equal(new decimal[] { 0, 1, 3 }, newest);
		}
	}

	[Fact]
	public void UnitConversionsAndBandPowerSumInWatts()
	{
		// 0 dBm is 107 dBuV, and 1 W is 30 dBm.
		Assert.Equal(107.0, DeviceController.ConvertLevelUnit(DeviceController.LevelUnit.dBm, 0.0, DeviceController.LevelUnit.dBuV), 6);
		Assert.Equal(30.0, DeviceController.ConvertLevelUnit(DeviceController.LevelUnit.Watt, 1.0, DeviceController.LevelUnit.dBm), 6);
		using (DeviceController analyzer = new DeviceController(true))
		{
			var trace = new System.Collections.Generic.List<System.Drawing.PointF> { new System.Drawing.PointF(1f, -10f), new System.Drawing.PointF(2f, -10f) };
			// Each point is -10 dBm, which is 0.1 mW. Two of them sum to 0.2 mW, which is about
			// -6.99 dBm.
			Assert.Equal(-6.99, analyzer.SumTracePower(trace, 0, 2), 2);
			// A source that isn't live gives the floor, in watts.
			Assert.Equal(DeviceController.DbmToWatt(analyzer.GetMinimumAmplitude()), analyzer.GetBandLevel(0, 1.0, 2.0, DeviceController.MeasurementSource.Average, DeviceController.LevelUnit.Watt));
		}
	}

	/// <summary>
	/// A stored sweep row of 320 bytes (0, 320 / 16, then 300 levels as -2 x dBm) read from the
	/// device's memory becomes one sweep that holds all 300 levels.
	/// </summary>
	[Fact]
	public void StoredSweepRowsLongerThan256BytesAreRead()
	{
		// The header holds 300 points at offset 4, a row length of 320 at offset 6, a start of
		// 2400000 at offset 9 and a step of 100000 at offset 13.
		byte[] header = new byte[31];
		BitConverter.GetBytes((ushort)300).CopyTo(header, 4);
		BitConverter.GetBytes((ushort)320).CopyTo(header, 6);
		header[8] = 10;
		BitConverter.GetBytes(2400000u).CopyTo(header, 9);
		BitConverter.GetBytes(100000u).CopyTo(header, 13);
		byte[] row = new byte[320];
		row[1] = 20;
		for (int i = 0; i < 300; i++)
			row[2 + i] = (byte)(100 + i % 50);
		using (DeviceController device = new DeviceController(true))
		{
			var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			var records = (System.Collections.Generic.List<ZipEntryHeader>)typeof(DeviceController).GetField("allRecords", flags).GetValue(device);
			records.Add(new ZipEntryHeader(ref header, 0, DeviceController.EntryKind.Header));
			// ParseSweepData takes the buffer, an offset of 0u, the length and a ushort 0; the
			// types must match its parameters for Invoke to bind.
			object[] args = { row, 0u, row.Length, (ushort)0 };
			Assert.True((bool)typeof(DeviceController).GetMethod("ParseSweepData", flags).Invoke(device, args));
			Assert.Equal(-74.5f, device.GetSecondaryTrace().GetSample(0).GetAmplitude(299));
		}
	}

	[Fact]
	public void CalibrationCurveFileFillsTheGapsBetweenPoints()
	{
		string path = TempFile(".csv");
		// Between the points (10, 2) and (13, 5), frequency 11 interpolates to 3. Frequency 100
		// lies past the last point and keeps its value of 5.
		File.WriteAllLines(path, new[] { ResourceStrings.GetString(23427240), "10 2", "13 5" });
		using (DeviceController analyzer = new DeviceController(true))
		{
			Assert.True(analyzer.HasCalibrationKey(path));
			Assert.Equal(3f, analyzer.GetCalibrationValue(11));
			Assert.Equal(5f, analyzer.GetCalibrationValue(100));
		}
		File.Delete(path);
	}

	/// <summary>
	/// Two zone frames that arrive together on the port ("$Z", 100 levels, 2 more characters
	/// each) are both read: each becomes one configuration text in the receive queue.
	/// </summary>
	[Fact]
	public void ZoneFramesArrivingTogetherAreBothRead()
	{
		// The port name comes from the process id, so runs on one machine link different paths.
		string port = "/dev/ttyUSB" + (800 + System.Diagnostics.Process.GetCurrentProcess().Id % 100);
		string far = TempFile(".pty");
		using (var socat = System.Diagnostics.Process.Start("socat", "pty,raw,echo=0,link=" + port + " pty,raw,echo=0,link=" + far))
		{
			var device = new DeviceController(true, false);
			try
			{
				// This waits up to 5 s for socat to create both links.
				for (int i = 0; i < 50 && !(File.Exists(port) && File.Exists(far)); i++)
					System.Threading.Thread.Sleep(100);
				device.OpenPort(port, 500000, false, false);
				// Code page 28591 maps each char below 256 to one byte. Each frame is 104 bytes,
				// and both go out in one write so that they arrive together.
				byte[] frames = System.Text.Encoding.GetEncoding(28591).GetBytes(("$Z" + new string((char)90, 100) + "\r\n") + ("$Z" + new string((char)90, 100) + "\r\n"));
				using (var writer = new FileStream(far, FileMode.Open, FileAccess.Write))
					writer.Write(frames, 0, frames.Length);
				var queue = (System.Collections.Queue)typeof(DeviceController).GetField("PendingMessages", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(device);
				int read = 0;
				// This polls for up to 5 s. The queue is locked because the read loop fills it
				// from another thread.
				for (int i = 0; i < 50 && read < 2; i++)
				{
					System.Threading.Thread.Sleep(100);
					lock (queue)
						read = System.Linq.Enumerable.Count(queue.ToArray(), m => m is string text && text.StartsWith(ResourceStrings.GetString(23423538)));
				}
				Assert.Equal(2, read);
			}
			finally
			{
				// The finally block closes the port and stops socat even when the assert fails.
				device.ClosePort(false);
				socat.Kill();
			}
		}
	}
}
