#nullable enable

using System;
using System.Collections.Generic;
using System.Security.Cryptography;

internal abstract class AsymmetricOperator
{
    protected ByteBuffer[] keys;

    /// <summary>
    /// The first value read is discarded. Only the values after it, up to the end of the data, go
    /// into keys.
    /// </summary>
    protected AsymmetricOperator(byte[] data)
    {
        if (data == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(23519036));
        }

        BerBuffer reader = new BerBuffer(data);
        reader.ReadBigInteger();
        List<ByteBuffer> values = new List<ByteBuffer>();
        while (!reader.IsAtEnd())
        {
            values.Add(reader.ReadBigInteger());
        }
        this.keys = values.ToArray();
    }

    /// <summary>
    /// Leaves keys null until a derived class sets it.
    /// </summary>
    protected AsymmetricOperator()
    {
    }

    protected abstract MacAlgorithm CreateProvider();

    /// <summary>
    /// Every call creates a new provider and returns the tag it computes.
    /// </summary>
    public byte[] Encrypt(byte[] data) =>
        this.CreateProvider().Sign(data);

    public bool Verify(byte[] data, byte[] signature) =>
        this.CreateProvider().Verify(data, signature);

    public abstract ByteBuffer[] GetKeys();

    public abstract void SetKeys(ByteBuffer[] value);

    public abstract int GetKeySize();
}
