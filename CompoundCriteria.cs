using System;
using Ionic;

/// <summary>
/// Two criteria joined by a conjunction. The right side is tested only when it can change the
/// result: after a match for AND, after a miss for OR, always for XOR.
/// </summary>
internal sealed class CompoundCriteria : FileFilterBase
{
    /// <summary>
    /// Left side.
    /// </summary>
    internal FileFilterBase jcp;

    /// <summary>
    /// Conjunction.
    /// </summary>
    internal LogicalConjunction jco;

    private FileFilterBase right;

    /// <summary>
    /// Sets the right side.
    /// </summary>
    internal void jcs(FileFilterBase value)
    {
        right = value;
    }

    internal override bool Evaluate(string filename)
    {
        return Combine(jcp.Evaluate(filename), () => right.Evaluate(filename));
    }

    internal override bool Evaluate(ArchiveEntry entry)
    {
        return Combine(jcp.Evaluate(entry), () => right.Evaluate(entry));
    }

    private bool Combine(bool left, Func<bool> evaluateRight)
    {
        switch (jco)
        {
            case LogicalConjunction.AND:
                return left && evaluateRight();
            case LogicalConjunction.OR:
                return left || evaluateRight();
            case LogicalConjunction.XOR:
                return left ^ evaluateRight();
            default:
                throw new ArgumentException(jco.ToString());
        }
    }
}
