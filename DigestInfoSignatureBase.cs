using System;
using System.Text;

/// <summary>
/// Subclasses supply only ComputeDigest; Sign and Verify both pass its digest through
/// EncodeDigestInfo, so their encodings match.
/// </summary>
internal abstract class DigestInfoSignatureBase : MacAlgorithm
{
    private readonly HashingStream key;
    private readonly UInt64Tuple algorithm;

    protected abstract byte[] ComputeDigest(byte[] data);

    protected DigestInfoSignatureBase(UInt64Tuple algorithm, HashingStream key)
    {
        // A null key is rejected here because Sign and Verify call it without checking.
        if (key == null)
        {
            throw new System.ArgumentNullException(ResourceStrings.GetString(2078479469));
        }
        this.key = key;
        this.algorithm = algorithm;
    }

    public override bool Verify(byte[] data, byte[] signature)
    {
        // Verification rebuilds the encoding from the data and compares it with what the key
        // recovers from the signature.
        byte[] recovered = this.key.Recover(signature);
        byte[] digest = this.ComputeDigest(data);
        return ByteArrayEquality.AreEqual(this.EncodeDigestInfo(digest), recovered);
    }

    public override byte[] Sign(byte[] data)
    {
        byte[] digest = this.ComputeDigest(data);
        byte[] encoded = this.EncodeDigestInfo(digest);
        return ArgumentGuard.TrimLeadingZeros(this.key.Sign(encoded));
    }

    /// <summary>
    /// Pairs the algorithm value with a null, nests that pair ahead of the digest, then wraps both
    /// as one sequence.
    /// </summary>
    protected byte[] EncodeDigestInfo(byte[] digest)
    {
        BerBuffer algorithmSequence = new BerBuffer();
        algorithmSequence.Write(this.algorithm);
        algorithmSequence.WriteNull();
        BerBuffer digestInfo = new BerBuffer();
        digestInfo.Write(algorithmSequence);
        digestInfo.Write(digest);
        return digestInfo.WrapAsSequence();
    }
}
