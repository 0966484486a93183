using System;
using System.IO;
using System.Text;

/// <summary>
/// Memory stream that reads and writes the wire forms of BinaryCodec: big-endian integers, and
/// strings and blobs each behind a 4-byte length.
/// </summary>
internal sealed class BinaryBuffer : MemoryStream
{
    public BinaryBuffer(int capacity)
        : base(capacity)
    {
    }

    public BinaryBuffer(byte[] data)
        : base(data)
    {
    }

    public BinaryBuffer(byte[] data, int offset, int count)
        : base(data, offset, count)
    {
    }

    private byte[] ReadExactly(int count)
    {
        byte[] data = new byte[count];
        if (Read(data, 0, count) < count)
        {
            throw new EndOfStreamException();
        }
        return data;
    }

    public uint ReadUInt32()
    {
        return ByteOrderConverter.ReadUInt32BigEndian(ReadExactly(4));
    }

    public ulong ReadUInt64()
    {
        return ByteOrderConverter.ReadUInt64BigEndian(ReadExactly(8));
    }

    /// <summary>
    /// A 4-byte length, then that many bytes.
    /// </summary>
    public byte[] ReadBinary()
    {
        return ReadExactly((int)ReadUInt32());
    }

    public string ReadString(Encoding encoding)
    {
        byte[] data = ReadBinary();
        return encoding.GetString(data, 0, data.Length);
    }

    /// <summary>
    /// Writes the bytes as they are, with no length in front.
    /// </summary>
    public void WriteBytes(byte[] data)
    {
        Write(data, 0, data.Length);
    }

    public void WriteUInt32(uint value)
    {
        WriteBytes(ByteOrderConverter.GetBytesUInt32BigEndian(value));
    }

    public void WriteUInt64(ulong value)
    {
        WriteUInt32((uint)(value >> 32));
        WriteUInt32((uint)value);
    }

    public void WriteBinary(byte[] data)
    {
        WriteBinary(data, 0, data.Length);
    }

    public void WriteBinary(byte[] data, int offset, int count)
    {
        WriteUInt32((uint)count);
        Write(data, offset, count);
    }

    public void WriteString(string text, Encoding encoding)
    {
        WriteBinary(encoding.GetBytes(text));
    }

    /// <summary>
    /// A multiple precision integer: its big-endian two's complement bytes behind a 4-byte length.
    /// </summary>
    public void WriteMpint(ByteBuffer value)
    {
        WriteBinary(value.ToByteArray());
    }
}
