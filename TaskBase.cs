/// <summary>
/// Base of the channel request details: the subclass names its request, and the body is the
/// want-reply flag followed by the subclass's fields.
/// </summary>
internal abstract class TaskBase : BinaryCodec
{
    private bool completed;

    /// <summary>
    /// The request's name.
    /// </summary>
    public abstract string DescribeState();

    /// <summary>
    /// Whether the sender wants a reply to the request.
    /// </summary>
    protected void SetCompleted(bool value)
    {
        completed = value;
    }

    protected override int GetInitialCapacity()
    {
        // One byte for the flag.
        return base.GetInitialCapacity() + 1;
    }

    protected override void ReadFields()
    {
        completed = ReadBool();
    }

    protected override void WriteFields()
    {
        Write(completed);
    }
}
