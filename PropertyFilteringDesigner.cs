/*
 * A Windows Forms control designer that hides a fixed set of ten properties from design time by
 * removing their names from the property table.
 */
using System.Collections;
using System.Windows.Forms.Design;

internal sealed class PropertyFilteringDesigner : ControlDesigner
{
	public PropertyFilteringDesigner()
	{
	}

	/// <summary>
	/// Runs after the base class has built the table, so the names removed here stay out of the
	/// property grid.
	/// </summary>
	protected override void PostFilterProperties(IDictionary properties)
	{
		properties.Remove(ResourceStrings.GetString(23527386));
		properties.Remove(ResourceStrings.GetString(23527370));
		properties.Remove(ResourceStrings.GetString(23527332));
		properties.Remove(ResourceStrings.GetString(23527337));
		properties.Remove(ResourceStrings.GetString(23527321));
		properties.Remove(ResourceStrings.GetString(23527287));
		properties.Remove(ResourceStrings.GetString(23527271));
		properties.Remove(ResourceStrings.GetString(23527253));
		properties.Remove(ResourceStrings.GetString(23527236));
		properties.Remove(ResourceStrings.GetString(23527229));
	}
}
