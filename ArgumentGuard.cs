using System;
using System.Net.Sockets;

/// <summary>
/// Small checks and conversions shared by the SSH messages, the ciphers and the socket code.
/// </summary>
internal static class ArgumentGuard
{
    /// <summary>
    /// A code that travels as a uint but is used as an int must not exceed int.MaxValue.
    /// </summary>
    public static void CheckRange(uint value, string name)
    {
        if (value > int.MaxValue)
        {
            throw new ArgumentOutOfRangeException(name);
        }
    }

    public static bool IsNullOrEmpty(string value)
    {
        return string.IsNullOrEmpty(value);
    }

    public static ByteBuffer CreateBuffer(byte[] data)
    {
        return new ByteBuffer(data);
    }

    /// <summary>
    /// Returns data cut or zero-filled to exactly length bytes; the array itself when it already
    /// has that length.
    /// </summary>
    public static byte[] EnsureLength(byte[] data, int length)
    {
        if (data.Length == length)
        {
            return data;
        }
        byte[] result = new byte[length];
        Buffer.BlockCopy(data, 0, result, 0, Math.Min(data.Length, length));
        return result;
    }

    /// <summary>
    /// Drops the zero bytes at the front; the array itself when it starts with a non-zero byte.
    /// </summary>
    public static byte[] TrimLeadingZeros(byte[] data)
    {
        int start = 0;
        while (start < data.Length && data[start] == 0)
        {
            start++;
        }
        if (start == 0)
        {
            return data;
        }
        byte[] result = new byte[data.Length - start];
        Buffer.BlockCopy(data, start, result, 0, result.Length);
        return result;
    }

    /// <summary>
    /// The service's name as it travels in SERVICE_REQUEST and SERVICE_ACCEPT.
    /// </summary>
    public static byte[] EncodeServiceName(SshServiceType service)
    {
        switch (service)
        {
            case SshServiceType.UserAuthentication:
                return BinaryCodec.Ascii.GetBytes("ssh-userauth");
            case SshServiceType.Connection:
                return BinaryCodec.Ascii.GetBytes("ssh-connection");
            default:
                throw new NotSupportedException(service.ToString());
        }
    }

    public static SshServiceType DecodeServiceName(byte[] name)
    {
        string text = BinaryCodec.Ascii.GetString(name);
        if (text == "ssh-userauth")
        {
            return SshServiceType.UserAuthentication;
        }
        if (text == "ssh-connection")
        {
            return SshServiceType.Connection;
        }
        throw new NotSupportedException(text);
    }

    public static bool IsConnected(Socket socket)
    {
        return socket != null && socket.Connected;
    }
}
