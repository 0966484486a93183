/// <summary>
/// A device name in the package browser's list: shown and sent to the service as received.
/// </summary>
internal sealed class DisplayName
{
    private readonly string originalName;

    public DisplayName(string originalName)
    {
        this.originalName = originalName;
    }

    public string GetOriginalName()
    {
        return originalName;
    }

    public override string ToString()
    {
        return originalName;
    }
}
