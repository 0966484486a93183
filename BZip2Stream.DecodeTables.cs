internal sealed partial class BZip2Stream
{
    private sealed partial class DecodeTables
    {
        /// <summary>
        /// Allocates the tables for one stream; the block holds blockSize100k times 100000 bytes.
        /// </summary>
        public DecodeTables(int blockSize100k)
        {
            int groups = BZip2Constants.GroupCount;
            int alphaSize = BZip2Constants.MaxAlphaSize;
            blockCounts = new int[256];
            limit = new int[groups][];
            baseTable = new int[groups][];
            perm = new int[groups][];
            codeLengths = new char[groups][];
            // Every group gets its own MaxAlphaSize-entry table in each of the four jagged arrays,
            // so one symbol index works in all of them.
            for (int i = 0; i < groups; i++)
            {
                limit[i] = new int[alphaSize];
                baseTable[i] = new int[alphaSize];
                perm[i] = new int[alphaSize];
                codeLengths[i] = new char[alphaSize];
            }
            minLens = new int[groups];
            cftab = new int[257];
            mtfBytes = new byte[256];
            selectorMtf = new byte[groups];
            // This is the only allocation that grows with the stream: a blockSize100k of 9 gives
            // nine times MaxBlockSize bytes.
            blockBytes = new byte[blockSize100k * BZip2Constants.MaxBlockSize];
            inUse = new bool[256];
            seqToUnseq = new byte[256];
            selectors = new byte[BZip2Constants.MaxSelectors];
            selectorLengths = new byte[BZip2Constants.MaxSelectors];
        }
    }
}
