/// <summary>
/// Version packet whose body is a 32-bit flag word followed by a string dictionary of extras.
/// Reading fills both after the base fields, and writing emits them in the same order.
/// </summary>
internal sealed class HeaderInfo : FramedPacket
{
	private uint flags;
	private System.Collections.Generic.IDictionary<string,string> extras;

	public HeaderInfo()
	{
	}

	public override SftpPacketType GetKind()
	{
		return SftpPacketType.Version;
	}

	public System.UInt32 GetFlags()
	{
		return this.flags;
	}

	public void SetFlags( System.UInt32 value )
	{
		this.flags = value;
	}

	public System.Collections.Generic.IDictionary<string,string> GetExtras(){
		return this.extras;
	}

	public void SetExtras( System.Collections.Generic.IDictionary<string,string> value ){
		this.extras = value;
	}

	protected override void ReadFields()
	{
		base.ReadFields();
		this.SetFlags( this.ReadUInt32() );
		this.SetExtras( this.ReadDictionary() );
	}

	protected override void WriteFields()
	{
		base.WriteFields();
		this.Write( this.GetFlags() );
		// A null extras map writes nothing, so the packet then ends right after the flags.
		if ( this.GetExtras() != null )
		{
			this.Write( this.GetExtras() );
		}
	}
}
