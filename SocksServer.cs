using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// A SOCKS v4 and v5 server instance.
/// </summary>
internal sealed class SocksServer : PollingMonitor {
  private ListenerState servereState;
  private string va_host;
  private uint va_port;
  private bool disposed;
  private Socket listener;
  private CountdownEvent pendingOperations;
  /// <summary>
  /// An empty bind address listens on all interfaces.
  /// </summary>
  public SocksServer(uint port) : this(string.Empty, port) {
  }
  /// <summary>
  /// Initializes a new instance of the <see cref="SocksServer"/> class.
  /// </summary>
  /// <param name="bindAddress">The host or IP address on which this Server should listen.</param>
  /// <param name="port">The numeric port on which to listen.</param>
  public SocksServer(string bindAddress, uint port) {
    this.SetBindAddress(bindAddress);
    this.SetPort(port);
    this.servereState = ListenerState.Stopped;
  }
  /// <summary>
  /// Gets the host or IP address on which this Server listens for connections.
  /// </summary>
  public string GetBindAddress() {
    return this.va_host;
  }
  private void SetBindAddress(string value) {
    this.va_host = value;
  }
  /// <summary>
  /// Gets the numeric port on which the Server is listening.
  /// </summary>
  public uint GetPort() {
    return this.va_port;
  }
  private void SetPort(uint value) {
    this.va_port = value;
  }
  /// <summary>
  /// Gets a value indicating whether this Server is currently accepting connections.
  /// </summary>
  public override bool IsActive {
    get { return this.servereState == ListenerState.Running; }
  }
  /// <summary>
  /// Activates this Server immediately.
  /// </summary>
  protected override void OnStarted() {
    // A refused start returns quietly. If activation fails, the state reverts to Stopped so a
    // later start can retry.
    if (!ListenerState.TryBeginStart(ref this.servereState)) {
      return;
    }
    try {
      this.ComponentActivate();
    } catch (Exception) {
      this.servereState = ListenerState.Stopped;
      throw;
    }
  }
  /// <summary>
  /// Deactivates this Server immediately.
  /// </summary>
  protected override void ArmTimer(TimeSpan timeOut) {
    // This stops the server: it closes the listener, detaches handlers, waits up to timeOut for
    // open sessions, then marks Stopped.
    if (!ListenerState.TryBeginStop(ref this.servereState)) {
      return;
    }
    base.ArmTimer(timeOut);
    this.ComponentDeactivate();
    this.OutlastOperations(timeOut);
    this.servereState = ListenerState.Stopped;
  }
  protected override void PrepareStart() {
    if (this.disposed) {
      throw new ObjectDisposedException(this.GetType().FullName);
    }
  }
  private void ComponentActivate() {
    // Each start gets a new countdown holding one count of its own, which OutlastOperations
    // releases.
    this.ResetPendingOperations();
    var listenIface = IPAddress.Any;
    if (!string.IsNullOrEmpty(this.GetBindAddress())) {
      // Only the first resolved address is used.
      listenIface = DnsHelper.ResolveHostAddresses(this.GetBindAddress())[0];
    }
    var listenIP = new IPEndPoint(listenIface, (int)this.GetPort());
    this.listener = new Socket(listenIP.AddressFamily, SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
    this.listener.Bind(listenIP);
    this.listener.Listen(5);
    this.GetSource().AddDisconnectedHandler(new EventHandler<ErrorEventArgs>(this.OnSourceDisconnected));
    this.GetSource().AddClosingHandler(new EventHandler<EventArgs>(this.OnSourceClosing));
    // The state must be Running before the first accept, because ListenForConnections accepts only
    // while IsActive.
    this.servereState = ListenerState.Running;
    this.ListenForConnections(null);
  }
  private void ComponentDeactivate() {
    Socket server = this.listener;
    if (server != null) {
      server.Dispose();
    }
    IAsyncSession source = this.GetSource();
    if (source != null) {
      source.RemoveDisconnectedHandler(new EventHandler<ErrorEventArgs>(this.OnSourceDisconnected));
      source.RemoveClosingHandler(new EventHandler<EventArgs>(this.OnSourceClosing));
    }
  }
  private void OutlastOperations(TimeSpan timeOut) {
    // Dropping the initial count lets Wait return once every session's AddCount has been
    // signalled. It also returns when timeOut expires.
    this.pendingOperations.Signal();
    this.pendingOperations.Wait(timeOut);
  }
  public void Dispose() {
    this.OnEnabledChanged(true);
    GC.SuppressFinalize(this);
  }
  private void DisposeObject(bool disposing) {
    if (disposing) {
      var svrSock = this.listener;
      if (svrSock != null) {
        this.listener = null;
        svrSock.Dispose();
      }
      var wait = this.pendingOperations;
      if (wait != null) {
        this.pendingOperations = null;
        wait.Dispose();
      }
    }
  }
  protected override void OnEnabledChanged(bool disposing) {
    // Repeat calls do nothing. The finalizer passes false so managed objects are left alone.
    if (this.disposed) {
      return;
    }
    base.OnEnabledChanged(disposing);
    this.DisposeObject(disposing);
    this.disposed = true;
  }
  ~SocksServer() {
    OnEnabledChanged(false);
  }
  private void ListenForConnections(SocketAsyncEventArgs args) {
    if (args == null) {
      args = new SocketAsyncEventArgs();
      args.Completed += new EventHandler<SocketAsyncEventArgs>(this.AcceptConnectionCompleted);
    } else {
      // The args are reused, and AcceptSocket must be cleared so the next accept creates a fresh
      // socket.
      args.AcceptSocket = null;
    }
    if (this.IsActive) {
      try {
        // A false result means the accept finished synchronously and Completed will not fire, so
        // it is handled inline.
        if (!this.listener.AcceptAsync(args)) {
          this.AcceptConnectionCompleted(null, args);
        }
      } catch (ObjectDisposedException) {
        // A disposed listener while stopping is expected. The exception is rethrown only if the
        // state still says Running.
        if (servereState != ListenerState.Running) {
          return;
        }
        throw;
      }
    }
  }
  private void AcceptConnectionCompleted(object sender, SocketAsyncEventArgs args) {
    // These errors mean the listener was closed, which ends the accept loop.
    if (args.SocketError == SocketError.OperationAborted || args.SocketError == SocketError.NotSocket) {
      return;
    }
    var clientSocket = args.AcceptSocket;
    if (args.SocketError != SocketError.Success) {
      // The next accept is posted before this client is handled, because HandleClientSocket blocks
      // for the whole session.
      this.ListenForConnections(args);
      DropConnection(clientSocket);
      return;
    }
    this.ListenForConnections(args);
    this.HandleClientSocket(clientSocket);
  }
  private void HandleClientSocket(Socket clientSocket) {
    if (!this.IsActive) {
      DropConnection(clientSocket);
      return;
    }
    var wait = this.pendingOperations;
    // Each session is counted so a stop can wait for it. The finally block balances the count.
    wait.AddCount();
    try {
      using (var session = this.GetSource().GetPeer()) {
        session.AddDisconnectedHandler(new EventHandler<ErrorEventArgs>(this.OnUnhandledException));
        if (!this.ComponentExecute(session, clientSocket, this.GetSource().GetChannel().GetTimeout())) {
          DropConnection(clientSocket);
          return;
        }
        session.Close();
      }
    } catch (Exception e) {
      this.RaiseFailed(e);
      DropConnection(clientSocket);
    } finally {
      try {
        // The countdown may already be disposed by Dispose or a restart.
        wait.Signal();
      } catch (ObjectDisposedException) {
      }
    }
  }
  private void ResetPendingOperations() {
    var oldInstance = Interlocked.Exchange(ref this.pendingOperations, new CountdownEvent(1));
    if (oldInstance != null) {
      oldInstance.Dispose();
    }
  }
  private bool ComponentExecute(IPeerSession session, Socket clientSocket, TimeSpan recvTimeOut) {
    Socket capturedSocket = clientSocket;
    // A failure raised during this call drops the client socket. The handler is removed in
    // finally.
    EventHandler failed = (senderObject, args) =>
    {
      DropConnection(capturedSocket);
    }
    ;
    this.AddEventHandler(failed);
    try {
      // The first byte selects SOCKS 4 or 5.
      var CommandVersion = SocketHelper.ReadByte(capturedSocket, recvTimeOut);
      if (CommandVersion == -1) {
        return false;
      }
      switch (CommandVersion) {
        case 4:
          return this.ProcessConnectionV4(capturedSocket, session, recvTimeOut);
        case 5:
          return this.ProcessConnectionV5(capturedSocket, session, recvTimeOut);
        default:
          throw new NotSupportedException(string.Format(ResourceStrings.GetString(23506174), CommandVersion));
      }
    } catch (SocketException ex) {
      // An interrupted receive is not reported as a failure.
      if (ex.SocketErrorCode != SocketError.Interrupted) {
        this.RaiseFailed(ex);
      }
      return false;
    } finally {
      this.RemoveEventHandler(failed);
    }
  }
  private static void DropConnection(Socket clientSocket) {
    // The socket is half-closed before disposal so the client sees the end of the stream.
    if (clientSocket.Connected) {
      try {
        clientSocket.Shutdown(SocketShutdown.Send);
      } catch (Exception) {
      }
    }
    clientSocket.Dispose();
  }
  private void OnSourceClosing(object sender, EventArgs e) {
    IAsyncSession source = this.GetSource();
    if (source != null) {
      this.ArmTimer(source.GetChannel().GetTimeout());
    }
  }
  private void OnSourceDisconnected(object sender, ErrorEventArgs e) {
    IAsyncSession source = this.GetSource();
    if (source != null) {
      this.ArmTimer(source.GetChannel().GetTimeout());
    }
  }
  private void OnUnhandledException(object sender, ErrorEventArgs e) {
    this.RaiseFailed(e.GetException());
  }
  /// <summary>
  /// The request is a command, a big-endian port, an IPv4 address and a zero-terminated user id.
  /// For example, port bytes 0x1F, 0x90 give 8080.
  /// </summary>
  private bool ProcessConnectionV4(Socket clientSocket, IPeerSession session, TimeSpan recvTimeOut) {
    var command = SocketHelper.ReadByte(clientSocket, recvTimeOut);
    if (command == -1) {
      return false;
    }
    var port = new byte[2];
    if (SocketHelper.ReceiveExactly(clientSocket, port, 0, port.Length, recvTimeOut) == 0) {
      return false;
    }
    var clientPort = (uint)((port[0] * 256) + port[1]);
    var addr = new byte[4];
    if (SocketHelper.ReceiveExactly(clientSocket, addr, 0, addr.Length, recvTimeOut) == 0) {
      return false;
    }
    var clientIP = new IPAddress(addr);
    var identd = ReceiveClientIdentity(clientSocket, recvTimeOut);
    if (identd == null) {
      return false;
    }
    var destHost = clientIP.ToString();
    this.RaiseStatusChanged(destHost, clientPort);
    session.Open(destHost, clientPort, this, clientSocket);
    // The reply is a zero byte, then 90 (granted) or 91 (rejected). A grant echoes the port and
    // address.
    SocketHelper.WriteByte(clientSocket, 0);
    if (session.IsOpen()) {
      SocketHelper.WriteByte(clientSocket, 90);
      SocketHelper.SendAll(clientSocket, port, 0, port.Length);
      SocketHelper.SendAll(clientSocket, addr, 0, addr.Length);
      return true;
    }
    SocketHelper.WriteByte(clientSocket, 91);
    return false;
  }
  /// <summary>
  /// The client lists its auth methods, and only method 0 (no auth) is accepted. A reply of 255
  /// tells it none is acceptable.
  /// </summary>
  private bool ProcessConnectionV5(Socket clientSocket, IPeerSession session, TimeSpan recvTimeOut) {
    int receivedBytes = SocketHelper.ReadByte(clientSocket, recvTimeOut);
    if (receivedBytes == -1) {
      return false;
    }
    var authMethods = new byte[receivedBytes];
    if (SocketHelper.ReceiveExactly(clientSocket, authMethods, 0, authMethods.Length, recvTimeOut) == 0) {
      return false;
    }
    if (authMethods.Contains((byte)0)) {
      SocketHelper.SendAll(clientSocket, new byte[] { 5, 0 }, 0, 2);
    } else {
      SocketHelper.SendAll(clientSocket, new byte[] { 5, 255 }, 0, 2);
      return false;
    }
    // The request repeats version 5. The command byte after it is read and ignored, and the
    // reserved byte must be 0.
    int command = SocketHelper.ReadByte(clientSocket, recvTimeOut);
    if (command == -1) {
      return false;
    }
    if (command != 5) {
      throw new DecompressionException(ResourceStrings.GetString(23506116));
    }
    if (SocketHelper.ReadByte(clientSocket, recvTimeOut) == -1) {
      return false;
    }
    int reserved = SocketHelper.ReadByte(clientSocket, recvTimeOut);
    if (reserved == -1) {
      return false;
    }
    if (reserved != 0) {
      throw new DecompressionException(ResourceStrings.GetString(23506095));
    }
    int addressType = SocketHelper.ReadByte(clientSocket, recvTimeOut);
    if (addressType == -1) {
      return false;
    }
    var destAddr = ReceiveDestinationAddress(addressType, clientSocket, recvTimeOut);
    if (destAddr == null) {
      return false;
    }
    var destPort = new byte[2];
    if (SocketHelper.ReceiveExactly(clientSocket, destPort, 0, destPort.Length, recvTimeOut) == 0) {
      return false;
    }
    // The port is big-endian, as in the V4 request.
    var port = (uint)((destPort[0] * 256) + destPort[1]);
    this.RaiseStatusChanged(destAddr, port);
    session.Open(destAddr, port, this, clientSocket);
    var response = BuildSocksResponse(session.IsOpen());
    SocketHelper.SendAll(clientSocket, response, 0, response.Length);
    return true;
  }
  /// <summary>
  /// Address types are 1 (IPv4, 4 bytes), 3 (a length byte then an ASCII host) and 4 (IPv6, 16
  /// bytes).
  /// </summary>
  private static string ReceiveDestinationAddress(int addressType, Socket socket, TimeSpan recvTimeOut) {
    switch (addressType) {
      case 1:
        var ip4Addr = new byte[4];
        if (SocketHelper.ReceiveExactly(socket, ip4Addr, 0, 4, recvTimeOut) == 0) {
          return null;
        }
        return new IPAddress(ip4Addr).ToString();
      case 3:
        var lengthHost = SocketHelper.ReadByte(socket, recvTimeOut);
        if (lengthHost == -1) {
          return null;
        }
        var host = new byte[lengthHost];
        if (SocketHelper.ReceiveExactly(socket, host, 0, host.Length, recvTimeOut) == 0) {
          return null;
        }
        return BinaryCodec.Ascii.GetString(host, 0, host.Length);
      case 4:
        var ip6Addr = new byte[16];
        if (SocketHelper.ReceiveExactly(socket, ip6Addr, 0, 16, recvTimeOut) == 0) {
          return null;
        }
        return new IPAddress(ip6Addr).ToString();
      default:
        throw new DecompressionException(string.Format(ResourceStrings.GetString(23506032), addressType));
    }
  }

  /// <summary>
  /// The reply is 10 bytes: version, status (0 ok, 1 failure), reserved, type 1 (IPv4), then the
  /// address and port, left zero.
  /// </summary>
  private static byte[] BuildSocksResponse(bool success) {
    var response = new byte[10];
    response[0] = 5;
    if (success) {
      response[1] = 0;
    } else {
      response[1] = 1;
    }
    response[2] = 0;
    response[3] = 1;
    return response;
  }
  /// <summary>
  /// Reads one byte at a time up to the zero terminator, mapping each byte straight to a char.
  /// Returns null if the stream ends first.
  /// </summary>
  private static string ReceiveClientIdentity(Socket clientSocket, TimeSpan recvTimeOut) {
    var identdList = new System.Text.StringBuilder();
    var singleByte = new byte[1];
    while (true) {
      if (SocketHelper.ReceiveExactly(clientSocket, singleByte, 0, 1, recvTimeOut) == 0) {
        return null;
      }
      var nextByte = singleByte[0];
      if (nextByte == 0) {
        break;
      }

      char newChar = (char)nextByte;
      identdList.Append(newChar);
    }
    return identdList.ToString();
  }
}
