/// <summary>
/// A task record carrying four unsigned 32-bit values; it starts not completed and always describes
/// its state as HOLD. Its binary form extends the base form. The capacity estimate adds 16 bytes,
/// four per value. ReadFields and WriteFields handle the base fields first and then A, B, C and D
/// in that order, so the two orders must stay matched for a written record to read back.
/// </summary>
internal sealed class SerializableQuad : TaskBase
{
	private uint valueA;

	private uint valueB;

	private uint valueC;

	private uint valueD;

	public SerializableQuad()
	{
		this.SetCompleted(false);
	}

	public SerializableQuad(uint nX1, uint nY1, uint nX2, uint nY2) : this()
	{
		this.SetValueA(nX1);
		this.SetValueB(nY1);
		this.SetValueC(nX2);
		this.SetValueD(nY2);
	}

	public override string DescribeState()
	{
		return "HOLD";
	}

	public uint GetValueA()
	{
		return this.valueA;
	}

	private void SetValueA(uint value)
	{
		this.valueA = value;
	}

	public uint GetValueB()
	{
		return this.valueB;
	}

	private void SetValueB(uint value)
	{
		this.valueB = value;
	}

	public uint GetValueC()
	{
		return this.valueC;
	}

	private void SetValueC(uint value)
	{
		this.valueC = value;
	}

	public uint GetValueD()
	{
		return this.valueD;
	}

	private void SetValueD(uint value)
	{
		this.valueD = value;
	}

	protected override int GetInitialCapacity()
	{
		return base.GetInitialCapacity() + 4 + 4 + 4 + 4;
	}

	protected override void ReadFields()
	{
		base.ReadFields();
		this.SetValueA(this.ReadUInt32());
		this.SetValueB(this.ReadUInt32());
		this.SetValueC(this.ReadUInt32());
		this.SetValueD(this.ReadUInt32());
	}

	protected override void WriteFields()
	{
		base.WriteFields();
		this.Write(this.GetValueA());
		this.Write(this.GetValueB());
		this.Write(this.GetValueC());
		this.Write(this.GetValueD());
	}
}
