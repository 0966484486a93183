/*
 * SFTP write request whose body is a length-prefixed first blob, an 8-byte counter and a slice of
 * a second array. The slice is given by startIndex and length, so a caller can send part of a
 * larger buffer without copying it. When the packet is read back, the whole received buffer
 * becomes the slice.
 */
using System;

internal sealed class EncryptedPayloadPacket : DispatchableMessage {
	private byte[] firstBlob;
	private ulong counter;
	private byte[] secondBlob;
	private int startIndex;
	private int length;

	public EncryptedPayloadPacket(uint channel, uint requestId, byte[] firstBlob, ulong counter, byte[] secondBlob, int startIndex, int length, Action<ConnectionInfo> callback) : base(channel, requestId, callback) {
		SetFirstBlob(firstBlob);
		SetCounter(counter);
		SetSecondBlob(secondBlob);
		SetStartIndex(startIndex);
		SetLength(length);
	}

	public override SftpPacketType GetKind() {
		return SftpPacketType.Write;
	}

	public byte[] GetFirstBlob() {
		return this.firstBlob;
	}

	private void SetFirstBlob(byte[] value) {
		this.firstBlob = value;
	}

	public ulong GetCounter() {
		return this.counter;
	}

	private void SetCounter(ulong value) {
		this.counter = value;
	}

	public byte[] GetSecondBlob() {
		return this.secondBlob;
	}

	private void SetSecondBlob(byte[] value) {
		this.secondBlob = value;
	}

	public int GetStartIndex() {
		return this.startIndex;
	}

	private void SetStartIndex(int value) {
		this.startIndex = value;
	}

	public int GetLength() {
		return this.length;
	}

	private void SetLength(int value) {
		this.length = value;
	}

	protected override int GetInitialCapacity() {
		// Each blob adds a 4-byte length prefix, and the counter adds 8. Only the slice length
		// counts, not the full second array.
		return base.GetInitialCapacity() + 4 + this.GetFirstBlob().Length + 8 + 4 + this.GetLength();
	}

	protected override void ReadFields() {
		base.ReadFields();
		this.SetFirstBlob(this.ReadBuffer());
		this.SetCounter(this.ReadUInt64());
		this.SetSecondBlob(this.ReadBuffer());
		// The decoded buffer holds exactly the payload, so the slice is reset to cover all of it.
		// For example, a packet written from a 1024-byte array at start 512 with length 256 reads
		// back as start 0 and length 256.
		this.SetStartIndex(0);
		this.SetLength(this.GetSecondBlob().Length);
	}

	protected override void WriteFields() {
		base.WriteFields();
		this.WriteBlob(this.GetFirstBlob());
		this.Write(this.GetCounter());
		// Only length bytes starting at startIndex are written from the second array.
		this.WriteSegment(this.GetSecondBlob(), this.GetStartIndex(), this.GetLength());
	}
}
