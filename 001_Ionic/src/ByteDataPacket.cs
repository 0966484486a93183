using System;

internal sealed class ByteDataPacket : DispatchableMessage
{
	private byte[] payload;

	public ByteDataPacket(uint nodeNumber, uint sequenceId, byte[] data, Action<ConnectionInfo> callback)
		: base(nodeNumber, sequenceId, callback)
	{
		SetPayload(data);
	}

	public override PacketKind GetKind()
	{
		return PacketKind.Close;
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
		return base.GetInitialCapacity() + 4 + GetPayload().Length;
	}

	protected override void __n49cdac221b9b3c469129af1e()
	{
		base.__n49cdac221b9b3c469129af1e();
		SetPayload(ReadBuffer());
	}

	protected override void WriteFields()
	{
		base.WriteFields();
		WriteBlob(GetPayload());
	}
}
