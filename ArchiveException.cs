/// <summary>
/// Serializable exception type derived from ActivationException, whose four constructors pass
/// message, inner exception or serialization data straight to the base class.
/// </summary>
[System.Serializable]
internal sealed class ArchiveException : ActivationException
{

	public ArchiveException()
	{
	}

	public ArchiveException( string message ) : base( message )
	{
	}

	public ArchiveException( string message, System.Exception innerException ) : base( message, innerException )
	{
	}

	private ArchiveException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
	{
	}
}
