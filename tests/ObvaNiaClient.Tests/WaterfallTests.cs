using System;
using System.Drawing;
using System.Reflection;
using SharpGL;
using Xunit;

public class WaterfallTests
{
	[Fact]
	public void LoadedSweepsFillTheBufferNewestFirstAsPercentOfTheAmplitudeRange()
	{
		using (DeviceController analyzer = new DeviceController(true))
		using (SurfaceView view = new SurfaceView())
		{
			analyzer.SetAdjustedWithScale(-100.0);
			analyzer.SetReferenceWithScale(0.0);
			SampleHistory history = analyzer.GetSecondaryTrace();
			DateTime time = new DateTime(2026, 1, 2, 10, 0, 0);
			for (int i = 0; i < 3; i++)
			{
				float[] amplitudes = { -70f + 10f * i, -25f, 0f };
				history.Add(new Sample(2400.0, 1.0, ref amplitudes, time.AddSeconds(i)));
			}
			view.SetSession(analyzer);
			view.LoadSamples(history, history.GetNextVersion() - 1u, false);

			TimeSeriesBuffer buffer = (TimeSeriesBuffer)typeof(SurfaceView).GetField("_Buffer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
			Assert.Equal((ushort)3, buffer.GetRowWidth());
			Assert.Equal(50f, buffer.GetValue(0, 0));
			Assert.Equal(40f, buffer.GetValue(0, 1));
			Assert.Equal(75f, buffer.GetValue(1, 0));
			Assert.Equal(time.AddSeconds(2).ToLongTimeString(), buffer.GetTimestampText(0));
			Assert.Equal(string.Empty, buffer.GetTimestampText(99));
		}
	}

	[Fact]
	public void FlatViewPutsTheNewestRowsLabelAtTheBottomAndTheStartFrequencyAtTheLeft()
	{
		using (SurfaceView view = new SurfaceView())
		{
			view.Size = new Size(400, 300);
			view.SetViewMode(SurfaceView.ViewMode.Compact);
			OpenGL gl = view.GetGlCanvas().GL;
			MethodInfo project = typeof(SurfaceView).GetMethod("ProjectToWindow", BindingFlags.NonPublic | BindingFlags.Static);

			// Row labels at depth z: z = 0 is the newest row, z = 0.5 the fiftieth.
			object[] newest = { gl, -1.0, 0.0, 0.0, 0, 0 };
			object[] middle = { gl, -1.0, 0.0, 0.5, 0, 0 };
			object[] startFrequency = { gl, 0.01, -0.05, -0.06, 0, 0 };
			project.Invoke(null, newest);
			project.Invoke(null, middle);
			project.Invoke(null, startFrequency);
			// Exactly 25, 150 and 12.4 by hand; the float arguments of Ortho and the truncation to
			// whole pixels may take one pixel off.
			Assert.InRange((int)newest[5], 24, 25);
			Assert.InRange((int)middle[5], 149, 150);
			Assert.InRange((int)startFrequency[4], 11, 12);
		}
	}
}
