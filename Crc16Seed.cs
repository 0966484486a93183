/// <summary>
/// Starting value of a Crc16Calculator's register.
/// </summary>
internal enum Crc16Seed : ushort
{
}
