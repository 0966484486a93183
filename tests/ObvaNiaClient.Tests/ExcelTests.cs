using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

public class ExcelTests
{
	/// <summary>
	/// Nothing in the tree opens a workbook for ExcelChartWriter, so the test hands it the stand-in
	/// Excel's workbook and sheets. The chart range reaches the longest column's last row.
	/// </summary>
	[Fact]
	public void TwoColumnsAndAChartAreSaved()
	{
		Excel.Application app = Excel.StandInExcel.Start();
		object book = Call(app.Workbooks, "IComDynamicCollection", "Invoke", Missing.Value);
		object sheets = Call(book, "IComHost", "get_Collection");
		ExcelChartWriter writer = new ExcelChartWriter();
		Set(writer, "application", app);
		Set(writer, "workbook", book);
		Set(writer, "dataSheet", Call(sheets, "IComCollection", "get_Item", 1));
		Set(writer, "chartSheet", Call(sheets, "IComCollection", "Invoke", Missing.Value, Missing.Value, Missing.Value, Missing.Value));
		Assert.True(writer.WriteColumn("f", new List<string> { "1", "2", "3" }));
		Assert.True(writer.WriteColumn("p", new List<string> { "-50", "-40" }));
		Assert.True(writer.AddChart("t", "x", "y", 1, 3, false, null, 0));
		string path = Path.GetTempFileName();
		// Saves, then fails at Marshal.ReleaseComObject: the stand-in's objects are not COM objects.
		writer.CloseWorkbook(path);
		string[] lines = File.ReadAllLines(path);
		File.Delete(path);
		Assert.Contains("A6\t23370254f", lines);
		Assert.Contains("A9\t3", lines);
		Assert.Contains("B8\t-40", lines);
		Assert.Contains("Title\tt", lines);
		Assert.Contains("ChartType\txlXYScatterLinesNoMarkers\tPlotBy\txlColumns", lines);
		Assert.Contains("Source\tSheet1!233628236:B9\txlColumns", lines);
		Assert.Contains("Series 1\tXValues\tSheet1!233677777:233677779", lines);
		Assert.Contains("Axis xlCategory xlPrimary\tTitle\tx\t\txlTickLabelPositionLow\tMin\t1\tMax\t3", lines);
	}

	/// <summary>
	/// A remainder of 0 is "Z" and borrows one from the next letter.
	/// </summary>
	[Fact]
	public void ColumnLettersBorrowForZ()
	{
		ExcelChartWriter writer = new ExcelChartWriter();
		Assert.Equal("AA", writer.ToColumnLetter(27));
		Assert.Equal("AZ", writer.ToColumnLetter(52));
	}

	/// <summary>
	/// The tree's embedded COM interfaces are not visible outside its assembly.
	/// </summary>
	private static object Call(object target, string type, string method, params object[] args)
	{
		return typeof(ExcelChartWriter).Assembly.GetType(type).GetMethod(method).Invoke(target, args);
	}

	private static void Set(ExcelChartWriter writer, string field, object value)
	{
		typeof(ExcelChartWriter).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(writer, value);
	}
}
