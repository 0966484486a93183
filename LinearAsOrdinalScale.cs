/*
 * Axis scale that spans the data range of the curves on its axis and labels each integer step with
 * the value of the matching point in the pane's first curve. Serialization stores a constant under
 * a fixed key, and deserialization reads it and discards it.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;

/// <summary>
/// Axis scale whose labels are taken from the points of the first curve
/// </summary>
[Serializable]
internal sealed class LinearAsOrdinalScale : Scale, ISerializable
{
    public LinearAsOrdinalScale(Axis owner) : base(owner)
    {
    }

    public LinearAsOrdinalScale(Scale rhs, Axis owner) : base(rhs, owner)
    {
    }

    protected LinearAsOrdinalScale(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        info.GetInt32(ResourceStrings.GetString(23525902));
    }

    public override Scale CloneWith(Axis owner)
    {
        return new LinearAsOrdinalScale(this, owner);
    }

    public override ZedGraph.AxisType AxisKind()
    {
        return ZedGraph.AxisType.LinearAsOrdinal;
    }

    /// <summary>
    /// The range comes from the last curve whose axis matches the owner axis, using X or Y data
    /// depending on the axis type; with no matching curve it stays 0 to 1. For X from 2 to 12 and
    /// TargetSteps 5, the third argument to SetScaleMag is 2.
    /// </summary>
    public override void DrawScale(GraphPane pane, Graphics g, float scaleFactor)
    {
        base.DrawScale(pane, g, scaleFactor);

        double min = 0d;
        double max = 1d;
        double range;

        foreach (CurveItem curve in pane.GetCurves())
        {
            if ((_ownerAxis is Y2Axis && curve.IsOnY2Axis()) ||
                (_ownerAxis is RotatedGraphAxis && !curve.IsOnY2Axis()) ||
                (_ownerAxis is X2Axis && curve.IsOnX2Axis()) ||
                (_ownerAxis is XAxis && !curve.IsOnX2Axis()))
            {
                double xMin, xMax, yMin, yMax;
                curve.GetRange(out xMin, out xMax, out yMin, out yMax, false, false, pane);
                if (_ownerAxis is XAxis || _ownerAxis is X2Axis)
                {
                    min = xMin;
                    max = xMax;
                }
                else
                {
                    min = yMin;
                    max = yMax;
                }
            }
        }

        range = Math.Abs(max - min);
        base.DrawScale(pane, g, scaleFactor);
        LinearScale.ApplyAutoScale(pane, g, scaleFactor, this);
        SetScaleMag(min, max, range / Scale.Default.TargetSteps);
    }

    /// <summary>
    /// dVal is read as a 1-based point number, so label 1 shows point 0 of the first curve divided
    /// by 10 to the power _mag; values below 1 or past the last point give an empty label.
    /// </summary>
    internal override string FormatLabel(GraphPane pane, int index, double dVal)
    {
        if (_format == null)
        {
            _format = Scale.Default.Format;
        }

        int pointIndex = (int)dVal - 1;
        if (pointIndex >= 0 && pane.GetCurves().Count > 0 && pane.GetCurves()[0].GetPoints().Count > pointIndex)
        {
            double value = pane.GetCurves()[0].GetPoints()[pointIndex].Value;
            double scaleMultiplier = Math.Pow(10d, _mag);
            return (value / scaleMultiplier).ToString(_format);
        }

        return string.Empty;
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue(ResourceStrings.GetString(23525902), 10);
    }
}
