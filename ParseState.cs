/// <summary>
/// States on FileSelector's parse stack: at the start, after a finished criterion, after a
/// conjunction that still needs its right side, inside an open bracket, or on an empty token.
/// </summary>
internal enum ParseState
{
    Start,
    OpenParen,
    CriterionDone,
    ConjunctionPending,
    Whitespace,
}
