using System.Security.Cryptography;

/// <summary>
/// Diffie-Hellman key exchange over a prime and a generator that the subclass sets. The client
/// value is g^x mod p for a random x; the shared key is the server value to the x. The exchange
/// hash is computed by the subclass (BuildPayload) and hashed here with the algorithm of its size.
/// </summary>
internal abstract class DiffieHellmanExchange
{
    private IMessageVisitor session;
    private ByteBuffer privateExponent;
    private byte[] signature;
    private byte[] sharedKey;

    /// <summary>Client KEXINIT payload.</summary>
    protected byte[] clientKexInit;

    /// <summary>Server KEXINIT payload.</summary>
    protected byte[] serverKexInit;

    /// <summary>Client exchange value e.</summary>
    protected byte[] clientExchangeValue;

    /// <summary>Server exchange value f.</summary>
    protected byte[] serverExchangeValue;

    /// <summary>Server host key.</summary>
    protected byte[] serverHostKey;

    /// <summary>Generator g.</summary>
    protected ByteBuffer generator;

    /// <summary>Prime p.</summary>
    protected ByteBuffer prime;

    /// <summary>
    /// Size in bits of the hash the exchange uses.
    /// </summary>
    protected abstract int GetHashSize();

    /// <summary>
    /// The exchange hash input.
    /// </summary>
    protected abstract byte[] BuildPayload();

    /// <summary>
    /// Keeps the session and both KEXINIT payloads.
    /// </summary>
    public virtual void Initialize(IMessageVisitor visitor, KexInitPacket kexInit)
    {
        session = visitor;
        clientKexInit = visitor.GetClientKexInit().Serialize();
        serverKexInit = kexInit.Serialize();
    }

    public virtual void Detach()
    {
    }

    protected IMessageVisitor GetSession()
    {
        return session;
    }

    protected void SendMessage(SshMessageBase message)
    {
        session.SendMessage(message);
    }

    /// <summary>
    /// Picks a random x one byte shorter than p, and sets the client value e = g^x mod p.
    /// </summary>
    protected void GenerateClientExchangeValue()
    {
        byte[] random = CryptoFactory.GenerateRandomBytes(prime.ToByteArray().Length - 1);
        byte[] positive = new byte[random.Length + 1];
        System.Buffer.BlockCopy(random, 0, positive, 1, random.Length);
        privateExponent = new ByteBuffer(positive);
        clientExchangeValue = ByteBuffer.ModPow(generator, privateExponent, prime).ToByteArray();
    }

    /// <summary>
    /// Keeps the server's host key, value f and signature, and computes the shared key f^x mod p.
    /// </summary>
    protected void HandleServerReply(byte[] hostKey, ByteBuffer serverValue, byte[] signature)
    {
        serverHostKey = hostKey;
        serverExchangeValue = serverValue.ToByteArray();
        this.signature = signature;
        sharedKey = ByteBuffer.ModPow(serverValue, privateExponent, prime).ToByteArray();
    }

    protected byte[] GetSharedKey()
    {
        return sharedKey;
    }

    /// <summary>
    /// Hashes with SHA-1, SHA-256, SHA-384 or SHA-512 as the hash size says.
    /// </summary>
    protected byte[] Hash(byte[] data)
    {
        int size = GetHashSize();
        using (HashAlgorithm hash = size == 256 ? CryptoFactory.CreateSha256() : size == 384 ? (HashAlgorithm)CryptoFactory.CreateSha384() : size == 512 ? CryptoFactory.CreateSha512() : CryptoFactory.CreateSha1())
        {
            return hash.ComputeHash(data);
        }
    }
}
