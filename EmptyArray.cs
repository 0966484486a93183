/// <summary>
/// Holds one shared zero-length array per element type T.
/// </summary>
internal static class EmptyArray<T>
{
	public static readonly T[] Empty = new T[0];
}
