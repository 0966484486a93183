using System;

/// <summary>
/// Record with text, binary and numeric fields that is written through the binary codec
/// </summary>
internal sealed class SerialRecord : BinaryCodec
{
	/// <summary>
	/// Name text encoded as bytes
	/// </summary>
	private Byte[] nameBytes = null;

	/// <summary>
	/// Key text encoded as bytes
	/// </summary>
	private Byte[] keyBytes = null;

	private Byte[] auxField1 = null;

	private Byte[] auxField2 = null;

	private Byte[] auxField3 = null;

	private Byte[] auxField4 = null;

	private Byte[] auxField5 = null;

	private Byte[] valueBytes = null;

	private Byte[] hashBytes = null;

	private Byte[] tagBytes = null;

	private UInt32 offset;

	private UInt32 length;

	private UInt32 flags;

	public SerialRecord()
	{
	}

	/// <summary>
	/// Throws if the name was never set, because nameBytes starts as null.
	/// </summary>
	private String GetNameText()
	{
		return BinaryCodec.Utf8.GetString(nameBytes, 0, nameBytes.Length);
	}

	public void SetNameText(String a)
	{
		// A null argument makes the encoder throw, so the name stays as it was.
		nameBytes = BinaryCodec.Utf8.GetBytes(a);
	}

	private String GetKeyText()
	{
		return BinaryCodec.Utf8.GetString(keyBytes, 0, keyBytes.Length);
	}

	public void SetKeyText(String a)
	{
		keyBytes = BinaryCodec.Utf8.GetBytes(a);
	}

	public Byte[] GetValueBytes()
	{
		return valueBytes;
	}

	public void SetValueBytes(Byte[] a)
	{
		valueBytes = a;
	}

	public Byte[] GetHashBytes()
	{
		return hashBytes;
	}

	public void SetHashBytes(Byte[] a)
	{
		hashBytes = a;
	}

	public Byte[] GetTagBytes()
	{
		return tagBytes;
	}

	public void SetTagBytes(Byte[] a)
	{
		tagBytes = a;
	}

	public UInt32 GetOffset()
	{
		return offset;
	}

	public void SetOffset(UInt32 a)
	{
		offset = a;
	}

	public UInt32 GetLength()
	{
		return length;
	}

	public void SetLength(UInt32 a)
	{
		length = a;
	}

	public UInt32 GetFlags()
	{
		return flags;
	}

	public void SetFlags(UInt32 a)
	{
		flags = a;
	}

	private ByteBuffer GetAuxBuffer1()
	{
		return ArgumentGuard.CreateBuffer(auxField1);
	}

	private ByteBuffer GetAuxBuffer2()
	{
		return ArgumentGuard.CreateBuffer(auxField2);
	}

	private ByteBuffer GetAuxBuffer3()
	{
		return ArgumentGuard.CreateBuffer(auxField3);
	}

	private ByteBuffer GetAuxBuffer4()
	{
		return ArgumentGuard.CreateBuffer(auxField4);
	}

	private ByteBuffer GetAuxBuffer5()
	{
		return ArgumentGuard.CreateBuffer(auxField5);
	}

	/// <summary>
	/// Each blob adds a 4-byte length prefix plus its bytes, and each UInt32 adds 4, so a 3-byte
	/// key adds 7. Every byte array field must be non-null here, because Length is read directly.
	/// Keep this sum in step with WriteFields.
	/// </summary>
	protected override Int32 GetInitialCapacity()
	{
		return base.GetInitialCapacity() + 4 + keyBytes.Length + 4 + nameBytes.Length + 4 + GetValueBytes().Length + 4 + GetHashBytes().Length + 4 + GetTagBytes().Length + 4 + 4 + 4 + 4 + auxField1.Length + 4 + auxField2.Length + 4 + auxField3.Length + 4 + auxField4.Length + 4 + auxField5.Length;
	}

	/// <summary>
	/// This order defines the record layout: five blobs, then offset, length and flags, then the
	/// five aux blobs. A reader must consume fields in exactly this order.
	/// </summary>
	/// <summary>
	/// The record is only ever written.
	/// </summary>
	protected override void ReadFields()
	{
		throw new NotSupportedException();
	}

	protected override void WriteFields()
	{
		WriteBlob(keyBytes);
		WriteBlob(nameBytes);
		WriteBlob(GetValueBytes());
		WriteBlob(GetHashBytes());
		WriteBlob(GetTagBytes());
		Write(GetOffset());
		Write(GetLength());
		Write(GetFlags());
		WriteBlob(auxField1);
		WriteBlob(auxField2);
		WriteBlob(auxField3);
		WriteBlob(auxField4);
		WriteBlob(auxField5);
	}
}
