#nullable enable

using System;

internal abstract partial class KeyBlobBase : DiffieHellmanExchange
{
    protected KeyBlobBase()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override int GetHashSize() => 160;

    /// <summary>
    /// The serialized order is fixed by WriteFields (name, value, header, body, footer, exchange,
    /// reply, shared), not by the order of these setters.
    /// </summary>
    protected override byte[] BuildPayload()
    {
        KeyBlobBase.KeyBlobWriter writer = new KeyBlobBase.KeyBlobWriter();
        writer.SetName(this.GetSession().GetClientIdentification());
        writer.SetValue(this.GetSession().GetServerIdentification());
        writer.SetHeader(this.clientKexInit);
        writer.SetBody(this.serverKexInit);
        writer.SetFooter(this.serverHostKey);
        writer.SetExchangeValue(this.clientExchangeValue);
        writer.SetReplyValue(this.serverExchangeValue);
        writer.SetSharedValue(this.GetSharedKey());
        byte[] bytes = writer.Serialize();
        return this.Hash(bytes);
    }

    /// <summary>
    /// The reply handler is subscribed before the init packet is sent, so it is already in place
    /// when the reply comes in.
    /// </summary>
    public override void Initialize(IMessageVisitor visitor, KexInitPacket kexInit)
    {
        base.Initialize(visitor, kexInit);
        this.GetSession().SendText(ResourceStrings.GetString(23518678));
        this.GetSession().AddKeyExchangeReplyHandler(new System.EventHandler<ValueEventArgs<KeyExchangeReplyMessage>>(this.OnKeyExchangeReply));
        this.prime = this.GetKeyData();
        this.generator = new ByteBuffer(new byte[] { 2 });
        this.GenerateClientExchangeValue();
        this.SendMessage(new KexDhInitPacket(this.clientExchangeValue));
    }

    public override void Detach()
    {
        base.Detach();
        // A new delegate over the same method and instance compares equal, so this removes the
        // handler added in Initialize.
        this.GetSession().RemoveKeyExchangeReplyHandler(new System.EventHandler<ValueEventArgs<KeyExchangeReplyMessage>>(this.OnKeyExchangeReply));
    }

    private void OnKeyExchangeReply(object? sender, ValueEventArgs<KeyExchangeReplyMessage> e)
    {
        KeyExchangeReplyMessage reply = e.GetValue();
        this.GetSession().SendCommand(ResourceStrings.GetString(23518678));
        this.HandleServerReply(reply.GetSignatureData(), reply.GetHostKey(), reply.GetHashData());
        // Detaching right after processing makes the handler act on a single reply only.
        this.Detach();
    }

    public abstract ByteBuffer GetKeyData();

    private sealed partial class KeyBlobWriter : BinaryCodec
    {
        private byte[] value;
        private byte[] name;
        private byte[] exchangeValue;
        private byte[] replyValue;
        private byte[] sharedValue;
        private byte[] header;
        private byte[] body;
        private byte[] footer;

        public KeyBlobWriter()
        {
        }

        private string ReadValue() => Utf8.GetString(this.value, 0, this.value.Length);

        public void SetValue(string text) => this.value = Utf8.GetBytes(text);

        private string ReadName() => Utf8.GetString(this.name, 0, this.name.Length);

        public void SetName(string text) => this.name = Utf8.GetBytes(text);

        public byte[] GetHeader() => this.header;

        public void SetHeader(byte[] data) => this.header = data;

        public byte[] GetBody() => this.body;

        public void SetBody(byte[] data) => this.body = data;

        public byte[] GetFooter() => this.footer;

        public void SetFooter(byte[] data) => this.footer = data;

        private ByteBuffer ReadExchangeValue() => ArgumentGuard.CreateBuffer(this.exchangeValue);

        private ByteBuffer ReadReplyValue() => ArgumentGuard.CreateBuffer(this.replyValue);

        private ByteBuffer ReadSharedValue() => ArgumentGuard.CreateBuffer(this.sharedValue);

        /// <summary>
        /// Reserves 4 bytes per field beyond its content, eight fields in all. For example, all
        /// fields holding 10 bytes gives base + 8 * (4 + 10) = base + 112. Every field must be set
        /// first, or reading Length fails.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected override int GetInitialCapacity() => base.GetInitialCapacity() + 4 + this.name.Length + 4 + this.value.Length + 4 + this.GetHeader().Length + 4 + this.GetBody().Length + 4 + this.GetFooter().Length + 4 + this.exchangeValue.Length + 4 + this.replyValue.Length + 4 + this.sharedValue.Length;

        /// <summary>
        /// Must write the same fields that GetInitialCapacity counts.
        /// </summary>
        /// <summary>
        /// The hash input is only ever written.
        /// </summary>
        protected override void ReadFields() => throw new NotSupportedException();

        protected override void WriteFields()
        {
            this.WriteBlob(this.name);
            this.WriteBlob(this.value);
            this.WriteBlob(this.GetHeader());
            this.WriteBlob(this.GetBody());
            this.WriteBlob(this.GetFooter());
            this.WriteBlob(this.exchangeValue);
            this.WriteBlob(this.replyValue);
            this.WriteBlob(this.sharedValue);
        }
    }
}
