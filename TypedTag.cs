/// <summary>
/// Event arguments whose kind is fixed at construction. The main constructor picks AmpStep or
/// TimeStep from bAmplitude and stores iCurrentStep as the error code, pAxis as metadata, and
/// iIndex as the value GetFlags returns. Create builds an InputStage tag with path, metadata,
/// offset and length.
/// </summary>
internal sealed class TypedTag : FileEventArgs
{
	private int flags;

	internal TypedTag(string sTag, bool bAmplitude, int iCurrentStep, int iIndex, ArchiveEntry pAxis) : base(sTag, bAmplitude ? ErrorInfo2.AmpStep : ErrorInfo2.TimeStep)
	{
		this.SetErrorCode(iCurrentStep);
		this.SetMetadata(pAxis);
		this.flags = iIndex;
	}

	internal TypedTag()
	{
	}

	internal TypedTag(string sTag, ErrorInfo2 type) : base(sTag, type)
	{
	}

	internal static TypedTag Create(string sTag, ArchiveEntry refY, long lExpStart, long lExpEnd)
	{
		TypedTag obj = new TypedTag(sTag, ErrorInfo2.InputStage);
		obj.SetPath(sTag);
		obj.SetMetadata(refY);
		obj.SetOffset(lExpStart);
		obj.SetLength(lExpEnd);
		return obj;
	}

	internal static TypedTag CreateSimple8(string sTag)
	{
		return new TypedTag(sTag, ErrorInfo2.TTC_Attenuation);
	}

	internal static TypedTag CreateSimple11(string sTag)
	{
		return new TypedTag(sTag, ErrorInfo2.TG_Power);
	}

	public int GetFlags()
	{
		return this.flags;
	}
}
