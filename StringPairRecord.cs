/// <summary>
/// Holds a key and a value as UTF-8 bytes and serializes them after the base task's fields. Both
/// constructors mark the record completed. ReadFields must read the fields in the same
/// key-then-value order that WriteFields writes them.
/// </summary>
internal sealed class StringPairRecord : TaskBase {
    private byte[] key;
    private byte[] value;
    /// <summary>
    /// Leaves key and value null until ReadFields fills them, so the getters and GetInitialCapacity
    /// need a read first.
    /// </summary>
    public StringPairRecord() {
        SetCompleted(true);
    }
    public StringPairRecord(string key, string value) : this() {
        this.key = BinaryCodec.Utf8.GetBytes(key);
        this.value = BinaryCodec.Utf8.GetBytes(value);
    }
    public override string DescribeState() {
        return ResourceStrings.GetString(23506556);
    }
    public string GetKey() {
        return BinaryCodec.Utf8.GetString(key, 0, key.Length);
    }
    public string GetValue() {
        return BinaryCodec.Utf8.GetString(value, 0, value.Length);
    }
    protected override int GetInitialCapacity() {
        // Adds four bytes plus the byte count for each field; for key "ab" and an empty value this
        // is base + 10.
        return base.GetInitialCapacity() + 4 + key.Length + 4 + value.Length;
    }
    protected override void ReadFields() {
        base.ReadFields();
        key = ReadBuffer();
        value = ReadBuffer();
    }
    protected override void WriteFields() {
        base.WriteFields();
        WriteBlob(key);
        WriteBlob(value);
    }
}
