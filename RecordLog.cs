using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Class that implements a set of generic sweep objects with a maximum specific size
/// This object behaves in a circular way, providing a continuous trace history simulation
/// while having a fixed size memory usage, and is generally optimized for repeated insertions
/// at the same time as sequential list iterating operations, but not for random list access
/// </summary>
    internal sealed class RecordLog : FileHeader
{
    /// <summary>
    /// Slots 0 up to the version number hold sweeps in insertion order, with the oldest at 0. flags
    /// holds the capacity.
    /// </summary>
    private SignalSeries[] mArraySweeps;
    /// <summary>
    /// Holds up to the five most recent peaks used by GetSmoothedValue.
    /// </summary>
    private List<float> mListFilter = new List<float>();

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="MaximumSize">Maximum size of the list</param>
    /// <param name="bUseInternalShell">Indicates if the list may grow when it is full</param>
    public RecordLog(uint MaximumSize, bool bUseInternalShell)
    {
        // Capacity is capped at 10,000,000 sweeps.
        if (MaximumSize > 10000000)
            MaximumSize = 10000000;

        SetModified(bUseInternalShell);
        flags = MaximumSize;
        Reset();
    }

    /// <summary>
    /// Constructor from an list of existing sweep objects
    /// </summary>
    /// <param name="Sweeps">Array of sweep objects</param>
    /// <param name="bUseInternalShell">Indicates if the list may grow when it is full</param>
    public RecordLog(SignalSeries[] Sweeps, bool bUseInternalShell)
    {
        uint InitialSize = (uint)Sweeps.Length;
        if (InitialSize > 10000000)
            InitialSize = 10000000;

        SetModified(bUseInternalShell);
        flags = InitialSize;
        Reset();

        // Capacity equals the number of sweeps, so none are shifted out while filling.
        for (int i = 0; i < InitialSize; i++)
        {
            AddRecord(Sweeps[i]);
        }
    }

    /// <summary>
    /// Reset internal list
    /// </summary>
    public void Reset()
    {
        mArraySweeps = new SignalSeries[flags];
        // -1 marks the list as empty.
        SetVersionNumber(-1);
        mListFilter.Clear();
    }

    #region List methods
    /// <summary>
    /// Total capacity of the list
    /// </summary>
    /// <returns></returns>
    public int GetCapacity()
    {
        return mArraySweeps.Length;
    }

    /// <summary>
    /// Get a sweep step from the list based on a valid index
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public SignalSeries GetRecord(uint index)
    {
        // The version number is the index of the last stored sweep, and -1 when empty. The
        // comparison widens both sides to long, so when the list is empty every index returns
        // null.
        if (index > GetVersionNumber())
            return null;

        return mArraySweeps[index];
    }

    /// <summary>
    /// Add new value in a circular stage
    /// </summary>
    /// <param name="AddValue"></param>
    /// <returns></returns>
    public bool AddRecord(SignalSeries AddValue)
    {
        try
        {
            // Returns false without storing anything when IsLimitReached reports true.
            if (IsLimitReached())
            {
                return false;
            }

            // Triggers when the last slot is in use. With growth enabled the array gains 10000
            // slots. Otherwise the oldest sweep is dropped and the rest shift down one place,
            // which costs O(n) per insert. With capacity 3 and items at 0..2, items 1 and 2 move
            // to 0 and 1 and the new one goes to 2.
            if (GetVersionNumber() >= mArraySweeps.Length - 1)
            {
                if (IsModified())
                {
                    Grow(10000);
                }
                else
                {
                    SetVersionNumber((int)mArraySweeps.Length - 2);
                    // With capacity zero and no growth this indexing throws, and the call returns
                    // false.
                    mArraySweeps[0] = null;
                    for (int i = 0; i <= GetVersionNumber(); i++)
                    {
                        mArraySweeps[i] = mArraySweeps[i + 1];
                    }
                }
            }

            SetVersionNumber(GetVersionNumber() + 1);
            mArraySweeps[GetVersionNumber()] = AddValue;
        }
        catch
        {
            return false;
        }

        return true;
    }
    #endregion
    #region RFE methods
    /// <summary>
    /// Increase maximum size by a specific amount
    /// </summary>
    /// <param name="IncreaseValue">Number of extra items to be added</param>
    public void Grow(int IncreaseValue)
    {
        flags = (uint)(mArraySweeps.Length + IncreaseValue);
        Array.Resize(ref mArraySweeps, (int)flags);
        // A negative IncreaseValue shrinks the array, and the last index is clamped to the new
        // end.
        if (flags < GetVersionNumber() + 1)
        {
            SetVersionNumber((int)flags - 1); //Resize down means we lose data, OK
        }
    }

    /// <summary>
    /// Save current contents of the sweep object into file
    /// </summary>
    /// <param name="sFullFilename">Full path and filename</param>
    public bool SaveToFile(string sFullFilename, String sCaptureLabel, String sPath, CurveData DetailToSave, String sCaptureDescription, String sTags)
    {
        bool bRes = false;

        if (GetVersionNumber() < 0)
            return bRes;

        SignalSeries m1stSweep = mArraySweeps[0];
        BinaryWriter binWriter;

        int iTotalExtraData = 0, iRealNumberItems = 0;
        FileStream fileOut = null;

        try
        {
            fileOut = new FileStream(sFullFilename, FileMode.Create);
            binWriter = new BinaryWriter(fileOut);
            try
            {
                binWriter.Write(FileHeader.GetCurrentVersion());
                binWriter.Write((UInt16)3);
                binWriter.Write(m1stSweep.GetStartTime());
                binWriter.Write(m1stSweep.GetSampleInterval());
                binWriter.Write(GetNextVersion());
                binWriter.Write(m1stSweep.GetPointCount());

                binWriter.Write(sPath);
                binWriter.Write(sCaptureLabel);
                binWriter.Write(sCaptureDescription);
                binWriter.Write(sTags);

                MemoryStream m = new MemoryStream();
                GZipStream gz = new GZipStream(m, CompressionMode.Compress, true);

                // Sweeps are compressed into memory first because the expanded and compressed
                // sizes go in front of the data and are only known at the end. The GZip stream
                // leaves m open, so closing the writer flushes the footer and m can still be read.
                using (BinaryWriter gzBinWrite = new BinaryWriter(gz))
                {
                    // 4 Byte: Total extra data written
                    iTotalExtraData = 0;

                    // Only the leading run of sweeps that match the first sweep's shape is
                    // written. iRealNumberItems counts that run, which may be fewer than the
                    // stored sweeps.
                    for (int i = 0; i <= GetVersionNumber(); i++)
                    {
                        //check if it is the same setting as the 1st element in the stack
                        if (!mArraySweeps[i].HasSameShape(m1stSweep))
                        {
                            //Mismatch, stop adding items
                            break;
                        }

                        //We add extra information about capture date on each step
                        string sDate = mArraySweeps[i].GetTimestamp().ToString(ResourceStrings.GetString(23496116));
                        gzBinWrite.Write(sDate.Length);
                        // ASCII gives one byte per character, so the length written above equals
                        // the byte count. The loader relies on this when it compares the decoded
                        // length.
                        byte[] utf8String = System.Text.Encoding.ASCII.GetBytes(sDate);
                        gzBinWrite.Write(utf8String, 0, utf8String.Length);
                        // Each sweep adds a 4-byte length, the date bytes and 8 bytes per sample.
                        // With a 19-character date and 100 samples that is 4 + 19 + 800 = 823
                        // bytes.
                        iTotalExtraData = iTotalExtraData + utf8String.Length + sizeof(int);
                        iRealNumberItems++;

                        //Spectrum data
                        for (UInt16 uiCurrentStep = 0; uiCurrentStep < m1stSweep.GetPointCount(); uiCurrentStep++)
                        {
                            gzBinWrite.Write((double)(mArraySweeps[i].GetValueAt(uiCurrentStep, DetailToSave, (DetailToSave != null))));
                        }
                        iTotalExtraData = iTotalExtraData + (sizeof(double) * m1stSweep.GetPointCount());
                    }

                    //We can only correctly save this at the end, so save space and save memory stream
                    gzBinWrite.Close(); //Flush commits all bytes to stream
                    m.Position = 0;
                    byte[] fDataBuffer = new byte[m.Length];
                    m.Read(fDataBuffer, 0, fDataBuffer.Length);

                    binWriter.Write(iTotalExtraData);
                    binWriter.Write(fDataBuffer.Length);
                    binWriter.Write(fDataBuffer, 0, fDataBuffer.Length);
                }

                //Now point to beginning of file and overwrite the header that we did not yet know
                fileOut.Seek(0, SeekOrigin.Begin);
                binWriter.Write(FileHeader.GetCurrentVersion());
                binWriter.Write((UInt16)3);
                binWriter.Write(m1stSweep.GetStartTime());
                binWriter.Write(m1stSweep.GetSampleInterval());
                binWriter.Write(iRealNumberItems);

                bRes = true;
            }
            finally
            {
                binWriter.Close();
            }
        }
        finally
        {
            if (fileOut != null)
                fileOut.Close();
        }

        return bRes;
    }

    /// <summary>
    /// Read all contents of the list from a file
    /// </summary>
    /// <param name="sFullFilename">Full path and filename</param>
    /// <returns></returns>
    public bool LoadFromFile(string sFullFilename, out string sCaptureLabel, out String sPath, out String sCaptureDescription, out String sTags)
    {
        sPath = ResourceStrings.GetString(23496124);
        sCaptureLabel = ResourceStrings.GetString(23496073);
        sCaptureDescription = ResourceStrings.GetString(23338428);
        sTags = ResourceStrings.GetString(23338428);

        FileStream stream = null;

        try
        {
            stream = new FileStream(sFullFilename, FileMode.Open, FileAccess.Read);
            BinaryReader binReader = new BinaryReader(stream);
            try
            {
                // Closing binReader in the inner finally also closes the file stream, so the
                // reference is cleared to avoid closing it twice.
                stream = null; //We are going to also close the binary reader later, so no need to close this first
                string sFileHeader = binReader.ReadString();
                if (!IsSupportedVersion(sFileHeader))
                {
                    return false; //quickly exit if this is not our file
                }

                ushort uiFileVersion = FileHeader.ParseVersion(sFileHeader);

                // Files before version 6 carry no format-kind field. Files before version 7 carry
                // no description or tags.
                if (uiFileVersion < 6)
                {
                    SetFormatKind(FileHeader.FormatKind.SPAN_RESOLUTION_115M);
                }
                else
                {
                    SetFormatKind((FileHeader.FormatKind)binReader.ReadUInt16());
                }

                // The start-time field is read and discarded.
                binReader.ReadUInt32();
                UInt16 iRBW = binReader.ReadUInt16();
                uint iNumberItems = 0;

                iNumberItems = binReader.ReadUInt32();

                UInt16 iTotalSteps = binReader.ReadUInt16();
                sPath = ResourceStrings.GetString(23496019) + binReader.ReadString();
                sCaptureLabel = ResourceStrings.GetString(23496019) + binReader.ReadString();

                if (uiFileVersion < 7)
                {
                    sCaptureDescription = ResourceStrings.GetString(23338428);
                    sTags = ResourceStrings.GetString(23338428);
                }
                else
                {
                    sCaptureDescription = binReader.ReadString();
                    sTags = binReader.ReadString();
                }

                Reset();
                
                MemoryStream memStream = new MemoryStream();

                //This includes extra data on capture time and decompression
                int iTotalExpanedSize = 0;
                BinaryReader fileReader = binReader;
                byte[] fDecompressedBuffer = null;

                //Decompress
                iTotalExpanedSize = binReader.ReadInt32();
                int iTotalCompressedSize = binReader.ReadInt32();

                //Sizes and item count must agree with each other and with the data present in the file
                long iBytesAvailable = binReader.BaseStream.Length - binReader.BaseStream.Position;
                long iMinBytesPerItem = sizeof(int) + (long)sizeof(double) * iTotalSteps;
                // Everything is checked before allocating. With 100 steps each item needs at least
                // 4 + 800 = 804 bytes, so an expanded size of 8040 allows at most 10 items. With
                // zero steps the minimum is 4, so the division is never by zero.
                if ((iTotalExpanedSize < 0) || (iTotalCompressedSize < 0) || (iTotalCompressedSize > iBytesAvailable)
                    || (iNumberItems > 10000000) || (iNumberItems > iTotalExpanedSize / iMinBytesPerItem))
                {
                    return false;
                }

                mArraySweeps = new SignalSeries[iNumberItems];
                fDecompressedBuffer = new byte[Math.Min(iTotalExpanedSize, 81920)];
                byte[] compBuffer;
                using (MemoryStream memStreamCompressed = new MemoryStream())
                {
                    compBuffer = binReader.ReadBytes(iTotalCompressedSize);
                    memStreamCompressed.Write(compBuffer, 0, iTotalCompressedSize);
                    memStreamCompressed.Position = 0;
                    using (GZipStream gz = new GZipStream(memStreamCompressed, CompressionMode.Decompress))
                    {
                        int iRemaining = iTotalExpanedSize;
                        int iRead;
                        // Decompression stops at the declared expanded size or at the end of the
                        // gzip data, whichever comes first. Each read is at most 81920 bytes.
                        while ((iRemaining > 0) && ((iRead = gz.Read(fDecompressedBuffer, 0, Math.Min(iRemaining, fDecompressedBuffer.Length))) > 0))
                        {
                            memStream.Write(fDecompressedBuffer, 0, iRead); //Data is now inside the stream to read
                            iRemaining -= iRead;
                        }
                    }
                    memStream.Position = 0;
                    fileReader = new BinaryReader(memStream);
                }

                //Note: this object should only contain sweeps with same conditions, number of steps, start/stop frequency, etc
                for (uint i = 0; i < iNumberItems; i++)
                {
                    UInt16 iStepsToRead = iTotalSteps;
                    SignalSeries CurrentSweep = new SignalSeries(iTotalSteps, iRBW);

                    // Reading an array into memory stream
                    int iTotalDateDataForStep = fileReader.ReadInt32();
                    // A date length larger than the remaining decompressed bytes rejects the file.
                    // A short sample block instead throws EndOfStreamException out of ReadDouble,
                    // and this method does not catch it.
                    if ((iTotalDateDataForStep < 0) || (iTotalDateDataForStep > fileReader.BaseStream.Length - fileReader.BaseStream.Position))
                    {
                        return false;
                    }
                    string sDate = String.Empty;
                    byte[] utf8String = fileReader.ReadBytes(iTotalDateDataForStep);

                    sDate = System.Text.Encoding.ASCII.GetString(utf8String);
                    // The timestamp is set only when the decoded text is non-empty and matches the
                    // declared length. DateTime.Parse uses the current culture.
                    if ((sDate.Length == iTotalDateDataForStep) && (iTotalDateDataForStep > 0))
                    {
                        CurrentSweep.SetTimestamp(DateTime.Parse(sDate));
                    }

                    float fValue = 0;
                    for (UInt16 j = 0; j < iStepsToRead; j++)
                    {
                        // Samples are stored as double in the file and narrowed to float here.
                        fValue = (float)(fileReader.ReadDouble());
                        CurrentSweep.SetAmplitude(j, fValue);
                    }

                    AddRecord(CurrentSweep);
                }
                if (fileReader != binReader)
                {
                    fileReader.Dispose(); //we are done with the zipped stream here
                }
            }
            finally
            {
                binReader.Close();
            }
        }
        finally
        {
            if (stream != null)
                stream.Close();
        }

        return true;
    }

    /// <summary>
    /// Computes overall maximum and minimum (absolute) in and amplitude within current sweeps in array
    /// </summary>
    /// <param name="fAbsoluteMax">OUT, overall maximum amplitude in all sweeps</param>
    /// <param name="fAbsoluteMin">OUT, overall minimum amplitude in all sweeps</param>
    /// <param name="DetailToSave">Type of filtering applied when comparing data</param>
    public void GetValueRange(out double fAbsoluteMax, out double fAbsoluteMin, CurveData DetailToSave, bool bMax)
    {
        // These seeds remain whenever no sample goes past them. If every sample is -150, the max
        // stays -140 and the min becomes -150.
        fAbsoluteMax = -140;
        fAbsoluteMin = 50;

        if (GetVersionNumber() < 0)
            return;

        // When bMax is true only the latest sweep is scanned. Every sweep is scanned using the
        // sample count of the first one.
        uint uiStartingIndex = Convert.ToUInt32((bMax == true) ? GetVersionNumber() : 0);
        for (uint i = uiStartingIndex; i <= GetVersionNumber(); i++)
        {
            for (UInt16 j = 0; j < mArraySweeps[0].GetPointCount(); j++)
            {
                double dAmplitude = mArraySweeps[i].GetValueAt(j, DetailToSave, (DetailToSave != null));
                if (fAbsoluteMax < dAmplitude)
                    fAbsoluteMax = dAmplitude;

                if (fAbsoluteMin > dAmplitude)
                    fAbsoluteMin = dAmplitude;
            }
        }
    }
    #endregion

    #region Inter band filtering
    /// <summary>
    /// Returns an amplitude value based on its position in the shelf, after performing some inter band filtering
    /// </summary>
    /// <param name="bLatestMax">true to return the latest peak, false to return a filterd average of peaks</param>
    /// <returns></returns>
    public float GetSmoothedValue(bool bLatestMax)
    {
        float fAmplitudeToReturn = 0;
        const int iMAX_INTERBAND_VALUES = 5;
        const int iMAX_INTERBAND_AMPLITUDE = 50;

        try
        {
            // Any exception, including a missing record at this index, makes the method return 0.
            fAmplitudeToReturn = GetRecord(GetNextVersion() - 1u).FindEdgeTime(bLatestMax);

            //Inter band filter values
            //1.- Maintein a list of the peaks and their position in list
            if (mListFilter.Count >= iMAX_INTERBAND_VALUES)
                mListFilter.RemoveAt(0);

            mListFilter.Add(fAmplitudeToReturn);

            //2.- Detect if current position peak is within certain predefined band of amplitude
            int CurrentPos = mListFilter.Count;
            if (CurrentPos > 1)
            {
                float fPreviousAmplitude = mListFilter.ElementAt<float>(CurrentPos - 2);

                // When the previous peak is at least 50, the result is the average from the first
                // filtered peak of 50 or more through the newest one. With [10, 60, 55, 20] that
                // is (60 + 55 + 20) / 3 = 45.
                if (fPreviousAmplitude >= iMAX_INTERBAND_AMPLITUDE)
                {
                    //3.- If we received a valid peak, de-noise readings assuming some outliers are coming in
                    int iNaxNoiseElement = mListFilter.FindIndex(delegate(float y) { return (y >= iMAX_INTERBAND_AMPLITUDE); });

                    //In filtered mode, we average all values up to this index
                    fAmplitudeToReturn = 0;
                    for (int i = iNaxNoiseElement; i < CurrentPos; i++)
                    {
                        fAmplitudeToReturn = fAmplitudeToReturn + mListFilter.ElementAt<float>(i);
                    }
                    fAmplitudeToReturn = fAmplitudeToReturn / (CurrentPos - iNaxNoiseElement);
                }
            }
        }
        catch
        {
            fAmplitudeToReturn = 0;
        }

        return fAmplitudeToReturn;
    }
    #endregion
}
