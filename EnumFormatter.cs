using System;
using System.ComponentModel;

/// <summary>
/// Reads and writes enum values through their Description attributes, e.g. ComparisonOperator
/// GreaterThanOrEqualTo as "&gt;=".
/// </summary>
internal static class EnumFormatter
{
	/// <summary>
	/// The member's Description, or its name when it has none.
	/// </summary>
	internal static string GetDescription(Enum value)
	{
		string name = value.ToString();
		object[] attributes = value.GetType().GetField(name).GetCustomAttributes(typeof(DescriptionAttribute), false);
		return attributes.Length > 0 ? ((DescriptionAttribute)attributes[0]).Description : name;
	}

	/// <summary>
	/// The member whose Description matches the text, ignoring case; otherwise the text is parsed
	/// as a member name, ignoring case, and Enum.Parse throws for an unknown one.
	/// </summary>
	internal static object Parse(Type enumType, string text)
	{
		foreach (Enum value in Enum.GetValues(enumType))
		{
			if (string.Equals(GetDescription(value), text, StringComparison.OrdinalIgnoreCase))
			{
				return value;
			}
		}
		return Enum.Parse(enumType, text, true);
	}
}
