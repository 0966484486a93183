/*
 * Compares two byte arrays by content: a null argument throws, and the same reference, or equal
 * lengths with every byte equal, returns true.
 */
using System;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
internal static class ByteArrayEquality
{
	internal static bool AreEqual(byte[] left, byte[] right)
	{
		if (left == null || right == null)
		{
			throw new ArgumentNullException();
		}
		if (left == right)
		{
			return true;
		}
		if (left.Length != right.Length)
		{
			return false;
		}
		for (int i = 0; i < left.Length; i++)
		{
			if (left[i] != right[i])
			{
				return false;
			}
		}
		return true;
	}
}
