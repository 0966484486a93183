using System;

/// <summary>
/// A protected setting of type T, named by an encoded key.
/// </summary>
internal sealed class ByteTable<T>
{
	private readonly string key;

	public ByteTable(string key)
	{
		this.key = key;
	}
}
