using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class UiTests
{
	/// <summary>
	/// ButtonStyler gives ButtonRenderer flat bands: DodgerBlue left of the button when checked,
	/// AliceBlue right of it when not; the button covers the other side.
	/// </summary>
	[Fact]
	public void StyledSwitchPaintsTheFieldOfItsState()
	{
		using (var panel = new Panel())
		using (var toggle = new AlignmentKinds())
		{
			panel.Controls.Add(toggle);
			ButtonStyler.StyleButtonsIn(panel.Controls);
			Assert.Equal(new Size(100, 35), toggle.Size);
			Color left, right;
			(left, right) = Paint(toggle);
			Assert.Equal(Color.AliceBlue.ToArgb(), right.ToArgb());
			Assert.NotEqual(Color.DodgerBlue.ToArgb(), left.ToArgb());
			toggle.Checked = true;
			(left, right) = Paint(toggle);
			Assert.Equal(Color.DodgerBlue.ToArgb(), left.ToArgb());
			Assert.NotEqual(Color.AliceBlue.ToArgb(), right.ToArgb());
		}
	}

	private static (Color, Color) Paint(Control control)
	{
		using (var bitmap = new Bitmap(control.Width, control.Height))
		{
			control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
			return (bitmap.GetPixel(20, 17), bitmap.GetPixel(80, 17));
		}
	}
}
