/// <summary>
/// ItemBase variant reporting its model string from resources and a sweep data length of 160.
/// </summary>
internal sealed class ItemDescriptor : ItemBase
{
    public ItemDescriptor() : base()
    {
    }

    public override string GetModelAsString()
    {
        return ResourceStrings.GetString(23507166);
    }

    protected override int GetSweepDataLength()
    {
        return 160;
    }
}
