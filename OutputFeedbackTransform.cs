using System;
using System.Globalization;

/// <summary>
/// Block transform that XORs data with the encrypted feedback register.
/// </summary>
internal sealed class OutputFeedbackTransform : BlockTransform {
    /// <summary>
    /// Holds the encrypted register used as key stream.
    /// </summary>
    private readonly byte[] keyStream;
    /// <summary>
    /// Initializes a new instance of the <see cref="OutputFeedbackTransform"/> class.
    /// </summary>
    /// <param name="pd">The data passed to the base transform.</param>
    public OutputFeedbackTransform(byte[] pd) : base(pd) {
        // Receives the encrypted register. It is sized to pd.Length, but only the first blockSize
        // bytes are XORed with data.
        this.keyStream = new byte[pd.Length];
    }

    /// <summary>
    /// Encrypts one block with XOR and feeds the output back into the register.
    /// </summary>
    /// <param name="bu">The input buffer.</param>
    /// <param name="offset">The offset of the input.</param>
    /// <param name="length">The length in bytes.</param>
    /// <param name="output">The output buffer.</param>
    /// <param name="offsetOutput">The offset of the output.</param>
    /// <returns>Returns the resultant length in bytes.</returns>
    public override int EncryptBlock(byte[] bu, int offset, int length, byte[] output, int offsetOutput) {
        // Exactly one full block per call. Both buffers need blockSize bytes from their offsets
        // and length must equal blockSize, so partial tails are rejected.
        if ((bu.Length - offset) < this.blockSize) {
            throw new System.ArgumentException(ResourceStrings.GetString(23518921));
        }
        if ((output.Length - offsetOutput) < this.blockSize) {
            throw new System.ArgumentException(ResourceStrings.GetString(23518894));
        }
        if (length != this.blockSize) {
            throw new System.ArgumentException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(23518850), this.blockSize));
        }
        // The key stream depends only on the register, so encryption and decryption both run the
        // cipher forward.
        this.cipherState.TransformBlock(this.blockBuffer, 0, this.blockBuffer.Length, this.keyStream, 0);
        //XOR operation performed
        for (int x = 0; x < this.blockSize; x++) {
            output[(offsetOutput + x)] = (byte) (this.keyStream[x] ^ bu[offset + x]);
        }
        // Shifts the register left by one block and appends this block's ciphertext. With a
        // 16-byte register and an 8-byte block, bytes 8–15 move to 0–7 and the output fills 8–15.
        System.Buffer.BlockCopy(this.blockBuffer, this.blockSize, this.blockBuffer, 0, this.blockBuffer.Length - this.blockSize);
        System.Buffer.BlockCopy(output, offsetOutput, this.blockBuffer, this.blockBuffer.Length - this.blockSize, this.blockSize);
        return this.blockSize;
    }

    /// <summary>
    /// Decrypts one block with XOR and feeds the input back into the register.
    /// </summary>
    /// <param name="bu">The input buffer.</param>
    /// <param name="offset">The offset of the input.</param>
    /// <param name="length">The length in bytes.</param>
    /// <param name="output">The output buffer.</param>
    /// <param name="offsetOutput">The offset of the output.</param>
    /// <returns>Returns the resultant length in bytes.</returns>
    public override int DecryptBlock(byte[] bu, int offset, int length, byte[] output, int offsetOutput) {
        if ((bu.Length - offset) < this.blockSize) {
            throw new System.ArgumentException(ResourceStrings.GetString(23518921));
        }
        if ((output.Length - offsetOutput) < this.blockSize) {
            throw new System.ArgumentException(ResourceStrings.GetString(23518894));
        }
        if (length != this.blockSize) {
            throw new System.ArgumentException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(23518850), this.blockSize));
        }
        this.cipherState.TransformBlock(this.blockBuffer, 0, this.blockBuffer.Length, this.keyStream, 0);
        // The register takes the ciphertext before the XOR. Decryption in place (bu same as
        // output) therefore still feeds back the right bytes and stays in step with the encrypting
        // side.
        System.Buffer.BlockCopy(this.blockBuffer, this.blockSize, this.blockBuffer, 0, this.blockBuffer.Length - this.blockSize);
        System.Buffer.BlockCopy(bu, offset, this.blockBuffer, this.blockBuffer.Length - this.blockSize, this.blockSize);
        //XOR operation performed
        for (int x = 0; x < this.blockSize; x++) {
            output[(offsetOutput + x)] = (byte) (this.keyStream[x] ^ bu[offset + x]);
        }
        return this.blockSize;
    }
}
