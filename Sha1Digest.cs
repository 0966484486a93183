/*
 * Digest-info signature part for SHA-1. It hands the base class the SHA-1 object identifier and a
 * hashing stream over the source, and it computes digests with a SHA-1 instance from CryptoFactory
 * that Dispose releases.
 */
using System.Security.Cryptography;
using System;

internal sealed class Sha1Digest : DigestInfoSignatureBase, IDisposable
{
    private HashAlgorithm hashAlgorithm;
    private bool disposed;

    /// <summary>
    /// Arcs 1.3.14.3.2.26, the standard object identifier for SHA-1.
    /// </summary>
    public Sha1Digest(CurveElementSet source)
        : base(new UInt64Tuple(new ulong[]
          {
            (ulong) 1,
            (ulong) 3,
            (ulong) 14,
            (ulong) 3,
            (ulong) 2,
            (ulong) 26
          }), new HashingStream(source))
    {
        this.hashAlgorithm = CryptoFactory.CreateSha1();
    }

    protected override byte[] ComputeDigest(byte[] data)
    {
        return this.hashAlgorithm.ComputeHash(data);
    }

    public void Dispose()
    {
        this.ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    protected void ReleaseResources(bool disposing)
    {
        // Finalizer calls pass false and return here, so only Dispose frees the hash object, and a
        // second Dispose does nothing.
        if (this.disposed || !disposing)
            return;
        HashAlgorithm algorithm = this.hashAlgorithm;
        if (algorithm != null)
        {
            algorithm.Dispose();
            this.hashAlgorithm = null;
        }
        this.disposed = true;
    }

    ~Sha1Digest()
    {
        this.ReleaseResources(false);
    }
}
