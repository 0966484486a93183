/*
 * Task object that carries one 32-bit sequence number. It is marked complete at construction and
 * writes the number as 4 bytes after the base fields.
 */
using System;
using System.Text;

internal sealed class SequenceNumberPacket : TaskBase {
	private uint sequenceNumber;

	/// <summary>
	/// Both constructors mark the task complete, because the numbered one chains to this one.
	/// </summary>
	public SequenceNumberPacket() {
		SetCompleted(true);
	}

	public SequenceNumberPacket(uint sequenceNumber) : this() {
		SetSequenceNumber(sequenceNumber);
	}

	public override String DescribeState() {
		return ResourceStrings.GetString(23505531);
	}

	public uint GetSequenceNumber() {
		return this.sequenceNumber;
	}

	private void SetSequenceNumber(uint value) {
		this.sequenceNumber = value;
	}

	protected override int GetInitialCapacity() {
		return base.GetInitialCapacity() + 4;
	}

	protected override void ReadFields() {
		base.ReadFields();
		this.SetSequenceNumber(this.ReadUInt32());
	}

	protected override void WriteFields() {
		base.WriteFields();
		this.Write(this.GetSequenceNumber());
	}
}
