/// <summary>
/// What a StringMapper gives for a key and its value; nothing in the tree reads it.
/// </summary>
internal struct StringMapResult
{
}
