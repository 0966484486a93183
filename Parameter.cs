/// <summary>
/// A private key file for public-key authentication. The key reader is not in the tree; only the
/// type SeriesDefinition and DocumentService name is here.
/// </summary>
internal sealed class Parameter
{
}
