/*
 * A message that carries a byte array after its base fields. WriteFields writes the base fields
 * and then the payload as a blob, and ReadFields reads them back in the same order.
 */
using System;

internal sealed class ByteDataPacket : DispatchableMessage
{
	private byte[] payload;

	public ByteDataPacket(uint nodeNumber, uint sequenceId, byte[] data, Action<ConnectionInfo> callback)
		: base(nodeNumber, sequenceId, callback)
	{
		SetPayload(data);
	}

	public override SftpPacketType GetKind()
	{
		return SftpPacketType.Close;
	}

	public byte[] GetPayload()
	{
		return payload;
	}

	private void SetPayload(byte[] value)
	{
		payload = value;
	}

	protected override int GetInitialCapacity()
	{
		// Adds 4 bytes plus the payload length to the base estimate, so 10 payload bytes add 14.
		return base.GetInitialCapacity() + 4 + GetPayload().Length;
	}

	protected override void ReadFields()
	{
		base.ReadFields();
		SetPayload(ReadBuffer());
	}

	protected override void WriteFields()
	{
		base.WriteFields();
		WriteBlob(GetPayload());
	}
}
