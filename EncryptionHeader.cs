using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Represents a crypto key generated from a password
/// </summary>
internal sealed class EncryptionHeader {
  internal byte[] Salt;
  internal byte[] VerifierBytes;
  internal byte[] Verifier;
  internal int KeySizeBits;
  private byte[] iv;
  private byte[] headerBuffer;
  private byte[] key;
  private short storedVerifier;
  private short computedVerifier;
  private string password;
  private bool keysDerived;
  public byte[] ExpectedHeader;
  private int iterations = 1000;
  /// <summary>
  /// Key length is KeySizeBits / 8, and the salt is half of that. For example, 256 bits gives a
  /// 32-byte key and a 16-byte salt.
  /// </summary>
  private EncryptionHeader(string password, int keySizeBits) {
    this.password = password;
    this.KeySizeBits = keySizeBits;
  }
  public static EncryptionHeader Create(string password, int keySizeBits) {
    EncryptionHeader header = new EncryptionHeader(password, keySizeBits);
    int saltLength = header.KeyLength / 2;
    header.Salt = new byte[saltLength];
    using (var rng = RandomNumberGenerator.Create()) {
      rng.GetBytes(header.Salt);
    }
    return header;
  }
  /// <summary>
  /// The stream must hold the salt followed by two verifier bytes. With a null password the check
  /// is skipped, and SetPassword can run it later.
  /// </summary>
  public static EncryptionHeader Read(string password, int keySizeBits, Stream stream) {
    EncryptionHeader newKey = new EncryptionHeader(password, keySizeBits);
    int keyLength = newKey.KeyLength / 2;
    newKey.Salt = new byte[keyLength];
    newKey.VerifierBytes = new byte[2];
    stream.Read(newKey.Salt, 0, newKey.Salt.Length);
    stream.Read(newKey.VerifierBytes, 0, newKey.VerifierBytes.Length);
    // The low byte comes first. For example, bytes 0x34, 0x12 give 0x1234, and the cast to short
    // wraps anything above 32767.
    newKey.storedVerifier = (short)(newKey.VerifierBytes[0] + (newKey.VerifierBytes[1] * 256));
    if (password != null) {
      newKey.computedVerifier = (short)(newKey.GetVerifier()[0] + (newKey.GetVerifier()[1] * 256));
      if (newKey.computedVerifier != newKey.storedVerifier) {
        throw new ProtocolException(ResourceStrings.GetString(23364698));
      }
    }
    return newKey;
  }
  public byte[] GetVerifier() {
    if (!keysDerived) {
      this.DeriveKeys();
    }
    return this.Verifier;
  }
  public byte[] GetSalt() {
    return this.Salt;
  }
  private int KeyLength {
    get { return this.KeySizeBits / 8; }
  }
  /// <summary>
  /// The header is the 2 verifier bytes, the salt and 10 more bytes. For example, a 256-bit key
  /// gives 2 + 16 + 10 = 28.
  /// </summary>
  public int GetHeaderLength() {
    return 2 + (this.KeyLength / 2) + 10;
  }
  public void SetPassword(string password) {
    this.password = password;
    // Clearing the flag forces the key, IV and verifier to be derived again from the new password.
    this.keysDerived = false;
    if (this.password != null) {
      this.computedVerifier = (short)(this.GetVerifier()[0] + (this.GetVerifier()[1] * 256));
      if (this.computedVerifier != this.storedVerifier) {
        throw new ProtocolException();
      }
    }
  }
  /// <summary>
  /// Key, IV and verifier are read in that order from one PBKDF2 stream, so reordering the GetBytes
  /// calls changes all three.
  /// </summary>
  private void DeriveKeys() {
    var keyGen = new Rfc2898DeriveBytes(this.password, this.GetSalt(), this.iterations);
    this.key = keyGen.GetBytes(this.KeyLength);
    this.iv = keyGen.GetBytes(this.KeyLength);
    this.Verifier = keyGen.GetBytes(2);
    this.keysDerived = true;
  }
  public byte[] GetKey() {
    if (!this.keysDerived) {
      this.DeriveKeys();
    }
    return this.key;
  }
  public byte[] GetIV() {
    if (!this.keysDerived) {
      this.DeriveKeys();
    }
    return this.iv;
  }
  /// <summary>
  /// ExpectedHeader must be set before this call. Any byte that differs from the 10 bytes read
  /// throws.
  /// </summary>
  public void ValidateHeader(Stream stream) {
    bool StreamInFault = false;
    this.headerBuffer = new byte[10];
    stream.Read(this.headerBuffer, 0, this.headerBuffer.Length);
    if (this.headerBuffer.Length != this.ExpectedHeader.Length) {
      StreamInFault = true;
    }
    if (!StreamInFault) {
      for (int i = 0; i < this.headerBuffer.Length; i++) {
        if (this.headerBuffer[i] != this.ExpectedHeader[i]) {
          StreamInFault = true;
        }
      }
    }
    if (StreamInFault) {
      throw new InvalidHeaderException(ResourceStrings.GetString(23364663));
    }
  }
}
