using System;
using System.Text;

/// <summary>
/// Base class that represents a block patterns used for encryption and decryption
/// Input for encryption is of clear text, and output when decrypting is of clear text also
/// </summary>
internal abstract class PaddedBlockTransform : KeyedTransform
{
	/// <summary>
	/// Optional block transform used instead of the built in one
	/// </summary>
	private readonly BlockTransform blockTransform;

	/// <summary>
	/// Intialized padder to be used for bytes that do not fit in one or more blocks at the end of clear text buffer
	/// </summary>
	private readonly BlockPadder padder;

	/// <summary>
	/// Input block length in bytes
	/// </summary>
	private readonly Byte blockSize;

	/// <summary>
	/// Base class constructor, initializing with a key, block length, block transform and padder
	/// </summary>
	/// <param name="key">Key for encoding</param>
	/// <param name="inputBlockBitsLengthA">Block length in bytes</param>
	/// <param name="componentA">Optional block transform</param>
	/// <param name="padderA">Padder used to fill the end of the clear text buffers</param>
	protected PaddedBlockTransform(Byte[] key , Byte inputBlockBitsLengthA, BlockTransform componentA, BlockPadder padderA)
		: base(key)
	{
		blockSize = inputBlockBitsLengthA;
		blockTransform = componentA;
		padder = padderA;
		// Attached so the supplied block transform can work against this instance.
		if (blockTransform != null)
		{
			blockTransform.Attach(this);
		}
	}

	/// <summary>
	/// The size of a block of data read by the algorithm
	/// </summary>
	/// <returns>Input block length</returns>
	public override Byte GetAlgorithmId()
	{
		// The reported algorithm id is the block size.
		return ReadBlockSize();
	}

	/// <summary>
	/// The size of a block of data read by the algorithm in bytes
	/// </summary>
	/// <returns>Input block length</returns>
	public Byte ReadBlockSize()
	{
		return blockSize;
	}

	/// <summary>
	/// Encrypt the plain text buffer with the current algorithm and key
	/// </summary>
	/// <param name="clearText">Buffer of bytes to encrypt, the size should be a multiple of the block size if padder is not considered</param>
	/// <param name="offset">Offset index into the input buffer</param>
	/// <param name="length">Total number of bytes to be encrypted</param>
	/// <returns>Returns a byte array of encrypted bytes</returns>
	public override Byte[] Transform(Byte[] clearText, Int32 offset, Int32 length)
	{
		Int32 i, j;

		// A block size of 0 throws DivideByZeroException. Whole blocks need no padder; a partial
		// tail requires one.
		if ((length % blockSize) > 0 )
		{
			if (padder == null)
				throw new System.ArgumentException(ResourceStrings.GetString(23368955));
			// Pad count up to the next block: with blockSize 8 and length 13, 13 % 8 = 5, so i = 3
			// and length becomes 16.
			i = blockSize - (length % blockSize);
			clearText = padder.Pad(clearText, offset, length, i);
			length += i;
			// The padder returns a new buffer that starts at index 0, so the caller's offset no
			// longer applies.
			offset = 0;
		}

		Byte[] w2 = new Byte[length];

		j = 0;
		for (i=0; i<(length/blockSize); ++i)
			if (blockTransform == null)
				j += TransformBlock(clearText, offset + i*blockSize, blockSize, w2, i*blockSize);
			else
				j += blockTransform.EncryptBlock( clearText, offset + i*blockSize, blockSize, w2, i*blockSize);

		// Fails if the blocks reported fewer bytes than the output length, rather than returning
		// partial data.
		if (j < length)
			throw new System.InvalidOperationException(ResourceStrings.GetString(23503198));

		return w2;		
	}

	/// <summary>
	/// Decrypt the cipher text buffer with the current algorithm and key
	/// </summary>
	/// <param name="cipherText">Buffer of bytes to decrypt, the size should be a multiple of the block size or padding has to be set up</param>
	/// <returns>Returns a byte array of decrypted bytes</returns>
	public override Byte[] Encode(Byte[] cipherText)
	{
		// Processes the whole buffer; a null buffer throws.
		return Encode(cipherText, 0, cipherText.Length);
	}

	/// <summary>
	/// Decrypt the cipher text buffer with the current algorithm and key, from an offset and for a total number of bytes
	/// </summary>
	/// <param name="cipherText">Buffer of bytes to decrypt, the size should be a multiple of the block size or padding has to be set up</param>
	/// <param name="offset">Offset of the buffer to be decrypted</param>
	/// <param name="length">Total number of bytes to be decrypted</param>
	/// <returns>Returns a byte array of decrypted bytes</returns>	
	public override Byte[] Encode(Byte[] cipherText, Int32 offset, Int32 length)
	{
		Int32 i, j;

		if ((length % blockSize) > 0)
		{
			if (padder == null)
				throw new System.ArgumentException(ResourceStrings.GetString(23368955));
			// This padder overload decides the final length itself, so length is taken from the
			// returned buffer.
			cipherText = padder.Pad(blockSize, cipherText, offset, length);
			offset = 0;
			length = cipherText.Length;
		}
			
		Byte[] w2 = new Byte[length];

		j = 0;

		for (i = 0; i < (length/blockSize); ++i)
			if (blockTransform == null)
				j += TransformFinalBlock(cipherText, offset + i*blockSize, blockSize, w2, i*blockSize);
			else
				j += blockTransform.DecryptBlock(cipherText, offset + i*blockSize, blockSize, w2, i*blockSize);

		if (j < length)
			throw new System.InvalidOperationException(ResourceStrings.GetString(23503198));

		return w2;						
	}
}
