using System.IO;
using System.Text;

internal sealed class TextHelper
{
    //! Emulates Java unsigned right shift (returns always positive number)
    public static int ShiftRightUnsigned(int number, int bits)
    {
        // Casting to uint shifts in zeros instead of the sign bit, so -8 shifted by 1 gives
        // 2147483644.
        return (int)((uint)number >> bits);
    }

    //! Emulates Java Read for text file streams
    public static int ReadBytes(TextReader reader, byte[] arBytes, int offset, int length)
    {
        if (arBytes.Length == 0)
        {
            return 0;
        }

        char[] arChars = new char[arBytes.Length];

        int totalByteRead = reader.Read(arChars, offset, length);
        // Read returns 0 at end of input. -1 is given back instead, as Java readers do.
        if (totalByteRead == 0)
        {
            return -1;
        }

        for (int i = offset; i < offset + totalByteRead; i++)
        {
            arBytes[i] = (byte)arChars[i];
        }

        return totalByteRead;
    }

    //! Convert string to byte array
    internal static byte[] ToUtf8Bytes(string stringInput)
    {
        return Encoding.UTF8.GetBytes(stringInput);
    }

    //! Convert byte array to char array
    internal static char[] ToUtf8Chars(byte[] byteArray)
    {
        return Encoding.UTF8.GetChars(byteArray);
    }
}
