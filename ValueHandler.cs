/*
 * Finds, for one point of a ZedGraph curve, its base-axis position and the low and high ends of
 * what it draws, allowing for stacked bars, percent-stacked bars and stacked lines. It also
 * converts a bar's slot within its cluster into axis units. double.MaxValue marks a value that was
 * not found, and any sum that takes it in becomes MaxValue too; the Try method returns false
 * whenever a needed output still holds it.
 */
using System;
using ZedGraph;

internal sealed class ValueHandler
{
	private GraphPane renderContext;

	public ValueHandler(GraphPane context, bool PRbuildProperties)
	{
		this.renderContext = context;
		if (PRbuildProperties)
		{
			// Renders the pane to an image and disposes that image at once; only the effect of
			// rendering on the pane remains.
			using (context.GetImage())
			{
			}
		}
	}

	public bool TryGetValueRange(CurveItem orzedGraphCurve, int orpointIndex, out double dX, out double dY, out double dZ)
	{
		return ValueHandler.TryGetValueRange(this.renderContext, orzedGraphCurve, orpointIndex, out dX, out dY, out dZ);
	}

	public static bool TryGetValueRange(GraphPane context, CurveItem orzedGraphCurve, int orpointIndex, out double dX, out double dY, out double dZ)
	{
		dZ = double.MaxValue;
		dY = double.MaxValue;
		dX = double.MaxValue;
		// A null curve, an index past the last point, or a hidden curve returns false with all
		// outputs left at double.MaxValue.
		if (orzedGraphCurve == null || orzedGraphCurve.GetPoints().Count <= orpointIndex || !orzedGraphCurve.GetIsVisible())
		{
			return false;
		}
		double num4;
		Axis axisByGraphCurveForX_ByType = orzedGraphCurve.BaseAxis(context);
		// On an X axis the position is X and the height is Y. For any other axis type the two
		// roles swap.
		bool isXAxis = typeof(ZedGraph.XAxis).IsAssignableFrom(((object)axisByGraphCurveForX_ByType).GetType()) || typeof(ZedGraph.X2Axis).IsAssignableFrom(((object)axisByGraphCurveForX_ByType).GetType());
		if (isXAxis)
		{
			dX = orzedGraphCurve.GetPoints()[orpointIndex].X;
		}
		else
		{
			dX = orzedGraphCurve.GetPoints()[orpointIndex].Y;
		}
		Axis axisByGraphCurveForY_ByType = orzedGraphCurve.ValueAxis(context);
		// Bars that are not in Stack or PercentStack mode skip this block and take the unstacked
		// path below.
		if (orzedGraphCurve is BarItem)
		{
			if (context._barSettings.GetBarType() == ZedGraph.BarType.Stack || context._barSettings.GetBarType() == ZedGraph.BarType.PercentStack)
			{
				// num sums the positive values and num2 the negative values of earlier bar curves
				// at the same position, so positive bars stack upward and negative bars downward.
				double num = 0.0;
				double num2 = 0.0;
				foreach (CurveItem current in context.GetCurveList())
				{
					if (!current.GetIsBar() || !current.GetIsVisible())
					{
						continue;
					}
					num4 = double.MaxValue;
					// Off an ordinal axis, or with the ordinal override, the matching point is the
					// one whose base coordinate equals dX; otherwise it is the point at the same
					// index.
					if (orzedGraphCurve.GetIsOverrideOrdinal() || !axisByGraphCurveForX_ByType.AxisScale.GetIsAnyOrdinal())
					{
						IPointList pointList = current.GetPoints();
						for (int i = 0; i < pointList.Count; i++)
						{
							if (isXAxis)
							{
								if (pointList[i].X == dX)
								{
									num4 = pointList[i].Y;
									break;
								}
							}
							else
							{
								if (pointList[i].Y == dX)
								{
									num4 = pointList[i].X;
									break;
								}
							}
						}
					}
					else if (orpointIndex < current.GetPoints().Count)
					{
						if (isXAxis)
						{
							num4 = current.GetPoints()[orpointIndex].Y;
						}
						else
						{
							num4 = current.GetPoints()[orpointIndex].X;
						}
					}
					if (num4 == double.MaxValue)
					{
						num = double.MaxValue;
						num2 = double.MaxValue;
					}
					// Example with bars A=3, B=-2 and this curve C=4: at C, num is 3 and num2 is
					// -2, so dY=3 and dZ=7. A negative value would instead span from num2 plus
					// that value up to num2.
					if (current == orzedGraphCurve)
					{
						if (num4 >= 0.0)
						{
							dY = num;
							dZ = ((num4 == double.MaxValue || num == double.MaxValue) ? double.MaxValue : (num + num4));
						}
						else
						{
							dZ = num2;
							dY = ((num4 == double.MaxValue || num2 == double.MaxValue) ? double.MaxValue : (num2 + num4));
						}
					}
					if (num4 >= 0.0)
					{
						num = ((num4 == double.MaxValue || num == double.MaxValue) ? double.MaxValue : (num + num4));
					}
					else
					{
						num2 = ((num4 == double.MaxValue || num2 == double.MaxValue) ? double.MaxValue : (num2 + num4));
					}
				}
				if (context._barSettings.GetBarType() == ZedGraph.BarType.PercentStack && dZ != double.MaxValue && dY != double.MaxValue)
				{
					// After the loop the totals cover every visible bar, so num becomes the sum of
					// magnitudes: in the example, 7+2=9, which gives dY 33.3 and dZ 77.8 percent.
					num += Math.Abs(num2);
					if (num != 0.0)
					{
						dY = dY / num * 100.0;
						dZ = dZ / num * 100.0;
					}
					else
					{
						dY = 0.0;
						dZ = 0.0;
					}
				}
				if (dX == double.MaxValue || dY == double.MaxValue || dZ == double.MaxValue)
				{
					return false;
				}
				return true;
			}
		}
		else if (orzedGraphCurve is LineItem && context.GetLineType() == ZedGraph.LineType.Stack)
		{
			// Stacked lines keep one running sum, without splitting by sign, and match points by X
			// alone.
			double num3 = 0.0;
			foreach (CurveItem current2 in context.GetCurveList())
			{
				if (!(current2 is LineItem) || !current2.GetIsVisible())
				{
					continue;
				}
				num4 = double.MaxValue;
				if (orzedGraphCurve.GetIsOverrideOrdinal() || !axisByGraphCurveForX_ByType.AxisScale.GetIsAnyOrdinal())
				{
					IPointList pointList2 = current2.GetPoints();
					for (int j = 0; j < pointList2.Count; j++)
					{
						if (pointList2[j].X == dX)
						{
							num4 = pointList2[j].Y;
							break;
						}
					}
				}
				else if (orpointIndex < current2.GetPoints().Count)
				{
					num4 = current2.GetPoints()[orpointIndex].Y;
				}
				if (num4 == double.MaxValue)
				{
					num3 = double.MaxValue;
				}
				if (current2 == orzedGraphCurve)
				{
					dY = num3;
					dZ = ((num4 == double.MaxValue || num3 == double.MaxValue) ? double.MaxValue : (num3 + num4));
				}
				num3 = ((num4 == double.MaxValue || num3 == double.MaxValue) ? double.MaxValue : (num3 + num4));
			}
			if (dX == double.MaxValue || dY == double.MaxValue || dZ == double.MaxValue)
			{
				return false;
			}
			return true;
		}
		// On the unstacked path, only high-low and error bars have their own low end; every other
		// curve starts from zero.
		if (orzedGraphCurve is HiLowBarItem || orzedGraphCurve is ErrorBarItem)
		{
			dY = orzedGraphCurve.GetPoints()[orpointIndex].GetLowValue();
		}
		else
		{
			dY = 0.0;
		}
		if (isXAxis)
		{
			dZ = orzedGraphCurve.GetPoints()[orpointIndex].Y;
		}
		else
		{
			dZ = orzedGraphCurve.GetPoints()[orpointIndex].X;
		}
		// A bar on a log value axis cannot start at zero, so its base moves to the axis minimum.
		if (orzedGraphCurve is BarItem && axisByGraphCurveForY_ByType.AxisScale.GetIsLog() && dY == 0.0)
		{
			dY = axisByGraphCurveForY_ByType.AxisScale._min;
		}
		if (dX == double.MaxValue || dZ == double.MaxValue || (dY == double.MaxValue && (orzedGraphCurve is ErrorBarItem || orzedGraphCurve is HiLowBarItem)))
		{
			return false;
		}
		return true;
	}

	public double GetBarCoordinate(CurveItem orzedGraphCurve, float fClusterWidth, int oriCurrentClusterIndex, double fCurrentBase, int oriCurrentBarIndex)
	{
		Axis axisByGraphCurveForX_ByType = orzedGraphCurve.BaseAxis(this.renderContext);
		if (orzedGraphCurve is ErrorBarItem || orzedGraphCurve is HiLowBarItem || orzedGraphCurve is OhlcItem || orzedGraphCurve is MarkerItem)
		{
			// On an ordinal base axis these items sit on 1-based cluster positions, so cluster 0
			// maps to 1.0.
			if (axisByGraphCurveForX_ByType.AxisScale.GetIsAnyOrdinal() && oriCurrentClusterIndex >= 0 && !(orzedGraphCurve.GetIsOverrideOrdinal()))
			{
				return oriCurrentClusterIndex + 1.0;
			}
			return fCurrentBase;
		}
		float num = this.renderContext._barSettings.GetClusterWidth();
		float num2 = this.renderContext._barSettings.GetMinClusterGap() * fClusterWidth;
		float num3 = fClusterWidth * this.renderContext._barSettings.GetMinBarGap();
		// In non-cluster bar modes all bars of a cluster share one slot, so the bar offset is
		// forced to zero.
		if (orzedGraphCurve.GetIsBar() && this.renderContext._barSettings.GetBarType() != ZedGraph.BarType.Cluster)
		{
			oriCurrentBarIndex = 0;
		}
		float pixPerUnit = axisByGraphCurveForX_ByType.GetScale().Transform(orzedGraphCurve.GetIsOverrideOrdinal(), oriCurrentClusterIndex, fCurrentBase);
		// The transformed value is treated as the cluster centre. The code steps back half the
		// pane's cluster width, adds half the cluster gap, then moves past earlier bars to this
		// bar's middle. Example with cluster width 40, num2 2, fClusterWidth 10, num3 2 and bar
		// index 1: 200-20+1+12+5=198.
		float num4 = pixPerUnit - num / 2f + num2 / 2f + oriCurrentBarIndex * (fClusterWidth + num3) + 0.5f * fClusterWidth;
		return axisByGraphCurveForX_ByType.GetScale().ReverseTransform(num4);
	}
}
