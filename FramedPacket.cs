using System.Globalization;
using System.IO;

/// <summary>
/// Base of every framed packet: a 4-byte length, then a 1-byte kind, then the fields of the
/// subclass.
/// </summary>
internal abstract class FramedPacket : BinaryCodec
{
    public abstract SftpPacketType GetKind();

    protected FramedPacket()
    {
    }

    protected override int GetInitialCapacity()
    {
        // 5 = 4-byte length prefix + 1-byte kind.
        return 5;
    }

    protected override void ReadFields()
    {
    }

    protected override void WriteFields()
    {
        Write((byte)GetKind());
    }

    protected override void WriteTo(BinaryBuffer buffer)
    {
        long start = buffer.Position;
        // Leaves room for the length and writes the body first, because the length is not known
        // until the body is written.
        buffer.Seek(4L, SeekOrigin.Current);
        base.WriteTo(buffer);
        long end = buffer.Position;
        // The length excludes its own 4 bytes, e.g. 1 kind byte plus 8 field bytes gives 9.
        long length = end - start - 4;
        buffer.Position = start;
        buffer.WriteUInt32((uint)length);
        // The position is restored to the end so that later writes follow the packet rather than
        // overwrite it.
        buffer.Position = end;
    }

    protected EntryMetadata ReadItem()
    {
        return EntryMetadata.ReadFrom(GetBuffer());
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(23515011), GetKind());
    }
}
