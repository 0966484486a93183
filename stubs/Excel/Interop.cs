// Stand-in for the Excel interop assembly: only the types and members that the tree names.
// Objects handed out by the stand-in Excel (StandInExcel) can be cast to these interfaces and to
// the tree's own embedded COM interfaces (IComHost, IComDocument...), as COM objects can.
namespace Microsoft.Office.Interop.Excel
{
	public interface Application
	{
		bool DisplayAlerts { get; set; }
		object Workbooks { get; }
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
