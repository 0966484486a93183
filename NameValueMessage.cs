using System;

internal sealed class NameValueMessage : ExtendedRequestMessage {
    private byte[] _nameBytes;
    private byte[] _valueBytes;
    /// <summary>
    /// Both strings are converted to bytes once here, so size computation and writing use the same
    /// arrays.
    /// </summary>
    public NameValueMessage(uint serialNumber, uint timeStamp, string name, string value, Action<ServerStatusMessage> callback) : base(serialNumber, timeStamp, callback, ResourceStrings.GetString(2078474754)) {
        SetName(name);
        SetValue(value);
    }
    /// <summary>
    /// Get the name from this object, performing the conversion to string from byte[]
    /// </summary>
    public string GetName() {
        return ResourceKeys.Utf8.GetString(_nameBytes, 0, _nameBytes.Length);
    }
    /// <summary>
    /// Set the name from a string, doing the byte conversion for the packet
    /// </summary>
    private void SetName(string name) {
        _nameBytes = ResourceKeys.Utf8.GetBytes(name);
    }
    /// <summary>
    /// Get the value from this object, performing the conversion to string from byte[]
    /// </summary>
    public string GetValue() {
        return ResourceKeys.Utf8.GetString(_valueBytes, 0, _valueBytes.Length);
    }
    /// <summary>
    /// Set the value from a string, doing the byte conversion for the packet
    /// </summary>
    private void SetValue(string value) {
        _valueBytes = ResourceKeys.Utf8.GetBytes(value);
    }
    /// <summary>
    /// Must equal exactly what WriteBody adds beyond the base body, or the declared size will not
    /// match the packet.
    /// </summary>
    protected override int ComputeBodySize() {
        return base.ComputeBodySize() + 4 + _nameBytes.Length + 4 + _valueBytes.Length;    // 4 bytes for name length, plus name bytes, plus 4 bytes for value length, plus value bytes
    }
    protected override void WriteBody() {
        base.WriteBody();
        // Set variable length string data in packet
        WriteBlob(_nameBytes);
        WriteBlob(_valueBytes);
    }
}
