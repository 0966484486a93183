/// <summary>
/// An item kind: the model name it stands for and the length of its sweep data.
/// </summary>
internal abstract class ItemBase
{
    protected ItemBase()
    {
    }

    public abstract string GetModelAsString();

    protected abstract int GetSweepDataLength();
}
