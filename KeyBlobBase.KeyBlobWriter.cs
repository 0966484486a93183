internal abstract partial class KeyBlobBase
{
    private sealed partial class KeyBlobWriter
    {
        /// <summary>
        /// Arrays are stored as passed, not copied, so later caller changes show through.
        /// </summary>
        public void SetExchangeValue(byte[] data) => this.exchangeValue = data;

        public void SetReplyValue(byte[] data) => this.replyValue = data;

        public void SetSharedValue(byte[] data) => this.sharedValue = data;
    }
}
