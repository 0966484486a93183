/*
 * Extended request whose request name comes from a resource string. Its single field, after the
 * base fields, is a text encoded once with the caller's encoding. Replies are routed by Dispatch
 * to the handler given at construction.
 */
using System;
using System.Text;

internal sealed class TextPayloadPacket : ExtendedRequestMessage
{
    private byte[] textBytes;

    private readonly Action<ExtendedReplyMessage> handler;
    private Encoding encoding;

    public TextPayloadPacket(uint requestId, uint protocolVersion, string text, Encoding textEncoding, Action<ExtendedReplyMessage> messageHandler, Action<ConnectionInfo> statusHandler) : base(requestId, protocolVersion, statusHandler, ResourceStrings.GetString(23515337))
    {
        // Encoding is set before the text, since SetText encodes with GetEncoding.
        this.SetEncoding(textEncoding);
        this.SetText(text);
        this.handler = messageHandler;
    }

    public string GetText()
    {
        return this.GetEncoding().GetString(this.textBytes, 0, this.textBytes.Length);
    }

    private void SetText(string text)
    {
        this.textBytes = this.GetEncoding().GetBytes(text);
    }

    public Encoding GetEncoding()
    {
        return this.encoding;
    }

    private void SetEncoding(Encoding value)
    {
        this.encoding = value;
    }

    protected override int GetInitialCapacity()
    {
        // A 4-byte length prefix plus the encoded text bytes, so text "abc" in ASCII adds 7.
        return base.GetInitialCapacity() + 4 + this.textBytes.Length;
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        this.WriteBlob(this.textBytes);
    }

    /// <summary>
    /// ExtendedReplyMessage replies go to the handler, and anything else goes to the base dispatch.
    /// </summary>
    public override void Dispatch(Message message)
    {
        ExtendedReplyMessage channelMessage = message as ExtendedReplyMessage;
        if (channelMessage != null)
        {
            this.handler(channelMessage);
            return;
        }
        base.Dispatch(message);
    }
}
