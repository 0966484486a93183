/*
 * Name packet holding a list of entries, each a name paired with EntryMetadata. After the base
 * fields it is written as a uint32 count followed by the entries. For protocol versions 3 and
 * below each entry also carries a second string: ReadFields reads and drops it, and WriteFields
 * puts a zero uint32 in its place. Entries start as an empty array, so writing a fresh packet
 * writes a count of zero.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class NamedEntryListPacket : Message
{
    /// <summary>
    /// Holds the entry count last read by ReadFields. WriteFields ignores it and writes the current
    /// entries' length instead.
    /// </summary>
    private uint version;

    private Encoding encoding;

    private KeyValuePair<string, EntryMetadata>[] entries;

    public NamedEntryListPacket(uint protocolVersion, Encoding nameEncoding) : base(protocolVersion)
    {
        this.SetEntries(EmptyArray<KeyValuePair<string, EntryMetadata>>.Empty);
        this.SetEncoding(nameEncoding);
    }
    public override SftpPacketType GetKind()
    {
        return SftpPacketType.Name;
    }

    public uint GetVersion()
    {
        return this.version;
    }

    private void SetVersion(uint value)
    {
        this.version = value;
    }

    public Encoding GetEncoding()
    {
        return this.encoding;
    }

    private void SetEncoding(Encoding value)
    {
        this.encoding = value;
    }

    public KeyValuePair<string, EntryMetadata>[] GetEntries()
    {
        return this.entries;
    }

    public void SetEntries(KeyValuePair<string, EntryMetadata>[] value)
    {
        this.entries = value;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        this.SetVersion(this.ReadUInt32());
        List<KeyValuePair<string, EntryMetadata>> readEntries = new List<KeyValuePair<string, EntryMetadata>>();
        // The uint32 count is widened to long, so counts above int.MaxValue still compare
        // correctly.
        for (long i = 0; i < (long)((ulong)this.GetVersion()); i++)
        {
            string key = this.ReadString(this.GetEncoding());
            if (HasLongName(this.GetProtocolVersion()))
            {
                this.ReadString(this.GetEncoding());
            }
            readEntries.Add(new KeyValuePair<string, EntryMetadata>(key, this.ReadItem()));
        }
        this.SetEntries(readEntries.ToArray());
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        this.Write((uint)this.GetEntries().Length);
        for (int i = 0; i < this.GetEntries().Length; i++)
        {
            KeyValuePair<string, EntryMetadata> keyValuePair = this.GetEntries()[i];
            this.Write(keyValuePair.Key, this.GetEncoding());
            if (HasLongName(this.GetProtocolVersion()))
            {
                this.Write(0u);
            }
            this.Write(keyValuePair.Value.ToBytes());
        }
    }

    private static bool HasLongName(uint protocolVersion)
    {
        // Version 3 gives true and version 4 gives false.
        return protocolVersion <= 3u;
    }
}
