/*
 * Carries the SSH channel-open-failure message: a reason code plus a description and a language
 * tag, both kept as UTF-8 bytes. The fields are read and written after the base channel fields,
 * and visitors dispatch to VisitChannelOpenFailure.
 */
using System;
using System.Text;

[MessageType("SSH_MSG_CHANNEL_OPEN_FAILURE", 92)]
internal sealed class ChannelOpenFailureMessage : ChannelMessage {
	private byte[] description;
	private byte[] language;
	private UInt32 reasonCode;

	public ChannelOpenFailureMessage() {
	}

	/// <summary>
	/// The language tag comes from a resource string, so callers of this overload cannot choose it.
	/// </summary>
	public ChannelOpenFailureMessage(UInt32 recipientChannel, string description, UInt32 reasonCode) : this(recipientChannel, description, reasonCode, ResourceStrings.GetString(23510320)) {
	}

	/// <summary>
	/// The strings are encoded to UTF-8 here, once, so the capacity and write steps can use the
	/// byte lengths directly.
	/// </summary>
	public ChannelOpenFailureMessage(UInt32 recipientChannel, string description, UInt32 reasonCode, string language) : base(recipientChannel) {
		SetDescription(description);
		SetReasonCode(reasonCode);
		SetLanguage(language);
	}

	public UInt32 GetReasonCode() {
		return reasonCode;
	}

	private void SetReasonCode(UInt32 value) {
		this.reasonCode = value;
	}

	public string GetDescription() {
		// description is only set by a value constructor or by ReadFields, so the getters need one
		// of those to have run.
		return BinaryCodec.Utf8.GetString(this.description, 0, this.description.Length);
	}

	private void SetDescription(string value) {
		this.description = BinaryCodec.Utf8.GetBytes(value);
	}

	public string GetLanguage() {
		return BinaryCodec.Utf8.GetString(this.language, 0, this.language.Length);
	}

	private void SetLanguage(string value) {
		this.language = BinaryCodec.Utf8.GetBytes(value);
	}

	protected override int GetInitialCapacity() {
		// Each string adds 4 for its length prefix plus its bytes, and the reason code adds 4. For
		// example, description "abc" and an empty language give the base size plus 4 + 4 + 3 + 4 +
		// 0, which is base + 15.
		return base.GetInitialCapacity() + 4 + 4 + this.description.Length + 4 + this.language.Length;
	}

	protected override void ReadFields() {
		base.ReadFields();
		// The read order of reason code, description and language must match the order in
		// WriteFields.
		this.SetReasonCode(this.ReadUInt32());
		this.description = this.ReadBuffer();
		this.language = this.ReadBuffer();
	}

	protected override void WriteFields() {
		base.WriteFields();
		this.Write(this.GetReasonCode());
		this.WriteBlob(this.description);
		this.WriteBlob(this.language);
	}

	internal override void Accept(IMessageVisitor visitor) {
		visitor.VisitChannelOpenFailure(this);
	}
}
