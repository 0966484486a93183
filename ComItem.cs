using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Excel's Range, as the embedded COM interfaces pass it; nothing calls it directly.
/// </summary>
[ComImport]
[TypeIdentifier]
[Guid("00020846-0000-0000-C000-000000000046")]
public interface ComItem
{
}
