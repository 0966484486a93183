/// <summary>
/// Builds element nodes of several kinds through constructors and static factories, and holds a
/// slot count that only the five-argument constructor sets; nodes made any other way report zero
/// from GetSlotCount.
/// </summary>
internal sealed class ContentNode : ElementBase
{
	private int slotCount;

	/// <summary>
	/// The isPrimary flag picks the kind: true gives ElementKind.gbi, false gives ElementKind.gbj.
	/// </summary>
	internal ContentNode(string name, bool isPrimary, int level, int slots, Theme theme)
		: base(name, ((!isPrimary) ? ElementKind.gbj : ElementKind.gbi))
	{
		gdc(level);
		gde(theme);
		slotCount = slots;
	}

	internal ContentNode()
	{
   	}

	internal ContentNode(string name, ElementKind kind)
		: base(name, kind)
	{
	}

	internal static ContentNode CreateExtended(string name, Theme theme, long first, long second)
	{
		ContentNode node = new ContentNode(name, ElementKind.gcr);
		// The name goes to the base constructor and again to gdk.
		node.gdk(name);
		node.gde(theme);
		node.gdm(first);
		node.gdo(second);
		return node;
	}

	internal static ContentNode CreateSimple(string name)
	{
		return new ContentNode(name, ElementKind.gcc);
	}

	internal static ContentNode CreateCompact(string name)
	{
		return new ContentNode(name, ElementKind.gcx);
	}

	public int GetSlotCount()
	{
		return slotCount;
	}
}
