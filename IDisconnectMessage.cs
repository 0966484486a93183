/// <summary>
/// Marks the messages that may pass while keys are being exchanged.
/// </summary>
internal interface IDisconnectMessage
{
}
