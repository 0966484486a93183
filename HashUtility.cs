using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Hex and hash helpers of the licence page: the code that names this installation in a licence
/// request, the hash of a licence key sent to the service, and the session key of the device
/// handshake.
/// </summary>
internal static class HashUtility
{
    private static string m_strSessionKey;

    /// <summary>
    /// Upper-case hex SHA-256 of the text's UTF-8 bytes.
    /// </summary>
    public static string ComputeHash(string strText)
    {
        using (SHA256 objSha = SHA256.Create())
            return BitConverter.ToString(objSha.ComputeHash(Encoding.UTF8.GetBytes(strText))).Replace("-", string.Empty);
    }

    /// <summary>
    /// 16 hex characters derived from the machine and user name, the same on every run.
    /// </summary>
    public static string GetDeviceCode()
    {
        return ComputeHash(Environment.MachineName + Environment.UserName).Substring(0, 16);
    }

    /// <summary>
    /// 8 random bytes as 16 hex characters, made once per run.
    /// </summary>
    public static string GetSessionKey()
    {
        if (m_strSessionKey == null)
        {
            byte[] arrKey = new byte[8];
            using (RandomNumberGenerator objRandom = RandomNumberGenerator.Create())
                objRandom.GetBytes(arrKey);
            m_strSessionKey = BitConverter.ToString(arrKey).Replace("-", string.Empty);
        }
        return m_strSessionKey;
    }

    /// <summary>
    /// Two hex characters per byte; a non-hex character throws, an odd last character is left out.
    /// </summary>
    public static byte[] HexToBytes(string strHex)
    {
        byte[] arrBytes = new byte[strHex.Length / 2];
        for (int i = 0; i < arrBytes.Length; i++)
            arrBytes[i] = Convert.ToByte(strHex.Substring(2 * i, 2), 16);
        return arrBytes;
    }
}
