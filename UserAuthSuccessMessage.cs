/// <summary>
/// Authentication-success message with no payload fields; reading and writing add nothing, and
/// visitors dispatch to VisitUserAuthSuccess.
/// </summary>
[MessageType("SSH_MSG_USERAUTH_SUCCESS", 52)]
internal sealed class UserAuthSuccessMessage : SshMessageBase {
	public UserAuthSuccessMessage() {
	}

	protected override void ReadFields() {
	}

	protected override void WriteFields() {
	}

	internal override void Accept(IMessageVisitor visitor) {
		visitor.VisitUserAuthSuccess(this);
	}
}
