// The charts were written against a renamed copy of ZedGraph; these names are the package's
// ZedGraph 5.2.1 types under the names the tree uses.

global using RenderContext = ZedGraph.GraphPane;
global using GraphControl = ZedGraph.ZedGraphControl;
global using AxisBase = ZedGraph.Axis;
global using ScaleKind = ZedGraph.AxisType;
global using ScaleState = ZedGraph.ZoomState;
global using FillStyle = ZedGraph.FillType;
global using GraphObject = ZedGraph.GraphObj;
global using PointList = ZedGraph.IPointList;
global using SymbolLineCurve = ZedGraph.LineItem;
global using BarSeries = ZedGraph.BarItem;
global using TracePointSearcher = ZedGraph.ValueHandler;
global using ArrowCurve = ZedGraph.GasGaugeNeedle;
global using ButtonRow = ZedGraph.GasGaugeRegion;
