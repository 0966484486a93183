/// <summary>
/// One preset in the preset editor's list: its label, as the list shows it, and its number.
/// </summary>
internal sealed class ServiceEntry
{
    private readonly string label;
    private readonly ushort index;

    public ServiceEntry(string label, ushort index)
    {
        this.label = label;
        this.index = index;
    }

    public override string ToString()
    {
        return label;
    }
}
