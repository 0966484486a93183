/*
 * Reads records from a device's paged memory over a serial link and turns them into sweep data,
 * and also loads, imports and saves sweeps as files. Memory is handled as 4096-byte pages whose
 * buffers come from InitializeBuffers. RequestPageAndWait sends a read command, polls for the
 * reply, then hands the page to ParseRecordBlock. That method sorts each entry by its first byte
 * into primaryRecords, secondaryRecords, setupRecords and the combined allRecords list. Data
 * blocks are decoded by ParseSweepData into timestamped samples gathered in sweepTraces and
 * ResultLog. SaveSweepFiles works out page positions from the headers in allRecords, so
 * VerifyRecords (or some other code that fills the lists) has to run before it.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Threading;

public sealed partial class DeviceController : IDisposable
{
    #region Public Methods

    /// <summary>
    /// Empties all four record lists in one step so positions in primaryRecords and allRecords keep
    /// matching each other; sweepTraces and savedFiles are left as they are.
    /// </summary>
    public void ClearRecords()
    {
        this.primaryRecords.Clear();
        this.setupRecords.Clear();
        this.allRecords.Clear();
        this.secondaryRecords.Clear();
    }

    /// <summary>
    /// Counts stored header records only. A header whose flags are 65535 raises recordCount but is
    /// never added here, and VerifyRecords compares the two numbers.
    /// </summary>
    public int GetRecordCount()
    {
        int result = this.primaryRecords.Count;
        return result;
    }

    public string GetRecordText(ushort index)
    {
        string result = this.GetPrimaryRecord(index).ToString();
        return result;
    }

    /// <summary>
    /// An index past the end is clamped to the last record, e.g. 7 with five records reads index 4.
    /// With an empty list the clamp yields 65535 and the list indexer throws.
    /// </summary>
    public ZipEntryHeader GetPrimaryRecord(ushort live)
    {
        if (live > this.primaryRecords.Count - 1)
        {
            live = (ushort)(this.primaryRecords.Count - 1);
        }
        ZipEntryHeader result = this.primaryRecords[(int)live];
        return result;
    }

    /// <summary>
    /// Clamps the same way over allRecords, which holds headers and expansion entries in the order
    /// they were read; ParseSweepData uses it to find the header that owns a data block.
    /// </summary>
    public ZipEntryHeader GetRecordFromAll(ushort index)
    {
        if (index > this.allRecords.Count - 1)
        {
            index = (ushort)(this.allRecords.Count - 1);
        }
        ZipEntryHeader result = this.allRecords[(int)index];
        return result;
    }

    /// <summary>
    /// Removes one record by its 1-based number and returns false, with a log line, when the number
    /// is out of range or the removal throws.
    /// </summary>
    private bool RemoveRecord(ushort recordNumber)
    {
        bool removed = true;
        // Device record numbers start at 1, so number 1 maps to list index 0.
        recordNumber -= 1;
        try
        {
            // Only primaryRecords changes here; allRecords, which ComputeOffset and
            // FindRecordIndex use, keeps the entry.
            removed = (recordNumber < this.primaryRecords.Count);
            if (removed)
            {
                // The range check above has passed, so GetPrimaryRecord does not clamp, and the
                // record is removed by reference.
                this.primaryRecords.Remove(this.GetPrimaryRecord(recordNumber));
            }
            else
            {
                this.Log(ResourceStrings.GetString(23502060) + recordNumber.ToString(), true);
            }
        }
        catch (Exception ex)
        {
            removed = false;
            this.Log(ResourceStrings.GetString(23501998) + ex.ToString(), true);
        }
        return removed;
    }

    /// <summary>
    /// Returns the flags of the clamped primary record, the same value that ComputeRecordPages
    /// multiplies by the row size.
    /// </summary>
    public ushort GetRecordValue(ushort live)
    {
        ushort result = this.GetPrimaryRecord(live).GetFlags();
        return result;
    }

    /// <summary>
    /// Classifies the entry at byte start of a page buffer by its kind byte. Headers go into
    /// primaryRecords and allRecords, data blocks go into setupRecords and are decoded into sweeps,
    /// and expansion entries go into secondaryRecords and allRecords. Invalid or unknown kinds are
    /// only logged. Any exception is logged as a non-debug message and not rethrown.
    /// </summary>
    private void ParseRecordBlock(ushort pageIndex, byte start, ushort end, ushort recordIndex)
    {
        try
        {
            // The offset stays 0, so every position is relative to start inside the page buffer.
            uint offset = 0U;
            byte[] data = this.memoryPages[(int)pageIndex].GetData();
            string empty = string.Empty;
            // The first byte of the entry decides its kind; the same byte is read again inside the
            // record constructors.
            EntryKind kind = (EntryKind)this.memoryPages[(int)pageIndex].GetData()[(int)(offset + start)];

            if (kind != EntryKind.Header)
            {
                if (kind != EntryKind.Data)
                {
                    if (kind == EntryKind.Invalid)
                    {
                        this.Log(empty + ResourceStrings.GetString(23502227), true);
                    }
                    else if (kind != EntryKind.Expansion)
                    {
                        this.Log(empty + ResourceStrings.GetString(23502192), true);
                    }
                    else
                    {
                        /* called when trying to acquire expansion name after the main unit */
                        ZipEntryHeader expansion = new ZipEntryHeader(ref data, offset + (uint)start, EntryKind.Expansion);
                        // The entry also goes into allRecords so that ComputeOffset counts its
                        // pages when it walks the records before a given index.
                        secondaryRecords.Add(expansion);
                        allRecords.Add(expansion);
                        byte group = expansion.GetGroup();
                        string text = ResourceStrings.GetString(23502301) + group.ToString() + ResourceStrings.GetString(23502243) + expansion.GetLabel();
                        this.Log(text, true);
                    }
                }
                else
                {
                    /* called when processing data */
                    ChannelOffset item = new ChannelOffset(ref data, offset + (uint)start);
                    // The channel offset is stored before decoding, so it is kept even when
                    // ParseSweepData finds no sweep.
                    this.setupRecords.Add(item);
                    // The length is end minus start, e.g. start 32 and end 4000 gives 3968 bytes
                    // to decode; recordIndex selects the owning header in allRecords.
                    if (this.ParseSweepData(ref data, offset + (uint)start, (int)(end - start), recordIndex))
                    {
                        this.Log(ResourceStrings.GetString(23501871) + empty + item.ToString(), true);
                    }
                    else
                    {
                        this.Log(ResourceStrings.GetString(23501838) + recordIndex.ToString(), true);
                    }
                }
            }
            else
            {
                ZipEntryHeader header = new ZipEntryHeader(ref data, offset + (uint)start, EntryKind.Header);
                // A header with flags 65535 is logged with its group and not stored, yet it still
                // counts in recordCount below.
                if (header.GetFlags() != 65535)
                {
                    /* called when starting to process data */
                    this.primaryRecords.Add(header);
                    this.allRecords.Add(header);
                    this.Log(ResourceStrings.GetString(23501937) + empty + header.ToString(), true);
                    // Sets the timestamp for the first sample of this record; ParseSweepData moves
                    // it forward by one interval per sample.
                    this.lastUpdate = DateTime.Now;
                }
                else
                {
                    byte group = header.GetGroup();
                    this.Log(ResourceStrings.GetString(23501917) + group.ToString(), true);
                }
                // Resets errorCount at each header, so the count reported by ParseSweepData covers
                // all blocks of the current record.
                this.errorCount = 0U;
                this.recordCount += 1;
            }
        }
        catch (Exception ex)
        {
            this.Log(ex.ToString(), false);
        }
    }

    /// <summary>
    /// Decodes a data block as rows of header.GetPageSize() bytes. Each row has a zero marker byte,
    /// a size byte equal to the row size divided by 16, then GetIndex() amplitude bytes, and
    /// becomes one Sample. Rows with a bad marker or size byte are skipped and counted in
    /// errorCount. Returns true when sweepTraces holds any sample, including samples from earlier
    /// blocks.
    /// </summary>
    private bool ParseSweepData(ref byte[] source, uint offset, int length, ushort recordIndex)
    {
        ZipEntryHeader header = this.GetRecordFromAll(recordIndex);
        ushort points = header.GetIndex();
        ushort pageSize = (ushort)header.GetPageSize();
        byte[] block = new byte[length];
        Array.Copy(source, (long)offset, block, 0L, (long)length);
        // A single buffer of one value per point is filled again for each row.
        float[] amplitudes = new float[(int)points];
        // A tag of 0 would divide by zero in the interval below, so it is replaced by 10 on the
        // header object.
        if (header.GetTag() == 0)
        {
            header.SetTag(10);
            this.Log(ResourceStrings.GetString(23502166), true);
        }
        // The interval is round(1000 / tag) milliseconds, e.g. tag 10 gives 100 ms and tag 3 gives
        // 333 ms.
        TimeSpan interval = new TimeSpan(0, 0, 0, 0, (int)Math.Round(Convert.ToDouble(1.0 / (double)header.GetTag() * 1000.0)));
        int position = 0;
        int column = 0;
        while (position < block.Length)
        {
            // column is the position within the current row, e.g. row size 128 and position 300
            // gives column 44.
            column = position % (int)pageSize;
            if (column == 0)
            {
                if (block[position] != 0)
                {
                    this.Log(ResourceStrings.GetString(23502101) + block[position].ToString(), true);
                    this.errorCount += 1U;
                    // Position is at the start of the row here, so adding the row size lands on
                    // the start of the next row.
                    position += (int)pageSize;
                }
                else
                {
                    position++;
                }
            }
            else if (column == 1)
            {
                // For a 128-byte row the size byte must be 8, because 8 * 16 = 128.
                if (pageSize != block[position] * 16)
                {
                    this.Log(ResourceStrings.GetString(23502093) + block[position].ToString(), true);
                    this.errorCount += 1U;
                    // Position is at column 1 here, so adding row size minus 1 lands on the start
                    // of the next row.
                    position += pageSize - 1;
                }
                else
                {
                    position++;
                }
            }
            else if (column >= 2 && column < points + 2)
            {
                // Each byte is halved and negated, e.g. 150 becomes -75.0.
                float amplitude = (float)block[position] / -2f;
                amplitudes[column - 2] = amplitude;
                position++;
            }
            else
            {
                // Start and step are taken from the header's length and address fields, divided by
                // 1000 and by 1000000.
                double startFrequency = header.GetLength() / 1000.0;
                double stepFrequency = header.GetAddress() / 1000000.0;
                Sample item = new Sample(startFrequency, stepFrequency, ref amplitudes, this.lastUpdate);
                this.sweepTraces.Add(item);
                // Each sample in the record gets a timestamp one interval later than the one
                // before.
                this.lastUpdate = this.lastUpdate.Add(interval);
                // Skips the rest of the row. For row size 128 and 112 points the sample is built
                // at column 114, and 128 % 114 = 14 moves position to 128, the next row start.
                position += pageSize % (points + 2);
            }
        }
        // sweepTraces builds up over all data blocks of a record, so ResultLog is rebuilt from
        // every trace so far each time a block is decoded.
        bool parsed = this.sweepTraces.Count > 0;
        if (parsed)
        {
            this.ResultLog = new SampleHistory(this.sweepTraces.ToArray(), true);
        }
        if (this.errorCount > 0U)
        {
            this.Log(ResourceStrings.GetString(23501538) + header.GetGroup().ToString() + ResourceStrings.GetString(23501516) + header.GetFlags().ToString() + ResourceStrings.GetString(23501477) + this.errorCount.ToString(), true);
        }
        return parsed;
    }

    /// <summary>
    /// Reads one page from the device and parses it. For a header the read starts 32 bytes into the
    /// page. The method polls for up to about five seconds and accepts only header, data or
    /// expansion kind bytes. It returns false on a timeout or an unknown kind, and VerifyRecords
    /// stops its scan on that false.
    /// </summary>
    private bool RequestPageAndWait(ushort pageIndex, ushort size, EntryKind expected, ushort recordIndex)
    {
        byte headerOffset = 0;
        bool received = this.ConsumePendingFlag();
        received = true;
        EntryKind kind = EntryKind.Invalid;
        if (expected == EntryKind.Header)
        {
            headerOffset = 32;
        }
        // The page address comes from InitializeBuffers (page index times 4096) plus the header
        // offset.
        uint address = (uint)(this.memoryPages[(int)pageIndex].GetAddress() + headerOffset);
        // The count of 16-byte blocks, minus one, is sent as one byte: size 32 gives 1, size 4096
        // gives 255, and a header read of 4000 gives (4000-32)/16-1 = 247.
        byte blocks = (byte)((size - headerOffset) / 16 - 1);
        this.SendMemoryRequest(address, blocks, true);
        DateTime now = DateTime.Now;
        do
        {
            Thread.Sleep(100);
            string empty = string.Empty;
            this.ProcessReceivedData(false, out empty);
            received = this.ConsumePendingFlag();
        }
        while (!received && !(DateTime.Now - now > new TimeSpan(0, 0, 5)));
        if (received)
        {
            // Reads the kind byte from the page buffer at the offset where the request started.
            kind = (EntryKind)this.memoryPages[(int)pageIndex].GetData()[(int)headerOffset];
            received = ((kind == EntryKind.Header) || (kind == EntryKind.Data) || (kind == EntryKind.Expansion));
        }
        else
        {
            this.Log(ResourceStrings.GetString(23501468), true);
        }
        // During a VerifyRecords scan (expected Invalid) data pages count as received but are not
        // parsed; every other accepted page is parsed.
        if (received && ((kind != EntryKind.Data) || (expected != EntryKind.Invalid)))
        {
            // The requested size is passed as the end of the entry, so ParseSweepData decodes size
            // minus headerOffset bytes.
            this.ParseRecordBlock(pageIndex, headerOffset, size, recordIndex);
        }
        return received;
    }

    /// <summary>
    /// Gives the first page of record index by starting at page 256 and adding the pages of all
    /// earlier entries in allRecords, e.g. earlier records of 2 and 3 pages put index 2 at page
    /// 261.
    /// </summary>
    private ushort ComputeOffset(ushort index)
    {
        ushort page = 256;
        for (ushort i = 0; i < index; i += 1)
        {
            page += this.ComputeRecordPages(i);
        }
        return page;
    }

    /// <summary>
    /// Pages used by a record: size plus flags times row size, rounded up to whole 4096-byte pages.
    /// For size 32, flags 100 and row size 128 that is 12832 bytes, which gives 4 pages.
    /// </summary>
    private ushort ComputeRecordPages(ushort index)
    {
        int baseSize = 0;
        ZipEntryHeader header = this.allRecords[(int)index];
        ushort result = Convert.ToUInt16(Math.Ceiling((double)((uint)(baseSize + ((int)header.GetSize() + header.GetFlags() * header.GetPageSize()))) / 4096.0));
        return result;
    }

    /// <summary>
    /// Maps a 1-based primary record number to its position in allRecords by reference; if the
    /// record is not there, IndexOf's -1 becomes 65535.
    /// </summary>
    private ushort FindRecordIndex(ushort recordNumber)
    {
        ZipEntryHeader item = this.primaryRecords[recordNumber - 1];
        ushort result = (ushort)this.allRecords.IndexOf(item);
        return result;
    }

    /// <summary>
    /// Pages used by the first secondary record whose group equals id, worked out like
    /// ComputeRecordPages; with no match the size stays 0 and the result is 0.
    /// </summary>
    private ushort ComputeSecondaryPages(ushort id)
    {
        uint size = 0U;
        bool found = false;
        int i = 0;
        while (i < this.secondaryRecords.Count && !found)
        {
            ZipEntryHeader header = this.secondaryRecords[i];
            found = (header.GetGroup() == id);
            if (found)
            {
                size = (uint)header.GetSize() + (uint)header.GetFlags() * (uint)header.GetPageSize();
            }
            i++;
        }
        ushort result = Convert.ToUInt16(Math.Ceiling(size / 4096.0));
        return result;
    }

    /// <summary>
    /// Bytes to read from a record's last page: the total size modulo 4096 (e.g. 12832 &amp; 4095 =
    /// 544), plus 96 when the record spans more than one page, giving 640 for 4 pages.
    /// </summary>
    private ushort ComputeEndOffset(ushort index, uint chunks)
    {
        uint size = 0U;
        ZipEntryHeader header = this.allRecords[(int)index];
        size += (uint)header.GetSize() + (uint)header.GetFlags() * (uint)header.GetPageSize();
        size &= 4095u;
        if (chunks > 1U)
        {
            size += 96U;
        }
        ushort result = Convert.ToUInt16(size);
        return result;
    }

    /// <summary>
    /// Requests one block from address 4096 and reads its first byte as the id. It returns -1 when
    /// no reply arrives within about five seconds.
    /// </summary>
    public short ReadFirmwareId()
    {
        bool received = true;
        short id = -1;
        MemoryImage page = this.memoryPages[1];
        string empty = string.Empty;
        this.ProcessReceivedData(true, out empty);
        this.Log(ResourceStrings.GetString(23501411), false);
        // Address 4096 is the start address InitializeBuffers gives memoryPages[1], the page read
        // below.
        this.SendMemoryRequest(4096U, 0, true);
        DateTime now = DateTime.Now;
        do
        {
            Thread.Sleep(100);
            string msg;
            this.ProcessReceivedData(false, out msg);
            received = this.ConsumePendingFlag();
        }
        while (!received && !(DateTime.Now - now > new TimeSpan(0, 0, 5)));
        if (received)
        {
            // The byte is read from memoryPages[1] through the reference taken before the request,
            // so it sees whatever the receive path has written into that page.
            id = page.GetData()[0];
            this.Log(ResourceStrings.GetString(23501361) + id.ToString(), false);
        }
        else
        {
            this.Log(ResourceStrings.GetString(23501337), true);
        }
        return id;
    }

    /// <summary>
    /// Walks pages from 256 upward, reading 32 bytes of each, so that header and expansion entries
    /// are collected into the record lists. The walk ends at the first page that times out or has
    /// an unknown kind byte, which marks the end of stored records. Returns whether the number of
    /// headers seen equals the number stored.
    /// </summary>
    public bool VerifyRecords()
    {
        // recordCount is raised by ParseRecordBlock for every header seen during the scan.
        this.recordCount = 0;
        string msg;
        this.ProcessReceivedData(true, out msg);
        int expansionIndex = 0;
        bool received = true;
        // The non-short-circuit & is harmless here because both operands are plain bools.
        for (ushort page = 256; page < this.memoryPages.Length & received; page += 1)
        {
            // Passing Invalid as the expected kind makes RequestPageAndWait skip data pages
            // instead of decoding them.
            received = this.RequestPageAndWait(page, 32, EntryKind.Invalid, 0);
            // When a new expansion entry has just been added, the pages it covers are skipped;
            // minus 1 because the loop adds one more page.
            if (expansionIndex < this.secondaryRecords.Count)
            {
                ZipEntryHeader header = this.secondaryRecords[this.secondaryRecords.Count - 1];
                ushort pages = this.ComputeSecondaryPages(header.GetGroup());
                page += (ushort)(pages - 1);
                expansionIndex++;
            }
        }
        bool result = (int)this.recordCount == this.GetRecordCount();
        if (!result)
        {
            this.Log(ResourceStrings.GetString(23501784), true);
        }
        return result;
    }

    /// <summary>
    /// Reads records from device memory, decodes their sweeps and saves one file per header record
    /// into the folder fullfilename. A file of 0 means every record in allRecords. A non-zero file
    /// selects just that 1-based primary record. Saved paths go to savedFiles, and on success the
    /// display settings are refreshed from the last record's sweeps.
    /// </summary>
    public bool SaveSweepFiles(ushort file, string fullfilename)
    {
        bool success = true;
        this.sweepTraces.Clear();
        this.savedFiles.Clear();
        this.ResetSync(false);
        EntryKind kind = EntryKind.Invalid;
        ushort page = 256;
        // With no record chosen, the loop runs from allRecords index 0 to the end, starting at
        // page 256.
        ushort lastIndex = (ushort)this.allRecords.Count;
        ushort fileNumber = 1;
        if (file > 0)
        {
            fileNumber = file;
            // Both lastIndex and file become the record's index in allRecords, so the loop below
            // runs exactly once for that record.
            lastIndex = (file = this.FindRecordIndex(file));
            page = this.ComputeOffset(file);
        }
        do
        {
            ushort pages = this.ComputeRecordPages(file);
            ZipEntryHeader header = this.GetRecordFromAll(file);
            kind = header.GetKind();
            // Only headers produce files; expansion entries are stepped over by adding their page
            // count.
            if (kind == EntryKind.Header)
            {
                ushort size = 4000;
                // Stops at the last memory page, after the record's page count, or at the first
                // failed read.
                for (ushort chunk = 0; (page < this.memoryPages.Length && chunk < pages) & success; chunk++)
                {
                    // The first page is read as a header starting 32 bytes in, and later pages are
                    // full 4096-byte data pages.
                    if (chunk > 0)
                    {
                        kind = EntryKind.Data;
                        size = 4096;
                    }
                    // The last page reads only the bytes the record uses, e.g. 640; a one-page
                    // record uses this size in place of 4000.
                    if (chunk == pages - 1)
                    {
                        size = this.ComputeEndOffset(file, (uint)pages);
                    }
                    success = this.RequestPageAndWait(page, size, kind, file);
                    page++;
                }
                string text = string.Empty;
                if (success)
                {
                    // The file name is built from resource text, the running file number, the
                    // header label and the current time.
                    string value = ResourceStrings.GetString(23501707) + fileNumber.ToString() + ResourceStrings.GetString(23333388) + header.GetLabel() + ResourceStrings.GetString(23333388) + DateTime.Now.ToString(ResourceStrings.GetString(23436317)) + ResourceStrings.GetString(23436759);
                    text = Path.Combine(fullfilename, value);
                    success = this.SaveTrace(text, false);
                }
                if (success)
                {
                    this.Log(ResourceStrings.GetString(23454594) + text, false);
                    this.savedFiles.Add(text);
                    // The file number goes up only after a successful save, so numbering stays
                    // unbroken.
                    fileNumber += 1;
                }
            }
            else
            {
                page += pages;
            }
            file += 1;
            // Traces are cleared only when another record follows, so those of the last record
            // stay for RefreshSweepInfo.
            if (file < lastIndex)
            {
                this.sweepTraces.Clear();
                this.ResultLog.Reset();
            }
        }
        while (file < lastIndex & success);
        if (success)
        {
            this.RefreshSweepInfo();
        }
        return success;
    }

    /// <summary>
    /// Sends a removal command for a 1-based record number, or 255 for all records, then polls up
    /// to 100 times at 50 ms intervals for either of two confirmation replies. The last character
    /// of the reply decides success. A confirmed success is then applied to the local lists.
    /// </summary>
    public bool RemoveRecordsAndConfirm(byte recordNumber)
    {
        bool success = true;
        bool confirmed = false;
        try
        {
            if (success)
            {
                this.SendAddressCommand(recordNumber);

                this.Log(ResourceStrings.GetString(23501668) + recordNumber.ToString(), true);
                this.Log(ResourceStrings.GetString(23501656), true);
                for (int i = 0; i < 100 && !confirmed; i++)
                {
                    Thread.Sleep(50);
                    string response;
                    this.ProcessReceivedData(false, out response);
                    confirmed = (response == ResourceStrings.GetString(23501624) || response == ResourceStrings.GetString(23501613));
                    if (confirmed)
                    {
                        this.Log(ResourceStrings.GetString(23501586) + response, true);
                        // The last character is parsed as a signed byte and any non-zero value
                        // counts as true, e.g. a trailing 1 is success and 0 is failure.
                        success = Convert.ToBoolean(Convert.ToSByte(response.Substring(response.Length - 1)));
                        if (success)
                        {
                            // 255 stands for every record, matching SendAddressCommand, which
                            // sends 255 unchanged.
                            if ((int)recordNumber == 255)
                            {
                                this.ClearRecords();
                            }
                            else
                            {
                                success = this.RemoveRecord(recordNumber);
                            }
                        }
                    }
                }
                if (!confirmed)
                {
                    this.Log(ResourceStrings.GetString(23501576), true);
                }
            }
            else
            {
                this.Log(ResourceStrings.GetString(23501009), true);
            }
        }
        catch (Exception ex)
        {
            this.Log(ex.ToString(), true);
            success = false;
        }
        return success;
    }

    /// <summary>
    /// Sets display scale, frequency, channel count and mode from ResultLog. It also builds a
    /// summary text with the point count and the average time between samples. LoadSweep and
    /// AddTrace repeat the same steps.
    /// </summary>
    private void RefreshSweepInfo()
    {
        double minimum;
        double maximum;
        this.ResultLog.GetRange(out minimum, out maximum, this.calibration);
        // The upper scale sits 5 below the highest level and the lower scale 15 above the lowest,
        // where GetRange works these out using the calibration.
        this.SetAdjustedWithScale(maximum - 5.0);
        this.SetReferenceWithScale(minimum + 15.0);
        this.SetStartFrequency(this.ResultLog.GetSample(0u).GetStartFrequency());
        this.stepSize = this.ResultLog.GetSample(0u).GetStepFrequency();
        // The channel number is the point count minus one, e.g. 112 points gives 111.
        this.SetChannelNumber((ushort)(this.ResultLog.GetSample(0u).GetPointCount() - 1));
        // Point counts of 13 or 28 select the WiFi analyzer mode; every other count selects the
        // spectrum analyzer.
        if (this.ResultLog.GetSample(0u).GetPointCount() == 13 || this.ResultLog.GetSample(0u).GetPointCount() == 28)
        {
            this.operatingMode = OperatingMode.MODE_WIFI_ANALYZER;
        }
        else
        {
            this.operatingMode = OperatingMode.MODE_SPECTRUM_ANALYZER;
        }
        this.buildDate = this.ResultLog.GetSample(0u).GetPointCount().ToString() + ResourceStrings.GetString(23500985);
        if (this.ResultLog.GetNextVersion() > 1u)
        {
            this.averageInterval = 0.0;
            TimeSpan timeSpan = this.ResultLog.GetSample(this.ResultLog.GetNextVersion() - 1u).GetTimestamp() - this.ResultLog.GetSample(0u).GetTimestamp();
            // TotalHours * 3600 is the span in seconds, divided by the number of gaps, e.g. 11
            // samples over 5 s gives 0.5 s.
            this.averageInterval = timeSpan.TotalHours * 3600.0 / (this.ResultLog.GetNextVersion() - 1u);
            // Averages below one second are shown multiplied by 1000 with their own format and
            // unit text, e.g. 0.5 s shows as 500.
            if (this.averageInterval < 1.0)
            {
                this.buildDate = ResourceStrings.GetString(23500975) + (this.averageInterval * 1000.0).ToString(ResourceStrings.GetString(23384057)) + ResourceStrings.GetString(23500948) + this.buildDate;
                return;
            }
            this.buildDate = ResourceStrings.GetString(23500975) + this.averageInterval.ToString(ResourceStrings.GetString(23394367)) + ResourceStrings.GetString(23500953) + this.buildDate;
        }
    }

    /// <summary>
    /// Get filename of packet#
    /// </summary>
    public string GetSavedFile(int index)
    {
        // An index past the end is clamped to the last saved file; with no saved files the index
        // becomes -1 and the list indexer throws.
        int position = index;
        if (position >= this.savedFiles.Count)
        {
            position = this.savedFiles.Count - 1;
        }
        return this.savedFiles[position];
    }

    /// <summary>
    /// Creates a buffer for every memory page at address i * 4096, e.g. page 256 starts at 1048576.
    /// Expansion buffers get the same addresses only when includeExpansion is true.
    /// </summary>
    public void InitializeBuffers(bool includeExpansion)
    {
        for (int i = 0; i < this.memoryPages.Length; i++)
        {
            this.memoryPages[i] = new MemoryImage();
            this.memoryPages[i].SetAddress((uint)(i * 4096));
        }
        // The & includeExpansion condition makes the loop run zero times when the flag is false.
        for (int j = 0; j < this.expansionPagesPrimary.Length & includeExpansion; j++)
        {
            this.expansionPagesPrimary[j] = new MemoryImage();
            this.expansionPagesPrimary[j].SetAddress((uint)(j * 4096));
            this.expansionPagesSecondary[j] = new MemoryImage();
            this.expansionPagesSecondary[j].SetAddress((uint)(j * 4096));
        }
    }

    /// <summary>
    /// A stepIndex above 111 causes SendNewResolution(112) to be called.
    /// </summary>
    private void CheckIndexLimit()
    {
        if (this.stepIndex > 111)
        {
            this.SendNewResolution(112);
        }
    }

    /// <summary>
    /// Sends a memory read command when the protocol, model and firmware allow it; otherwise
    /// nothing is sent. The mode byte is 0, 1, 64 or 128 depending on the branch taken. The command
    /// is a resource prefix, the mode, the block count and four address bytes.
    /// </summary>
    public void SendMemoryRequest(uint address, byte blocks, bool useMemoryBank)
    {
        bool send = false;
        byte mode = 1;
        if (this.IsAlternateProtocol)
        {
            if (!useMemoryBank)
            {
                if (this.IsExtendedModel() || this.IsRfGenerator(false))
                {
                    mode = 0;
                    send = true;

                }
                else if (this.secondaryModel == DeviceModel.MODEL_WSUB3G || this.secondaryModel == DeviceModel.MODEL_2400 || this.secondaryModel == DeviceModel.MODEL_WSUB1G )
                {
                    send = true;
                }
            }
            else if (this.IsWirelessModel() && this.IsFirmwareAtLeast(3.15))
            {
                mode = 64;
                send = true;
            }
        }
        else if (useMemoryBank)
        {
            if (this.IsWirelessModel())
            {
                mode = 0;
                send = true;
            }
        }
        else if (this.IsExtendedModel() && this.IsFirmwareAtLeast(3.15))
        {
            mode = 128;
            send = true;
        }
        if (send)
        {
            // Clears the pending state and stores the requested address before sending.
            this.commandPending = false;
            this.memoryAddress = address;
            // The address goes least significant byte first, e.g. 4096 is sent as 0x00, 0x10,
            // 0x00, 0x00.
            this.SendRaw(ResourceStrings.GetString(23500943) + Convert.ToChar(mode).ToString() + Convert.ToChar(blocks).ToString() + Convert.ToChar(address & 255u).ToString() + Convert.ToChar(address >> 8 & 255u).ToString() + Convert.ToChar(address >> 16 & 255u).ToString() + Convert.ToChar(address >> 24 & 255u).ToString());
        }
    }

    /// <summary>
    /// Turns the 1-based record number into the device's 0-based number, e.g. 3 is sent as 2; 255
    /// is sent unchanged.
    /// </summary>
    public void SendAddressCommand(byte recordNumber)
    {
        if (recordNumber < byte.MaxValue)
        {
            this.SendRaw(ResourceStrings.GetString(23500918) + Convert.ToChar(recordNumber - 1).ToString());
        }
        else
        {
            this.SendRaw(ResourceStrings.GetString(23500918) + Convert.ToChar(recordNumber).ToString());
        }
    }

    public bool IsBusy2()
    {
        return this.isBusy2;
    }

    public void SetBusy2(bool value)
    {
        this.isBusy2 = value;
    }

    /// <summary>
    /// By the bytes/16 - 1 rule used in RequestPageAndWait, 63 blocks cover 1024 bytes from address
    /// 1024, and 31 blocks cover 512 bytes from address 0 when the memory bank is used.
    /// </summary>
    public void SendCalibrationRequest(bool useMemoryBank)
    {
        ushort address = 1024;
        byte blocks = 63;
        if (useMemoryBank)
        {
            address = 0;
            blocks = 31;
        }
        this.SendMemoryRequest(address, blocks, useMemoryBank);
    }

    /// <summary>
    /// Maps each info field to a fixed address and block count outside the memory bank, e.g. 3
    /// blocks read 64 bytes. Any other field is only logged.
    /// </summary>
    public void RequestDeviceInfo(DeviceInfoField field)
    {
        switch (field)
        {
            case DeviceInfoField.EXPANSION_TEMPERATURE:
                this.SendMemoryRequest(42U, 0, false);
                return;
            case DeviceInfoField.DATE:
                this.SendMemoryRequest(50U, 3, false);
                return;
            case DeviceInfoField.MAIN_SN:
                this.SendMemoryRequest(200U, 3, false);
                return;
            case DeviceInfoField.EXPANSION_FW_CAL:
                this.SendMemoryRequest(220U, 1, false);
                return;
            case DeviceInfoField.GENERATOR_EXPANSION_SN:
                this.SendMemoryRequest(240U, 3, false);
                return;
        }
        this.Log(ResourceStrings.GetString(23500925) + field.ToString(), false);
    }

    /// <summary>
    /// Calls the shared host with this controller, the code and the text as its argument array.
    /// </summary>
    public void NotifyHost(ushort code, string text)
    {
        object[] args = new object[]
        {
            this,
            code,
            text
        };
        ResourceLoader.GetSharedHost().Invoke(ResourceLoader.GetResourceStream(), "", args);
    }

    public void RequestSetup()
    {
        // Reads 64 bytes (3 blocks) from address 10 outside the memory bank.
        this.SendMemoryRequest(10U, 3, false);
    }

    /// <summary>
    /// Each attempt reads received lines until none is left or one equals expected, then sleeps 100
    /// ms if there was no match. After the attempts a final call with true is made, the same call
    /// made before requests in ReadFirmwareId and VerifyRecords.
    /// </summary>
    public bool WaitForResponse(string expected, int attempts)
    {
        bool found = false;
        for (int i = 0; i < attempts && !found; i++)
        {
            bool hasText = false;
            string text;
            do
            {
                this.ProcessReceivedData(false, out text);
                hasText = !string.IsNullOrEmpty(text);
                found = (hasText && text == expected);
            }
            while (hasText && !found);
            if (!found)
            {
                Thread.Sleep(100);
            }
        }
        string remaining;
        this.ProcessReceivedData(true, out remaining);
        return found;
    }

    /// <summary>
    /// Strict mode checks only for the RF generator model. Non-strict mode, when no primary model
    /// is known, returns true unless the device is unconfigured.
    /// </summary>
    public bool IsRfGenerator(bool strict)
    {
        bool result;
        if (!strict)
        {
            result = (this.primaryModel == DeviceModel.MODEL_NONE ? (!this.isUnconfigured) : (this.primaryModel == DeviceModel.MODEL_RFGEN));
        }
        else
        {
            result = (this.primaryModel == DeviceModel.MODEL_RFGEN);
        }
        return result;
    }

    /// <summary>
    /// Strict mode returns true for any known primary model; non-strict mode is the negation of the
    /// non-strict IsRfGenerator.
    /// </summary>
    public bool IsNotRfGenerator(bool strict)
    {

        bool result;
        if (!strict)
        {
            result = !this.IsRfGenerator(false);
        }
        else
        {
            result = (this.primaryModel != DeviceModel.MODEL_NONE);
        }
        return result;
    }

    public ushort GetPointCount()
    {
        return this.maxRetries;
    }

    public void SetPointCount(ushort value)
    {
        this.maxRetries = value;
    }

    /// <summary>
    /// Reads a configuration line from an imported file into the paired device. The line is
    /// normalized, lowercased, stripped of several tokens and split on '@'. At least eight fields
    /// are read: three thresholds, one number that is parsed and dropped, a mode code, an
    /// auto-range flag and two sample counts. Fewer fields throw an index exception to the caller.
    /// Field 8 is an optional correction and field 9 an optional flag choosing which device gets
    /// it.
    /// </summary>
    private bool ParseConfigLine(string config, string header)
    {
        if (string.IsNullOrEmpty(config))
        {
            return false;
        }
        if (string.IsNullOrEmpty(header))
        {
            return false;
        }
        // Numbers are parsed with the invariant culture, so a decimal point is expected whatever
        // the machine's locale.
        string[] fields = config.Replace(ResourceStrings.GetString(23336715), ResourceStrings.GetString(23500857)).ToLower().Replace(ResourceStrings.GetString(23500833), string.Empty).Replace(ResourceStrings.GetString(23500816), string.Empty).Replace(ResourceStrings.GetString(23500806), string.Empty).Replace(ResourceStrings.GetString(23500809), string.Empty).Replace(ResourceStrings.GetString(23501309), string.Empty).Replace(ResourceStrings.GetString(23501293), string.Empty).Replace(ResourceStrings.GetString(23501275), string.Empty).Replace(ResourceStrings.GetString(23501263), string.Empty).Replace(ResourceStrings.GetString(23501240), string.Empty).Replace(ResourceStrings.GetString(23501206), string.Empty).Replace(ResourceStrings.GetString(23435051), string.Empty).Replace(ResourceStrings.GetString(23501212), string.Empty).Replace(ResourceStrings.GetString(23501193), string.Empty).Split(new char[]
        {
            '@'
        });
        this.PairedDevice.SetAdjustedThresholdHigh(double.Parse(fields[0], System.Globalization.CultureInfo.InvariantCulture));
        this.PairedDevice.SetAdjustedThresholdLow(double.Parse(fields[1], System.Globalization.CultureInfo.InvariantCulture));
        this.PairedDevice.SetAdjustedThresholdMid(double.Parse(fields[2], System.Globalization.CultureInfo.InvariantCulture));
        double.Parse(fields[3], System.Globalization.CultureInfo.InvariantCulture);
        this.PairedDevice.SetModeCode(Convert.ToByte(fields[4]));
        this.PairedDevice.SetAutoRange(fields[5] == ResourceStrings.GetString(23501154));
        this.PairedDevice.SetSampleCount(Convert.ToUInt16(fields[6]));
        this.PairedDevice.SetMaxSampleCount(Convert.ToUInt16(fields[7]));
        // Both corrections are reset to 0 before the optional fields, so a line without them
        // leaves no earlier correction in place.
        this.PairedDevice.SetCorrection(0.0);
        this.SetCorrection(0.0);
        this.applyCorrection = true;
        if (fields.Length >= 9)
        {
            double power_dBm = 0.0;
            if (fields.Length >= 9)
            {
                power_dBm = double.Parse(fields[8], System.Globalization.CultureInfo.InvariantCulture);
            }
            if (fields.Length >= 10)
            {
                // With a tenth field the flag comes from comparing it to resource text; without
                // one applyCorrection stays true and the correction goes to this controller.
                this.applyCorrection = fields[9].Equals(ResourceStrings.GetString(23426031));
            }
            if (this.applyCorrection)
            {
                this.SetCorrection(power_dBm);
            }
            else
            {
                this.PairedDevice.SetCorrection(power_dBm);
            }
        }
        return true;
    }

    /// <summary>
    /// Reads fields from a loaded file's config and header strings into this controller. Nothing
    /// happens while the port is open. Config fields 5 to 8 are optional and set marker level,
    /// offset, correction and the apply flag after these are reset to defaults. The header needs
    /// more than five '@' or '-' separated fields to set status text, models, base level and stop
    /// frequency.
    /// </summary>
    private void ParseHeaderFields(string config, string header)
    {
        if (this.IsPortOpen)
        {
            return;
        }
        if (!string.IsNullOrEmpty(config))
        {
            string[] fields = config.Replace(ResourceStrings.GetString(23336715), ResourceStrings.GetString(23500857)).ToLower().Replace(ResourceStrings.GetString(23500833), string.Empty).Replace(ResourceStrings.GetString(23500816), string.Empty).Replace(ResourceStrings.GetString(23501143), string.Empty).Replace(ResourceStrings.GetString(23501149), string.Empty).Replace(ResourceStrings.GetString(23500806), string.Empty).Replace(ResourceStrings.GetString(23500809), string.Empty).Replace(ResourceStrings.GetString(23501123), string.Empty).Replace(ResourceStrings.GetString(23501109), string.Empty).Replace(ResourceStrings.GetString(23501113), string.Empty).Replace(ResourceStrings.GetString(23501079), string.Empty).Replace(ResourceStrings.GetString(23501084), string.Empty).Replace(ResourceStrings.GetString(23501212), string.Empty).Replace(ResourceStrings.GetString(23501193), string.Empty).Replace(ResourceStrings.GetString(23366184), string.Empty).Split(new char[]
            {
                '@'
            });
            this.markerLevel = 0.0;
            this.offsetValue = 0f;
            this.correction = 0.0;
            this.applyCorrection = true;
            if (fields.Length >= 6)
            {
                if (fields.Length >= 6)
                {
                    this.markerLevel = double.Parse(fields[5], System.Globalization.CultureInfo.InvariantCulture);
                }
                if (fields.Length >= 7)
                {
                    this.offsetValue = (float)double.Parse(fields[6], System.Globalization.CultureInfo.InvariantCulture);
                }
                if (fields.Length >= 8)
                {
                    this.correction = double.Parse(fields[7], System.Globalization.CultureInfo.InvariantCulture);
                }
                if (fields.Length >= 9)
                {
                    this.applyCorrection = fields[8].Equals(ResourceStrings.GetString(23426031));
                }
            }
        }
        if (!string.IsNullOrEmpty(header))
        {
            // Hyphens are turned into '@' here as well, so both separators split the header.
            string[] headerFields = header.Replace(ResourceStrings.GetString(23336715), ResourceStrings.GetString(23500857)).ToLower().Replace('-', '@').Replace(ResourceStrings.GetString(23500833), string.Empty).Replace(ResourceStrings.GetString(23501066), string.Empty).Replace(ResourceStrings.GetString(23500514), string.Empty).Replace(ResourceStrings.GetString(23500499), string.Empty).Replace(ResourceStrings.GetString(23500482), string.Empty).Replace(ResourceStrings.GetString(23500469), string.Empty).Replace(ResourceStrings.GetString(23500816), string.Empty).Replace(ResourceStrings.GetString(23500449), DeviceModel.MODEL_NONE.ToString().ToLower()).Replace(ResourceStrings.GetString(23366184), string.Empty).Split(new char[]
            {
                '@'
            });
            this.StatusText = string.Empty;
            this.primaryModel = DeviceModel.MODEL_NONE;
            this.secondaryModel = DeviceModel.MODEL_NONE;
            this.DetectedModel = DeviceModel.MODEL_NONE;
            this.IsAlternateProtocol = false;
            if (headerFields.Length > 5)
            {
                string mainModel = headerFields[2];
                string expansionModel = headerFields[3];
                this.IsAlternateProtocol = false;
                // A marker token inside the expansion model name switches on the alternate
                // protocol and is then removed from both model names before they are parsed.
                if (expansionModel.Contains(ResourceStrings.GetString(23424777).ToLower()))
                {
                    this.IsAlternateProtocol = true;
                }
                mainModel = mainModel.Replace(ResourceStrings.GetString(23424777).ToLower(), string.Empty);
                expansionModel = expansionModel.Replace(ResourceStrings.GetString(23424777).ToLower(), string.Empty);
                if (mainModel.Equals(ResourceStrings.GetString(23500417)))
                {
                    mainModel = ResourceStrings.GetString(23500401);
                }
                this.primaryModel = this.ParseModel(mainModel);
                this.secondaryModel = this.ParseModel(expansionModel);
                // In the alternate protocol the expansion model counts as the detected device.
                if (this.IsAlternateProtocol)
                {
                    this.DetectedModel = this.secondaryModel;
                }
                else
                {
                    this.DetectedModel = this.primaryModel;
                }
                this.StatusText = headerFields[1];
                this.baseLevel = double.Parse(headerFields[4], System.Globalization.CultureInfo.InvariantCulture);
                this.stopFrequency = double.Parse(headerFields[5], System.Globalization.CultureInfo.InvariantCulture);
                this.minLevel = 0.0;
            }
        }
    }

    /// <summary>
    /// Stores the trace mode and, when apply is set on a qualifying model, tells the device to hold
    /// or resume after a 500 ms pause. Hold is sent when hasMaxHold is set, isCalibrated3 is not,
    /// and the mode is not MAX_HOLD. Resume is sent when that condition is false and the mode is
    /// MAX_HOLD.
    /// </summary>
    private void ApplyTraceMode(ChannelMode mode, bool apply)
    {
        this.channelMode = mode;
        if (apply)
        {
            if (this.DetectedModel == DeviceModel.MODEL_WSUB3G || this.IsWirelessModel())
            {
                if (this.hasMaxHold && !this.isCalibrated3)
                {
                    if (this.channelMode != ChannelMode.MAX_HOLD)
                    {
                        this.Log(ResourceStrings.GetString(23500384), false);
                        Thread.Sleep(500);
                        this.SendHold();
                        return;
                    }
                }
                else if (this.channelMode == ChannelMode.MAX_HOLD)
                {
                    this.Log(ResourceStrings.GetString(23500314), false);
                    Thread.Sleep(500);
                    this.SendResume();
                }
            }
        }
    }

    /// <summary>
    /// Writes count bytes while holding the serial port's monitor, so writes from different threads
    /// do not mix; write errors are logged and not rethrown.
    /// </summary>
    public void WriteToPort(byte[] bytes, int count)
    {
        if (!this.IsPortOpen)
        {
            return;
        }
        try
        {
            Monitor.Enter(this.serialPort);
            this.serialPort.Write(bytes, 0, count);
        }
        catch (Exception ex)
        {
            this.Log(ResourceStrings.GetString(23500737) + ex.Message, true);
        }
        finally
        {
            Monitor.Exit(this.serialPort);
        }
    }

    /// <summary>
    /// Debug messages get a resource prefix; both kinds are raised through OnDataReceived.
    /// </summary>
    private void Log(string text, bool debug)
    {
        if (debug)
        {
            this.OnDataReceived(new TextEventArgs(ResourceStrings.GetString(23415180)+text));
        }
        else
        {
            this.OnDataReceived(new TextEventArgs(text));
        }
    }

    /// <summary>
    /// With includeCalibration the calibration is written into the file; otherwise null is passed
    /// in its place.
    /// </summary>
    public bool SaveTrace(string path, bool includeCalibration)
    {
        bool result;
        if (includeCalibration)
        {
            result = this.ResultLog.SaveBinary(path, this.BuildReport(), this.BuildStatusText(), this.calibration, this.outputPrefix, this.altitudeText);
        }
        else
        {
            result = this.ResultLog.SaveBinary(path, this.BuildReport(), this.BuildStatusText(), null, this.outputPrefix, this.altitudeText);
        }
        return result;
    }

    /// <summary>
    /// Saves the active single sweep using the paired device's report and status text. When
    /// applyCorrection is set, that device's correction is replaced by this controller's for the
    /// save and restored afterwards. Returns false without a valid reading or on an RF generator.
    /// </summary>
    public bool SaveCurrentSweep(string path)
    {
        if (!this.HasValidReading())
        {
            return false;
        }
        if (this.IsRfGenerator(false))
        {
            return false;
        }
        SampleHistory history = new SampleHistory(1u, true);
        history.Add(this.activeInfo);
        double previousCorrection = this.PairedDevice.GetCorrection();
        if (this.applyCorrection)
        {
            this.PairedDevice.SetCorrection(this.GetCorrection());
        }
        bool saved = history.SaveBinary(path, this.PairedDevice.BuildReport(), this.PairedDevice.BuildStatusText(), null, this.outputPrefix, this.altitudeText);
        this.PairedDevice.SetCorrection(previousCorrection);
        return saved;
    }

    /// <summary>
    /// Loads a standard-format file into a one-sample history and makes its sample the active one.
    /// If the header lacks a marker token, the config line is applied to the paired device and its
    /// range distance is used. Otherwise this controller's range distance is used.
    /// </summary>
    private bool ImportSweepFile(string path)
    {
        bool result = false;
        SampleHistory history = new SampleHistory(1u, true);
        history.SetFormatKind(FileHeader.FormatKind.Standard);
        string header;
        string config;
        string line;
        string text;
        if (history.LoadBinary(path, out header, out config, out line, out text))
        {
            if (!header.Contains(ResourceStrings.GetString(23500730)))
            {
                result = this.ParseConfigLine(config, header);
                history.GetSample(0u).SetRangeDistance(this.PairedDevice.GetRangeDistance());
            }
            else
            {
                history.GetSample(0u).SetRangeDistance(this.GetRangeDistance());
                result = true;
            }
            // The sample becomes active whenever the file loads, even if ParseConfigLine returned
            // false.
            this.activeInfo = history.GetSample(0u);
        }
        return result;
    }

    /// <summary>
    /// Builds the active sample from CSV text, skipping blank lines, lines with a comment prefix
    /// and rows with fewer than two fields. The first column of the first and last rows gives start
    /// and step, e.g. 11 rows from 100 to 110 give step 1. Any read or parse error, including no
    /// rows, returns false and leaves activeInfo unchanged.
    /// </summary>
    public bool ImportCsvTrace(string fullfile)
    {
        bool result = true;
        try
        {
            List<string[]> rows = new List<string[]>();
            string[] lines = File.ReadAllLines(fullfile);
            for (int i = 0; i < lines.Length; i++)
            {
                string text = lines[i];
                if (!string.IsNullOrWhiteSpace(text))
                {
                    if (!text.Trim().StartsWith(ResourceStrings.GetString(23378943)))
                    {
                        string[] fields = Regex.Split(text, ResourceStrings.GetString(23500699));
                        if (fields.Length >= 2)
                        {
                            rows.Add(fields);
                        }
                    }
                }
            }
            double startFrequency = Convert.ToDouble(rows[0][0], System.Globalization.CultureInfo.InvariantCulture);
            double stepFrequency = (Convert.ToDouble(rows[rows.Count - 1][0], System.Globalization.CultureInfo.InvariantCulture) - startFrequency) / (double)(rows.Count - 1);
            Sample sample = new Sample(startFrequency, stepFrequency, (ushort)rows.Count);
            ushort index = 0;
            foreach (string[] row in rows)
            {
                string v = row[1];
                sample.SetAmplitude(index, (float)Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture));
                index += 1;
            }
            this.activeInfo = sample;
        }
        catch
        {
            result = false;
        }
        return result;
    }

    public CurveData GetCalibration2()
    {
        return this.calibration;
    }

    /// <summary>
    /// Calls Load on the calibration with the key, so the check also loads that calibration.
    /// </summary>
    public bool HasCalibrationKey(string key)
    {
        return this.calibration.Load(key);
    }

    public float GetCalibrationValue(int index)
    {
        return this.calibration.GetPrimary(index);
    }

    /// <summary>
    /// Extended-format binary files go into ResultLog and set the display state the same way
    /// RefreshSweepInfo does. The second extension is imported as a standard file only while the
    /// paired device is online. Any other extension, or an RF generator, returns false.
    /// </summary>
    public bool LoadSweep(string path)
    {
        string text = string.Empty;
        string empty;
        if (this.IsRfGenerator(false))
        {
            return false;
        }
        if (EndsWithIgnoreCase(path, ResourceStrings.GetString(23436759)))
        {
            this.ResultLog.SetFormatKind(FileHeader.FormatKind.Extended);
            this.correction = 0.0;
            this.offsetValue = 0f;
            string text2 = string.Empty;
            string empty2 = string.Empty;
            if (this.ResultLog.LoadBinary(path, out empty, out text, out text2, out empty2))
            {
                this.IsHandshakePending = true;
                this.ReopenPending = true;
                double minimum;
                double maximum;
                this.ResultLog.GetRange(out minimum, out maximum, this.calibration);
                // LoadBinary gives the header first and the config second, so the two are passed
                // here in ParseHeaderFields' config-then-header order.
                this.ParseHeaderFields(text, empty);
                this.SetAdjustedWithScale(maximum - 5.0);
                this.SetReferenceWithScale(minimum + 15.0);
                Sample sample = this.ResultLog.GetSample(0u);
                this.SetStartFrequency(sample.GetStartFrequency());
                this.stepSize = sample.GetStepFrequency();
                this.SetChannelNumber((ushort)(sample.GetPointCount() - 1));
                if (sample.GetPointCount() == 13 || sample.GetPointCount() == 28)
                {
                    this.operatingMode = OperatingMode.MODE_WIFI_ANALYZER;
                }
                else
                {
                    this.operatingMode = OperatingMode.MODE_SPECTRUM_ANALYZER;
                }
                this.buildDate = sample.GetPointCount().ToString() + ResourceStrings.GetString(23500985);
                if (this.ResultLog.GetNextVersion() > 1u)
                {
                    this.averageInterval = 0.0;
                    TimeSpan timeSpan = this.ResultLog.GetSample(this.ResultLog.GetNextVersion() - 1u).GetTimestamp() - sample.GetTimestamp();
                    this.averageInterval = timeSpan.TotalHours * 3600.0 / (this.ResultLog.GetNextVersion() - 1u);
                    if (this.averageInterval < 1.0)
                    {
                        this.buildDate = ResourceStrings.GetString(23500975) + (this.averageInterval * 1000.0).ToString(ResourceStrings.GetString(23384057)) + ResourceStrings.GetString(23500948) + this.buildDate;
                    }
                    else
                    {
                        this.buildDate = ResourceStrings.GetString(23500975) + this.averageInterval.ToString(ResourceStrings.GetString(23394367)) + ResourceStrings.GetString(23500953) + this.buildDate;
                    }
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (!EndsWithIgnoreCase(path, ResourceStrings.GetString(23435859)))
            {
                return false;
            }
            if (this.PairedDevice == null || !this.PairedDevice.IsDeviceOnline())
            {
                return false;
            }
            return this.ImportSweepFile(path);
        }
        return true;
    }

    /// <summary>
    /// Replaces ResultLog's contents with one trace and sets the display state as RefreshSweepInfo
    /// does; a null trace is ignored.
    /// </summary>
    public void AddTrace(Sample trace)
    {
        if (trace == null)
        {
            return;
        }
        this.ResultLog.ReplaceWith(trace);
        this.ReopenPending = true;
        double minimum;
        double maximum;
        this.ResultLog.GetRange(out minimum, out maximum, this.calibration);
        this.SetAdjustedWithScale(maximum - 5.0);
        this.SetReferenceWithScale(minimum + 15.0);
        Sample sample = this.ResultLog.GetSample(0u);
        this.SetStartFrequency(sample.GetStartFrequency());
        this.stepSize = sample.GetStepFrequency();
        this.SetChannelNumber((ushort)(sample.GetPointCount() - 1));
        if (sample.GetPointCount() == 13 || sample.GetPointCount() == 28)
        {
            this.operatingMode = OperatingMode.MODE_WIFI_ANALYZER;
        }
        else
        {
            this.operatingMode = OperatingMode.MODE_SPECTRUM_ANALYZER;
        }
        this.buildDate = sample.GetPointCount().ToString() + ResourceStrings.GetString(23500985);
        if (this.ResultLog.GetNextVersion() > 1u)
        {
            this.averageInterval = 0.0;
            TimeSpan timeSpan = this.ResultLog.GetSample(this.ResultLog.GetNextVersion() - 1u).GetTimestamp() - sample.GetTimestamp();
            this.averageInterval = timeSpan.TotalHours * 3600.0 / (this.ResultLog.GetNextVersion() - 1u);
            if (this.averageInterval < 1.0)
            {
                this.buildDate = ResourceStrings.GetString(23500975) + (this.averageInterval * 1000.0).ToString(ResourceStrings.GetString(23384057)) + ResourceStrings.GetString(23500948) + this.buildDate;
                return;
            }
            this.buildDate = ResourceStrings.GetString(23500975) + this.averageInterval.ToString(ResourceStrings.GetString(23394367)) + ResourceStrings.GetString(23500953) + this.buildDate;
        }
    }

    public void RestartDevice()
    {
        this.GetLimits().ClearAll();
        this.SetCursorIndex(0);
    }

    /// <summary>
    /// Maps channelB bit 0 to status bit 1 and channelB bits 1 to 4 to status bits 4 to 7, e.g.
    /// channelB 3 gives 2 | (2 &lt;&lt; 3) = 18.
    /// </summary>
    public byte GetStatusByte2()
    {
        byte status = 0;
        if ((this.channelB & 1) == 1)
        {
            status = 2;
        }
        status |= (byte)((this.channelB & 30) << 3);
        return status;
    }

    /// <summary>
    /// Reverses GetStatusByte2: status 18 gives (16 &gt;&gt; 3) = 2, and bit 1 adds 1, giving
    /// channelB 3.
    /// </summary>
    private void SetStatusByte(byte status)
    {
        this.channelB = (byte)((status & 240) >> 3);
        if ((status & 2) == 2)
        {
            this.channelB |= 1;
        }
    }

    /// <summary>
    /// Adds one byte to a CRC-16 with polynomial 0x1021 (4129), most significant bit first. The
    /// running value is passed back in for each next byte, and the caller picks the start value.
    /// </summary>
    public static ushort ComputeCrc16(byte data, ushort crc)
    {
        for (ushort bit = 0; bit < 8; bit += 1)
        {
            ushort dataBit = Convert.ToUInt16((data >> 7 - (int)bit & 1) == 1);
            ushort crcBit = Convert.ToUInt16((crc >> 15 & 1) == 1);
            crc = (ushort)(crc << 1);
            if ((crcBit ^ dataBit) == 1)
            {
                crc ^= 4129;
            }
        }
        return crc;
    }

    /// <summary>
    /// Calls the shared host with this controller as the only argument.
    /// </summary>
    public void NotifyDeviceChanged()
    {
        object[] args = new object[]
        {
            this
        };
        ResourceLoader.GetSharedHost().Invoke(ResourceLoader.GetResourceStream(), "", args);
    }

    public void SendStopCommand()
    {
        this.SendRaw(ResourceStrings.GetString(23500657));
    }

    public void SendStartCommand()
    {
        this.SendRaw(ResourceStrings.GetString(23500664));
    }

    public void NotifyDataReady()
    {
        object[] args = new object[]
        {
            this
        };
        ResourceLoader.GetSharedHost().Invoke(ResourceLoader.GetResourceStream(), "", args);
    }

    public void OnReserved()
    {
    }

    /// <summary>
    /// Picks one of two mode commands depending on IsConnected2, logs the state and sends it;
    /// SetAltSweepMode sends the other one for the same state.
    /// </summary>
    public void SetSweepMode()
    { 
        string s = string.Empty;
        if (this.IsConnected2())
        {
            s = ResourceStrings.GetString(23500629);
        }
        else
        {
            s = ResourceStrings.GetString(23500635);
        }
        this.Log(ResourceStrings.GetString(23500609) + ((this.IsConnected2()) ? ResourceStrings.GetString(23500581) : ResourceStrings.GetString(23500593)),true);
        this.SendRaw(s);
    }

    /// <summary>
    /// Mirrors SetSweepMode with the two commands swapped, so in a given connection state the two
    /// methods send opposite commands.
    /// </summary>
    public void SetAltSweepMode()
    {
        string s = string.Empty;
        if (this.IsConnected2())
        {
            s = ResourceStrings.GetString(23500635);
        }
        else
        {
            s = ResourceStrings.GetString(23500629);
        }
        this.Log(ResourceStrings.GetString(23500585) + ((this.IsConnected2()) ? ResourceStrings.GetString(23500581) : ResourceStrings.GetString(23500593)), true);
        this.SendRaw(s);
    }

    private void SendIdleCommand()
    {
        this.SendRaw(ResourceStrings.GetString(23500568));
    }

    #endregion
}
