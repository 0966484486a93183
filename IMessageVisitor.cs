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

    void Visit(ConnectionOpenedMessage message);

    void Visit(UserAuthFailureMessage message);

    void Visit(UserAuthNoneRequestMessage message);

    /// <summary>
    /// The KEXINIT this side sent.
    /// </summary>
    KexInitPacket GetClientKexInit();

    /// <summary>
    /// This side's identification string.
    /// </summary>
    string uah();

    /// <summary>
    /// The server's identification string.
    /// </summary>
    string uaf();

    /// <summary>
    /// Starts accepting the named message.
    /// </summary>
    void SendText(string messageName);

    /// <summary>
    /// Stops accepting the named message.
    /// </summary>
    void SendCommand(string messageName);

    /// <summary>
    /// Adds a handler for KEXDH_REPLY.
    /// </summary>
    void ubj(System.EventHandler<ValueEventArgs2<KeyExchangeReplyMessage>> handler);

    void ubk(System.EventHandler<ValueEventArgs2<KeyExchangeReplyMessage>> handler);

    /// <summary>
    /// Adds a handler for USERAUTH_SUCCESS.
    /// </summary>
    void ubr(System.EventHandler<ValueEventArgs2<UserAuthSuccessMessage>> handler);

    void ubs(System.EventHandler<ValueEventArgs2<UserAuthSuccessMessage>> handler);

    /// <summary>
    /// Adds a handler for USERAUTH_FAILURE.
    /// </summary>
    void ubp(System.EventHandler<ValueEventArgs2<UserAuthFailureMessage>> handler);

    void ubq(System.EventHandler<ValueEventArgs2<UserAuthFailureMessage>> handler);

    /// <summary>
    /// Sends a message.
    /// </summary>
    void ubw(SshMessageBase message);

    /// <summary>
    /// Waits for the handle, or for the session to fail.
    /// </summary>
    void ubv(System.Threading.WaitHandle waitHandle);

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
