/// <summary>
/// Reader of the fields of an SFTP extended reply.
/// </summary>
internal abstract class ReaderBase
{
    public abstract void ReadFields(BinaryBuffer buffer);
}
