using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Base class for a Serializer object, responsible for serialize/deserialize data structures over arrays of bytes
/// Sender is responsible to call Serialize() while receiver will do the same on Deserialize()
/// Intended to be a one time usage class
/// </summary>
abstract class BinaryCodec
{
    #region Definitions
    BinaryBuffer moBuffer;
    #endregion

    #region Abstract definitions for Serialize and Deserialize
    /// <summary>
    /// Abstract method that the child object must implement and where custom information
    /// is deserialized into individual fields in our object.  This should use auxiliary
    /// methods like ReadString, ReadByte, ReadUInt32, etc, to read 
    /// data from the encapsulated buffer object much like a typical .Net Stream object works.
    /// After calling these method, the internal pointer is moved to the next position.
    /// </summary>
    protected abstract void ReadFields();

    /// <summary>
    /// Abstract method that the child object must implement and where custom information
    /// is serialized from individual fields in our child object.  This should use auxiliary
    /// methods like Write, WriteBlob, etc, to store
    /// data on the encapsulated buffer object just like a typical .Net Stream object works.
    /// After calling these method, the internal pointer is moved to the next position.
    /// </summary>
    protected abstract void WriteFields();

    #endregion

    #region Constructors
    /// <summary>
    /// Default constructor
    /// </summary>
    protected BinaryCodec()
    {
    }
    #endregion

    #region Helper static members
    /// <summary>
    /// Static ASCII encoding
    /// </summary>
    internal static readonly Encoding Ascii = Encoding.ASCII;

    /// <summary>
    /// Static UTF-8 encoding
    /// </summary>
    internal static readonly Encoding Utf8 = Encoding.UTF8;
    #endregion

    #region Public methods
    /// <summary>
    /// Return the internal buffer object currently used to read or write.
    /// </summary>
    protected BinaryBuffer GetBuffer()
    {
        return moBuffer;
    }

    /// <summary>
    /// Return a TRUE/FALSE depending if our internal pointer has reached the end of the buffer based on the available
    /// data. This method should be used by the child class to detect the end of data if it's reading or writting
    /// into our serialize/deserialize operation.
    /// </summary>
    /// <returns>
    /// TRUE if we reach the end of the internal buffer object
    /// </returns>
    protected bool IsAtEnd()
    {
        return (moBuffer.Position >= moBuffer.Length);
    }

    /// <summary>
    /// Virtual method that can expanded by a child object to improve performance when calling the Serialize method.
    /// It is expected that this method will return a reasonable initial size for the internal buffer object
    /// so the child object can write into it.
    /// <returns>
    /// Initial size of the buffer.  If the underlying object does not expect a specific size
    /// it can return -1, in which case 64 bytes are used.
    /// </returns>
    /// </summary>
    protected virtual int GetInitialCapacity()
    {
        return 0;
    }

    /// <summary>
    /// Trigger a serialization process from custom fields set by the child object into a new
    /// internal buffer and return a copy of the serialized data.
    /// </summary>
    public byte[] Serialize()
    {
        int iSizeProposal = GetInitialCapacity();
        // Only -1 is mapped to 64 bytes. Any other value, including the 0 the base
        // GetInitialCapacity returns, is passed to BinaryBuffer as the starting size.
        BinaryBuffer oWorkStream = new BinaryBuffer(iSizeProposal == -1 ? 64 : iSizeProposal);
        // WriteTo is virtual, and an override must still call the base, because that call points
        // the Write helpers at oWorkStream.
        WriteTo(oWorkStream);
        // oWorkStream is still referenced by moBuffer after this call, so the instance keeps the
        // last buffer it wrote.
        return oWorkStream.ToArray();
    }
    #endregion

    #region Virtual methos
    /// <summary>
    /// Virtual method that serializes the object's fields into the given abhSerializeStream object.
    /// This method is intended to be overloaded by a child class and call the standard routines 
    /// to serialize its own fields.  These routines must be called in the SAME ORDER as
    /// we expect to read the bytes when calling Deserialize().
    /// <param name="abhSerializeStream">Buffer object where we will serialize object's information into</param>
    /// </summary>
    protected virtual void WriteTo(BinaryBuffer abhSerializeStream)
    {
        // The buffer has to be set before WriteFields runs, because every Write helper goes
        // through moBuffer.
        moBuffer = abhSerializeStream;
        WriteFields();
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Restore custom object's fields from the given byte array. Child classes should always respect
    /// the order into which serialization occurs.
    /// <param name="abhUnSerializeBuffer">Byte array we will deserialize into our object properties</param>
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// Thrown if the given buffer is null.
    /// </exception>
    public void Deserialize(byte[] abhUnSerializeBuffer)
    {
        if (abhUnSerializeBuffer == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(23508278));
        }
        // The whole array is used, starting at offset 0.
        LoadFrom(abhUnSerializeBuffer, 0, abhUnSerializeBuffer.Length);
    }

    /// <summary>
    /// Restore custom object's fields from the given part of a byte array. Child classes should always respect
    /// the order into which serialization occurs.
    /// <param name="abhUnSerializeBuffer">Byte array we will deserialize into our object properties</param>
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// Thrown if the given buffer is null.
    /// </exception>
    public void Deserialize(byte[] abhUnSerializeBuffer, int aiStartOffset, int aiUnSerializeLength)
    {
        if (abhUnSerializeBuffer == null)
        {
            // Only null is rejected here. Offset and length are passed on unchecked to the new
            // buffer.
            throw new ArgumentNullException(ResourceStrings.GetString(23508283));
        }
        LoadFrom(abhUnSerializeBuffer, aiStartOffset, aiUnSerializeLength);
    }
        #endregion
    #region Private methods
    private void LoadFrom(byte[] abhUnSerializeBuffer, int aiStartOffset, int aiUnSerializeLength)
    {
        // A new buffer is built on every call, so reading always starts at the given offset
        // whatever an earlier call consumed.
        moBuffer = new BinaryBuffer(abhUnSerializeBuffer, aiStartOffset, aiUnSerializeLength);
        ReadFields();
    }
        #endregion

    #region Protected methods
    /// <summary>
    /// Reads bytes from the internal buffer from its current position to its end.  Returns this as
    /// a Byte[] object array.
    /// </summary>
    /// <returns>Byte array as read from the internal buffer</returns>
    protected byte[] ReadRemaining()
    {
        // This is everything from the current position to the end. It is zero when already at the
        // end, which gives an empty array.
        int liStreamLength = (int)(moBuffer.Length - moBuffer.Position);
        byte[] lyBytes = new byte[liStreamLength];
        moBuffer.Read(lyBytes, 0, liStreamLength);
        return lyBytes;
    }

    /// <summary>
    /// Reads bytes from the internal buffer from its current position for the given lenght.
    /// </summary>
    /// <returns>Byte array as read from the internal buffer</returns>
    protected byte[] ReadBytes(int aiToRead)
    {
        byte[] lyResult = new byte[aiToRead];
        // A short read, for example 3 of 4 bytes for ReadUInt32, throws instead of returning an
        // array with zero bytes at its tail.
        if (moBuffer.Read(lyResult, 0, aiToRead) < aiToRead)
        {
            throw new ArgumentOutOfRangeException(ResourceStrings.GetString(23508256));
        }
        return lyResult;
    }

    /// <summary>
    /// Reads one byte from the internal buffer object and move the pointer ahead.
    /// </summary>
    /// <returns>Byte as read from the internal buffer object</returns>
    protected byte ReadByte()
    {
        int liBuffer = moBuffer.ReadByte();
        // -1 means no data is left, which is distinct from a stored 0xFF that comes back as 255.
        if (liBuffer == -1)
        {
            throw new InvalidOperationException(ResourceStrings.GetString(23508245));
        }
        return (byte)liBuffer;
    }
    /// <summary>
    /// Reads a boolean from the internal buffer object and moves the offset after the byte.
    /// </summary>
    /// <returns>TRUE if the byte read is not zero</returns>
    protected bool ReadBool()
    {
        // Any non-zero byte reads as true, while Write(bool) only ever writes 0x01 or 0x00.
        return (ReadByte() != 0x00);
    }

    /// <summary>
    /// Reads a big endian UInt16 from the internal buffer object and moves the pointer 2 bytes ahead.  
    /// </summary>
    /// <returns>16bit integer as read from the internal  object</returns>
    protected UInt16 ReadUInt16()
    {
        // Bytes 0x01 0x02 give 0x0102, which is 258, with the first byte most significant.
        return ByteOrderConverter.ReadUInt16BigEndian(ReadBytes(2));
    }

    /// <summary>
    /// Reads a big endian UInt32 from the internal buffer object and moves the pointer 4 bytes ahead.
    /// </summary>
    /// <returns>32bit integer as read from the internal  object</returns>
    protected UInt32 ReadUInt32()
    {
        return ByteOrderConverter.ReadUInt32BigEndian(ReadBytes(4));
    }

    /// <summary>
    /// Reads a big endian UInt64 from the internal buffer object and moves the pointer 8 bytes ahead.
    /// </summary>
    /// <returns>64bit integer as read from the internal buffer object</returns>
    protected UInt64 ReadUInt64()
    {
        return ByteOrderConverter.ReadUInt64BigEndian(ReadBytes(8));
    }

    /// <summary>
    /// Reads a string from the internal buffer object and moves the pointer N bytes ahead
    /// where N is given by the lenght of the string.
    /// </summary>
    /// <returns>String object</returns>
    protected string ReadString(Encoding aoCustomThirtyTwoEncoding)
    {
        return moBuffer.ReadString(aoCustomThirtyTwoEncoding);
    }

    /// <summary>
    /// Returns the next array of bytes stored in the internal buffer.
    /// </summary>
    protected byte[] ReadBuffer()
    {
        return moBuffer.ReadBinary();
    }


    /// <summary>
    /// Reads a string from the internal buffer object and moves the pointer N bytes ahead
    /// where N is given by the lenght of the string.  Assumes encoding is ASCII and divides the string
    /// using "," as a delimiter.
    /// </summary>
    /// <returns>String array object</returns>
    protected string[] ReadStringArray()
    {
        // Only ',' splits here, so the separator used by Write(String[]) must be a comma for the
        // two to round trip. An empty string gives one empty element, not an empty array.
        return ReadString(Ascii).Split(new Char[] { ',' });
    }

    /// <summary>
    /// Reads a set of name/value pairs from the internal buffer object until its end.
    /// This method assumes the elements were previously written as a sequence of ASCII name/value
    /// strings.  It is equivalent to a dictionary object.
    /// </summary>
    /// <returns>Dictionary based on the two serialized string objects read</returns>
    protected IDictionary<string, string> ReadDictionary()
    {
        Dictionary<string, string> lyResult = new Dictionary<string, string>();
        // This reads until the end of the buffer, so a dictionary has to be the last field
        // written.
        while (IsAtEnd() == false)
        {
            string lsKey = ReadString(Ascii);
            string lsValue = ReadString(Ascii);
            // Dictionary.Add throws on a repeated key, so data holding the same key twice fails
            // the whole read.
            lyResult.Add(lsKey, lsValue);
        }
        return lyResult;
    }

    /// <summary>
    /// Write the given bytes into the current buffer and move the pointer to the next position
    /// </summary>
    protected void Write(byte[] abhBufferToWrite)
    {
        moBuffer.WriteBytes(abhBufferToWrite);
    }

    /// <summary>
    /// Write the given part of the byte array into the current buffer and move the pointer to the next position
    /// </summary>
    protected void Write(byte[] abhBufferToWrite, int aiPosition, int aiSize)
    {
        moBuffer.Write(abhBufferToWrite, aiPosition, aiSize);
    }

    /// <summary>
    /// Write the given byte into the current buffer and move the pointer to the next position
    /// </summary>
    protected void Write(byte aiByte)
    {
        moBuffer.WriteByte(aiByte);
    }

    /// <summary>
    /// Write the given boolean as one byte into the current buffer and move the pointer to the next position
    /// </summary>
    protected void Write(bool abBoolToWrite)
    {
        Write((byte)(abBoolToWrite ? 0x01 : 0x00));
    }

    /// <summary>
    /// Write the given integer into the current buffer and move the pointer to the next position
    /// </summary>
    protected void Write(UInt32 aiIntegerToWrite)
    {
        moBuffer.WriteUInt32(aiIntegerToWrite);
    }

    /// <summary>
    /// Write the given integer into the current buffer and move the pointer to the next position
    /// </summary>
    protected void Write(UInt64 aiIntegerToWrite)
    {
        moBuffer.WriteUInt64(aiIntegerToWrite);
    }

    /// <summary>
    /// Write the given string using UTF-8 encoding into the current buffer and move 
    /// the pointer to the next position.
    /// </summary>
    protected void Write(String abStringToSerialize)
    {
        // This overload uses UTF-8, while the string array and dictionary writers use ASCII, so
        // the reader must pass the matching encoding to ReadString.
        Write(abStringToSerialize, Utf8);
    }

    /// <summary>
    /// Write the given string using the given encoding into the current buffer and move the 
    /// pointer to the next position.
    /// </summary>
    protected void Write(String abStringToSerialize, Encoding abCustomEncoding)
    {
        moBuffer.WriteString(abStringToSerialize, abCustomEncoding);
    }

    /// <summary>
    /// Write the given bytes into the current buffer as a blob and move the pointer to the next position
    /// </summary>
    protected void WriteBlob(byte[] abBufferToWrite)
    {
        moBuffer.WriteBinary(abBufferToWrite);
    }

    /// <summary>
    /// Write the given part of the byte array into the current buffer as a segment and move the pointer
    /// to the next position
    /// </summary>
    protected void WriteSegment(byte[] abBufferToWrite, int aiPosition, int aiSize)
    {
        moBuffer.WriteBinary(abBufferToWrite, aiPosition, aiSize);
    }

    /// <summary>
    /// Write the given byte buffer object into the current buffer advancing the pointer.
    /// </summary>
    protected void Write(ByteBuffer abSerializableObject)
    {
        moBuffer.WriteMpint(abSerializableObject);
    }

    /// <summary>
    /// Serialize the given string array into the buffer using the ASCII encoding,
    /// joining all strings with a separator between them.
    /// </summary>
    protected void Write(String[] abStringArrayToSerialize)
    {
        // Encoding.ASCII turns characters outside 0-127 into '?', so such text does not round
        // trip.
        Write(String.Join(ResourceStrings.GetString(23381728), abStringArrayToSerialize), Ascii);
    }

    /// <summary>
    /// Serialize the given name/value pair collection.  The idea of this method is that it uses
    /// plain strings to store Key/Value data in a sequence, therefore a string after string.  Note
    /// that we do use ASCII to serialize our strings in this method.
    /// </summary>
    protected void Write(IDictionary<String, String> abHashMapToSerialize)
    {
        // Pairs are written in enumeration order with no count or terminator. ReadDictionary uses
        // the end of the buffer to know when to stop.
        foreach (KeyValuePair<string, string> lsKeyValue in abHashMapToSerialize)
        {
            Write(lsKeyValue.Key, Ascii);
            Write(lsKeyValue.Value, Ascii);
        }
    }

    #endregion
}
