using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZedGraph;

/// <summary>
/// The derived class of the <see cref="Scale"/> class that pads the data range
/// and uses whole-number steps.
/// </summary>
[Serializable]
internal sealed class LinearScale : Scale, ISerializable
{
    #region Scale Methods

    /// <summary>
    /// Creates a new LinearScale object from another scale (copy ctor)
    /// </summary>
    /// <param name="scale"></param>
    /// <param name="owner"></param>
    public LinearScale(Scale scale, Axis owner) : base(scale, owner)
    {
    }

    public LinearScale(Axis owner) : base(owner)
    {
    }

    protected LinearScale(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        int sVersion = info.GetInt32("schema2");
    }

    /// <summary>
    /// Make a duplicate of this <see cref="LinearScale"/> object.
    /// </summary>
    /// <returns>A new, independent copy of this <see cref="LinearScale"/> object.</returns>
    public override Scale CloneWithOwner(Axis axis)
    {
        return new LinearScale(this, axis);
    }

    /// <summary>
    /// The kind of this scale.
    /// </summary>
    public override ZedGraph.AxisType GetScaleKind()
    {
        return ZedGraph.AxisType.PureFormula;
    }

    /// <summary>
    /// Runs the base processing and then adjusts the range and step sizes of this scale.
    /// </summary>
    /// <param name="pane">A reference back to the parent pane object.</param>
    /// <param name="g">A graphic device object to be drawn into.  This is normally e.Graphics from the
    /// PaintEventArgs argument to the Paint() method.
    /// </param>
    /// <param name="scaleFactor">The scaling factor for the features of the graph.</param>
    public override void Draw(GraphPane pane, Graphics g, float scaleFactor)
    {
        base.Draw(pane, g, scaleFactor);
        ApplyAutoScale(pane, g, scaleFactor, this);
    }

    /// <summary>
    /// Static and given the scale as a parameter, so the same adjustment can be applied to any
    /// Scale.
    /// </summary>
    internal static void ApplyAutoScale(GraphPane pane, Graphics g, float scaleFactor, Scale scale)
    {
        // A range under 1 moves only one end and returns early, skipping the step and padding
        // logic below. Example: min 3, max 3.2 gives max 3.5 when max is automatic, otherwise min
        // 2.7.
        if (scale._max - scale._min < 1.0)
        {
            // Adjust for insufficient range.  This avoids a very small number problem that causes the axis
            // range tick labels to all have the same value.
            if (scale._maxAuto)
            {
                scale._max = Math.Max(scale._max, scale._min + 0.5);
                return;
            }
            scale._min = Math.Min(scale._min, scale._max - 0.5);
            return;
        }

        if (scale._majorStepAuto)
        {
            scale._majorStep = Scale.CalcStepSize(scale._max - scale._min,
               (scale._ownerAxis is XAxis || scale._ownerAxis is X2Axis) ?
                    Scale.Default.TargetXSteps : Scale.Default.TargetYSteps);

            if (scale.GetIsPreventLabelOverlap())
            {
                // Calc the max possible number of ticks that will fit on the scale
                double testMajorStep;
                double maxScale = scale.CalcMaxLabels(g, pane, scaleFactor);

                // Smallest whole step that keeps the tick count within maxScale. Example: range
                // 100 with maxScale 7 gives 15.
                testMajorStep = Math.Ceiling((scale._max - scale._min) / maxScale);
                // If the step is larger than the new one, then use the new one
                if (testMajorStep > scale._majorStep)
                    scale._majorStep = testMajorStep;
            }
        }
        // Truncation applies even to a step that was not set automatically. Example: 2.7 becomes
        // 2, and anything below 1 becomes 1.
        scale._majorStep = (int)scale._majorStep;
        if (scale._majorStep < 1.0)
            scale._majorStep = 1.0;

        // The minor step is derived from the whole-number major step.
        if (scale._minorStepAuto)
        {
            scale._minorStep = Scale.CalcStepSize(scale._majorStep,
                (scale._ownerAxis is XAxis || scale._ownerAxis is X2Axis)
                    ? Scale.Default.TargetMinorXSteps
                    : Scale.Default.TargetMinorYSteps);
        }

        // Add 0.5 beyond the data range
        // so there is no clipping of axis scale values (e.g., half of the bar is clipped)
        if (scale._minAuto)
            scale._min -= 0.5;

        // Padding comes last, so the steps above are computed from the unpadded range. Example: 0
        // to 10 becomes -0.5 to 10.5.
        if (scale._maxAuto)
            scale._max += 0.5;
    }
    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> instance with the data needed to serialize the
    /// target object.
    /// </summary>
    /// <param name="info">A <see cref="SerializationInfo" /> instance that defines the serialized data</param>
    /// <param name="context">A <see cref="StreamingContext" /> instance that contains the serialized data</param>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        // The deserialization constructor reads this key, so it must always be written.
        info.AddValue("schema2", 10);
    }
    #endregion
}
