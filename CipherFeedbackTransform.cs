/*
 * Runs a cipher feedback mode: each call passes the register held in workingBuffer through the
 * engine to get a keystream, XORs its first blockSize bytes with one input block, then shifts the
 * register left by blockSize and appends a block. ProcessBlock appends the bytes it writes out,
 * while ProcessFinalBlock appends the bytes it was given. Calls must run in order on one instance,
 * since each depends on the register left by the previous call.
 */
using System;
using System.Globalization;

internal sealed class CipherFeedbackTransform : CipherTransform
{
    /// <summary>
    /// Same length as the IV, but only the first blockSize bytes are used.
    /// </summary>
    private readonly byte[] keyStream;

    public CipherFeedbackTransform(byte[] initializationVector) : base(initializationVector)
    {
        keyStream = new byte[initializationVector.Length];
    }

    public override int ProcessBlock(byte[] input, int inputOffset, int count, byte[] output, int outputOffset)
    {
        ValidateArguments(input, inputOffset, count, output, outputOffset);

        engine.ProcessBlock(workingBuffer, 0, workingBuffer.Length, keyStream, 0);
        for (int index = 0; index < blockSize; index++)
        {
            output[outputOffset + index] = (byte)(keyStream[index] ^ input[inputOffset + index]);
        }

        // With a 16-byte register and blockSize 8, bytes 8–15 move to 0–7, and the new output
        // fills 8–15.
        Buffer.BlockCopy(workingBuffer, blockSize, workingBuffer, 0, workingBuffer.Length - blockSize);
        Buffer.BlockCopy(output, outputOffset, workingBuffer, workingBuffer.Length - blockSize, blockSize);
        return blockSize;
    }

    public override int ProcessFinalBlock(byte[] input, int inputOffset, int count, byte[] output, int outputOffset)
    {
        ValidateArguments(input, inputOffset, count, output, outputOffset);

        engine.ProcessBlock(workingBuffer, 0, workingBuffer.Length, keyStream, 0);
        Buffer.BlockCopy(workingBuffer, blockSize, workingBuffer, 0, workingBuffer.Length - blockSize);
        Buffer.BlockCopy(input, inputOffset, workingBuffer, workingBuffer.Length - blockSize, blockSize);

        for (int index = 0; index < blockSize; index++)
        {
            output[outputOffset + index] = (byte)(keyStream[index] ^ input[inputOffset + index]);
        }
        return blockSize;
    }

    private void ValidateArguments(byte[] input, int inputOffset, int count, byte[] output, int outputOffset)
    {
        // All three checks use blockSize, so each call handles exactly one block.
        if (input.Length - inputOffset < blockSize)
        {
            throw new ArgumentException(ResourceStrings.GetString(2078480368));
        }
        if (output.Length - outputOffset < blockSize)
        {
            throw new ArgumentException(ResourceStrings.GetString(2078480341));
        }
        if (count != blockSize)
        {
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(2078480185), new object[] { blockSize }));
        }
    }
}
