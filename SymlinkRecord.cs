internal sealed class SymlinkRecord : DispatchableMessage
{
    #region Fields
    private byte[] targetBytes;
    private byte[] nameBytes;
    private System.Text.Encoding encoding;
    #endregion Fields

    #region Constructors
    public SymlinkRecord(uint first, uint second, string target, string name, System.Text.Encoding encoding, System.Action<ConnectionInfo> callback) : base(first, second, callback)
    {
        // The encoding must be set first, because SetTarget and SetName encode through
        // GetEncoding().
        this.SetEncoding(encoding);
        this.SetTarget(target);
        this.SetName(name);
    }
    #endregion Constructors

    #region Methods
    [System.Runtime.CompilerServices.SpecialName]
    public override SftpPacketType GetKind()
    {
        return SftpPacketType.SymLink;
    }

    public string GetTarget()
    {
        // Decodes with the current encoding. Changing the encoding later changes how the stored
        // bytes read, not the bytes themselves.
        return this.GetEncoding().GetString(this.targetBytes, 0, this.targetBytes.Length);
    }

    private void SetTarget(string target)
    {
        this.targetBytes = this.GetEncoding().GetBytes(target);
    }

    public string GetName()
    {
        return this.GetEncoding().GetString(this.nameBytes, 0, this.nameBytes.Length);
    }

    private void SetName(string name)
    {
        this.nameBytes = this.GetEncoding().GetBytes(name);
    }

    public System.Text.Encoding GetEncoding()
    {
        return this.encoding;
    }

    public void SetEncoding(System.Text.Encoding value)
    {
        this.encoding = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override int GetInitialCapacity()
    {
        // Counts each blob as a 4-byte length plus its bytes. A 3-byte target and a 5-byte name
        // add 16 to the base size.
        return base.GetInitialCapacity() + 4 + this.targetBytes.Length + 4 + this.nameBytes.Length;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        // Reads in the same order WriteFields writes: target first, then name.
        this.targetBytes = this.ReadBuffer();
        this.nameBytes = this.ReadBuffer();
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        this.WriteBlob(this.targetBytes);
        this.WriteBlob(this.nameBytes);
    }
    #endregion Methods
}
