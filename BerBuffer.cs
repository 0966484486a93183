/*
 * Builds and parses ASN.1 BER byte sequences in one growable byte list. The writers append tag,
 * length and value triples for BOOLEAN, INTEGER, OCTET STRING, NULL and OBJECT IDENTIFIER values.
 * WrapAsSequence then puts a SEQUENCE header in front of everything written so far to give the
 * final bytes. The reading constructor consumes the outer tag and length. ReadInteger and
 * ReadBigInteger then walk the elements in order through one shared read position, and IsAtEnd
 * compares that position with the end of the outer content.
 */
using System;
using System.Collections.Generic;

internal sealed class BerBuffer
{
    private readonly List<byte> mContent;
    /// <summary>
    /// Read cursor into mContent. Only DecodeTag and DecodeBytes move it forward, so every read
    /// method advances it past what it consumed.
    /// </summary>
    private int mPosition;
    /// <summary>
    /// Index just past the outer element's content, set once by the reading constructor.
    /// </summary>
    private readonly int mEndContent;
    public BerBuffer()
    {
        mContent = new List<byte>();
    }
    public BerBuffer(byte[] content)
    {
        mContent = new List<byte>(content);
        // The outer tag byte is skipped without checking its value; the length that follows fixes
        // where reading stops. For 30 03 02 01 05 the position is 2 after the header and
        // mEndContent is 5.
        DecodeTag();
        int length = DecodeLength();
        mEndContent = mPosition + length;
    }
    public bool IsAtEnd()
    {
        return mPosition >= mEndContent;
    }
    public byte[] WrapAsSequence()
    {
        // This changes the buffer itself: the header is inserted in front of the existing content,
        // so a second call wraps it again. Three content bytes become 30 03 followed by those
        // bytes.
        var mSeq = EncodeLength(mContent.Count);
        mContent.InsertRange(0, mSeq);
        mContent.Insert(0, (byte)0x30);

        return mContent.ToArray();
    }
    public int ReadInteger()
    {
        if (DecodeTag() != 0x02) throw new InvalidOperationException(ResourceStrings.GetString(23509252));

        var intDataLength = DecodeLength();
        var data = DecodeBytes(intDataLength);

        if (intDataLength > 4)
            throw new InvalidOperationException(ResourceStrings.GetString(23508690));
        int result = 0;
        // The content bytes are combined big-endian, most significant first. For bytes 01 00 the
        // length is 2, the shift starts at 8 and the result is 256.
        int actualShift = (intDataLength - 1) * 8;
        for (int i = 0; i < intDataLength; i++)
        {
            result |= data[i] << (actualShift);
            actualShift -= 8;
        }
        return result;
    }
    /// <summary>
    /// Reads an INTEGER of any length as a big integer.
    /// </summary>
    public ByteBuffer ReadBigInteger()
    {
        if (DecodeTag() != 0x02) throw new InvalidOperationException(ResourceStrings.GetString(23509252));
        // Returns the INTEGER content bytes as they stand, with no limit on their count.
        return new ByteBuffer(DecodeBytes(DecodeLength()));
    }

    public void Write(bool value)
    {
        // BOOLEAN is tag 0x01 and length 1, then 0x01 for true or 0x00 for false.
        mContent.Add(0x01);
        mContent.Add(0x01);
        mContent.Add((byte)(value ? 0x01 : 0x00));
    }
    public void Write(uint value)
    {
        // The value goes under INTEGER tag 0x02 as the big-endian bytes returned by
        // ByteOrderConverter, with its length taken from that array.
        var data = ByteOrderConverter.GetBytesUInt32BigEndian(value);
        mContent.Add(0x02);
        var seq = EncodeLength(data.Length);
        AddBytes(seq); 
        AddBytes(data);
    }
    public void Write(byte[] value)
    {
        mContent.Add(0x04);
        var seq = EncodeLength(value.Length);
        AddBytes(seq);
        AddBytes(value);
    }
    public void Write(UInt64Tuple value)
    {
        int i;
        ulong subId;
        ulong[] ids = new ulong[value.GetValues().Length - 1];
        // The first two arcs are merged into one subidentifier as first*40+second, so 1.3.6
        // becomes 43 and 6 and the array is one element shorter than the input. BlockCopy offsets
        // count bytes, so 16 skips the first two source arcs and 8 starts writing at index 1.
        ids[0] = (value.GetValues()[0] * 40) + value.GetValues()[1];

        // add the rest unchanged
        Buffer.BlockCopy(value.GetValues(), 16, ids, 8, (value.GetValues().Length - 2) * 8);
        List<byte> data = new List<byte>();
        foreach (var id in ids)
        {
            subId = id;
            var bytes = new byte[8];
            // Each subidentifier is filled backwards from the end of an 8-byte scratch array, and
            // j ends one slot before the first byte used. For 840 (6*128+72), bytes[7] is 0x48 and
            // bytes[6] is 0x86, so 86 48 is appended; 0 gives the single byte 00.
            int j = bytes.Length - 1;
            byte octet = (byte)(subId & 0x7f);

            /* Subidentifiers are encoded 7 bits at a time. The high order bit of the last octet for each one is clear; the high order bit of all preceding subidentifier octets are set */
            do
            {
                bytes[j] = octet;
                if (j < (bytes.Length - 1))
                    bytes[j] |= (byte)(0x80);
                subId = subId >> 7;
                octet = (byte)(subId & 0x7f);
                j--;
            } while (subId > 0);
            for (i = j + 1; i < bytes.Length; i++)
                data.Add(bytes[i]);
        }
        // OBJECT IDENTIFIER tag 0x06, then the length of the packed subidentifier bytes.
        mContent.Add(0x06);
        var sizeBytes = EncodeLength(data.Count);
        AddBytes(sizeBytes);
        AddBytes(data);
    }
    public void WriteNull()
    {
        // NULL is tag 0x05 with zero length and no content.
        mContent.Add(0x05);
        mContent.Add(0x00);
    }
    public void Write(BerBuffer value)
    {
        // WrapAsSequence changes value itself, so the nested buffer keeps the SEQUENCE header
        // afterwards.
        byte[] seq = value.WrapAsSequence();
        mContent.AddRange(seq);
    }
    private static IEnumerable<byte> EncodeLength(int lenght)
    {
        // Lengths 0 to 127 use the one-byte short form. Longer lengths use the long form: a count
        // byte with the high bit set, then the length big-endian. 300 needs two bytes and gives 82
        // 01 2C.
        if (lenght > 0x7f)
        {
            int blockSize = 1;
            int x = lenght;
            while ((x = x >> 8) != 0)
                blockSize++;

            var seq = new byte[blockSize + 1];
            seq[0] = (byte)(blockSize | 0x80);
            int actualShift = (blockSize - 1) * 8;
            
            for (int i = 1; actualShift >= 0; i++)
            {
                seq[i] = (byte)(lenght >> actualShift);
                actualShift -= 8;
            }
            return seq;
        }
        return new[] { (byte)lenght };
    }

    private int DecodeLength()
    {
        // The first length byte is read through DecodeTag, which is simply a bounds-checked
        // single-byte read.
        var start = DecodeTag();
        // 0x80 marks the BER indefinite-length form, which is not handled here.
        if (start == 0x80)  throw new NotSupportedException(ResourceStrings.GetString(23508655));
        int length;
        if (start > 0x7f)
        {
            int size = (start & 0x7f);
            // More than 4 length bytes cannot fit in an int. With exactly 4 bytes, a first byte of
            // 0x80 or above makes the result negative, and the check below rejects that.
            if (size > 4) throw new InvalidOperationException(string.Format(ResourceStrings.GetString(23508604), size));

            length = 0;
            for (int i = 0; i < size; ++i)
            {
                var next = DecodeTag();
                length = (length << 8) + next;
            }
            if (length < 0)   throw new InvalidOperationException(ResourceStrings.GetString(23508529));
        }
        else
        {
            length = start;
        }
        return length;
    }

    private byte DecodeTag()
    {
        // Reading past the stored bytes throws rather than returning a value.
        if (mPosition >= mContent.Count)
        {
            throw new InvalidOperationException(ResourceStrings.GetString(23508484));
        }
        return mContent[mPosition++];
    }

    private byte[] DecodeBytes(int count)
    {
        if (mPosition + count > mContent.Count)
        {
            throw new InvalidOperationException(ResourceStrings.GetString(23508484));
        }
        var result = new byte[count];
        mContent.CopyTo(mPosition, result, 0, count);
        mPosition += count;
        return result;
    }

    private void AddBytes(IEnumerable<byte> data)
    {
        mContent.AddRange(data);
    }
}
