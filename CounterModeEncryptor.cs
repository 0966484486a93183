/*
 * Counter-mode block transform: each call encrypts the current counter block into a keystream,
 * XORs exactly one block of input with it, then increments the counter. Because XOR with the same
 * keystream undoes itself, DecryptBlock does the same work as EncryptBlock. The two ends stay in
 * step only if they process blocks in the same order.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

internal sealed class CounterModeEncryptor : BlockTransform {
	private readonly byte[] keyStream;

	public CounterModeEncryptor(byte[] counter) : base(counter) {
		keyStream = new byte[counter.Length];
	}

	public override int EncryptBlock(byte[] input, int inputOffset, int count, byte[] output, int outputOffset) {
		// Both buffers need at least one full block after their offsets.
		if (input.Length - inputOffset < this.blockSize) {
			throw new ArgumentException(ResourceStrings.GetString(23518921));
		}
		if (output.Length - outputOffset < this.blockSize) {
			throw new ArgumentException(ResourceStrings.GetString(23518894));
		}
		// Only exactly one block is accepted per call, since the counter moves by one each time.
		if (count != this.blockSize) {
			throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(23518850), this.blockSize));
		}
		// The cipher only ever sees the counter block, never the data, so encryption and
		// decryption both run the cipher forward.
		this.cipherState.TransformBlock(this.blockBuffer, 0, this.blockBuffer.Length, keyStream, 0);
		int index;
		for (index = 0; index < this.blockSize; index++) {
			output[outputOffset + index] = (byte)(keyStream[index] ^ input[inputOffset + index]);
		}

		// This is a big-endian increment with carry: the last byte is bumped, and the loop
		// continues leftward only when that byte wraps to zero. For example, ...00 FF becomes
		// ...01 00, and an all-FF counter wraps to all zeros.
		for (int position = this.blockBuffer.Length - 1; position >= 0; position--) {
			if (++this.blockBuffer[position] != 0)
				break;
		}

		return this.blockSize;
	}

	/// <summary>
	/// This mirrors EncryptBlock step for step, because XOR with the same keystream restores the
	/// plaintext.
	/// </summary>
	public override int DecryptBlock(byte[] input, int inputOffset, int count, byte[] output, int outputOffset) {
		if (input.Length - inputOffset < this.blockSize) {
			throw new ArgumentException(ResourceStrings.GetString(23518921));
		}
		if (output.Length - outputOffset < this.blockSize) {
			throw new ArgumentException(ResourceStrings.GetString(23518894));
		}
		if (count != this.blockSize) {
			throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(23518850), this.blockSize));
		}
		this.cipherState.TransformBlock(this.blockBuffer, 0, this.blockBuffer.Length, keyStream, 0);
		int index;
		for (index = 0; index < this.blockSize; index++) {
			output[outputOffset + index] = (byte)(keyStream[index] ^ input[inputOffset + index]);
		}
		for (int position = this.blockBuffer.Length - 1; position >= 0; position--) {
			if (++this.blockBuffer[position] != 0)
				break;
		}
		return this.blockSize;
	}
}
