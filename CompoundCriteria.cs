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
    internal FileFilterBase Left;

    /// <summary>
    /// Conjunction.
    /// </summary>
    internal LogicalConjunction Conjunction;

    private FileFilterBase right;

    /// <summary>
    /// Sets the right side.
    /// </summary>
    internal void SetRight(FileFilterBase value)
    {
        right = value;
    }

    internal override bool Evaluate(string filename)
    {
        return Combine(Left.Evaluate(filename), () => right.Evaluate(filename));
    }

    internal override bool Evaluate(ArchiveEntry entry)
    {
        return Combine(Left.Evaluate(entry), () => right.Evaluate(entry));
    }

    private bool Combine(bool left, Func<bool> evaluateRight)
    {
        switch (Conjunction)
        {
            case LogicalConjunction.AND:
                return left && evaluateRight();
            case LogicalConjunction.OR:
                return left || evaluateRight();
            case LogicalConjunction.XOR:
                return left ^ evaluateRight();
            default:
                throw new ArgumentException(Conjunction.ToString());
        }
    }
}
