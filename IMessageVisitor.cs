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
    string GetClientIdentification();

    /// <summary>
    /// The server's identification string.
    /// </summary>
    string GetServerIdentification();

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
    void AddKeyExchangeReplyHandler(System.EventHandler<ValueEventArgs<KeyExchangeReplyMessage>> handler);

    void RemoveKeyExchangeReplyHandler(System.EventHandler<ValueEventArgs<KeyExchangeReplyMessage>> handler);

    /// <summary>
    /// Adds a handler for USERAUTH_SUCCESS.
    /// </summary>
    void AddUserAuthSuccessHandler(System.EventHandler<ValueEventArgs<UserAuthSuccessMessage>> handler);

    void RemoveUserAuthSuccessHandler(System.EventHandler<ValueEventArgs<UserAuthSuccessMessage>> handler);

    /// <summary>
    /// Adds a handler for USERAUTH_FAILURE.
    /// </summary>
    void AddUserAuthFailureHandler(System.EventHandler<ValueEventArgs<UserAuthFailureMessage>> handler);

    void RemoveUserAuthFailureHandler(System.EventHandler<ValueEventArgs<UserAuthFailureMessage>> handler);

    /// <summary>
    /// Sends a message.
    /// </summary>
    void SendMessage(SshMessageBase message);

    /// <summary>
    /// Waits for the handle, or for the session to fail.
    /// </summary>
    void WaitOnHandle(System.Threading.WaitHandle waitHandle);

    void VisitChannelOpenFailure(ChannelOpenFailureMessage message);

    void VisitDisconnect(DisconnectMessage message);

    void VisitKexInit(KexInitPacket message);

    void VisitKeyExchangeReply(KeyExchangeReplyMessage message);

    void VisitPasswordChangeRequest(PasswordChangeRequestPacket message);

    void VisitUserAuthSuccess(UserAuthSuccessMessage message);

    void VisitIgnore(IgnoreMessage message);

    void VisitServiceRequest(ServiceRequestPacket message);

    void VisitServiceAccept(ServiceAcceptPacket message);

    void VisitRequestSuccess(RequestSuccessMessage message);

    void VisitChannelClose(ChannelCloseMessage message);

    void VisitChannelFailure(ChannelFailureMessage message);
}
