/*
 * Holds two or more ulong values. GetValues returns the caller's array itself, since the
 * constructor stores it without copying.
 */
using System;

internal struct UInt64Tuple
{
	private ulong[] values;

	public UInt64Tuple(params ulong[] items)
	{
		this = default(UInt64Tuple);
		if (items.Length < 2)
		{
			throw new ArgumentException(ResourceStrings.GetString(23508218));
		}
		SetValues(items);
	}

	public ulong[] GetValues()
	{
		return values;
	}

	private void SetValues(ulong[] items)
	{
		values = items;
	}
}
