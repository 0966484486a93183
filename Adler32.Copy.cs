using System;

/// <summary>
/// Adler32-like checksum based library code
/// </summary>
internal sealed class Adler32
{
    /// <summary>
    /// Largest prime below 65536; both running sums are reduced by it.
    /// </summary>
    private static readonly uint Modulus = 65521;
    /// <summary>
    /// Largest byte count per block for which s2 cannot overflow a uint before the modulo, even
    /// when every byte is 255.
    /// </summary>
    private static readonly int BlockSize = 5552;

    /// <summary>
    /// Update the current checksum value based on a buffer of bytes and length
    /// </summary>
    /// <param name="checksum">Current Adler-32-like checksum value</param>
    /// <param name="buffer">Byte array to be processed</param>
    /// <param name="offset">Position offset on input array</param>
    /// <param name="length">Number of positions to be processed</param>
    /// <returns>Updated adler 32 like checksum</returns>
    public static uint Update(uint checksum, byte[] buffer, int offset, int length)
    {
        // A null buffer returns the initial value 1, whatever checksum was passed in.
        if (buffer == null)
            return 1;

        uint s1 = checksum & 0xFFFF;
        uint s2 = (checksum >> 16) & 0xFFFF;

        while (length > 0)
        {
            int k = length < BlockSize ? length : BlockSize;

            for (length -= k; k >= 16; k -= 16)
            {
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
                s1 += buffer[offset++]; s2 += s1;
            }

            // Takes the 0 to 15 bytes left over after the 16-byte passes.
            if (k != 0) do { s1 += buffer[offset++]; s2 += s1; } while (--k != 0);
            s1 %= Modulus;
            s2 %= Modulus;
        }

        // Example: checksum 1 (s1=1, s2=0) over the single byte 97 gives s1=98 and s2=98, returned
        // as 0x00620062.
        return (s2 << 16) | s1;
    } //Update

} //Adler32
