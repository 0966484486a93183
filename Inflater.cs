/// <summary>
/// Decodes either a zlib-wrapped stream or raw deflate data with a resumable state machine. Inflate
/// reads the two header bytes and an optional four-byte dictionary id, passes the compressed blocks
/// to InflateBlocks, then reads a four-byte big-endian trailer and compares it with the value
/// InflateBlocks reports. Each state consumes at most one input byte from the shared DeflateEncoder
/// buffers and returns when input runs out, so the next call resumes from the saved mode.
/// InitializeInflate must run first because it binds the encoder and creates the blocks.
/// SetDictionary answers a return of 2, and Sync skips ahead to a 0,0,255,255 marker after a
/// failure.
/// </summary>
internal sealed class Inflater
{
    private enum InflateMode
    {
        HEADER,

        /// <summary>
        /// The transition for mode FLAG is mode = DICT4 when a preset dictionary is flagged, else BLOCKS
        /// </summary>
        FLAG,

        /// <summary>
        /// The transition for mode DICT4 mode = DICT3;
        /// </summary>
        DICT4,

        /// <summary>
        /// The transition for mode DICT3 is mode = DICT2;
        /// </summary>
        DICT3,

        /// <summary>
        /// The transition for mode DICT2 is mode = DICT1;
        /// </summary>
        DICT2,

        /// <summary>
        /// The transition for mode DICT1 is mode = DICT0;
        /// </summary>
        DICT1,

        /// <summary>
        /// The transition for mode DICT0 is mode = BLOCKS once the dictionary is set;
        /// </summary>
        DICT0,

        /// <summary>
        /// The transition for mode BLOCKS is 
        /// if (wrapped) mode = CHECK4; else mode = DONE.
        /// </summary>
        BLOCKS,

        /// <summary>
        /// The transition for mode CHECK4 is mode = CHECK3;
        /// </summary>
        CHECK4,

        /// <summary>
        /// The transition for mode CHECK3 is mode = CHECK2;
        /// </summary>
        CHECK3,

        /// <summary>
        /// The transition for mode CHECK2 is mode = CHECK1;
        /// </summary>
        CHECK2,

        /// <summary>
        /// The transition for mode CHECK1 is mode = DONE;
        /// </summary>
        CHECK1,

        DONE,

        /// <summary>
        /// The error case, in which Inflate throws an exception.
        /// </summary>
        BAD,
    };

    /// <summary>
    /// Current decoding state, kept between Inflate calls so that a stream split across input
    /// buffers resumes where it stopped.
    /// </summary>
    private InflateMode mode;

    /// <summary>
    /// Holds the input position, available and total byte counts, Message and Checksum; every read
    /// and update of these goes through it.
    /// </summary>
    internal DeflateEncoder zStream;

    /// <summary>
    /// First header byte, kept so that FLAG can check it together with the second byte.
    /// </summary>
    internal int compressionMethod;

    /// <summary>
    /// Value returned by blocks.Reset when the block data ends; CHECK1 compares the trailer against
    /// it.
    /// </summary>
    internal uint expectedChecksum;

    /// <summary>
    /// Builds a four-byte value most significant byte first, used for both the dictionary id and
    /// the trailer.
    /// </summary>
    internal uint readChecksum;

    /// <summary>
    /// Count of marker bytes Sync has matched so far. Header and trailer errors set it to 5, and
    /// since mode is then already BAD, a later Sync with input does not scan and returns -3.
    /// </summary>
    internal int syncIndex;

    /// <summary>
    /// Window size exponent from 8 to 15; the header's window must not exceed it, and it caps the
    /// dictionary length.
    /// </summary>
    internal int windowBits;

    internal InflateBlocks blocks;

    /// <summary>
    /// True means a zlib header and trailer are expected. False means raw blocks, which start in
    /// BLOCKS and end in DONE without a trailer check.
    /// </summary>
    private bool wrapped = true;

    private static readonly byte[] syncMarker = new byte[] { 0, 0, 255, 255 };

    public Inflater()
    {
    }

    public Inflater(bool expectHeader)
    {
        wrapped = expectHeader;
    }

    internal bool IsWrapped()
    {
        return wrapped;
    }

    internal void SetWrapped(bool value)
    {
        wrapped = value;
    }

    /// <summary>
    /// Zeroes the totals and picks the start mode from wrapped. It calls blocks.Reset, so it only
    /// works after InitializeInflate has created the blocks, and the value Reset returns is ignored
    /// here.
    /// </summary>
    internal int ResetState()
    {
        zStream.TotalBytesIn = zStream.TotalBytesOut = 0L;
        zStream.Message = null;
        mode = IsWrapped() ? InflateMode.HEADER : InflateMode.BLOCKS;
        blocks.Reset();
        return 0;
    }

    /// <summary>
    /// Frees the blocks and clears the reference, so a second call finds blocks null and does
    /// nothing more.
    /// </summary>
    internal int EndInflate()
    {
        if (blocks != null)
        {
            blocks.Free();
        }
        blocks = null;
        return 0;
    }

    /// <summary>
    /// Binds the shared encoder and builds a window of 1 &lt;&lt; bits bytes, from 256 for 8 up to
    /// 32768 for 15. Bits outside 8..15 throw after blocks has been cleared.
    /// </summary>
    internal int InitializeInflate(DeflateEncoder codec, int bits)
    {
        zStream = codec;
        zStream.Message = null;
        blocks = null;

        if (bits < 8 || bits > 15)
        {
            EndInflate();
            throw new CacheException(ResourceStrings.GetString(23386385));
        }
        windowBits = bits;

        // The blocks get a reference back to this inflater only when wrapped, and null otherwise.
        blocks = new InflateBlocks(codec, IsWrapped() ? this : null, 1 << bits);
        ResetState();
        return 0;
    }

    /// <summary>
    /// Runs states until input is exhausted, a block result has to be handed back, or the stream
    /// ends with 1. An error found here moves to BAD, whose case throws on the next loop turn
    /// within the same call.
    /// </summary>
    internal int Inflate(DeflateStrategy flush)
    {
        if (zStream.InputBuffer == null)
        {
            throw new CacheException(ResourceStrings.GetString(23386378));
        }

        int success = 0;
        // Starts at -5, so a call that consumes no byte returns -5. Each consumed byte sets it to
        // 0, so running out of input after some progress returns 0.
        int result = -5;
        int value;

        while (true)
        {
            switch (mode)
            {
                case InflateMode.HEADER:
                    if (zStream.AvailableBytesIn == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.AvailableBytesIn--;
                    zStream.TotalBytesIn++;
                    // The low nibble must be 8, and the high nibble plus 8 gives the stream's
                    // window bits. For 0x78 that is 7 + 8 = 15, which is refused if windowBits is
                    // smaller.
                    compressionMethod = zStream.InputBuffer[zStream.NextIn++];
                    if ((compressionMethod & 15) != 8)
                    {
                        mode = InflateMode.BAD;
                        zStream.Message = string.Format(ResourceStrings.GetString(23385838), compressionMethod);
                        syncIndex = 5;
                        break;
                    }
                    if ((compressionMethod >> 4) + 8 > windowBits)
                    {
                        mode = InflateMode.BAD;
                        zStream.Message = string.Format(ResourceStrings.GetString(23385778), (compressionMethod >> 4) + 8);
                        syncIndex = 5;
                        break;
                    }
                    mode = InflateMode.FLAG;
                    break;

                case InflateMode.FLAG:
                    if (zStream.AvailableBytesIn == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.AvailableBytesIn--;
                    zStream.TotalBytesIn++;
                    value = zStream.InputBuffer[zStream.NextIn++] & 255;
                    // Read as a 16-bit big-endian number, the two header bytes must be a multiple
                    // of 31: 0x78 0x9C gives 30876 = 31 * 996. Bit 32 of the second byte flags a
                    // preset dictionary.
                    if (((compressionMethod << 8) + value) % 31 != 0)
                    {
                        mode = InflateMode.BAD;
                        zStream.Message = ResourceStrings.GetString(23385746);
                        syncIndex = 5;
                        break;
                    }
                    mode = (value & 32) == 0 ? InflateMode.BLOCKS : InflateMode.DICT4;
                    break;

                case InflateMode.DICT4:
                    if (zStream.AvailableBytesIn == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.AvailableBytesIn--;
                    zStream.TotalBytesIn++;
                    // First of the four dictionary id bytes, placed in the top 8 bits; DICT3 to
                    // DICT1 add the lower bytes.
                    readChecksum = (uint)(zStream.InputBuffer[zStream.NextIn++] << 24 & 0xff000000L);
                    mode = InflateMode.DICT3;
                    break;

                case InflateMode.DICT3:
                    if (zStream.AvailableBytesIn == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.AvailableBytesIn--;
                    zStream.TotalBytesIn++;
                    readChecksum += ((uint)zStream.InputBuffer[zStream.NextIn++] << 16) & 0x00ff0000u;
                    mode = InflateMode.DICT2;
                    break;

                case InflateMode.DICT2:
                    if (zStream.AvailableBytesIn == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.AvailableBytesIn--;
                    zStream.TotalBytesIn++;
                    readChecksum += ((uint)zStream.InputBuffer[zStream.NextIn++] << 8) & 0x0000ff00u;
                    mode = InflateMode.DICT1;
                    break;

                case InflateMode.DICT1:
                    if (zStream.AvailableBytesIn == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.AvailableBytesIn--;
                    zStream.TotalBytesIn++;
                    // The four DICT bytes form a big-endian value, most significant byte first.
                    // Returning 2 hands that value, stored in Checksum, to the caller, who must call
                    // SetDictionary before inflating again, or the next Inflate fails in DICT0.
                    readChecksum += zStream.InputBuffer[zStream.NextIn++] & 0x000000ffu;
                    zStream.Checksum = readChecksum;
                    mode = InflateMode.DICT0;
                    return 2;

                case InflateMode.DICT0:
                    mode = InflateMode.BAD;
                    zStream.Message = ResourceStrings.GetString(23387457);
                    // Zero lets a following Sync start matching from the current input position.
                    syncIndex = 0;
                    return -2;

                case InflateMode.BLOCKS:
                    // A -3 from Process is treated as bad data and 1 as the end of the block data.
                    // A 0 becomes success, and any other value is returned unchanged.
                    result = blocks.Process(result);
                    if (result == -3)
                    {
                        mode = InflateMode.BAD;
                        syncIndex = 0;
                        break;
                    }
                    if (result == 0)
                    {
                        result = success;
                    }
                    if (result != 1)
                    {
                        return result;
                    }
                    result = success;
                    // The value blocks.Reset returns becomes the expected checksum that CHECK1
                    // compares with the trailer.
                    expectedChecksum = blocks.Reset();
                    if (!IsWrapped())
                    {
                        mode = InflateMode.DONE;
                        return 1;
                    }
                    mode = InflateMode.CHECK4;
                    break;

                case InflateMode.CHECK4:
                    if (zStream.AvailableBytesIn == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.AvailableBytesIn--;
                    zStream.TotalBytesIn++;
                    // Trailer bytes are read big-endian like the dictionary id, one per state, so
                    // a trailer split across calls resumes correctly.
                    readChecksum = (uint)(zStream.InputBuffer[zStream.NextIn++] << 24 & 0xff000000L);
                    mode = InflateMode.CHECK3;
                    break;

                case InflateMode.CHECK3:
                    if (zStream.AvailableBytesIn == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.AvailableBytesIn--;
                    zStream.TotalBytesIn++;
                    readChecksum += ((uint)zStream.InputBuffer[zStream.NextIn++] << 16) & 0x00ff0000u;
                    mode = InflateMode.CHECK2;
                    break;

                case InflateMode.CHECK2:
                    if (zStream.AvailableBytesIn == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.AvailableBytesIn--;
                    zStream.TotalBytesIn++;
                    readChecksum += ((uint)zStream.InputBuffer[zStream.NextIn++] << 8) & 0x0000ff00u;
                    mode = InflateMode.CHECK1;
                    break;

                case InflateMode.CHECK1:
                    if (zStream.AvailableBytesIn == 0)
                    {
                        return result;
                    }
                    result = success;
                    zStream.AvailableBytesIn--;
                    zStream.TotalBytesIn++;
                    readChecksum += zStream.InputBuffer[zStream.NextIn++] & 0x000000ffu;
                    // A mismatch moves to BAD, which throws on the next loop turn. A match ends
                    // the stream, and later calls keep returning 1 from DONE.
                    if (expectedChecksum != readChecksum)
                    {
                        mode = InflateMode.BAD;
                        zStream.Message = ResourceStrings.GetString(23385717);
                        syncIndex = 5;
                        break;
                    }
                    mode = InflateMode.DONE;
                    return 1;

                case InflateMode.DONE:
                    return 1;

                case InflateMode.BAD:
                    throw new CacheException(string.Format(ResourceStrings.GetString(23385706), zStream.Message));

                default:
                    throw new CacheException(ResourceStrings.GetString(23386692));
            }
        }
    }

    /// <summary>
    /// Accepted only while mode is DICT0, right after Inflate returned 2. The Adler-32 of the
    /// dictionary, seeded with 1, must equal the id stored in Checksum; otherwise -3 is returned
    /// and mode stays DICT0.
    /// </summary>
    internal int SetDictionary(byte[] dictionary)
    {
        int index = 0;
        int length = dictionary.Length;
        if (mode != InflateMode.DICT0)
        {
            throw new CacheException(ResourceStrings.GetString(23386692));
        }

        if (Adler32.UpdateChecksum(1u, dictionary, 0, dictionary.Length) != zStream.Checksum)
        {
            return -3;
        }

        // Checksum is restarted with seed 0 and no data before block decoding continues.
        zStream.Checksum = Adler32.UpdateChecksum(0u, null, 0, 0);

        // Only the last (1 << windowBits) - 1 bytes are kept: with windowBits 8, a 300-byte
        // dictionary keeps 255 bytes starting at index 45.
        if (length >= 1 << windowBits)
        {
            length = (1 << windowBits) - 1;
            index = dictionary.Length - length;
        }
        blocks.SetDictionary(dictionary, index, length);
        mode = InflateMode.BLOCKS;
        return 0;
    }

    /// <summary>
    /// Scans the input for the 0,0,255,255 marker and carries a partial match across calls in
    /// syncIndex. Returns -5 when there is no input, -3 while the marker is incomplete, and 0 once
    /// it is found, leaving mode at BLOCKS.
    /// </summary>
    internal int Sync()
    {
        if (mode != InflateMode.BAD)
        {
            mode = InflateMode.BAD;
            syncIndex = 0;
        }

        int remaining;
        if ((remaining = zStream.AvailableBytesIn) == 0)
        {
            return -5;
        }
        int position = zStream.NextIn;
        int matched = syncIndex;

        while (remaining != 0 && matched < 4)
        {
            if (zStream.InputBuffer[position] == syncMarker[matched])
            {
                matched++;
            }
            else if (zStream.InputBuffer[position] != 0)
            {
                matched = 0;
            }
            else
            {
                // A zero that breaks the match still starts a fresh one. After 0,0, another 0
                // keeps 2 matched (4 - 2); after 0,0,255, a 0 leaves 1 matched (4 - 3).
                matched = 4 - matched;
            }
            position++;
            remaining--;
        }

        // Every byte scanned, the marker included, is added to the total before the input position
        // moves past it.
        zStream.TotalBytesIn += position - zStream.NextIn;
        zStream.NextIn = position;
        zStream.AvailableBytesIn = remaining;
        syncIndex = matched;

        if (matched != 4)
        {
            return -3;
        }
        // ResetState zeroes the totals, so they are saved here and restored after it.
        long totalIn = zStream.TotalBytesIn;
        long totalOut = zStream.TotalBytesOut;
        ResetState();
        zStream.TotalBytesIn = totalIn;
        zStream.TotalBytesOut = totalOut;
        mode = InflateMode.BLOCKS;
        return 0;
    }

    internal int SyncPoint(DeflateEncoder codec)
    {
        // The answer comes entirely from blocks.SyncPoint.
        return blocks.SyncPoint();
    }
}
