/*
 * Models the SSH user-authentication banner, message type 53, as two raw byte fields, the message
 * and then the language tag, read and written in that order. The getters decode each field as
 * UTF-8, and the capacity estimate counts 4 bytes before each field.
 */
using System;

[MessageType("SSH_MSG_USERAUTH_BANNER", 53)]
internal sealed class BannerMessage : SshMessageBase
{
    private byte[] message;
    private byte[] language;
    public BannerMessage()
    {
    }
    public String GetMessage()
    {
        // Works only after ReadFields has filled the fields, because both fields start out null.
        return BinaryCodec.Utf8.GetString(message, 0, message.Length);
    }
    public String GetLanguage()
    {
        return BinaryCodec.Utf8.GetString(language, 0, language.Length);
    }
    protected override int GetInitialCapacity()
    {
        return base.GetInitialCapacity() + 4 + message.Length + 4 + language.Length;
    }
    internal override void Accept(IMessageVisitor visitor)
    {
        visitor.Visit(this);
    }
    protected override void ReadFields()
    {
        message = ReadBuffer();
        language = ReadBuffer();
    }
    protected override void WriteFields()
    {
        WriteBlob(message);
        WriteBlob(language);
    }
}
