using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using ZedGraph;

/// <summary>
/// The gauge settings of the power-channel pane that the charts' copy of ZedGraph had and the
/// package lacks. The axis settings map onto the pane's axes; the sizes, the needle's end cap and
/// the emphasis of a region are kept with their object, as the package draws gauges its own way.
/// </summary>
internal static class GaugeExtensions
{
    private sealed class GaugeOptions
    {
        public float OuterSize;
        public float InnerSize;
        public bool ShowValue;
        public LineCap EndCap;
        public bool Emphasized;
    }

    private static readonly ConditionalWeakTable<object, GaugeOptions> options = new ConditionalWeakTable<object, GaugeOptions>();

    public static void SetOuterSize(this GraphPane pane, float value)
    {
        options.GetOrCreateValue(pane).OuterSize = value;
    }

    public static void SetInnerSize(this GraphPane pane, float value)
    {
        options.GetOrCreateValue(pane).InnerSize = value;
    }

    public static void SetShowValue(this GraphPane pane, bool value)
    {
        options.GetOrCreateValue(pane).ShowValue = value;
    }

    /// <summary>
    /// The scale labels of both axes.
    /// </summary>
    public static void SetShowLabels(this GraphPane pane, bool value)
    {
        pane.XAxis.Scale.IsVisible = value;
        pane.YAxis.Scale.IsVisible = value;
    }

    public static void SetShowTicks(this GraphPane pane, bool value)
    {
        pane.XAxis.MajorTic.IsAllTics = value;
        pane.XAxis.MinorTic.IsAllTics = value;
        pane.YAxis.MajorTic.IsAllTics = value;
        pane.YAxis.MinorTic.IsAllTics = value;
    }

    public static void SetShowGrid(this GraphPane pane, bool value)
    {
        pane.XAxis.MajorGrid.IsVisible = value;
        pane.YAxis.MajorGrid.IsVisible = value;
    }

    public static void SetEndCap(this GasGaugeNeedle needle, LineCap cap)
    {
        options.GetOrCreateValue(needle).EndCap = cap;
    }

    public static void SetEmphasized(this GasGaugeRegion region, bool value)
    {
        options.GetOrCreateValue(region).Emphasized = value;
    }
}
