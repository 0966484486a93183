using System;

#region Arrays
internal static class BitMaskTable
{
    /// <summary>
    /// Entry n has the low n bits set, which is (1 &lt;&lt; n) - 1, for n from 0 to 16. Entry 5 is
    /// 31 and entry 16 is 65535. Any index above 16 throws.
    /// </summary>
    internal static readonly Int32[] BitMasks = { 0, 1, 3, 7, 15, 31, 63, 127,
        255, 511, 1023, 2047, 4095, 8191, 16383, 32767, 65535 };
}
#endregion
