/*
 * Computes a CRC-32 incrementally: the constructor fixes the polynomial and bit order and fills a
 * 256-entry table. Update, UpdateByte, UpdateByteRepeated and ComputeHashAndCopy then fold bytes
 * into the shared register, and GetCrc returns its complement. The register starts at all ones and
 * is not cleared between calls, so successive calls extend one checksum until Reset is called.
 * AdvanceBy joins the current checksum with the checksum of a following block through GF(2) matrix
 * powers.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

//! CRC-32 checksum over streams and byte blocks, with optional bit-reversed table
[Guid("ebc25cf6-9120-4283-b972-0e5520d0000C")]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.AutoDispatch)]
internal sealed class Crc32
{
    private uint m_uiPolynomial;
    /// <summary>
    /// Counts only bytes passed through Update; the single-byte methods leave it unchanged, and
    /// ComputeHashAndCopy sets it back to zero before reading.
    /// </summary>
    private long m_lTotalBytes;
    /// <summary>
    /// When set, the table is stored mirrored and every update shifts left, taking the table index
    /// from the register's top byte.
    /// </summary>
    private bool m_bReverseBits;
    private uint[] m_arrTable;
    private uint m_uiRegister = 0xFFFFFFFF;

    public Crc32() : this(false)
    {
    }

    /// <summary>
    /// The unchecked cast is needed because 0xEDB88320, the reflected standard CRC-32 polynomial,
    /// does not fit in int.
    /// </summary>
    public Crc32(bool bReverseBits) : this(unchecked((int)0xEDB88320), bReverseBits)
    {
    }

    public Crc32(int iPolynomial, bool bReverseBits)
    {
        m_bReverseBits = bReverseBits;
        m_uiPolynomial = (uint)iPolynomial;
        BuildTable();
    }

    //! Number of bytes processed so far
    public long GetTotalBytes()
    {
        return m_lTotalBytes;
    }

    //! Current checksum value
    public int GetCrc()
    {
        return ~(int)m_uiRegister;
    }

    //! Computes the checksum of the whole stream
    public int ComputeHash(Stream input)
    {
        return ComputeHashAndCopy(input, null);
    }

    //! Computes the checksum of the whole stream, copying the data to the output stream if given
    public int ComputeHashAndCopy(Stream input, Stream output)
    {
        if (input == null)
        {
            throw new Exception(ResourceStrings.GetString(23366751));
        }

        // Reads in 8192-byte blocks, and each block is copied to output before it is added; the
        // final Read of 0 bytes writes nothing and ends the loop.
        byte[] arBuffer = new byte[8192];
        int iBlockSize = 8192;
        m_lTotalBytes = 0;

        int iCount = input.Read(arBuffer, 0, iBlockSize);
        if (output != null)
        {
            output.Write(arBuffer, 0, iCount);
        }

        while (iCount > 0)
        {
            Update(arBuffer, 0, iCount);
            iCount = input.Read(arBuffer, 0, iBlockSize);
            if (output != null)
            {
                output.Write(arBuffer, 0, iCount);
            }
        }

        return ~(int)m_uiRegister;
    }

    public int UpdateCrc(int iCrc, byte value)
    {
        // Works on the caller's value rather than the register, always uses the right-shifting
        // step whatever the bit order, and applies no complement.
        return ComputeTableStep((uint)iCrc, value);
    }

    internal int ComputeTableStep(uint uiCrc, byte value)
    {
        return (int)(m_arrTable[(uiCrc ^ value) & 0xFF] ^ (uiCrc >> 8));
    }

    //! Adds a block of bytes to the checksum
    public void Update(byte[] arBlock, int iOffset, int iCount)
    {
        if (arBlock == null)
        {
            throw new Exception(ResourceStrings.GetString(23366694));
        }

        // iOffset + iCount must stay inside arBlock or indexing throws; an iCount of zero adds
        // nothing.
        for (int i = 0; i < iCount; i++)
        {
            byte value = arBlock[iOffset + i];
            if (m_bReverseBits)
            {
                uint uiIndex = (m_uiRegister >> 24) ^ value;
                m_uiRegister = (m_uiRegister << 8) ^ m_arrTable[uiIndex];
            }
            else
            {
                uint uiIndex = (m_uiRegister & 0xFF) ^ value;
                m_uiRegister = (m_uiRegister >> 8) ^ m_arrTable[uiIndex];
            }
        }
        m_lTotalBytes += iCount;
    }

    //! Adds a single byte to the checksum
    public void UpdateByte(byte value)
    {
        if (m_bReverseBits)
        {
            uint uiIndex = (m_uiRegister >> 24) ^ value;
            m_uiRegister = (m_uiRegister << 8) ^ m_arrTable[uiIndex];
            return;
        }

        uint uiLowIndex = (m_uiRegister & 0xFF) ^ value;
        m_uiRegister = (m_uiRegister >> 8) ^ m_arrTable[uiLowIndex];
    }

    //! Adds the same byte a number of times to the checksum
    public void UpdateByteRepeated(byte value, int iRepeat)
    {
        while (iRepeat-- > 0)
        {
            if (m_bReverseBits)
            {
                uint uiIndex = (m_uiRegister >> 24) ^ value;
                m_uiRegister = (m_uiRegister << 8) ^ m_arrTable[uiIndex];
            }
            else
            {
                uint uiIndex = (m_uiRegister & 0xFF) ^ value;
                m_uiRegister = (m_uiRegister >> 8) ^ m_arrTable[uiIndex];
            }
        }
    }

    //! Mirrors the bit order of a 32 bit value
    private static uint ReverseBits(uint data)
    {
        uint uiResult = data;
        // Swaps neighbouring bits, then bit pairs, then nibbles, then reverses the four bytes; for
        // example, 0x00000001 becomes 0x80000000.
        uiResult = (uiResult & 0x55555555) << 1 | (uiResult >> 1) & 0x55555555;
        uiResult = (uiResult & 0x33333333) << 2 | (uiResult >> 2) & 0x33333333;
        uiResult = (uiResult & 0x0F0F0F0F) << 4 | (uiResult >> 4) & 0x0F0F0F0F;
        uiResult = (uiResult << 24) | ((uiResult & 0xFF00) << 8) | ((uiResult >> 8) & 0xFF00) | (uiResult >> 24);
        return uiResult;
    }

    //! Mirrors the bit order of a byte
    private static byte ReverseBits(byte data)
    {
        int iSpread = data * 0x20202;
        uint uiMask = 0x01044010;
        uint uiLow = (uint)iSpread & uiMask;
        uint uiHigh = (uint)(iSpread << 2) & (uiMask << 1);
        return (byte)((0x01001001 * (uiLow + uiHigh)) >> 24);
    }

    //! Fills the lookup table for the configured polynomial
    private void BuildTable()
    {
        m_arrTable = new uint[256];
        byte index = 0;
        // The byte index wraps from 255 back to 0, so the do-while runs exactly 256 times and
        // fills every slot.
        do
        {
            uint uiEntry = index;
            for (byte bit = 8; bit > 0; bit--)
            {
                if ((uiEntry & 1) == 1)
                {
                    uiEntry = (uiEntry >> 1) ^ m_uiPolynomial;
                }
                else
                {
                    uiEntry >>= 1;
                }
            }

            if (m_bReverseBits)
            {
                // Mirroring both the slot and the value lets the left-shifting update use the
                // register's top byte as the index.
                m_arrTable[ReverseBits(index)] = ReverseBits(uiEntry);
            }
            else
            {
                m_arrTable[index] = uiEntry;
            }
            index++;
        } while (index != 0);
    }

    /// <summary>
    /// Multiplies a 32x32 GF(2) matrix, stored one column per element, by a vector: it XORs the
    /// columns of the set bits and stops when none remain, so 0b101 gives arrMatrix[0] ^
    /// arrMatrix[2].
    /// </summary>
    private uint MatrixTimes(uint[] arrMatrix, uint uiVector)
    {
        uint uiSum = 0;
        int i = 0;
        while (uiVector != 0)
        {
            if ((uiVector & 1) == 1)
            {
                uiSum ^= arrMatrix[i];
            }
            uiVector >>= 1;
            i++;
        }
        return uiSum;
    }

    /// <summary>
    /// Fills arrSquare with arrMatrix times itself, one column per pass; it must be a different
    /// array from arrMatrix.
    /// </summary>
    private void MatrixSquare(uint[] arrSquare, uint[] arrMatrix)
    {
        for (int i = 0; i < 32; i++)
        {
            arrSquare[i] = MatrixTimes(arrMatrix, arrMatrix[i]);
        }
    }

    //! Combines the current checksum with the checksum of a following block of the given length
    public void AdvanceBy(int iCrc, int iLength)
    {
        uint[] arrEven = new uint[32];
        uint[] arrOdd = new uint[32];

        // A zero-length following block changes nothing, so iCrc is ignored and the register is
        // kept.
        if (iLength == 0)
        {
            return;
        }

        uint uiCurrent = ~m_uiRegister;
        uint uiOther = (uint)iCrc;

        // arrOdd becomes the operator for one zero bit: column 0 is the polynomial and column i is
        // 1 shifted left by i-1. The two squarings below then give the operators for two and four
        // zero bits.
        arrOdd[0] = m_uiPolynomial;
        uint uiRow = 1;
        for (int i = 1; i < 32; i++)
        {
            arrOdd[i] = uiRow;
            uiRow <<= 1;
        }

        MatrixSquare(arrEven, arrOdd);
        MatrixSquare(arrOdd, arrEven);

        uint uiLength = (uint)iLength;
        // Each pass squares to the next power-of-two byte count and applies it when that length
        // bit is set; for iLength 3, the one-byte and then the two-byte operators are applied,
        // three zero bytes in total.
        do
        {
            MatrixSquare(arrEven, arrOdd);
            if ((uiLength & 1) == 1)
            {
                uiCurrent = MatrixTimes(arrEven, uiCurrent);
            }
            uiLength >>= 1;

            if (uiLength == 0)
            {
                break;
            }

            MatrixSquare(arrOdd, arrEven);
            if ((uiLength & 1) == 1)
            {
                uiCurrent = MatrixTimes(arrOdd, uiCurrent);
            }
            uiLength >>= 1;
        } while (uiLength != 0);

        // The shifted current checksum XOR the other block's checksum is the joined value; it is
        // stored complemented so that GetCrc returns it.
        uiCurrent ^= uiOther;
        m_uiRegister = ~uiCurrent;
    }

    //! Restarts the checksum computation
    public void Reset()
    {
        m_uiRegister = uint.MaxValue;
    }
}
