public sealed class Crc16
{
    #region Fields
    private ushort[] table = new ushort[256];
    #endregion Fields

    #region Constructors
    public Crc16() : this(CrcPolynomial.Standard)
    {
    }

    public Crc16(CrcPolynomial polynomial)
    {
        // The counter is a ushort because a byte could never reach 256 and the loop would not end.
        for (ushort i = 0; i < this.table.Length; i = (ushort)(i + 1))
        {
            ushort num = 0;
            ushort num1 = i;
            for (byte j = 0; j < 8; j = (byte)(j + 1))
            {
                // Builds each table value bit by bit, lowest bit first. Index 0 gives 0, and index
                // 1 gives 49345.
                if (((num ^ num1) & 1) != 0)
                {
                    num = (ushort)(num >> 1 ^ (ushort)polynomial);
                }
                else
                {
                    num = (ushort)(num >> 1);
                }
                num1 = (ushort)(num1 >> 1);
            }
            this.table[i] = num;
        }
    }
    #endregion Constructors

    #region Methods
    /// <summary>
    /// Starts from 0 and folds in one byte per step through the table. An empty array gives 0, and
    /// the single byte 1 gives 49345. A null array throws NullReferenceException.
    /// </summary>
    public ushort ComputeChecksum(byte[] bytes)
    {
        ushort num = 0;
        int i = 0;
        while (i < bytes.Length)
        {
            byte num1 = (byte)(num ^ bytes[i]);
            num = (ushort)(num >> 8 ^ this.table[num1]);
            i++;
        }
        return num;
    }

    public byte[] ComputeChecksumBytes(byte[] bytes)
    {
        // Two bytes in the machine's byte order. On little-endian hardware 49345 becomes 193, 192.
        return System.BitConverter.GetBytes(this.ComputeChecksum(bytes));
    }
    #endregion
}
