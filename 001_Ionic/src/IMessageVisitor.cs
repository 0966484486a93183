/// <summary>
/// The SSH session as the messages see it: each message hands itself to the overload for its type.
/// The session itself is not in the tree; only the members called here are declared.
/// </summary>
internal interface IMessageVisitor
{
    void Visit(BannerMessage message);

    void Visit(NewKeysMessage message);

    void Visit(WindowAdjustPacket message);

    void Visit(GlobalRequestMessage message);

    void Visit(KexDhInitPacket message);

    void Visit(UserAuthInfoResponse message);

    void VisitChannelOpenFailure(ChannelOpenFailureMessage message);

    void VisitDisconnect(DisconnectMessage message);

    void VisitKexInit(KexInitPacket message);

    void VisitKeyExchangeReply(KeyExchangeReplyMessage message);

    void VisitPasswordChangeRequest(PasswordChangeRequestPacket message);

    void VisitUserAuthSuccess(UserAuthSuccessMessage message);

    void frq(IgnoreMessage message);

    void ucf(ServiceRequestPacket message);

    void ucg(ServiceAcceptPacket message);

    void ucu(RequestSuccessMessage message);

    void udd(ChannelCloseMessage message);

    void udg(ChannelFailureMessage message);
}
