// Stand-in for the Excel interop assembly: only the types and members that ExcelChartWriter needs
// to compile. Nothing here runs: no Excel is started and nothing in the program creates
// ExcelChartWriter.
namespace Microsoft.Office.Interop.Excel
{
	public interface Application
	{
		bool DisplayAlerts { get; set; }
		void Quit();
	}

	public interface Worksheet
	{
		Range Cells { get; }
	}

	public interface Range
	{
		object this[object row, object column] { get; set; }
	}

	public interface ChartObjects
	{
		object Add(double left, double top, double width, double height);
	}

	public interface Series
	{
		object XValues { get; set; }
	}

	public interface Axis
	{
		bool HasTitle { get; set; }
		AxisTitle AxisTitle { get; }
		XlTickLabelPosition TickLabelPosition { get; set; }
		bool MaximumScaleIsAuto { get; set; }
		double MaximumScale { get; set; }
		bool MinimumScaleIsAuto { get; set; }
		double MinimumScale { get; set; }
	}

	public interface AxisTitle
	{
		string Text { get; set; }
		object Orientation { get; set; }
	}

	public enum XlTickLabelPosition
	{
		xlTickLabelPositionLow = -4134
	}
}
