/*
 * Channel request message holding a request type, request data and a want-reply flag, all fixed at
 * construction. The two strings are kept as UTF-8 bytes so reading and writing move raw buffers,
 * while the getters decode them on demand. Serialization extends the base fields in order: type
 * blob, data blob, then the reply flag.
 */
#pragma warning disable 436
using System;
using System.Net.Sockets;

sealed class ChannelRequestMessage2
    : DispatchableMessage
{
    private byte[] requestTypeBytes;
    private byte[] requestDataBytes;
    private bool wantReply;

    public ChannelRequestMessage2(uint remoteChannel, uint localChannel, string requestType, string requestData, bool reply, Action<ConnectionInfo> handler)
        : base(remoteChannel, localChannel, handler)
    {
        SetRequestType(requestType);
        SetRequestData(requestData);
        SetWantReply(reply);
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override SftpPacketType GetKind()
    {
        return SftpPacketType.Link;
    }

    public string GetRequestType()
    {
        return BinaryCodec.Utf8.GetString(requestTypeBytes, 0, requestTypeBytes.Length);
    }

    private void SetRequestType(string value)
    {
        requestTypeBytes = BinaryCodec.Utf8.GetBytes(value);
    }

    public string GetRequestData()
    {
        return BinaryCodec.Utf8.GetString(requestDataBytes, 0, requestDataBytes.Length);
    }

    private void SetRequestData(string value)
    {
        requestDataBytes = BinaryCodec.Utf8.GetBytes(value);
    }

    public bool GetWantReply()
    {
        return wantReply;
    }

    private void SetWantReply(bool value)
    {
        wantReply = value;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    protected override int GetInitialCapacity()
    {
        // Adds a 4-byte length prefix plus the decoded length of each string, plus 1 byte for the
        // flag; e.g. type "exec" and data "ls" give base + 4 + 4 + 4 + 2 + 1 = base + 15.
        return base.GetInitialCapacity() + 4 + GetRequestType().Length + 4 + GetRequestData().Length + 1;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        // Reads in the same order WriteFields writes, so the two must change together.
        requestTypeBytes = ReadBuffer();
        requestDataBytes = ReadBuffer();
        SetWantReply(ReadBool());
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        WriteBlob(requestTypeBytes);
        WriteBlob(requestDataBytes);
        Write(GetWantReply());
    }
}
