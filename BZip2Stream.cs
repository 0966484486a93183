/*
 * Decompresses a bzip2 stream on the fly, one byte per ReadByte call. The constructor checks the
 * stream header and decodes the first block at once. Each block is read through a bit buffer,
 * Huffman and move-to-front decoded into blockBytes, put back in its original order by the inverse
 * Burrows–Wheeler links built in SetupBlock, and then run-length expanded by the Part A/B/C state
 * machine. When a block's bytes run out, its CRC is checked and the next block is decoded; the end
 * marker's combined CRC ends the stream. All per-block arrays live in one DecodeTables object that
 * is reused across blocks.
 */
using System;
using System.IO;

/// <summary>
/// Read-only stream that decompresses bzip2 data from an underlying stream
/// </summary>
internal sealed partial class BZip2Stream : Stream
{
    /// <summary>
    /// Set by Dispose; once it is true, CanRead, CanWrite and Flush throw ObjectDisposedException.
    /// </summary>
    private bool disposed;
    /// <summary>
    /// Consulted only by Close.
    /// </summary>
    private bool leaveOpen;
    /// <summary>
    /// Counts ReadByte calls and is reported by Position; it also grows on calls that return -1 at
    /// end of stream.
    /// </summary>
    private long position;
    /// <summary>
    /// Index of the last byte of the current block in blockBytes, so the block holds lastIndex + 1
    /// bytes; -1 means an empty block.
    /// </summary>
    private int lastIndex;
    /// <summary>
    /// Row of the original data in the sorted block, read as 24 bits from the block header;
    /// SetupBlock starts the inverse transform from nextTable[origPtr].
    /// </summary>
    private int origPtr;
    /// <summary>
    /// Block size digit 1 to 9 from the stream header; a block may hold at most blockSize100k *
    /// MaxBlockSize bytes.
    /// </summary>
    private int blockSize100k;
    /// <summary>
    /// Comes from the one-bit flag after each block CRC and selects the Rand or NoRand output path.
    /// </summary>
    private bool blockRandomised;
    /// <summary>
    /// Bit reader state: the low bitsLive bits of bitBuffer are unread, most significant first, and
    /// any higher bits are already consumed.
    /// </summary>
    private int bitBuffer;
    private int bitsLive;
    /// <summary>
    /// Number of distinct byte values used in the block, set by MakeMaps; the Huffman alphabet has
    /// inUseCount + 2 symbols.
    /// </summary>
    private int inUseCount;
    /// <summary>
    /// Number of selectors read for the block; decoding past this many symbol groups throws.
    /// </summary>
    private int selectorsInUse;
    private Stream input;
    /// <summary>
    /// CRCs read from the stream are compared with the ones computed while emitting: per block in
    /// EndBlock and for the whole stream in Complete.
    /// </summary>
    private uint storedBlockCrc;
    private uint storedCombinedCrc;
    private uint computedBlockCrc;
    private uint computedCombinedCrc;
    /// <summary>
    /// Counts consecutive equal bytes in the Part B methods; reaching 4 makes the next block byte a
    /// repeat count.
    /// </summary>
    private int runLength;
    /// <summary>
    /// currentChar is the byte just taken from the block and previousChar the one before it;
    /// SetupBlock sets currentChar to 256, outside the byte range, so the first byte never counts
    /// as part of a run.
    /// </summary>
    private int currentChar;
    private int previousChar;
    /// <summary>
    /// Block bytes consumed so far, including repeat-count bytes; once it passes lastIndex the
    /// block is finished.
    /// </summary>
    private int outputCount;
    /// <summary>
    /// Counts the extra copies emitted so far against repeatCount, the count byte that follows a
    /// run of four equal bytes.
    /// </summary>
    private int repeatIndex;
    /// <summary>
    /// Used by randomised blocks only: randToGo counts down between flipped bytes, and randTablePos
    /// walks BitUtil.GetRandNum, wrapping to 0 at 512.
    /// </summary>
    private int randToGo;
    private int randTablePos;
    /// <summary>
    /// Current position in the inverse transform: the next byte is blockBytes[tablePos], after
    /// which tablePos follows nextTable.
    /// </summary>
    private int tablePos;
    private char repeatCount;
    /// <summary>
    /// Created for the first block and sized from blockSize100k, reused by later blocks, and set to
    /// null at end of stream or on Close.
    /// </summary>
    private DecodeTables tables;

    /// <summary>
    /// Same as the two-argument constructor with leaveOpen false, so Close also closes input.
    /// </summary>
    public BZip2Stream(Stream input) : this(input, false)
    {
    }

    /// <summary>
    /// CRC of the bytes emitted for the current block; it is reset in InitBlock and updated by
    /// every output path.
    /// </summary>
    private readonly Crc32 crc = new Crc32(true);
    /// <summary>
    /// Byte that the next ReadByte call returns; each call returns it and then advances the state
    /// machine to prepare the following one.
    /// </summary>
    private int currentByte = -1;
    /// <summary>
    /// StartBlock and the Part A states are only passed through during setup, which is why ReadByte
    /// rejects them.
    /// </summary>
    private ReadState state = ReadState.StartBlock;

    /// <summary>
    /// Reads and checks the stream header and decodes the first block before returning, so errors
    /// in either are thrown from the constructor.
    /// </summary>
    public BZip2Stream(Stream input, bool leaveOpen)
    {
        this.input = input;
        this.leaveOpen = leaveOpen;
        Init();
    }

    /// <summary>
    /// Copies bytes from ReadByte into buffer until count bytes are stored or ReadByte returns -1,
    /// and returns the number stored; 0 means the stream has ended or count was 0.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count)
    {
        if (offset < 0)
        {
            throw new IndexOutOfRangeException(string.Format(ResourceStrings.GetString(23368099), offset));
        }
        if (count < 0)
        {
            throw new IndexOutOfRangeException(string.Format(ResourceStrings.GetString(23368068), count));
        }
        // The end of the requested range is checked against buffer.Length before any byte is
        // written.
        if (offset + count > buffer.Length)
        {
            throw new IndexOutOfRangeException(string.Format(ResourceStrings.GetString(23368038), offset, count, buffer.Length));
        }
        // input is null after Close, so reading a closed stream fails here.
        if (input == null)
        {
            throw new IOException(ResourceStrings.GetString(23368012));
        }

        int end = offset + count;
        int destination = offset;
        int value;
        while (destination < end && (value = ReadByte()) >= 0)
        {
            buffer[destination++] = (byte)value;
        }
        return destination - offset;
    }

    /// <summary>
    /// Lists the byte values marked in inUse in ascending order, so sequence number k maps to the
    /// k-th used value. For example, with only 97 and 99 in use, seqToUnseq starts [97, 99] and
    /// inUseCount is 2.
    /// </summary>
    private void MakeMaps()
    {
        bool[] inUse = tables.inUse;
        byte[] seqToUnseq = tables.seqToUnseq;
        int count = 0;
        for (int i = 0; i < 256; i++)
        {
            if (inUse[i])
            {
                seqToUnseq[count++] = (byte)i;
            }
        }
        inUseCount = count;
    }

    /// <summary>
    /// Returns the byte prepared by the previous call, then advances the state machine so
    /// currentByte holds the next one. If a block end is reached while advancing, the next block is
    /// decoded or Eof is set, but the byte in hand is still returned; -1 comes only on the
    /// following call.
    /// </summary>
    public override int ReadByte()
    {
        int result = currentByte;
        position++;
        switch (state)
        {
            case ReadState.Eof:
                return -1;
            case ReadState.StartBlock:
                throw new IOException(ResourceStrings.GetString(23367983));
            case ReadState.RandPartA:
                throw new IOException(ResourceStrings.GetString(23367983));
            // Part B detects runs of four equal bytes, and Part C emits the extra copies of such a
            // run.
            case ReadState.RandPartB:
                SetupRandPartB();
                break;
            case ReadState.RandPartC:
                SetupRandPartC();
                break;
            case ReadState.NoRandPartA:
                throw new IOException(ResourceStrings.GetString(23367983));
            case ReadState.NoRandPartB:
                SetupNoRandPartB();
                break;
            case ReadState.NoRandPartC:
                SetupNoRandPartC();
                break;
            default:
                throw new IOException(ResourceStrings.GetString(23367983));
        }
        return result;
    }

    public override bool CanRead
    {
        get
        {
            if (disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.GetString(23367967));
            }
            return input.CanRead;
        }
    }

    public override bool CanSeek
    {
        get { return false; }
    }

    public override bool CanWrite
    {
        get
        {
            if (disposed)
            {
                throw new ObjectDisposedException(ResourceStrings.GetString(23367967));
            }
            return input.CanWrite;
        }
    }

    public override void Flush()
    {
        if (disposed)
        {
            throw new ObjectDisposedException(ResourceStrings.GetString(23367967));
        }
        input.Flush();
    }

    public override long Length
    {
        get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Returns the count of ReadByte calls; it cannot be set.
    /// </summary>
    public override long Position
    {
        get { return position; }
        set { throw new NotSupportedException(); }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// When disposing, closes input without consulting leaveOpen and marks the stream disposed;
    /// base.Dispose runs even if closing throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        try
        {
            if (!disposed)
            {
                if (disposing && input != null)
                {
                    input.Close();
                }
                disposed = true;
            }
        }
        finally
        {
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Checks that input is readable, verifies the three header bytes and the block size digit,
    /// then decodes and prepares the first block.
    /// </summary>
    private void Init()
    {
        if (input == null)
        {
            throw new IOException(ResourceStrings.GetString(23367949));
        }
        if (!input.CanRead)
        {
            throw new IOException(ResourceStrings.GetString(23367399));
        }

        CheckMagic('B', 0);
        CheckMagic('Z', 1);
        CheckMagic('h', 2);

        // The digit '1' to '9' becomes blockSize100k, so '9' gives 9; any other byte, including -1
        // at end of input, is rejected.
        int blockSizeChar = input.ReadByte();
        if (blockSizeChar < '1' || blockSizeChar > '9')
        {
            throw new IOException(ResourceStrings.GetString(23367385) + ((char)blockSizeChar).ToString());
        }
        blockSize100k = blockSizeChar - '0';

        InitBlock();
        SetupBlock();
    }

    /// <summary>
    /// Reads one raw byte and throws if it differs from expected; magicPosition is used only in the
    /// message.
    /// </summary>
    private void CheckMagic(char expected, int magicPosition)
    {
        int value = input.ReadByte();
        if (value != expected)
        {
            throw new IOException(string.Format(ResourceStrings.GetString(23367313), magicPosition, (int)expected, value));
        }
    }

    /// <summary>
    /// Reads the six-byte marker through the bit reader because blocks need not start on a byte
    /// boundary, then either ends the stream or reads a block header and decodes the block data.
    /// </summary>
    private void InitBlock()
    {
        char magic1 = ReadChar();
        char magic2 = ReadChar();
        char magic3 = ReadChar();
        char magic4 = ReadChar();
        char magic5 = ReadChar();
        char magic6 = ReadChar();

        // This marker ends the stream: Complete reads and checks the combined CRC and sets Eof.
        if (magic1 == 0x17 && magic2 == 'r' && magic3 == 'E' && magic4 == '8' && magic5 == 'P' && magic6 == 0x90)
        {
            Complete();
            return;
        }

        // Any other marker sets Eof before throwing, so later reads return -1.
        if (magic1 != '1' || magic2 != 'A' || magic3 != 'Y' || magic4 != '&' || magic5 != 'S' || magic6 != 'Y')
        {
            state = ReadState.Eof;
            throw new IOException(string.Format(ResourceStrings.GetString(23367261), input.Position));
        }

        // The block header continues with the block CRC and then one flag bit for randomisation.
        storedBlockCrc = ReadUInt32();
        blockRandomised = ReadBits(1) == 1;

        // The arrays depend only on blockSize100k, so one set serves every block.
        if (tables == null)
        {
            tables = new DecodeTables(blockSize100k);
        }

        // Decodes the whole block into blockBytes and blockCounts before any of it is emitted.
        GetAndMoveToFrontDecode();

        // The CRC restarts here, and state stays StartBlock until SetupBlock moves it on.
        crc.Reset();
        state = ReadState.StartBlock;
    }

    /// <summary>
    /// Checks the finished block's CRC and folds it into the stream CRC by rotating left one bit
    /// and then XORing. For example, a running value of 0x80000001 rotates to 0x00000003 before the
    /// XOR.
    /// </summary>
    private void EndBlock()
    {
        computedBlockCrc = (uint)crc.GetCrc();
        if (storedBlockCrc != computedBlockCrc)
        {
            throw new IOException(string.Format(ResourceStrings.GetString(23367204), storedBlockCrc, computedBlockCrc));
        }
        computedCombinedCrc = (computedCombinedCrc << 1) | (computedCombinedCrc >> 31);
        computedCombinedCrc ^= computedBlockCrc;
    }

    /// <summary>
    /// Reads the stored stream CRC after the end marker; state and tables are cleared before the
    /// comparison, so a mismatch still leaves the stream at Eof.
    /// </summary>
    private void Complete()
    {
        storedCombinedCrc = ReadUInt32();
        state = ReadState.Eof;
        tables = null;
        if (storedCombinedCrc != computedCombinedCrc)
        {
            throw new IOException(string.Format(ResourceStrings.GetString(23367204), storedCombinedCrc, computedCombinedCrc));
        }
    }

    /// <summary>
    /// Closes input only when leaveOpen is false, and clears input and tables either way so later
    /// reads throw; a second call does nothing because input is then null.
    /// </summary>
    public override void Close()
    {
        Stream source = input;
        if (source != null)
        {
            try
            {
                if (!leaveOpen)
                {
                    source.Close();
                }
            }
            finally
            {
                tables = null;
                input = null;
            }
        }
    }

    /// <summary>
    /// Returns the next count bits, most significant first, pulling whole bytes into bitBuffer as
    /// needed and throwing at end of input. For example, with 3 live bits 101 and a next byte of
    /// 0xC0, ReadBits(5) gives 10111 = 23 and leaves 6 bits live.
    /// </summary>
    private int ReadBits(int count)
    {
        int live = bitsLive;
        int buffer = bitBuffer;
        if (live < count)
        {
            do
            {
                int next = input.ReadByte();
                if (next < 0)
                {
                    throw new IOException(ResourceStrings.GetString(23367675));
                }
                // Older bits move toward the top of the int, and the mask on return ignores any
                // that are already consumed.
                buffer = (buffer << 8) | next;
                live += 8;
            } while (live < count);
            bitBuffer = buffer;
        }
        bitsLive = live - count;
        return (buffer >> (live - count)) & ((1 << count) - 1);
    }

    private bool ReadBit()
    {
        return ReadBits(1) != 0;
    }

    private char ReadChar()
    {
        return (char)ReadBits(8);
    }

    /// <summary>
    /// Assembles four bytes most significant first from the bit reader, so the value need not be
    /// byte aligned.
    /// </summary>
    private uint ReadUInt32()
    {
        return (uint)((((((ReadBits(8) << 8) | ReadBits(8)) << 8) | ReadBits(8)) << 8) | ReadBits(8));
    }

    /// <summary>
    /// Builds canonical Huffman lookup tables from code lengths. perm lists symbols by length and
    /// then by symbol number, limit[len] is the largest code of that length, and baseTable[len] is
    /// subtracted from a code to index perm. Lengths A=1, B=2, C=3, D=3 give codes 0, 10, 110, 111,
    /// limit 0, 2, 7 and base 0, 1, 4, so code 111 (7) maps to perm[7 - 4] = D.
    /// </summary>
    private static void CreateDecodeTables(int[] limit, int[] baseTable, int[] perm, char[] length, int minLen, int maxLen, int alphaSize)
    {
        int permIndex = 0;
        for (int len = minLen; len <= maxLen; len++)
        {
            for (int symbol = 0; symbol < alphaSize; symbol++)
            {
                if (length[symbol] == len)
                {
                    perm[permIndex++] = symbol;
                }
            }
        }

        for (int i = BZip2Constants.MaxDistanceCodes; --i > 0;)
        {
            baseTable[i] = 0;
            limit[i] = 0;
        }

        // Counts are stored at length + 1, so after the prefix sum baseTable[len] is the number of
        // symbols shorter than len.
        for (int i = 0; i < alphaSize; i++)
        {
            baseTable[length[i] + 1]++;
        }

        int sum = baseTable[0];
        for (int i = 1; i < BZip2Constants.MaxDistanceCodes; i++)
        {
            sum += baseTable[i];
            baseTable[i] = sum;
        }

        // vec walks the canonical codes: each length adds its symbol count, records the last code
        // as limit, then doubles for the next length.
        int vec = 0;
        int previous = baseTable[minLen];
        for (int i = minLen; i <= maxLen; i++)
        {
            int current = baseTable[i + 1];
            vec += current - previous;
            previous = current;
            limit[i] = vec - 1;
            vec <<= 1;
        }

        // Turns baseTable[len] into the offset that maps the first code of length len onto that
        // length's first entry in perm.
        for (int i = minLen + 1; i <= maxLen; i++)
        {
            baseTable[i] = ((limit[i - 1] + 1) << 1) - baseTable[i];
        }
    }

    /// <summary>
    /// Reads the block's symbol map, selectors and code lengths, then builds one decoding table per
    /// Huffman group.
    /// </summary>
    private void RecvDecodingTables()
    {
        DecodeTables t = tables;
        bool[] inUse = t.inUse;
        byte[] pos = t.selectorMtf;

        // Sixteen bits mark which 16-value ranges of bytes appear, and each marked range is
        // followed by 16 bits for its individual values.
        int inUse16 = 0;
        for (int i = 0; i < 16; i++)
        {
            if (ReadBit())
            {
                inUse16 |= 1 << i;
            }
        }

        for (int i = 256; --i >= 0;)
        {
            inUse[i] = false;
        }

        for (int i = 0; i < 16; i++)
        {
            if ((inUse16 & (1 << i)) != 0)
            {
                // i16 is the first byte value of range i, so bit j marks value 16 * i + j.
                int i16 = i << 4;
                for (int j = 0; j < 16; j++)
                {
                    if (ReadBit())
                    {
                        inUse[i16 + j] = true;
                    }
                }
            }
        }

        MakeMaps();
        // The alphabet has inUseCount + 2 symbols; the highest, inUseCount + 1, ends the block.
        int alphaSize = inUseCount + 2;

        // Group and selector counts are checked against the array sizes before either is used as
        // an index.
        int groupCount = ReadBits(3);
        if (groupCount < 1 || groupCount > t.codeLengths.Length || groupCount > pos.Length)
        {
            throw new IOException(ResourceStrings.GetString(23367644));
        }

        int selectorCount = ReadBits(15);
        if (selectorCount < 1 || selectorCount > t.selectors.Length || selectorCount > t.selectorLengths.Length)
        {
            throw new IOException(ResourceStrings.GetString(23367644));
        }
        selectorsInUse = selectorCount;

        // Each selector is sent as a count of 1 bits ended by a 0 bit; the count is a
        // move-to-front index and must stay below groupCount.
        for (int i = 0; i < selectorCount; i++)
        {
            int j = 0;
            while (ReadBit())
            {
                j++;
                if (j >= groupCount)
                {
                    throw new IOException(ResourceStrings.GetString(23367644));
                }
            }
            t.selectorLengths[i] = (byte)j;
        }

        for (int v = groupCount; --v >= 0;)
        {
            pos[v] = (byte)v;
        }

        // Undoes move-to-front on the selectors: entry v of pos moves to the front and is the
        // group used. With three groups and indexes 2, 0, 1, pos becomes [2,0,1], stays the same,
        // then becomes [0,2,1], giving selectors 2, 2, 0.
        for (int i = 0; i < selectorCount; i++)
        {
            int v = t.selectorLengths[i];
            byte tmp = pos[v];
            for (; v > 0; v--)
            {
                pos[v] = pos[v - 1];
            }
            pos[0] = tmp;
            t.selectors[i] = tmp;
        }

        char[][] codeLengths = t.codeLengths;
        // Each group starts from a 5-bit length, and each symbol's length is the running value
        // after its deltas: bits 1 0 add one, bits 1 1 subtract one, and a 0 bit ends the symbol.
        // Starting from 5, bits 10 10 0 give 7.
        for (int g = 0; g < groupCount; g++)
        {
            int curr = ReadBits(5);
            char[] lengths = codeLengths[g];
            for (int i = 0; i < alphaSize; i++)
            {
                while (ReadBit())
                {
                    curr += ReadBit() ? -1 : 1;
                }
                lengths[i] = (char)curr;
            }
        }

        CreateHuffmanDecodingTables(alphaSize, groupCount);
    }

    /// <summary>
    /// Finds the shortest and longest code length in each group and builds its tables; minLens
    /// keeps the shortest, where decoding starts.
    /// </summary>
    private void CreateHuffmanDecodingTables(int alphaSize, int groupCount)
    {
        DecodeTables t = tables;
        char[][] codeLengths = t.codeLengths;

        for (int g = 0; g < groupCount; g++)
        {
            int minLen = 32;
            int maxLen = 0;
            char[] lengths = codeLengths[g];
            for (int i = alphaSize; --i >= 0;)
            {
                char len = lengths[i];
                if (len > maxLen)
                {
                    maxLen = len;
                }
                if (len < minLen)
                {
                    minLen = len;
                }
            }
            CreateDecodeTables(t.limit[g], t.baseTable[g], t.perm[g], codeLengths[g], minLen, maxLen, alphaSize);
            t.minLens[g] = minLen;
        }
    }

    /// <summary>
    /// Huffman-decodes one block's symbols, undoes the run and move-to-front coding, and stores the
    /// result in blockBytes, with per-byte counts in blockCounts for SetupBlock.
    /// </summary>
    private void GetAndMoveToFrontDecode()
    {
        DecodeTables t = tables;
        origPtr = ReadBits(24);

        if (origPtr < 0)
        {
            throw new IOException(ResourceStrings.GetString(23367644));
        }
        // origPtr must not exceed the largest block size for this header plus 10.
        if (origPtr > 10 + BZip2Constants.MaxBlockSize * blockSize100k)
        {
            throw new IOException(ResourceStrings.GetString(23367644));
        }

        RecvDecodingTables();

        byte[] mtf = t.mtfBytes;
        int limitLast = blockSize100k * BZip2Constants.MaxBlockSize;

        // Resets the move-to-front list to 0..255 and clears the byte counts for this block.
        for (int i = 256; --i >= 0;)
        {
            mtf[i] = (byte)i;
            t.blockCounts[i] = 0;
        }

        int groupIndex = 0;
        // The first symbol is decoded from group 0 below, so one of its SearchDepth symbols is
        // already used. Each later symbol decrements groupPos, and the next selector takes over
        // when it reaches 0.
        int groupPos = BZip2Constants.SearchDepth - 1;
        int eob = inUseCount + 1;
        int nextSym = GetAndMoveToFrontDecode0(0);
        // From here the bit reader runs on these locals, which are written back at the end; a
        // ReadBits call in between would read stale fields.
        int buffer = bitBuffer;
        int live = bitsLive;
        int lastShadow = -1;
        int zt = t.selectors[groupIndex] & 0xff;
        int[] baseZt = t.baseTable[zt];
        int[] limitZt = t.limit[zt];
        int[] permZt = t.perm[zt];
        int minLensZt = t.minLens[zt];

        while (nextSym != eob)
        {
            // Run symbols encode a repeat count in bijective base 2: NullChar adds weight and
            // StartChar adds twice weight, and weight doubles after each symbol. For NullChar then
            // StartChar, runCount goes -1, 0, 4, so 5 copies are written.
            if (nextSym == BZip2Constants.NullChar || nextSym == BZip2Constants.StartChar)
            {
                int runCount = -1;
                int weight = 1;
                while (true)
                {
                    if (nextSym == BZip2Constants.NullChar)
                    {
                        runCount += weight;
                    }
                    else if (nextSym == BZip2Constants.StartChar)
                    {
                        runCount += weight << 1;
                    }
                    else
                    {
                        break;
                    }

                    if (groupPos == 0)
                    {
                        groupPos = BZip2Constants.SearchDepth - 1;
                        if (++groupIndex >= selectorsInUse)
                        {
                            throw new IOException(ResourceStrings.GetString(23367644));
                        }
                        zt = t.selectors[groupIndex] & 0xff;
                        baseZt = t.baseTable[zt];
                        limitZt = t.limit[zt];
                        permZt = t.perm[zt];
                        minLensZt = t.minLens[zt];
                    }
                    else
                    {
                        groupPos--;
                    }

                    // Decodes one symbol: read the group's shortest code length, extend by one bit
                    // while the code exceeds that length's limit, then look the symbol up in perm.
                    int codeLength = minLensZt;
                    while (live < codeLength)
                    {
                        int next = input.ReadByte();
                        if (next >= 0)
                        {
                            buffer = (buffer << 8) | next;
                            live += 8;
                        }
                        else
                        {
                            throw new IOException(ResourceStrings.GetString(23367675));
                        }
                    }
                    int code = (buffer >> (live - codeLength)) & ((1 << codeLength) - 1);
                    live -= codeLength;

                    while (code > limitZt[codeLength])
                    {
                        codeLength++;
                        while (live < 1)
                        {
                            int next = input.ReadByte();
                            if (next >= 0)
                            {
                                buffer = (buffer << 8) | next;
                                live += 8;
                            }
                            else
                            {
                                throw new IOException(ResourceStrings.GetString(23367675));
                            }
                        }
                        live--;
                        code = (code << 1) | ((buffer >> live) & 1);
                    }
                    nextSym = permZt[code - baseZt[codeLength]];
                    weight <<= 1;
                }

                // A run repeats the byte at the front of the move-to-front list and leaves the
                // list unchanged.
                byte ch = t.seqToUnseq[mtf[0]];
                t.blockCounts[ch & 0xff] += runCount + 1;

                while (runCount-- >= 0)
                {
                    t.blockBytes[++lastShadow] = ch;
                }

                // The block limit is checked after the whole run has been written.
                if (lastShadow >= limitLast)
                {
                    throw new IOException(ResourceStrings.GetString(23367624));
                }
            }
            else
            {
                // Any other symbol s outputs the entry at list position s - 1 and moves it to the
                // front. For list [5, 9, 3, ...] and s = 3, seqToUnseq[3] is stored and the list
                // becomes [3, 5, 9, ...].
                if (++lastShadow >= limitLast)
                {
                    throw new IOException(ResourceStrings.GetString(23367624));
                }

                byte tmp = mtf[nextSym - 1];
                t.blockCounts[t.seqToUnseq[tmp] & 0xff]++;
                t.blockBytes[lastShadow] = t.seqToUnseq[tmp];

                // Short moves shift entries one at a time and longer ones use Buffer.BlockCopy;
                // both move positions 0 to s - 2 back by one.
                if (nextSym <= 16)
                {
                    for (int j = nextSym - 1; j > 0; j--)
                    {
                        mtf[j] = mtf[j - 1];
                    }
                }
                else
                {
                    Buffer.BlockCopy(mtf, 0, mtf, 1, nextSym - 1);
                }

                mtf[0] = tmp;

                if (groupPos == 0)
                {
                    groupPos = BZip2Constants.SearchDepth - 1;
                    if (++groupIndex >= selectorsInUse)
                    {
                        throw new IOException(ResourceStrings.GetString(23367644));
                    }
                    zt = t.selectors[groupIndex] & 0xff;
                    baseZt = t.baseTable[zt];
                    limitZt = t.limit[zt];
                    permZt = t.perm[zt];
                    minLensZt = t.minLens[zt];
                }
                else
                {
                    groupPos--;
                }

                int codeLength = minLensZt;
                while (live < codeLength)
                {
                    int next = input.ReadByte();
                    if (next >= 0)
                    {
                        buffer = (buffer << 8) | next;
                        live += 8;
                    }
                    else
                    {
                        throw new IOException(ResourceStrings.GetString(23367675));
                    }
                }
                int code = (buffer >> (live - codeLength)) & ((1 << codeLength) - 1);
                live -= codeLength;

                while (code > limitZt[codeLength])
                {
                    codeLength++;
                    while (live < 1)
                    {
                        int next = input.ReadByte();
                        if (next >= 0)
                        {
                            buffer = (buffer << 8) | next;
                            live += 8;
                        }
                        else
                        {
                            throw new IOException(ResourceStrings.GetString(23367675));
                        }
                    }
                    live--;
                    code = (code << 1) | ((buffer >> live) & 1);
                }
                nextSym = permZt[code - baseZt[codeLength]];
            }
        }

        // lastIndex is the number of decoded bytes minus one, so a block that ends at once gives
        // -1.
        lastIndex = lastShadow;
        bitsLive = live;
        bitBuffer = buffer;
    }

    /// <summary>
    /// Decodes the block's first symbol with the given group's tables, using ReadBits for the first
    /// bits and the same bit-by-bit extension as the main loop, then stores the bit reader state
    /// back in the fields.
    /// </summary>
    private int GetAndMoveToFrontDecode0(int groupIndex)
    {
        DecodeTables t = tables;
        int zt = t.selectors[groupIndex] & 0xff;
        int[] limitZt = t.limit[zt];
        int codeLength = t.minLens[zt];
        int code = ReadBits(codeLength);
        int live = bitsLive;
        int buffer = bitBuffer;

        while (code > limitZt[codeLength])
        {
            codeLength++;
            while (live < 1)
            {
                int next = input.ReadByte();
                if (next >= 0)
                {
                    buffer = (buffer << 8) | next;
                    live += 8;
                }
                else
                {
                    throw new IOException(ResourceStrings.GetString(23367675));
                }
            }
            live--;
            code = (code << 1) | ((buffer >> live) & 1);
        }

        bitsLive = live;
        bitBuffer = buffer;
        return t.perm[zt][code - t.baseTable[zt][codeLength]];
    }

    /// <summary>
    /// Prepares the inverse Burrows–Wheeler walk for the block and emits its first byte; does
    /// nothing once Complete has cleared tables.
    /// </summary>
    private void SetupBlock()
    {
        if (tables == null)
        {
            return;
        }

        DecodeTables t = tables;
        int[] nextTable = t.GetNextTable(lastIndex + 1);

        // Each byte count must lie between 0 and the block length, and the cumulative table built
        // next must be in range and non-decreasing, before they are used as indexes.
        for (int i = 0; i <= 255; i++)
        {
            if (t.blockCounts[i] < 0 || t.blockCounts[i] > lastIndex + 1)
            {
                throw new Exception(ResourceStrings.GetString(23367644));
            }
        }

        // cftab[v] becomes the number of block bytes smaller than v, so cftab[256] equals the
        // block length.
        t.cftab[0] = 0;
        for (int i = 1; i <= 256; i++)
        {
            t.cftab[i] = t.blockCounts[i - 1];
        }
        for (int i = 1; i <= 256; i++)
        {
            t.cftab[i] += t.cftab[i - 1];
        }
        for (int i = 0; i <= 256; i++)
        {
            if (t.cftab[i] < 0 || t.cftab[i] > lastIndex + 1)
            {
                throw new Exception(string.Format(ResourceStrings.GetString(23367588), i, t.cftab[i], lastIndex));
            }
        }
        for (int i = 1; i <= 256; i++)
        {
            if (t.cftab[i - 1] > t.cftab[i])
            {
                throw new Exception(ResourceStrings.GetString(23367644));
            }
        }

        // A stable counting sort: position i goes to the next free slot for its byte value. For
        // block bytes 'b', 'a', 'b', 'a' gets slot 0 and 'b' gets slots 1 and 2, so nextTable is
        // [1, 0, 2].
        int last = lastIndex;
        for (int i = 0; i <= last; i++)
        {
            nextTable[t.cftab[t.blockBytes[i] & 0xff]++] = i;
        }

        if (origPtr < 0 || origPtr >= nextTable.Length)
        {
            throw new IOException(ResourceStrings.GetString(23367543));
        }

        // Output starts at nextTable[origPtr], and each later byte follows nextTable from the
        // previous position.
        tablePos = nextTable[origPtr];
        runLength = 0;
        outputCount = 0;
        currentChar = 256;

        // Randomised blocks restart the countdown and the table index at 0.
        if (blockRandomised)
        {
            randToGo = 0;
            randTablePos = 0;
            SetupRandPartA();
            return;
        }
        SetupNoRandPartA();
    }

    /// <summary>
    /// Emits the next block byte of a randomised block, flipping its lowest bit when randToGo is 1
    /// after the countdown step; once outputCount passes lastIndex, it checks the CRC and moves to
    /// the next block.
    /// </summary>
    private void SetupRandPartA()
    {
        if (outputCount <= lastIndex)
        {
            previousChar = currentChar;
            int ch = tables.blockBytes[tablePos] & 0xff;
            tablePos = tables.nextTable[tablePos];
            if (randToGo == 0)
            {
                // A countdown of zero reloads from the table at randTablePos, minus one.
                randToGo = BitUtil.GetRandNum(randTablePos) - 1;
                if (++randTablePos == 512)
                {
                    randTablePos = 0;
                }
            }
            else
            {
                randToGo--;
            }
            ch ^= randToGo == 1 ? 1 : 0;
            currentChar = ch;
            outputCount++;
            currentByte = ch;
            state = ReadState.RandPartB;
            crc.UpdateByte((byte)ch);
            return;
        }

        EndBlock();
        InitBlock();
        SetupBlock();
    }

    /// <summary>
    /// Emits the next block byte into currentByte and the CRC and leaves state at NoRandPartB. When
    /// the block is used up, it sets NoRandPartA first, so a throw from the CRC check or the next
    /// block makes later reads fail, and then moves to the next block.
    /// </summary>
    private void SetupNoRandPartA()
    {
        if (outputCount <= lastIndex)
        {
            previousChar = currentChar;
            int ch = tables.blockBytes[tablePos] & 0xff;
            currentChar = ch;
            tablePos = tables.nextTable[tablePos];
            outputCount++;
            currentByte = ch;
            state = ReadState.NoRandPartB;
            crc.UpdateByte((byte)ch);
            return;
        }

        state = ReadState.NoRandPartA;
        EndBlock();
        InitBlock();
        SetupBlock();
    }

    /// <summary>
    /// Detects runs the same way as SetupNoRandPartB, except that the repeat count byte also goes
    /// through the randomisation countdown and may have its lowest bit flipped.
    /// </summary>
    private void SetupRandPartB()
    {
        if (currentChar != previousChar)
        {
            state = ReadState.RandPartA;
            runLength = 1;
            SetupRandPartA();
            return;
        }

        if (++runLength >= 4)
        {
            repeatCount = (char)(tables.blockBytes[tablePos] & 0xff);
            tablePos = tables.nextTable[tablePos];
            if (randToGo == 0)
            {
                randToGo = BitUtil.GetRandNum(randTablePos) - 1;
                if (++randTablePos == 512)
                {
                    randTablePos = 0;
                }
            }
            else
            {
                randToGo--;
            }
            repeatIndex = 0;
            state = ReadState.RandPartC;
            if (randToGo == 1)
            {
                repeatCount = (char)(repeatCount ^ 1);
            }
            SetupRandPartC();
            return;
        }

        state = ReadState.RandPartA;
        SetupRandPartA();
    }

    /// <summary>
    /// Emits currentChar again until repeatCount copies are out, then counts the consumed
    /// repeat-count byte and returns to Part A.
    /// </summary>
    private void SetupRandPartC()
    {
        if (repeatIndex < repeatCount)
        {
            currentByte = currentChar;
            crc.UpdateByte((byte)currentChar);
            repeatIndex++;
            return;
        }

        state = ReadState.RandPartA;
        outputCount++;
        runLength = 0;
        SetupRandPartA();
    }

    /// <summary>
    /// A different byte resets the run to 1, and the fourth equal byte makes the following block
    /// byte a repeat count for Part C. For block bytes A A A A 2, the output is six As.
    /// </summary>
    private void SetupNoRandPartB()
    {
        if (currentChar != previousChar)
        {
            runLength = 1;
            SetupNoRandPartA();
            return;
        }

        if (++runLength >= 4)
        {
            repeatCount = (char)(tables.blockBytes[tablePos] & 0xff);
            tablePos = tables.nextTable[tablePos];
            repeatIndex = 0;
            SetupNoRandPartC();
            return;
        }

        SetupNoRandPartA();
    }

    /// <summary>
    /// Emits one extra copy per call until repeatIndex reaches repeatCount, so a count of 0 moves
    /// straight on; outputCount then rises once for the count byte taken from the block in Part B.
    /// </summary>
    private void SetupNoRandPartC()
    {
        if (repeatIndex < repeatCount)
        {
            int ch = currentChar;
            currentByte = ch;
            crc.UpdateByte((byte)ch);
            repeatIndex++;
            state = ReadState.NoRandPartC;
            return;
        }

        outputCount++;
        runLength = 0;
        SetupNoRandPartA();
    }

    private sealed partial class DecodeTables
    {
        /// <summary>
        /// Number of times each byte value occurs in the current block; filled during decoding and
        /// used by SetupBlock.
        /// </summary>
        public readonly int[] blockCounts;
        /// <summary>
        /// limit, baseTable and perm are indexed by group and then by code length or position, as
        /// built in CreateDecodeTables.
        /// </summary>
        public readonly int[][] limit;
        public readonly int[][] baseTable;
        public readonly int[][] perm;
        public readonly int[] minLens;
        public readonly int[] cftab;
        /// <summary>
        /// Move-to-front list of sequence numbers, reset to 0..255 for each block.
        /// </summary>
        public readonly byte[] mtfBytes;
        public readonly char[][] codeLengths;
        public readonly byte[] selectorMtf;
        /// <summary>
        /// nextTable and blockBytes are the only arrays that are not readonly; GetNextTable
        /// replaces nextTable when a block needs a longer one.
        /// </summary>
        public int[] nextTable;
        public byte[] blockBytes;
        public readonly bool[] inUse;
        public readonly byte[] seqToUnseq;
        public readonly byte[] selectors;
        public readonly byte[] selectorLengths;

        /// <summary>
        /// Returns the existing table when it is long enough, so it may be longer than the block;
        /// otherwise it allocates one with exactly length entries and keeps it.
        /// </summary>
        public int[] GetNextTable(int length)
        {
            int[] table = nextTable;
            if (table == null || table.Length < length)
            {
                nextTable = table = new int[length];
            }
            return table;
        }
    }
}
