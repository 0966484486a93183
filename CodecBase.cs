/// <summary>
/// Base of the payload codecs (compression) that SshMessageBase.BuildPacket runs a payload
/// through.
/// </summary>
internal abstract class CodecBase
{
}
