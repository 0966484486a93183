/*
 * Keeps sweep samples in arrival order in an array, with the oldest at slot 0, the last used slot
 * tracked through SetVersionNumber/GetVersionNumber (-1 when empty) and the slot count in flags.
 * Add appends a sample, growing the array or shifting out the oldest sample when it is full, and
 * folds each new sample into a running per-point maximum. The statistics methods read an inclusive
 * index range, build a result Sample shaped like the range's last sample, and return null on bad
 * ranges, mixed configurations or any exception. ExportCsv and SaveBinary write the stored
 * samples, and LoadBinary reads several file versions back through Reset and Add.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

/// <summary>
/// Container of a rolling history of sweep samples, with statistics and file storage
/// </summary>
public sealed class SampleHistory : FileHeader
{
    #region Constructor

    /// <summary>
    /// Creates an empty history able to hold the requested number of samples
    /// </summary>
    /// <param name="nCapacity">Number of samples to allocate</param>
    /// <param name="bAutoGrow">true to grow the storage when full, false to drop the oldest samples</param>
    public SampleHistory(uint nCapacity, bool bAutoGrow)
    {
        //limitation to avoid infinite memory allocations
        if (nCapacity > MAX_SAMPLES)
            nCapacity = MAX_SAMPLES;

        // This keeps the auto-grow choice; Add reads it back through IsModified() to choose
        // between growing and dropping.
        SetModified(bAutoGrow);
        // flags holds the slot count that Reset allocates, already clamped to MAX_SAMPLES.
        flags = nCapacity;
        // Reset allocates from flags, so it must come after the assignment above.
        Reset();
    }

    /// <summary>
    /// Creates a history initialized with the samples provided
    /// </summary>
    public SampleHistory(Sample[] arrSamples, bool bAutoGrow)
    {
        // The capacity equals the array length, so the samples fit exactly without dropping; any
        // samples beyond MAX_SAMPLES are ignored.
        uint nCapacity = (uint)arrSamples.Length;
        if (nCapacity > MAX_SAMPLES)
            nCapacity = MAX_SAMPLES;

        SetModified(bAutoGrow);
        flags = nCapacity;
        Reset();
        for (int i = 0; i < nCapacity; i++)
        {
            // Each Add also updates the running maximum.
            Add(arrSamples[i]);
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Sample holding the highest amplitude of every point received so far
    /// </summary>
    public Sample GetMaximum()
    {
        // Null until the first successful Add, and null again after Reset.
        return m_objMaximum;
    }

    public void SetMaximum(Sample objMaximum)
    {
        // Later Add calls keep raising the amplitudes of whatever object is set here.
        m_objMaximum = objMaximum;
    }

    /// <summary>
    /// Checks if a sample with the same timestamp is already stored
    /// </summary>
    public bool Contains(Sample objSample)
    {
        // Matches on timestamp alone and scans every allocated slot, skipping empty ones.
        return m_arrSamples.Any(objItem => objItem != null && objItem.GetTimestamp() == objSample.GetTimestamp());
    }

    public int Length()
    {
        // This is the allocated slot count, not the number of stored samples, which is
        // GetVersionNumber() + 1.
        return m_arrSamples.Length;
    }

    /// <summary>
    /// Returns the sample at the specified position, or null if out of range
    /// </summary>
    public Sample GetSample(uint nIndex)
    {
        // The uint index is compared with the int last index; when the history is empty that index
        // is -1, so every nIndex returns null.
        if (nIndex <= GetVersionNumber())
        {
            return m_arrSamples[nIndex];
        }
        return null;
    }

    /// <summary>
    /// Adds a new sample at the end of the history
    /// </summary>
    /// <returns>true if added, false otherwise</returns>
    public bool Add(Sample objSample)
    {
        try
        {
            // IsLimitReached() refuses the sample before anything changes.
            if (IsLimitReached())
            {
                return false;
            }
            // The array is full once the last index has reached its final slot.
            if (GetVersionNumber() >= m_arrSamples.Length - 1)
            {
                if (IsModified())
                {
                    // Adds 10000 slots; the new sample then goes into the first of them.
                    Grow(10000);
                }
                else
                {
                    //drop the oldest sample
                    SetVersionNumber(m_arrSamples.Length - 2);
                    m_arrSamples[0] = null;
                    // With three slots holding A, B, C, the last index becomes 1, the shift gives
                    // B, C, C, and the increment below stores D at slot 2, giving B, C, D.
                    for (int i = 0; i <= GetVersionNumber(); i++)
                    {
                        m_arrSamples[i] = m_arrSamples[i + 1];
                    }
                }
            }

            // Advances the last index and stores the sample in that slot.
            SetVersionNumber(GetVersionNumber() + 1);
            m_arrSamples[GetVersionNumber()] = objSample;

            if (m_objMaximum == null)
            {
                // The first sample fixes the maximum's start frequency, step and point count.
                m_objMaximum = new Sample(objSample.GetStartFrequency(), objSample.GetStepFrequency(), objSample.GetPointCount());
            }
            // Each point keeps the higher of its current maximum and this sample's amplitude; no
            // curve is applied.
            for (ushort nPoint = 0; nPoint < objSample.GetPointCount(); nPoint++)
            {
                float fAmplitude = objSample.GetAmplitude(nPoint, null, false);
                if (fAmplitude > m_objMaximum.GetAmplitude(nPoint, null, false))
                {
                    m_objMaximum.SetAmplitude(nPoint, fAmplitude);
                }
            }
            // The maximum carries the time of the most recently added sample.
            m_objMaximum.SetTimestamp(objSample.GetTimestamp());
        }
        catch
        {
            // Any exception reports failure, although by then the sample may already be stored in
            // its new slot.
            return false;
        }
        return true;
    }

    /// <summary>
    /// Removes all samples older than the specified number of hours
    /// </summary>
    public void RemoveOlder(int nHours)
    {
        // new TimeSpan(nHours, 1, 0) is nHours hours plus one minute; IndexSince gives the first
        // slot newer than that cutoff.
        int nFirstIndex = (int)IndexSince(new TimeSpan(nHours, 1, 0));
        // Nothing moves when that slot is 0 (no older samples, or none newer) or when it is not
        // below the last index.
        if (nFirstIndex > 0 && nFirstIndex < GetVersionNumber() && m_arrSamples != null)
        {
            int nSource = nFirstIndex;
            int nTarget = 0;
            // With last index 9 and first kept slot 4, slots 4..9 are copied into 0..5 and the
            // last index becomes 9 - 4 = 5.
            while (nSource <= GetVersionNumber())
            {
                m_arrSamples[nTarget] = m_arrSamples[nSource];
                nSource++;
                nTarget++;
            }
            SetVersionNumber(GetVersionNumber() - nFirstIndex);
        }
    }

    /// <summary>
    /// Removes all samples and reallocates the storage
    /// </summary>
    public void Reset()
    {
        // A new array of flags slots replaces the old one, the running maximum is cleared, and the
        // last index of -1 makes every range method see an empty history.
        m_arrSamples = new Sample[(int)flags];
        m_objMaximum = null;
        SetVersionNumber(-1);
    }

    /// <summary>
    /// Text description of all samples, one per line
    /// </summary>
    public string Describe()
    {
        string sResult = string.Empty;
        // Walks every allocated slot, not just the stored ones, so each empty slot adds one line
        // of placeholder resource text.
        foreach (Sample objSample in m_arrSamples)
        {
            // A newline is written only after some text has been collected, so none comes before
            // the first entry.
            if (!string.IsNullOrEmpty(sResult))
            {
                sResult += Environment.NewLine;
            }
            if (objSample != null)
            {
                sResult += objSample.Dump();
            }
            else
            {
                sResult += ResourceStrings.GetString(23495601);
            }
        }
        return sResult;
    }

    /// <summary>
    /// Calculates the median of every point over the range of samples specified
    /// </summary>
    /// <returns>New sample with median values, or null if not possible</returns>
    public Sample MedianOver(uint nFirst, uint nLast)
    {
        Sample objResult = null;
        // Unlike AverageOver, an nLast past the last index returns null instead of being clamped;
        // an empty history also fails here because the last index is -1.
        if (nFirst > GetVersionNumber() || nLast > GetVersionNumber() || nFirst > nLast)
        {
            return null;
        }

        // The range is inclusive: nFirst 2 and nLast 5 give 4 samples.
        uint nCount = nLast - nFirst + 1;
        try
        {
            // The result takes the configuration of sample nLast, and every sample in the range
            // must match it.
            objResult = new Sample(m_arrSamples[nLast].GetStartFrequency(), m_arrSamples[nLast].GetStepFrequency(), m_arrSamples[nLast].GetPointCount());
            for (ushort nPoint = 0; nPoint < objResult.GetPointCount(); nPoint++)
            {
                float[] arrValues = new float[nCount];
                for (uint nSample = nFirst; nSample <= nLast; nSample++)
                {
                    // The configuration check runs only in the first point's pass, which still
                    // visits every sample in the range once.
                    if (nPoint == 0 && !m_arrSamples[nSample].IsSameConfiguration(objResult))
                    {
                        return null;
                    }
                    arrValues[nSample - nFirst] = m_arrSamples[nSample].GetAmplitude(nPoint, null, false);
                }
                Array.Sort(arrValues);
                // nCount / 2 picks the middle of an odd count and the upper middle of an even one:
                // sorted values -90, -80, -70, -60 give index 2, so -70.
                objResult.SetAmplitude(nPoint, arrValues[nCount / 2]);
            }
        }
        catch
        {
            // Any exception yields null rather than a partial result.
            objResult = null;
        }
        return objResult;
    }

    /// <summary>
    /// Returns the index of the first sample received after the time span specified, counting back from now
    /// </summary>
    public uint IndexSince(TimeSpan objSpan)
    {
        if (GetVersionNumber() < 0)
        {
            // An empty history gives 0.
            return 0;
        }

        uint nIndex = 0;
        // The cutoff is the current local time minus the span; slots are scanned from the oldest,
        // and the first sample strictly newer than the cutoff wins.
        DateTime objLimit = DateTime.Now - objSpan;
        for (int i = 0; i <= GetVersionNumber(); i++)
        {
            if (objLimit < m_arrSamples[i].GetTimestamp())
            {
                nIndex = (uint)i;
                break;
            }
        }
        // When no sample is newer than the cutoff, 0 comes back, the same value as when every
        // sample is newer.
        return nIndex;
    }

    /// <summary>
    /// Calculates the average of every point over the range of samples specified
    /// </summary>
    public Sample AverageOver(uint nFirst, uint nLast)
    {
        Sample objResult = null;
        // Only nLast is corrected; a bad nFirst, an empty history or a reversed range returns
        // null.
        if (GetVersionNumber() < 0 || nFirst > GetVersionNumber() || nFirst > nLast)
        {
            return null;
        }
        if (nLast > GetVersionNumber())
        {
            // For example, nLast 1000 with last index 49 becomes 49.
            nLast = (uint)GetVersionNumber();
        }

        try
        {
            // The result is shaped like sample nLast, and the first point's pass checks that every
            // sample matches it.
            objResult = new Sample(m_arrSamples[nLast].GetStartFrequency(), m_arrSamples[nLast].GetStepFrequency(), m_arrSamples[nLast].GetPointCount());
            for (ushort nPoint = 0; nPoint < objResult.GetPointCount(); nPoint++)
            {
                float fSum = 0f;
                for (uint nSample = nFirst; nSample <= nLast; nSample++)
                {
                    if (nPoint == 0 && !m_arrSamples[nSample].IsSameConfiguration(objResult))
                    {
                        return null;
                    }
                    fSum += m_arrSamples[nSample].GetAmplitude(nPoint, null, false);
                }
                // Divides by the inclusive count: amplitudes -80, -70 and -60 give -210 / 3 = -70.
                fSum /= nLast - nFirst + 1;
                objResult.SetAmplitude(nPoint, fSum);
            }
        }
        catch
        {
            // Any exception yields null.
            objResult = null;
        }
        return objResult;
    }

    /// <summary>
    /// Calculates the average of the points within the frequency band over the range of samples specified
    /// </summary>
    public Sample AverageBand(uint nFirst, uint nLast, double dFreqStartMHZ, double dFreqEndMHZ)
    {
        Sample objResult = null;
        // Same range rules as AverageOver, and a reversed frequency band also returns null.
        if (GetVersionNumber() < 0 || nFirst > GetVersionNumber() || nFirst > nLast || dFreqStartMHZ > dFreqEndMHZ)
        {
            return null;
        }
        if (nLast > GetVersionNumber())
        {
            nLast = (uint)GetVersionNumber();
        }

        try
        {
            objResult = new Sample(m_arrSamples[nLast].GetStartFrequency(), m_arrSamples[nLast].GetStepFrequency(), m_arrSamples[nLast].GetPointCount());
            // A band start at or below the sweep start is set to 0, which below selects point 0.
            if (dFreqStartMHZ <= objResult.GetStartFrequency())
            {
                dFreqStartMHZ = 0d;
            }
            // A band end at or past start plus span is set to 0, which below selects the point
            // count, so the band runs through the last point.
            if (dFreqEndMHZ >= objResult.GetStartFrequency() + objResult.GetSpan())
            {
                dFreqEndMHZ = 0d;
            }

            // Other frequencies are mapped by GetIndexOfFrequency; the end point is exclusive.
            ushort nStartPoint = dFreqStartMHZ == 0d ? (ushort)0 : objResult.GetIndexOfFrequency(dFreqStartMHZ);
            ushort nEndPoint = dFreqEndMHZ == 0d ? objResult.GetPointCount() : objResult.GetIndexOfFrequency(dFreqEndMHZ);
            // Points outside the band keep the values the new Sample was created with.
            for (ushort nPoint = nStartPoint; nPoint < nEndPoint; nPoint++)
            {
                float fSum = 0f;
                for (uint nSample = nFirst; nSample <= nLast; nSample++)
                {
                    // The configuration check runs during the band's first point; an empty band
                    // skips it and returns the result untouched.
                    if (nPoint == nStartPoint && !m_arrSamples[nSample].IsSameConfiguration(objResult))
                    {
                        return null;
                    }
                    fSum += m_arrSamples[nSample].GetAmplitude(nPoint, null, false);
                }
                // Divides by the inclusive sample count, as in AverageOver.
                fSum /= nLast - nFirst + 1;
                objResult.SetAmplitude(nPoint, fSum);
            }
        }
        catch
        {
            objResult = null;
        }
        return objResult;
    }

    /// <summary>
    /// Calculates the maximum of every point over the range of samples specified
    /// </summary>
    public Sample MaxOver(uint nFirst, uint nLast)
    {
        Sample objResult = null;
        // Same range rules and nLast clamping as AverageOver.
        if (GetVersionNumber() < 0 || nFirst > GetVersionNumber() || nFirst > nLast)
        {
            return null;
        }
        if (nLast > GetVersionNumber())
        {
            nLast = (uint)GetVersionNumber();
        }

        try
        {
            objResult = new Sample(m_arrSamples[nLast].GetStartFrequency(), m_arrSamples[nLast].GetStepFrequency(), m_arrSamples[nLast].GetPointCount());
            for (ushort nPoint = 0; nPoint < objResult.GetPointCount(); nPoint++)
            {
                // Starting at -140 means a point whose amplitudes all lie below -140 reports -140:
                // values -150 and -145 give -140, while -150 and -100 give -100.
                float fMax = -140f;
                for (uint nSample = nFirst; nSample <= nLast; nSample++)
                {
                    // A configuration mismatch anywhere in the range is caught during the first
                    // point's pass.
                    if (nPoint == 0 && !m_arrSamples[nSample].IsSameConfiguration(objResult))
                    {
                        return null;
                    }
                    float fAmplitude = m_arrSamples[nSample].GetAmplitude(nPoint, null, false);
                    if (fMax < fAmplitude)
                    {
                        fMax = fAmplitude;
                    }
                }
                objResult.SetAmplitude(nPoint, fMax);
            }
        }
        catch
        {
            objResult = null;
        }
        return objResult;
    }

    /// <summary>
    /// Calculates the maximum of the points within the frequency band over the range of samples specified
    /// </summary>
    public Sample MaxBand(uint nFirst, uint nLast, double dFreqStartMHZ, double dFreqEndMHZ)
    {
        Sample objResult = null;
        // Combines MaxOver's per-point maximum with AverageBand's range rules and band selection.
        if (GetVersionNumber() < 0 || nFirst > GetVersionNumber() || nFirst > nLast || dFreqStartMHZ > dFreqEndMHZ)
        {
            return null;
        }
        if (nLast > GetVersionNumber())
        {
            nLast = (uint)GetVersionNumber();
        }

        try
        {
            objResult = new Sample(m_arrSamples[nLast].GetStartFrequency(), m_arrSamples[nLast].GetStepFrequency(), m_arrSamples[nLast].GetPointCount());
            // The band edges are handled as in AverageBand: 0 stands for the first point or for
            // the point count.
            if (dFreqStartMHZ <= objResult.GetStartFrequency())
            {
                dFreqStartMHZ = 0d;
            }
            if (dFreqEndMHZ >= objResult.GetStartFrequency() + objResult.GetSpan())
            {
                dFreqEndMHZ = 0d;
            }

            ushort nStartPoint = dFreqStartMHZ == 0d ? (ushort)0 : objResult.GetIndexOfFrequency(dFreqStartMHZ);
            ushort nEndPoint = dFreqEndMHZ == 0d ? objResult.GetPointCount() : objResult.GetIndexOfFrequency(dFreqEndMHZ);
            for (ushort nPoint = nStartPoint; nPoint < nEndPoint; nPoint++)
            {
                // Same -140 floor as MaxOver.
                float fMax = -140f;
                for (uint nSample = nFirst; nSample <= nLast; nSample++)
                {
                    if (nPoint == nStartPoint && !m_arrSamples[nSample].IsSameConfiguration(objResult))
                    {
                        return null;
                    }
                    float fAmplitude = m_arrSamples[nSample].GetAmplitude(nPoint, null, false);
                    if (fMax < fAmplitude)
                    {
                        fMax = fAmplitude;
                    }
                }
                objResult.SetAmplitude(nPoint, fMax);
            }
        }
        catch
        {
            objResult = null;
        }
        return objResult;
    }

    /// <summary>
    /// Calculates the minimum of the points within the frequency band over the range of samples specified
    /// </summary>
    public Sample MinBand(uint nFirst, uint nLast, double dFreqStartMHZ, double dFreqEndMHZ)
    {
        // Band minimum, with the same range and band rules as AverageBand.
        Sample objResult = null;
        if (GetVersionNumber() < 0 || nFirst > GetVersionNumber() || nFirst > nLast || dFreqStartMHZ > dFreqEndMHZ)
        {
            return null;
        }
        if (nLast > GetVersionNumber())
        {
            nLast = (uint)GetVersionNumber();
        }

        try
        {
            objResult = new Sample(m_arrSamples[nLast].GetStartFrequency(), m_arrSamples[nLast].GetStepFrequency(), m_arrSamples[nLast].GetPointCount());
            if (dFreqStartMHZ <= objResult.GetStartFrequency())
            {
                dFreqStartMHZ = 0d;
            }
            if (dFreqEndMHZ >= objResult.GetStartFrequency() + objResult.GetSpan())
            {
                dFreqEndMHZ = 0d;
            }

            ushort nStartPoint = dFreqStartMHZ == 0d ? (ushort)0 : objResult.GetIndexOfFrequency(dFreqStartMHZ);
            ushort nEndPoint = dFreqEndMHZ == 0d ? objResult.GetPointCount() : objResult.GetIndexOfFrequency(dFreqEndMHZ);
            for (ushort nPoint = nStartPoint; nPoint < nEndPoint; nPoint++)
            {
                // Starting at 50 means amplitudes all above 50 report 50: values 60 and 70 give
                // 50, while 20 and 40 give 20.
                float fMin = 50f;
                for (uint nSample = nFirst; nSample <= nLast; nSample++)
                {
                    if (nPoint == nStartPoint && !m_arrSamples[nSample].IsSameConfiguration(objResult))
                    {
                        return null;
                    }
                    float fAmplitude = m_arrSamples[nSample].GetAmplitude(nPoint, null, false);
                    if (fMin > fAmplitude)
                    {
                        fMin = fAmplitude;
                    }
                }
                objResult.SetAmplitude(nPoint, fMin);
            }
        }
        catch
        {
            objResult = null;
        }
        return objResult;
    }

    /// <summary>
    /// Calculates the minimum of the points within the frequency band over the range of samples specified
    /// </summary>
    public Sample MinBandSecond(uint nFirst, uint nLast, double dFreqStartMHZ, double dFreqEndMHZ)
    {
        // Performs the same computation as MinBand, step for step, with the same range and band
        // rules.
        Sample objResult = null;
        if (GetVersionNumber() < 0 || nFirst > GetVersionNumber() || nFirst > nLast || dFreqStartMHZ > dFreqEndMHZ)
        {
            return null;
        }
        if (nLast > GetVersionNumber())
        {
            nLast = (uint)GetVersionNumber();
        }

        try
        {
            objResult = new Sample(m_arrSamples[nLast].GetStartFrequency(), m_arrSamples[nLast].GetStepFrequency(), m_arrSamples[nLast].GetPointCount());
            if (dFreqStartMHZ <= objResult.GetStartFrequency())
            {
                dFreqStartMHZ = 0d;
            }
            if (dFreqEndMHZ >= objResult.GetStartFrequency() + objResult.GetSpan())
            {
                dFreqEndMHZ = 0d;
            }

            ushort nStartPoint = dFreqStartMHZ == 0d ? (ushort)0 : objResult.GetIndexOfFrequency(dFreqStartMHZ);
            ushort nEndPoint = dFreqEndMHZ == 0d ? objResult.GetPointCount() : objResult.GetIndexOfFrequency(dFreqEndMHZ);
            for (ushort nPoint = nStartPoint; nPoint < nEndPoint; nPoint++)
            {
                // Same starting value of 50 as MinBand.
                float fMin = 50f;
                for (uint nSample = nFirst; nSample <= nLast; nSample++)
                {
                    if (nPoint == nStartPoint && !m_arrSamples[nSample].IsSameConfiguration(objResult))
                    {
                        return null;
                    }
                    float fAmplitude = m_arrSamples[nSample].GetAmplitude(nPoint, null, false);
                    if (fMin > fAmplitude)
                    {
                        fMin = fAmplitude;
                    }
                }
                objResult.SetAmplitude(nPoint, fMin);
            }
        }
        catch
        {
            objResult = null;
        }
        return objResult;
    }

    /// <summary>
    /// Saves all samples into a CSV text file
    /// </summary>
    /// <param name="sFilename">File to create</param>
    /// <param name="cSeparator">Field separator</param>
    /// <param name="objCurve">Optional curve to apply to the amplitudes, may be null</param>
    public void ExportCsv(string sFilename, char cSeparator, CurveData objCurve)
    {
        // An empty history returns before any file is created.
        if (GetVersionNumber() < 0)
        {
            return;
        }

        // Sample 0 supplies the frequency axis and point count for the whole export.
        Sample objFirst = m_arrSamples[0];
        using (StreamWriter objWriter = new StreamWriter(sFilename, false))
        {
            objWriter.WriteLine(ResourceStrings.GetString(23426491) + GetCurrentVersion());
            // The step is written multiplied by 1000, and the sample count is the last index + 1.
            objWriter.WriteLine(ResourceStrings.GetString(23495598) + objFirst.GetStartFrequency().ToString() + ResourceStrings.GetString(23397259) + Environment.NewLine +
                ResourceStrings.GetString(23495558) + (objFirst.GetStepFrequency() * 1000d).ToString() + ResourceStrings.GetString(23495551) + Environment.NewLine +
                ResourceStrings.GetString(23495525) + (GetVersionNumber() + 1).ToString() + Environment.NewLine +
                ResourceStrings.GetString(23495514) + objFirst.GetPointCount().ToString());

            // Four fixed columns come before one column per point.
            string sHeader = string.Concat(ResourceStrings.GetString(23495484), cSeparator.ToString(), ResourceStrings.GetString(23359678), cSeparator.ToString(),
                ResourceStrings.GetString(23426457), cSeparator.ToString(), ResourceStrings.GetString(23495456));
            for (ushort nPoint = 0; nPoint < objFirst.GetPointCount(); nPoint++)
            {
                // Each column's frequency is start + point * step: start 100, step 0.5 and point 3
                // give 101.5.
                double dFrequencyMHZ = objFirst.GetStartFrequency() + nPoint * objFirst.GetStepFrequency();
                sHeader = sHeader + cSeparator.ToString() + dFrequencyMHZ.ToString(ResourceStrings.GetString(23395451));
            }
            objWriter.WriteLine(sHeader);

            for (int nSample = 0; nSample <= GetVersionNumber(); nSample++)
            {
                objWriter.Write(nSample.ToString() + cSeparator.ToString());
                DateTime objTime = m_arrSamples[nSample].GetTimestamp();
                // The date and two time formats fill the fixed columns after the row index.
                objWriter.Write(objTime.ToShortDateString() + cSeparator.ToString() +
                    objTime.ToString(ResourceStrings.GetString(23427103)) + cSeparator.ToString() +
                    objTime.ToString(ResourceStrings.GetString(23495453)) + cSeparator.ToString());

                // The export ends at the first sample whose configuration differs from sample 0,
                // and the using block still closes the file.
                if (!m_arrSamples[nSample].IsSameConfiguration(objFirst))
                {
                    return;
                }

                for (ushort nPoint = 0; nPoint < objFirst.GetPointCount(); nPoint++)
                {
                    // The curve is applied only when one is given.
                    objWriter.Write(m_arrSamples[nSample].GetAmplitude(nPoint, objCurve, objCurve != null));
                    // No separator follows a row's last point.
                    if (nPoint != objFirst.GetPointCount() - 1)
                    {
                        objWriter.Write(cSeparator);
                    }
                }
                objWriter.Write(Environment.NewLine);
            }
        }
    }

    /// <summary>
    /// Saves all samples into a compressed binary file
    /// </summary>
    /// <returns>true if saved, false if there is no data</returns>
    public bool SaveBinary(string sFilename, string sHeader, string sTitle, CurveData objCurve, string sDeviceModel, string sDeviceSettings)
    {
        bool bSaved = false;
        // An empty history writes nothing and returns false.
        if (GetVersionNumber() < 0)
        {
            return bSaved;
        }

        Sample objFirst = m_arrSamples[0];
        int nSavedSamples = 0;
        // Point counts of 13 or 28 write layout 4 in the header; any other count writes layout 1.
        bool bSpecialLayout = objFirst.GetPointCount() == 13 || objFirst.GetPointCount() == 28;

        using (FileStream objFileStream = new FileStream(sFilename, FileMode.Create))
        using (BinaryWriter objWriter = new BinaryWriter(objFileStream))
        {
            objWriter.Write(GetCurrentVersion());
            objWriter.Write((ushort)(bSpecialLayout ? 4 : 1));
            objWriter.Write((double)objFirst.GetStartFrequency());
            objWriter.Write((double)objFirst.GetStepFrequency());
            // This fills the count position, which is overwritten with nSavedSamples at the end,
            // so both values must take the same number of bytes.
            objWriter.Write(GetNextVersion());
            objWriter.Write(objFirst.GetPointCount());
            // BinaryWriter.Write(string) adds a length prefix, which LoadBinary's ReadString
            // expects.
            objWriter.Write(sTitle);
            objWriter.Write(sHeader);
            objWriter.Write(sDeviceModel);
            objWriter.Write(sDeviceSettings);

            // Sample records are compressed into memory first so that their sizes can be written
            // ahead of them.
            MemoryStream objMemoryStream = new MemoryStream();
            // leaveOpen true keeps objMemoryStream usable after the compressor closes.
            using (GZipStream objCompressor = new GZipStream(objMemoryStream, CompressionMode.Compress, true))
            {
                int nUncompressedSize = 0;
                // Disposing this writer closes the GZipStream, which flushes its last compressed
                // block before the memory stream is read below.
                using (BinaryWriter objDataWriter = new BinaryWriter(objCompressor))
                {
                    for (int nSample = 0; nSample <= GetVersionNumber(); nSample++)
                    {
                        // Saving stops at the first sample whose configuration differs from sample
                        // 0, so nSavedSamples counts only the records actually written.
                        if (!m_arrSamples[nSample].IsSameConfiguration(objFirst))
                        {
                            break;
                        }

                        string sTime = m_arrSamples[nSample].GetTimestamp().ToString(ResourceStrings.GetString(23496116));
                        // Each text field is an int length followed by its ASCII bytes, and the
                        // string's character count serves as the length.
                        objDataWriter.Write(sTime.Length);
                        byte[] arrTime = Encoding.ASCII.GetBytes(sTime);
                        objDataWriter.Write(arrTime, 0, arrTime.Length);
                        nUncompressedSize += arrTime.Length + 4;

                        string sModel = m_arrSamples[nSample].GetDeviceModel();
                        objDataWriter.Write(sModel.Length);
                        byte[] arrModel = Encoding.ASCII.GetBytes(sModel);
                        objDataWriter.Write(arrModel, 0, arrModel.Length);
                        nUncompressedSize += arrModel.Length + 4;

                        string sSettings = m_arrSamples[nSample].GetDeviceSettings();
                        objDataWriter.Write(sSettings.Length);
                        byte[] arrSettings = Encoding.ASCII.GetBytes(sSettings);
                        objDataWriter.Write(arrSettings, 0, arrSettings.Length);
                        nUncompressedSize += arrSettings.Length + 4;

                        nSavedSamples++;
                        for (ushort nPoint = 0; nPoint < objFirst.GetPointCount(); nPoint++)
                        {
                            // Amplitudes are stored as doubles, with the curve applied when one is
                            // given.
                            objDataWriter.Write((double)m_arrSamples[nSample].GetAmplitude(nPoint, objCurve, objCurve != null));
                        }
                        // The total is 4 bytes per length prefix plus the text bytes plus 8 per
                        // point: time 19, model 5 and settings 10 characters with 100 points make
                        // 23 + 9 + 14 + 800 = 846.
                        nUncompressedSize += 8 * objFirst.GetPointCount();
                    }
                }

                // Rewinds so the finished compressed bytes can be copied out.
                objMemoryStream.Position = 0L;
                byte[] arrCompressed = new byte[objMemoryStream.Length];
                objMemoryStream.Read(arrCompressed, 0, arrCompressed.Length);
                // The uncompressed size, the compressed size and then the compressed bytes follow;
                // LoadBinary checks both sizes before decompressing.
                objWriter.Write(nUncompressedSize);
                objWriter.Write(arrCompressed.Length);
                objWriter.Write(arrCompressed, 0, arrCompressed.Length);
            }

            //rewrite the header with the real number of samples saved
            objFileStream.Seek(0L, SeekOrigin.Begin);
            // Version, layout and frequencies are written again unchanged so the stream reaches
            // the count position.
            objWriter.Write(GetCurrentVersion());
            objWriter.Write((ushort)(bSpecialLayout ? 4 : 1));
            objWriter.Write((double)objFirst.GetStartFrequency());
            objWriter.Write((double)objFirst.GetStepFrequency());
            objWriter.Write(nSavedSamples);
            bSaved = true;
        }
        return bSaved;
    }

    /// <summary>
    /// Loads all samples from a binary file, replacing current content
    /// </summary>
    /// <returns>true if loaded, false if the file format is not supported</returns>
    public bool LoadBinary(string sFilename, out string sHeader, out string sTitle, out string sDeviceModel, out string sDeviceSettings)
    {
        // out parameters must be set before any return, so these defaults stay in place for early
        // false returns and for files lacking these fields.
        sTitle = ResourceStrings.GetString(23496124);
        sHeader = ResourceStrings.GetString(23496073);
        sDeviceModel = ResourceStrings.GetString(23338428);
        sDeviceSettings = ResourceStrings.GetString(23338428);

        FileStream objFileStream = null;
        try
        {
            objFileStream = new FileStream(sFilename, FileMode.Open, FileAccess.Read);
            using (BinaryReader objReader = new BinaryReader(objFileStream))
            {
                // Once the reader owns the stream, the local is cleared so that finally disposes
                // it only if creating the reader failed.
                objFileStream = null;

                // The version string comes first, and unsupported versions return false.
                string sVersion = objReader.ReadString();
                if (!IsSupportedVersion(sVersion))
                {
                    return false;
                }

                ushort nVersion = ParseVersion(sVersion);
                // Versions below 6 have no format field and use FormatKind.Standard.
                if (nVersion < 6)
                {
                    SetFormatKind(FormatKind.Standard);
                }
                else
                {
                    SetFormatKind((FormatKind)objReader.ReadUInt16());
                }

                double dStartFrequencyMHZ = objReader.ReadDouble();
                double dStepFrequencyMHZ = objReader.ReadDouble();
                uint nSampleCount = 0;
                // Version 1 stores the count as a ushort, later versions as a uint.
                if (nVersion == 1)
                {
                    nSampleCount = objReader.ReadUInt16();
                }
                else
                {
                    nSampleCount = objReader.ReadUInt32();
                }
                // Counts above MAX_SAMPLES are refused before anything is allocated.
                if (nSampleCount > MAX_SAMPLES)
                {
                    return false;
                }
                ushort nPoints = objReader.ReadUInt16();

                if (nVersion != 1)
                {
                    // From version 2 on, the title and header follow, each given a resource
                    // prefix.
                    sTitle = ResourceStrings.GetString(23496019) + objReader.ReadString();
                    sHeader = ResourceStrings.GetString(23496019) + objReader.ReadString();
                    if (nVersion == 2 || nVersion == 3)
                    {
                        // For versions 2 and 3, the text up to a marker and 10 characters after it
                        // is cut: a marker at position 5 keeps the text from position 16, and a
                        // missing marker (-1) keeps it from position 10.
                        int nPosition = sHeader.IndexOf(ResourceStrings.GetString(23495425));
                        sHeader = sHeader.Substring(nPosition + 1 + 10);
                        nPosition = sTitle.IndexOf(ResourceStrings.GetString(23495425));
                        sTitle = sTitle.Substring(nPosition + 1 + 10);
                    }
                }

                // Versions below 5 whose title contains a given resource text are rejected.
                if (nVersion < 5 && sTitle.Contains(ResourceStrings.GetString(23381728)))
                {
                    return false;
                }

                // Device information counts as present when the header contains a marker; versions
                // 6 and 7 also accept an alternate marker, which is replaced by the first.
                bool bHasDeviceInfo = sHeader.Contains(ResourceStrings.GetString(23500730));
                if (nVersion == 6 || nVersion == 7)
                {
                    if (sHeader.Contains(ResourceStrings.GetString(23494896)))
                    {
                        bHasDeviceInfo = true;
                        sHeader = sHeader.Replace(ResourceStrings.GetString(23494896), ResourceStrings.GetString(23500730));
                    }
                }

                // Versions below 7 have no stored device strings and keep the defaults; later ones
                // read the model and then the settings.
                if (bHasDeviceInfo || nVersion >= 8)
                {
                    if (nVersion < 7)
                    {
                        sDeviceModel = ResourceStrings.GetString(23338428);
                        sDeviceSettings = ResourceStrings.GetString(23338428);
                    }
                    else
                    {
                        sDeviceModel = objReader.ReadString();
                        sDeviceSettings = objReader.ReadString();
                    }
                }

                Reset();
                // Sizing the array to the file's count lets Add store exactly nSampleCount samples
                // without dropping or growing.
                m_arrSamples = new Sample[nSampleCount];

                using (MemoryStream objDecompressed = new MemoryStream())
                {
                    // Versions 1 and 2 read sample data straight from the file; later versions
                    // read it from a decompressed copy.
                    BinaryReader objDataReader = objReader;
                    if (nVersion != 1 && nVersion != 2)
                    {
                        int nUncompressedSize = objReader.ReadInt32();
                        int nCompressedSize = objReader.ReadInt32();
                        // Negative sizes, or a compressed size larger than the bytes left in the
                        // file, reject it.
                        if (nUncompressedSize < 0 || nCompressedSize < 0 ||
                            nCompressedSize > objReader.BaseStream.Length - objReader.BaseStream.Position)
                        {
                            return false;
                        }
                        using (MemoryStream objCompressed = new MemoryStream())
                        {
                            byte[] arrCompressed = objReader.ReadBytes(nCompressedSize);
                            objCompressed.Write(arrCompressed, 0, arrCompressed.Length);
                            objCompressed.Position = 0L;
                            using (GZipStream objDecompressor = new GZipStream(objCompressed, CompressionMode.Decompress))
                            {
                                byte[] arrBuffer = new byte[4096];
                                int nTotalRead = 0;
                                // Reads in chunks of up to 4096 bytes, never past
                                // nUncompressedSize, and stops early if the compressed stream
                                // ends.
                                while (nTotalRead < nUncompressedSize)
                                {
                                    int nRead = objDecompressor.Read(arrBuffer, 0, Math.Min(arrBuffer.Length, nUncompressedSize - nTotalRead));
                                    if (nRead <= 0)
                                        break;
                                    objDecompressed.Write(arrBuffer, 0, nRead);
                                    nTotalRead += nRead;
                                }
                            }
                            objDecompressed.Position = 0L;
                            // From here on, sample records come from the decompressed bytes.
                            objDataReader = new BinaryReader(objDecompressed);
                        }
                    }

                    for (uint nSample = 0; nSample < nSampleCount; nSample++)
                    {
                        ushort nStoredPoints = nPoints;
                        // For FormatKind.None in versions 1 to 3, each sample gets one point more
                        // than it reads, and that extra last point is filled below with the last
                        // amplitude read.
                        if (GetFormatKind() == FormatKind.None)
                        {
                            if (nVersion == 1 || nVersion == 2 || nVersion == 3)
                            {
                                nPoints++;
                            }
                        }

                        // Frequencies stored as doubles are narrowed to float.
                        Sample objSample = new Sample((float)dStartFrequencyMHZ, (float)dStepFrequencyMHZ, nPoints);
                        if (nVersion == 1)
                        {
                            // Version 1 stores no times, so every sample gets the same fixed
                            // timestamp.
                            objSample.SetTimestamp(new DateTime(2000, 1, 1));
                        }
                        else
                        {
                            // An int length comes first; version 2 then holds a length-prefixed
                            // string, and later versions hold raw ASCII bytes.
                            int nTimeLength = objDataReader.ReadInt32();
                            string sTime = string.Empty;
                            if (nVersion == 2)
                            {
                                sTime = objDataReader.ReadString();
                            }
                            else
                            {
                                byte[] arrTime = objDataReader.ReadBytes(nTimeLength);
                                sTime = Encoding.ASCII.GetString(arrTime);
                            }
                            // The time is parsed only when the text has the expected positive
                            // length; otherwise the sample keeps whatever timestamp Sample gave
                            // it.
                            if (sTime.Length == nTimeLength && nTimeLength > 0)
                            {
                                objSample.SetTimestamp(DateTime.Parse(sTime));
                            }
                        }

                        // Per-sample device strings follow the same version rules as the header's.
                        if (bHasDeviceInfo || nVersion >= 8)
                        {
                            if (nVersion < 7)
                            {
                                objSample.SetDeviceModel(ResourceStrings.GetString(23338428));
                                objSample.SetDeviceSettings(ResourceStrings.GetString(23338428));
                            }
                            else
                            {
                                int nModelLength = objDataReader.ReadInt32();
                                byte[] arrModel = objDataReader.ReadBytes(nModelLength);
                                objSample.SetDeviceModel(Encoding.ASCII.GetString(arrModel));
                                int nSettingsLength = objDataReader.ReadInt32();
                                byte[] arrSettings = objDataReader.ReadBytes(nSettingsLength);
                                objSample.SetDeviceSettings(Encoding.ASCII.GetString(arrSettings));
                            }
                        }

                        float fAmplitude = 0f;
                        for (ushort nPoint = 0; nPoint < nStoredPoints; nPoint++)
                        {
                            // Each amplitude is read as a double and narrowed to float.
                            fAmplitude = (float)objDataReader.ReadDouble();
                            objSample.SetAmplitude(nPoint, fAmplitude);
                        }
                        if (GetFormatKind() == FormatKind.None)
                        {
                            if (nVersion == 1 || nVersion == 2 || nVersion == 3)
                            {
                                objSample.SetAmplitude((ushort)(nPoints - 1), fAmplitude);
                            }
                        }
                        // Add also updates the running maximum, and a sample it refuses is not
                        // stored.
                        Add(objSample);
                    }

                    // Only the decompressed reader is disposed here; objReader is disposed by its
                    // using block.
                    if (objDataReader != objReader)
                    {
                        objDataReader.Dispose();
                    }
                }
            }
        }
        finally
        {
            if (objFileStream != null)
            {
                objFileStream.Dispose();
            }
        }
        return true;
    }

    /// <summary>
    /// Gets the highest and lowest amplitude of all samples stored
    /// </summary>
    public void GetRange(out double dMaxAmplitude, out double dMinAmplitude, CurveData objCurve)
    {
        // These starting values are returned unchanged when the history is empty.
        dMaxAmplitude = -240d;
        dMinAmplitude = 150d;
        if (GetVersionNumber() < 0)
        {
            return;
        }

        for (uint nSample = 0; nSample <= GetVersionNumber(); nSample++)
        {
            // Every sample is read with sample 0's point count.
            for (ushort nPoint = 0; nPoint < m_arrSamples[0].GetPointCount(); nPoint++)
            {
                // The curve is applied only when one is given.
                double dAmplitude = m_arrSamples[nSample].GetAmplitude(nPoint, objCurve, objCurve != null);
                if (dMaxAmplitude < dAmplitude)
                {
                    dMaxAmplitude = dAmplitude;
                }
                if (dMinAmplitude > dAmplitude)
                {
                    dMinAmplitude = dAmplitude;
                }
            }
        }
    }

    /// <summary>
    /// Enlarges the storage by the number of samples specified
    /// </summary>
    public void Grow(int nExtraSamples)
    {
        // flags is updated as well, so a later Reset allocates the grown size.
        flags = (uint)(m_arrSamples.Length + nExtraSamples);
        Array.Resize(ref m_arrSamples, (int)flags);
        // Only a negative nExtraSamples can leave fewer slots than stored samples; the last index
        // is then clamped to the new final slot.
        if (flags < GetVersionNumber() + 1)
        {
            SetVersionNumber((int)flags - 1);
        }
    }

    /// <summary>
    /// Removes all samples and keeps only the one provided
    /// </summary>
    public void ReplaceWith(Sample objSample)
    {
        // Reset drops all samples and the maximum, so afterwards the history holds only this
        // sample, with a maximum built from it if Add succeeds.
        Reset();
        Add(objSample);
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Maximum number of samples that can be allocated
    /// </summary>
    private const uint MAX_SAMPLES = 10000000u;

    /// <summary>
    /// Storage of all samples
    /// </summary>
    private Sample[] m_arrSamples;

    /// <summary>
    /// Highest amplitude of every point
    /// </summary>
    private Sample m_objMaximum;

    #endregion
}
