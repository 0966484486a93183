/*
 * Blocking socket helpers for connecting with a timeout, receiving and sending whole buffers, and
 * draining pending input. Each timed receive sets Socket.ReceiveTimeout first, and a
 * SocketException with TimedOut is rethrown as OperationException carrying the timeout in
 * milliseconds. IsRetryableError decides which errors the loops retry. ConnectWithTimeout waits on
 * a ManualResetEvent that OnConnectCompleted sets from the async completion.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Globalization;

internal static class SocketHelper
{
	public static bool HasPendingData(Socket socket)
	{
		// Poll with -1 waits without limit until the socket is readable, and Available > 0 then
		// separates pending data from a closed connection.
		return socket.Connected && (socket.Poll(-1, SelectMode.SelectRead) && socket.Available > 0);
	}
	public static bool IsWritable(Socket socket)
	{
		return socket != null && socket.Connected && socket.Poll(-1, SelectMode.SelectWrite);
	}

	public static Socket ConnectWithTimeout(IPEndPoint remoteEndpoint, TimeSpan connectTimeout)
	{
		Socket socket = new Socket(remoteEndpoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp)
		{
			NoDelay = true
		};

		ManualResetEvent connectCompleted = new ManualResetEvent(false);

		var args = new SocketAsyncEventArgs() {UserToken = connectCompleted, RemoteEndPoint = remoteEndpoint};

		args.Completed += OnConnectCompleted;

		// When ConnectAsync returns false it has finished synchronously and Completed will not
		// fire, so the wait is skipped and the result is read from args.
		if (socket.ConnectAsync(args) && !connectCompleted.WaitOne(connectTimeout))
		{
			// Unsubscribes first so a completion arriving after the timeout does not run
			// OnConnectCompleted.
			args.Completed -= OnConnectCompleted;

			socket.Dispose();
			connectCompleted.Dispose();
			args.Dispose();

			throw new OperationException(string.Format(CultureInfo.InvariantCulture,
				ResourceStrings.GetString(2078471772), connectTimeout.TotalMilliseconds));
		}
		connectCompleted.Dispose();
		if (args.SocketError != SocketError.Success)
		{
			SocketError error = args.SocketError;

			socket.Dispose();
			args.Dispose();

			throw new SocketException((int) error);
		}
		args.Dispose();
		return socket;
	}

	public static void DiscardAvailable(Socket socket)
	{
		// Reads in 256-byte chunks until a receive returns 0; a receive that waits past 500 ms
		// throws OperationException instead of ending the loop.
		TimeSpan timeout = TimeSpan.FromMilliseconds(500.0);
		byte[] buffer = new byte[256];
		int read;
		do
		{
			read = ReceiveWithTimeout(socket, buffer, 0, buffer.Length, timeout);
		} while (read > 0);
	}

	public static int ReceiveWithTimeout(Socket socket, byte[] buffer, int offset, int size, TimeSpan timeout)
	{
		// TotalMilliseconds is truncated to int, and a value of 0 means no timeout.
		socket.ReceiveTimeout = (int) timeout.TotalMilliseconds;
		try
		{
			return socket.Receive(buffer, offset, size, SocketFlags.None);
		}
		catch (SocketException ex)
		{
			if (ex.SocketErrorCode == SocketError.TimedOut)
			{
				throw new OperationException(string.Format(CultureInfo.InvariantCulture,
					ResourceStrings.GetString(2078472603), timeout.TotalMilliseconds));
			}
			throw;
		}
	}

	public static void ReceiveLoop(Socket socket, byte[] buffer, int offset, int size, Action<byte[], int, int> processReceivedBytes)
	{
		// Zero clears any earlier timeout, so each receive blocks until data arrives or the
		// connection closes.
		socket.ReceiveTimeout = 0;
		while (socket.Connected)
		{
			try
			{
				int read = socket.Receive(buffer, offset, size, SocketFlags.None);
				// A zero-byte receive means the peer closed, which ends the loop.
				if (read == 0)
				{
					break;
				}
				processReceivedBytes(buffer, offset, read);
			}
			catch (SocketException ex)
			{
				// Retryable errors are retried at once, interrupted, aborted and reset connections
				// end the loop quietly, and any other error propagates.
				if (IsRetryableError(ex.SocketErrorCode))
				{
					continue;
				}
				SocketError error = ex.SocketErrorCode;
				if (error != SocketError.Interrupted && error != SocketError.ConnectionAborted && error != SocketError.ConnectionReset)
					throw;
				break;
			}
		}
	}

	public static int ReadByte(Socket socket, TimeSpan timeout)
	{
		byte[] buffer = new byte[1];
		// Returns -1 when the peer closes before the byte arrives.
		if (ReceiveExactly(socket, buffer, 0, 1, timeout) == 0)
		{
			return -1;
		}
		return buffer[0];
	}

	public static void WriteByte(Socket socket, byte value)
	{
		byte[] buffer = new byte[]
		{
			value
		};
		SendAll(socket, buffer, 0, 1);
	}

	public static int ReceiveExactly(Socket socket, byte[] buffer, int offset, int size, TimeSpan timeout)
	{
		int totalRead = 0;
		int totalToRead = size;
		socket.ReceiveTimeout = (int) timeout.TotalMilliseconds;
		do
		{
			try
			{
				int read = socket.Receive(buffer, offset + totalRead, totalToRead - totalRead, SocketFlags.None);
				if (read == 0)
				{
					// A close partway through returns 0, and the count of bytes already read is
					// discarded.
					return 0;
				}
				totalRead += read;
			}
			catch (SocketException ex)
			{
				if (IsRetryableError(ex.SocketErrorCode))
				{
					// Waits 30 ms before retrying a transient error.
					ThreadUtilities.Pause(30);
					continue;
				}
				if (ex.SocketErrorCode == SocketError.TimedOut)
				{
					throw new OperationException(string.Format(CultureInfo.InvariantCulture,
						ResourceStrings.GetString(2078472603), timeout.TotalMilliseconds));
				}
				throw;
			}
		} while (totalRead < totalToRead);
		return totalRead;
	}

	public static void SendAll(Socket socket, byte[] data)
	{
		SendAll(socket, data, 0, data.Length);
	}

	public static void SendAll(Socket socket, byte[] data, int offset, int size)
	{
		int totalSent = 0;
		int totalToSend = size;
		do
		{
            try {
                int sent = socket.Send(data, offset + totalSent, totalToSend - totalSent, SocketFlags.None);
                // A zero-byte send is treated as a lost connection.
                if (sent == 0) {
                    throw new CodedException(ResourceStrings.GetString(2078472662), DisconnectReason.ConnectionLost);
                }
                totalSent += sent;
            } catch (SocketException ex) {
                if (IsRetryableError(ex.SocketErrorCode)) {
                    ThreadUtilities.Pause(30);
                } else {
                    throw;
                }
            }
		} while (totalSent < totalToSend);
	}

	private static void OnConnectCompleted(object sender, SocketAsyncEventArgs args)
	{
		ManualResetEvent connectCompleted = (ManualResetEvent) args.UserToken;
		if (connectCompleted != null)
		{
			connectCompleted.Set();
		}
	}

	public static bool IsRetryableError(SocketError error)
	{
		// Only IOPending, WouldBlock and NoBufferSpaceAvailable count as transient.
		switch (error)
		{
		case SocketError.IOPending:
		case SocketError.WouldBlock:
		case SocketError.NoBufferSpaceAvailable:
			return true;
		default:
			return false;
		}
	}
}
