/*
 * Disposable signing component. It exposes its name, signature, public and private key transforms,
 * key info and hash algorithms, and raises package events to registered listeners.
 */
using System;

internal interface ISignedPackage : IDisposable
{
    void AddPackageListener(EventHandler<PackageEventArgs> handler);

    void RemovePackageListener(EventHandler<PackageEventArgs> handler);

    string GetPackageName();

    byte[] GetSignature();

    /// <summary>
    /// Signs using a message visitor together with a key exchange init packet.
    /// </summary>
    void SignPackage(IMessageVisitor visitor, KexInitPacket options);

    void ValidateSignature();

    ByteTransform GetPublicKey();

    ByteTransform GetPrivateKey();

    System.Security.Cryptography.HashAlgorithm CreateHashAlgorithm();

    System.Security.Cryptography.HashAlgorithm CreateVerifyHash();

    BufferedStreamCodec GetKeyInfo();

    BufferedStreamCodec GetAltKeyInfo();
}
