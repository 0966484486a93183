/// <summary>
/// The kind of proxy a connection goes through.
/// </summary>
internal enum ItemFlags
{
    None
}
