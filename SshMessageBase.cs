/*
 * Base for messages that start with a one-byte message number and can build themselves into a
 * framed packet. BuildPacket lays out four leading bytes it does not write, then a uint32 packet
 * length, a padding-length byte, the payload, and padding filled by CryptoFactory.FillRandomBytes.
 * Every subclass must carry a MessageType attribute.
 */
using System.IO;

internal abstract class SshMessageBase : BinaryCodec
{
    internal abstract void Accept(IMessageVisitor visitor);

    protected override int GetInitialCapacity()
    {
        return 1;
    }

    /// <summary>
    /// The message number from the class's MessageType attribute goes first; it is the 1 that
    /// GetInitialCapacity counts.
    /// </summary>
    protected override void WriteTo(BinaryBuffer buffer)
    {
        // GetCustomAttribute returns null when the attribute is absent, so a subclass without one
        // fails here with a null reference.
        MessageTypeAttribute type = (MessageTypeAttribute)System.Attribute.GetCustomAttribute(GetType(), typeof(MessageTypeAttribute));
        buffer.WriteByte(type.GetNumber());
        base.WriteTo(buffer);
    }

    internal byte[] BuildPacket(byte blockSize, BufferedStreamCodec codec)
    {
        BinaryBuffer buffer;
        int length = this.GetInitialCapacity();
        // An unknown size (-1), or a codec whose output size is not known ahead, takes the
        // growing-buffer path. Otherwise the exact total is allocated up front.
        if (length == -1 || codec != null)
        {
            buffer = new BinaryBuffer(64);
            // Payload starts at offset 9, after the four leading bytes and the five header bytes
            // that are filled in once the length is known.
            buffer.Seek(9L, SeekOrigin.Begin);
            if (codec != null)
            {
                BinaryBuffer payload = new BinaryBuffer((length == -1) ? 64 : length);
                this.WriteTo(payload);
                byte[] encoded = codec.Encode(payload.ToArray());
                buffer.Write(encoded, 0, encoded.Length);
            }
            else
            {
                this.WriteTo(buffer);
            }
            // Measured after encoding, so with a codec the header and padding cover the encoded
            // bytes.
            length = (int)buffer.Length - 9;
            int paddedLength = length + 4 + 1;
            byte paddingLength = SshMessageBase.ComputePaddingLength(blockSize, (long)paddedLength);
            byte[] padding = new byte[(int)paddingLength];
            CryptoFactory.FillRandomBytes(padding);
            buffer.Write(padding, 0, (int)paddingLength);
            uint packetLength = SshMessageBase.ComputePacketLength(length, paddingLength);
            buffer.Seek(4L, SeekOrigin.Begin);
            buffer.WriteUInt32(packetLength);
            buffer.WriteByte(paddingLength);
        }
        else
        {
            int paddedLength = length + 4 + 1;
            byte paddingLength = SshMessageBase.ComputePaddingLength(blockSize, (long)paddedLength);
            uint packetLength = SshMessageBase.ComputePacketLength(length, paddingLength);
            buffer = new BinaryBuffer(paddedLength + (int)paddingLength + 4);
            buffer.Seek(4L, SeekOrigin.Begin);
            buffer.WriteUInt32(packetLength);
            buffer.WriteByte(paddingLength);
            this.WriteTo(buffer);
            byte[] padding = new byte[(int)paddingLength];
            CryptoFactory.FillRandomBytes(padding);
            buffer.Write(padding, 0, (int)paddingLength);
        }
        return buffer.ToArray();
    }

    private static uint ComputePacketLength(int payloadLength, byte paddingLength)
    {
        return (uint)(payloadLength + (int)paddingLength + 1);
    }

    private static byte ComputePaddingLength(byte blockSize, long length)
    {
        // For a power-of-two block size this rounds header plus payload up to a multiple of
        // blockSize, and the check below then always adds one more block. With block 8 and payload
        // 12, the padded length 17 gives 7, then 15. That makes 17+15 = 32, with packet length
        // 12+15+1 = 28.
        byte paddingLength = (byte)(-length & (long)((ulong)(blockSize - 1)));
        if (paddingLength < blockSize)
        {
            paddingLength += blockSize;
        }
        return paddingLength;
    }
}
