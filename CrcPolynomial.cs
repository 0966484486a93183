/// <summary>
/// The polynomial of a Crc16, in the bit-reversed form its lowest-bit-first table uses: Standard
/// is CRC-16/ARC (0x8005 reversed), CRC_16_KERMIT is the CCITT polynomial 0x1021 reversed.
/// </summary>
public enum CrcPolynomial : ushort
{
    Standard = 0xA001,
    CRC_16_KERMIT = 0x8408,
}
