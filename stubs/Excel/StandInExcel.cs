// Stand-in for Excel itself: keeps what is written into cells and charts and saves a workbook to
// the named file as plain text. Members carry the DispIds through which the tree's embedded COM
// interfaces reach them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// Starts the stand-in Excel, as creating Excel.Application through COM would.
	/// </summary>
	public static class StandInExcel
	{
		public static Application Start()
		{
			return (Application)ComStandIn.Wrap(new ExcelApp());
		}
	}

	internal sealed class ExcelApp
	{
		public bool DisplayAlerts { get; set; } = true;
		public BookSet Workbooks { get; } = new BookSet();
		public void Quit() { }
	}

	internal sealed class BookSet
	{
		[DispId(181)]
		public Book Add(object template) { return new Book(); }
	}

	internal sealed class Book
	{
		[DispId(494)]
		public SheetSet Worksheets { get; } = new SheetSet();

		/// <summary>
		/// Saves when saveChanges is true and a file name is given.
		/// </summary>
		[DispId(277)]
		public void Close(object saveChanges, object fileName, object routeWorkbook)
		{
			if (!(saveChanges is bool save && save) || !(fileName is string path)) { return; }
			StringBuilder text = new StringBuilder();
			foreach (Sheet sheet in Worksheets.Sheets) { sheet.Write(text); }
			File.WriteAllText(path, text.ToString());
		}
	}

	internal sealed class SheetSet
	{
		internal readonly List<Sheet> Sheets = new List<Sheet> { new Sheet("Sheet1") };

		[DispId(181)]
		public Sheet Add(object before, object after, object count, object type)
		{
			Sheet sheet = new Sheet("Sheet" + (Sheets.Count + 1));
			Sheets.Add(sheet);
			return sheet;
		}

		/// <summary>
		/// 1-based, as in Excel.
		/// </summary>
		[DispId(170)]
		public Sheet this[object index] => Sheets[Convert.ToInt32(index) - 1];
	}

	internal sealed class Sheet
	{
		internal readonly SortedDictionary<(int, int), object> Values = new SortedDictionary<(int, int), object>();
		private readonly ChartSet charts = new ChartSet();

		public Sheet(string name) { Name = name; }

		[DispId(110)]
		public string Name { get; set; }

		[DispId(238)]
		public CellRange Cells => new CellRange(this);

		/// <summary>
		/// Keeps the two corner references as given.
		/// </summary>
		[DispId(197)]
		public RangeReference this[object cell1, object cell2] => new RangeReference(Name + "!" + cell1 + ":" + cell2);

		[DispId(1060)]
		public ChartSet ChartObjects(object index) { return charts; }

		internal void Write(StringBuilder text)
		{
			text.AppendLine("[" + Name + "]");
			foreach (KeyValuePair<(int, int), object> cell in Values) { text.AppendLine(ColumnLetters(cell.Key.Item2) + cell.Key.Item1 + "\t" + cell.Value); }
			foreach (ChartObject chart in charts.Items) { chart.Chart.Write(text); }
		}

		private static string ColumnLetters(int column)
		{
			return column <= 0 ? "" : ColumnLetters((column - 1) / 26) + (char)('A' + (column - 1) % 26);
		}
	}

	internal sealed class CellRange
	{
		private readonly Sheet sheet;

		public CellRange(Sheet sheet) { this.sheet = sheet; }

		public object this[object row, object column]
		{
			get { sheet.Values.TryGetValue((Convert.ToInt32(row), Convert.ToInt32(column)), out object value); return value; }
			set { sheet.Values[(Convert.ToInt32(row), Convert.ToInt32(column))] = value; }
		}
	}

	internal sealed class RangeReference
	{
		public RangeReference(string address) { Address = address; }
		public string Address { get; }
		public override string ToString() { return Address; }
	}

	internal sealed class ChartSet
	{
		internal readonly List<ChartObject> Items = new List<ChartObject>();

		public ChartObject Add(double left, double top, double width, double height)
		{
			ChartObject item = new ChartObject(string.Join(",", left, top, width, height));
			Items.Add(item);
			return item;
		}
	}

	internal sealed class ChartObject
	{
		public ChartObject(string place) { Chart = new Chart(place); }

		[DispId(7)]
		public Chart Chart { get; }
	}

	internal sealed class Chart
	{
		private readonly string place;
		private readonly SortedDictionary<int, ChartSeries> series = new SortedDictionary<int, ChartSeries>();
		private readonly Dictionary<string, ChartAxis> axes = new Dictionary<string, ChartAxis>();
		private readonly HashSet<string> shownAxes = new HashSet<string>();
		private object source, sourcePlotBy;

		public Chart(string place) { this.place = place; }

		[DispId(54)]
		public bool HasTitle { get; set; }

		[DispId(81)]
		public Title ChartTitle { get; } = new Title();

		[DispId(1400)]
		public object ChartType { get; set; }

		[DispId(202)]
		public object PlotBy { get; set; }

		[DispId(1413)]
		public void SetSourceData(object source, object plotBy) { this.source = source; sourcePlotBy = plotBy; }

		/// <summary>
		/// A series is kept from the first time it is asked for.
		/// </summary>
		[DispId(68)]
		public ChartSeries SeriesCollection(object index)
		{
			int i = Convert.ToInt32(index);
			if (!series.ContainsKey(i)) { series[i] = new ChartSeries(); }
			return series[i];
		}

		[DispId(23)]
		public ChartAxis Axes(object type, object group)
		{
			string key = type + " " + group;
			if (!axes.ContainsKey(key)) { axes[key] = new ChartAxis(); }
			return axes[key];
		}

		[DispId(52)]
		public bool this[object type, object group]
		{
			get { return shownAxes.Contains(type + " " + group); }
			set { if (value) { shownAxes.Add(type + " " + group); } else { shownAxes.Remove(type + " " + group); } }
		}

		internal void Write(StringBuilder text)
		{
			text.AppendLine("Chart\t" + place);
			text.AppendLine("Title\t" + (HasTitle ? ChartTitle.Text : ""));
			text.AppendLine("ChartType\t" + ChartType + "\tPlotBy\t" + PlotBy);
			text.AppendLine("Source\t" + source + "\t" + sourcePlotBy);
			foreach (KeyValuePair<int, ChartSeries> s in series) { text.AppendLine("Series " + s.Key + "\tXValues\t" + s.Value.XValues); }
			foreach (KeyValuePair<string, ChartAxis> a in axes) { a.Value.Write(text, a.Key); }
			foreach (string a in shownAxes) { text.AppendLine("HasAxis\t" + a); }
		}
	}

	internal sealed class Title
	{
		[DispId(138)]
		public string Text { get; set; }
		public object Orientation { get; set; }
	}

	internal sealed class ChartSeries
	{
		public object XValues { get; set; }
	}

	internal sealed class ChartAxis
	{
		public bool HasTitle { get; set; }
		public Title AxisTitle { get; } = new Title();
		public XlTickLabelPosition TickLabelPosition { get; set; }
		public bool MaximumScaleIsAuto { get; set; } = true;
		public double MaximumScale { get; set; }
		public bool MinimumScaleIsAuto { get; set; } = true;
		public double MinimumScale { get; set; }

		internal void Write(StringBuilder text, string name)
		{
			text.AppendLine("Axis " + name + "\tTitle\t" + (HasTitle ? AxisTitle.Text + "\t" + AxisTitle.Orientation : "") + "\t" + TickLabelPosition
				+ "\tMin\t" + (MinimumScaleIsAuto ? "auto" : MinimumScale.ToString()) + "\tMax\t" + (MaximumScaleIsAuto ? "auto" : MaximumScale.ToString()));
		}
	}
}
