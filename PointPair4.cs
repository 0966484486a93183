[System.Serializable]
internal sealed class PointPair4 : ZedGraph.PointPair
{
	private double weight;

	/// <summary>
	/// Weight starts at zero. Only deserialization or the setter give it another value.
	/// </summary>
	public PointPair4( double X, double Y, double fourth_axis ) : base( X, Y, fourth_axis, null )
	{
	}


	/// <summary>
/// The ISerializable constructor is used to deserialize values from a <see cref="T:System.Runtime.Serialization.SerializationInfo"></see>.
/// <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> object.
/// </summary>
/// <param name="info">
/// The SerializationInfo that defines the serialized data.
/// </param>
/// <param name="context">
/// The StreamingContext that contains the serialized data.
/// </param>

	private PointPair4( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
	{
		// Read and discarded. GetObjectData always writes this key, so it is present in streams
		// produced by this class.
		info.GetInt32( ResourceStrings.GetString( 23525977 ) );
		this.Weight = info.GetDouble( ResourceStrings.GetString( 23523061 ) );
	}

	[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand,SerializationFormatter=true)]
	public override void GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
	{
		base.GetObjectData( info, context );
		// Weight must be stored under the same key the constructor reads, or GetDouble throws
		// while deserializing.
		info.AddValue( ResourceStrings.GetString( 23525977 ), 11 );
		info.AddValue( ResourceStrings.GetString( 23523061 ), this.Weight );
	}

	public override double Weight
	{
		get
		{
			return this.weight;
		}
		set
		{
			this.weight = value;
		}
	}
}
