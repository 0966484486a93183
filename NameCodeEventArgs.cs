/*
 * Carries a name and a code for an event; a null name throws, and the code must pass
 * ArgumentGuard.CheckRange before anything is stored.
 */
using System;

internal sealed class NameCodeEventArgs : EventArgs
{
	private string name;

	private uint code;

	internal NameCodeEventArgs(string name, uint code)
	{
		if (name == null)
		{
			throw new ArgumentNullException(ResourceStrings.GetString(23508452));
		}
		ArgumentGuard.CheckRange(code, ResourceStrings.GetString(23508457));
		SetName(name);
		SetCode(code);
	}

	public string GetName()
	{
		return name;
	}

	private void SetName(string value)
	{
		name = value;
	}

	public uint GetCode()
	{
		return code;
	}

	private void SetCode(uint value)
	{
		code = value;
	}
}
