/*
 * ZedGraph bar curve built from x, y and z arrays or from any point list. Cloning goes through the
 * copy constructor, which gives the new curve bar properties from Copy() rather than sharing the
 * reference.
 */
using ZedGraph;
[System.Serializable]
public sealed class HiLowBarItem : BarItem , System.ICloneable , System.Runtime.Serialization.ISerializable
{
	public HiLowBarItem( string tag, double[] x, double[] y, double[] z, System.Drawing.Color color ) : this( tag, new ZedGraph.PointPairList( x, y, z ), color )
	{
	}

	public HiLowBarItem( string tag, IPointList points, System.Drawing.Color color ) : base( tag, points, color )
	{
	}

	public HiLowBarItem( HiLowBarItem rhs ) : 
			base(rhs)
	{
		this.BarProperties = rhs.BarProperties.Copy();
	}

	private HiLowBarItem( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
	{
		// Reads an integer entry from the serialization data and discards it. Only the base fields
		// are restored.
		info.GetInt32( ResourceStrings.GetString( 23525977 ) );
	}

	object System.ICloneable.Clone()
	{
		// Explicit ICloneable form that returns the typed copy made by CloneCurve.
		return this.CloneCurve();
	}

	public HiLowBarItem CloneCurve()
	{
		return new HiLowBarItem( this );
	}

	[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand,SerializationFormatter=true)]
	public override void GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
	{
		base.GetObjectData( info, context );
	}

}
