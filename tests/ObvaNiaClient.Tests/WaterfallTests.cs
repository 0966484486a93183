using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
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

	/// <summary>
	/// The flat view shows the logo a fifth of the width wide in the middle of its top edge, at the
	/// image's proportions (the other views give it a third).
	/// </summary>
	[Fact]
	public void FlatViewCentresTheLogoAtAFifthOfTheWidth()
	{
		using (SurfaceView view = new SurfaceView())
		using (Bitmap canvas = new Bitmap(500, 300))
		{
			view.Size = new Size(500, 300);
			view.SetImageVisible(true);
			view.SelectFlatView();
			view.DrawToBitmap(canvas, new Rectangle(0, 0, 500, 300));
			PictureBox logo = (PictureBox)typeof(SurfaceView).GetField("_LogoPicture", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
			Assert.Equal(new Rectangle(200, 0, 100, 100 * logo.Image.Height / logo.Image.Width), logo.Bounds);
		}
	}
}
