using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using ZedGraph;

/// <summary>
/// What the charts used from their copy of ZedGraph and the ZedGraph package does not have: the
/// bar options of a pane (set from the colour theme, read by LabeledBar when it draws), the bar
/// drawing calls of LabeledBar, and the scaling and peak search of a point list.
/// </summary>
internal static class ZedGraphExtensions
{
	/// <summary>
	/// The options one pane carries. They are all off until the theme sets them.
	/// </summary>
	private sealed class PaneOptions
	{
		public bool DarkTheme;
		public bool ShowBarHeader;
		public bool ShowBarValue;
		public bool BarFillVisible;
		public bool BarBorderVisible;
		public float BarLineWidth;
		public DashStyle BarDashStyle;
	}

	private static readonly ConditionalWeakTable<GraphPane, PaneOptions> paneOptions = new ConditionalWeakTable<GraphPane, PaneOptions>();

	private static PaneOptions GetOptions(GraphPane pane)
	{
		return paneOptions.GetOrCreateValue(pane);
	}

	public static void SetDarkTheme(this GraphPane pane, bool value)
	{
		GetOptions(pane).DarkTheme = value;
	}

	/// <summary>
	/// Whether a labelled bar shows its header text.
	/// </summary>
	public static bool GetShowBarHeader(this GraphPane pane)
	{
		return GetOptions(pane).ShowBarHeader;
	}

	public static void SetShowBarHeader(this GraphPane pane, bool value)
	{
		GetOptions(pane).ShowBarHeader = value;
	}

	/// <summary>
	/// Whether a labelled bar shows its value (suffix) text.
	/// </summary>
	public static bool GetShowBarValue(this GraphPane pane)
	{
		return GetOptions(pane).ShowBarValue;
	}

	public static void SetShowBarValue(this GraphPane pane, bool value)
	{
		GetOptions(pane).ShowBarValue = value;
	}

	/// <summary>
	/// Whether the column behind a labelled bar is filled.
	/// </summary>
	public static bool GetBarFillVisible(this GraphPane pane)
	{
		return GetOptions(pane).BarFillVisible;
	}

	public static void SetBarFillVisible(this GraphPane pane, bool value)
	{
		GetOptions(pane).BarFillVisible = value;
	}

	/// <summary>
	/// Whether a labelled bar is outlined by its border.
	/// </summary>
	public static bool GetBarBorderVisible(this GraphPane pane)
	{
		return GetOptions(pane).BarBorderVisible;
	}

	public static void SetBarBorderVisible(this GraphPane pane, bool value)
	{
		GetOptions(pane).BarBorderVisible = value;
	}

	public static void SetBarLineWidth(this GraphPane pane, float value)
	{
		GetOptions(pane).BarLineWidth = value;
	}

	public static void SetBarDashStyle(this GraphPane pane, DashStyle value)
	{
		GetOptions(pane).BarDashStyle = value;
	}

	/// <summary>
	/// Fills rect as Fill.Draw does, then outlines it in the fill colour when isOutlined is set.
	/// </summary>
	public static void Draw(this Fill fill, Graphics g, PaneBase pane, RectangleF rect, bool isOutlined)
	{
		fill.Draw(g, rect);
		if (isOutlined)
		{
			using (Pen pen = new Pen(fill.Color))
			{
				g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
			}
		}
	}

	/// <summary>
	/// Draws a bar in rect: filled with the border colour unless fillType is None, outlined as
	/// Border.Draw does, and the text in the border colour centred at the top of rect.
	/// </summary>
	public static void Draw(this Border border, Graphics g, PaneBase pane, float scaleFactor, RectangleF rect, string text, FillType fillType, FontStyle fontStyle)
	{
		if (fillType != FillType.None)
		{
			using (SolidBrush brush = new SolidBrush(border.Color))
			{
				g.FillRectangle(brush, rect);
			}
		}
		border.Draw(g, pane, scaleFactor, rect);
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		using (Font font = new Font(FontFamily.GenericSansSerif, 8f * scaleFactor, fontStyle))
		using (SolidBrush textBrush = new SolidBrush(border.Color))
		using (StringFormat format = new StringFormat())
		{
			format.Alignment = StringAlignment.Center;
			g.DrawString(text, font, textBrush, rect, format);
		}
	}

	/// <summary>
	/// Multiplies the X of every point by factor.
	/// </summary>
	public static void ScaleX(this PointPairList points, double factor)
	{
		foreach (PointPair point in points)
		{
			point.X *= factor;
		}
	}

	/// <summary>
	/// Index of the point with the largest Y (the first one on a tie), or -1 for an empty list.
	/// </summary>
	public static int GetPeakIndex(this PointPairList points)
	{
		int peakIndex = -1;
		for (int i = 0; i < points.Count; i++)
		{
			if (peakIndex < 0 || points[i].Y > points[peakIndex].Y)
			{
				peakIndex = i;
			}
		}
		return peakIndex;
	}
}
