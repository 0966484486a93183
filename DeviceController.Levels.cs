/*
 * Converts signal levels between dBm, dBuV and watts, totals power over a frequency band or a span
 * of trace points, and rescales small amplitudes with a matching unit label. It also exposes the
 * controller's settings, firmware checks, report text, sweep command building, frame queuing and
 * disposal. The band totals lock SampleQueueStore and walk its point indices. Points the live
 * queue has already received are read from it, and the rest come from the stored sample in
 * ResultLog. Each point is summed as linear watts and converted back, and GetMinimumAmplitude is
 * the floor when nothing is summed. Many frequency-like getters add correction to a raw stored
 * value, and the matching setters subtract it, so a set followed by a get returns the same value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

public sealed partial class DeviceController : IDisposable
{
    public void SetLabel(string value)
    {
        Tag = value;
    }

    public DeviceController GetParent()
    {
        return PairedDevice;
    }

    public void SetParent(DeviceController parent)
    {
        PairedDevice = parent;
    }

    public bool IsEnabled()
    {
        return hasMaxHold;
    }

    /// <summary>
    /// A command goes out only when the value actually changes. Enabling sends a hold, and
    /// disabling sends a resume only when channelMode is not None. The field is updated in every
    /// case, even when no command was sent.
    /// </summary>
    public void SetEnabled(bool value)
    {
        if (value != hasMaxHold)
        {
            if (value)
            {
                SendHold();
            }
            else if (channelMode != ChannelMode.None)
            {
                SendResume();
            }
        }
        hasMaxHold = value;
    }

    /// <summary>
    /// The two units differ by a fixed 107 dB, so -60 dBm becomes 47 dBuV; DbuVToDbm below is the
    /// exact inverse.
    /// </summary>
    public static double DbmToDbuV(double amplitude)
    {
        return amplitude + 107.0;
    }

    public static double DbuVToDbm(double amplitude)
    {
        return amplitude - 107.0;
    }

    /// <summary>
    /// Computes 10^(x/10), so 20 dB gives 100 and -30 dB gives 0.001.
    /// </summary>
    public static double DecibelsToLinear(double amplitude)
    {
        return Math.Pow(10.0, amplitude / 10.0);
    }

    /// <summary>
    /// Treats the linear value as milliwatts and divides by 1000, so 30 dBm gives 1 W and 0 dBm
    /// gives 0.001 W.
    /// </summary>
    public static double DbmToWatt(double amplitude)
    {
        return DecibelsToLinear(amplitude) / 1000.0;
    }

    /// <summary>
    /// Return input converted in dB from input amplitude in mW
    /// </summary>
    public static double LinearToDecibels(double amplitude)
    {
        // Math.Log10 returns negative infinity for zero and NaN for negative input, so callers
        // check that a sum is positive before converting.
        return 10.0 * Math.Log10(amplitude);
    }

    public static double WattToDbm(double amplitude)
    {
        // Adding 30 dB turns watts into dBm: 1 W gives 30 dBm and 0.001 W gives 0 dBm.
        return 30.0 + LinearToDecibels(amplitude);
    }

    /// <summary>
    /// Returns the amplitude converted from one level unit to another
    /// </summary>
    public static double ConvertLevelUnit(LevelUnit fromUnit, double amplitude, LevelUnit toUnit)
    {
        // Every path runs through dBm. Any fromUnit that is neither dBm nor dBuV is read as watts,
        // and any other toUnit is produced as watts. For example, 47 dBuV converted to Watt
        // becomes -60 dBm and then 1e-9 W.
        if (toUnit == fromUnit)
        {
            return amplitude;
        }

        if (fromUnit == LevelUnit.dBm)
        {
            if (toUnit == LevelUnit.dBuV)
            {
                return DbmToDbuV(amplitude);
            }
            // Any target other than dBuV is returned in watts.
            return DbmToWatt(amplitude);
        }

        if (fromUnit == LevelUnit.dBuV)
        {
            if (toUnit == LevelUnit.dBm)
            {
                return DbuVToDbm(amplitude);
            }
            return DbmToWatt(DbuVToDbm(amplitude));
        }

        // Every remaining fromUnit is taken to be watts.
        if (toUnit == LevelUnit.dBm)
        {
            return WattToDbm(amplitude);
        }
        return DbmToDbuV(WattToDbm(amplitude));
    }

    /// <summary>
    /// dBm is delegated to SumBandPower, while dBuV and Watt repeat the same accumulation inline
    /// and then convert the result. For any source other than Realtime nothing is summed, so the
    /// minimum-amplitude floor is returned in the requested unit. A unit outside these three
    /// returns 0.0.
    /// </summary>
    public double GetBandLevel(UInt16 index, double minFrequencyMhz, double maxFrequencyMhz, MeasurementSource source, LevelUnit unit)
    {
        UInt16 iAccumulateIndex;
        double result = 0.0;
        double accumulateWatt = 0.0;

        if (unit == LevelUnit.dBm)
        {
            result = SumBandPower(index, minFrequencyMhz, maxFrequencyMhz, source);
        }
        else if (unit == LevelUnit.dBuV)
        {
            if (source == MeasurementSource.Realtime)
            {
                // The stored sample is fetched before the lock is taken and is read only at
                // indices the live queue has not yet received.
                Sample storedSample = ResultLog.GetSample(index);
                try
                {
                    // The lock is held for the whole loop and released in finally, even if a point
                    // read throws.
                    Monitor.Enter(SampleQueueStore);
                    for (iAccumulateIndex = 0; iAccumulateIndex < SampleQueueStore.GetPointCount(); iAccumulateIndex++)
                    {
                        // Indices below the received count come from the live queue, and later
                        // indices come from the stored sample. A sweep still in progress is
                        // thereby completed with earlier stored data.
                        if (iAccumulateIndex < SampleQueueStore.GetReceivedCount())
                        {
                            // The band is half-open, from min inclusive to max exclusive. A point
                            // lying exactly on max belongs to the next band, so adjacent bands do
                            // not count it twice.
                            if (SampleQueueStore.GetFrequencyMhz(iAccumulateIndex) >= minFrequencyMhz && SampleQueueStore.GetFrequencyMhz(iAccumulateIndex) < maxFrequencyMhz)
                            {
                                // Power is summed in watts, not dB. Two points at -60 dBm add up
                                // to 2e-9 W, which converts back to about -57 dBm.
                                accumulateWatt += DbmToWatt(SampleQueueStore.GetAmplitude(iAccumulateIndex));
                            }
                        }
                        else if (storedSample != null && storedSample.GetFrequencyMhz(iAccumulateIndex) >= minFrequencyMhz && storedSample.GetFrequencyMhz(iAccumulateIndex) < maxFrequencyMhz)
                        {
                            accumulateWatt += DbmToWatt(storedSample.GetAmplitude(iAccumulateIndex));
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(SampleQueueStore);
                }
            }

            // A zero total, from an empty band or a non-realtime source, falls back to the minimum
            // amplitude.
            if (accumulateWatt > 0.0)
            {
                // For example, 1e-9 W converts to -60 dBm and then to 47 dBuV.
                result = DbmToDbuV(WattToDbm(accumulateWatt));
            }
            else
            {
                result = DbmToDbuV(GetMinimumAmplitude());
            }
        }
        else if (unit == LevelUnit.Watt)
        {
            if (source == MeasurementSource.Realtime)
            {
                Sample storedSample = ResultLog.GetSample(index);
                try
                {
                    Monitor.Enter(SampleQueueStore);
                    for (iAccumulateIndex = 0; iAccumulateIndex < SampleQueueStore.GetPointCount(); iAccumulateIndex++)
                    {
                        if (iAccumulateIndex < SampleQueueStore.GetReceivedCount())
                        {
                            if (SampleQueueStore.GetFrequencyMhz(iAccumulateIndex) >= minFrequencyMhz && SampleQueueStore.GetFrequencyMhz(iAccumulateIndex) < maxFrequencyMhz)
                            {
                                accumulateWatt += DbmToWatt(SampleQueueStore.GetAmplitude(iAccumulateIndex));
                            }
                        }
                        else if (storedSample != null && storedSample.GetFrequencyMhz(iAccumulateIndex) >= minFrequencyMhz && storedSample.GetFrequencyMhz(iAccumulateIndex) < maxFrequencyMhz)
                        {
                            accumulateWatt += DbmToWatt(storedSample.GetAmplitude(iAccumulateIndex));
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(SampleQueueStore);
                }
            }

            if (accumulateWatt > 0.0)
            {
                // The Watt unit returns the raw linear sum without converting it back.
                result = accumulateWatt;
            }
            else
            {
                result = DbmToWatt(GetMinimumAmplitude());
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the band's total power in dBm, using the same scheme as GetBandLevel. Live points
    /// are read below the received count and stored-sample points after it, over a half-open band.
    /// An empty total gives the minimum-amplitude floor.
    /// </summary>
    public double SumBandPower(UInt16 index, double minFrequencyMhz, double maxFrequencyMhz, MeasurementSource source)
    {
        UInt16 iAccumulateIndex;
        double frequencyMhz;
        double accumulateWatt = 0.0;
        double result = 0.0;

        if (source == MeasurementSource.Realtime)
        {
            Sample storedSample = ResultLog.GetSample(index);
            try
            {
                Monitor.Enter(SampleQueueStore);
                for (iAccumulateIndex = 0; iAccumulateIndex < SampleQueueStore.GetPointCount(); iAccumulateIndex++)
                {
                    // The frequency is reset on each pass, so an index with neither a live point
                    // nor a stored sample never reuses the previous point's value.
                    frequencyMhz = 0.0;
                    if (SampleQueueStore != null && iAccumulateIndex < SampleQueueStore.GetReceivedCount())
                    {
                        frequencyMhz = SampleQueueStore.GetFrequencyMhz(iAccumulateIndex);
                        if (frequencyMhz >= minFrequencyMhz && frequencyMhz < maxFrequencyMhz)
                        {
                            accumulateWatt += DbmToWatt(SampleQueueStore.GetAmplitude(iAccumulateIndex));
                        }
                    }
                    else if (storedSample != null)
                    {
                        frequencyMhz = storedSample.GetFrequencyMhz(iAccumulateIndex);
                        if (frequencyMhz >= minFrequencyMhz && frequencyMhz < maxFrequencyMhz)
                        {
                            accumulateWatt += DbmToWatt(storedSample.GetAmplitude(iAccumulateIndex));
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(SampleQueueStore);
            }
        }

        if (accumulateWatt > 0.0)
        {
            result = WattToDbm(accumulateWatt);
        }
        else
        {
            result = GetMinimumAmplitude();
        }
        return result;
    }

    /// <summary>
    /// Sums the Y values of the trace from minIndex inclusive to maxIndex exclusive, converting
    /// each from the current power unit to watts, and returns the result in dBm. When minIndex is
    /// at or above maxIndex, the sum is zero and the minimum amplitude is returned. The trace must
    /// hold at least maxIndex points. Two points at -30 dBm total 2e-6 W, which gives about -27
    /// dBm.
    /// </summary>
    public double SumTracePower(List<PointF> trace, ushort minIndex, ushort maxIndex)
    {
        double amp = 0.0;
        double ampWatt = 0.0;
        for (ushort i = minIndex; i < maxIndex; i++)
        {
            ampWatt += ConvertLevelUnit(GetPowerUnit(), trace[i].Y, LevelUnit.Watt);
        }
        if (ampWatt > 0)
        {
            amp = WattToDbm(ampWatt);
        }
        else
        {
            amp = GetMinimumAmplitude();
        }
        return amp;
    }

    /// <summary>
    /// Scales amplitude in place by a power of 1000 and returns the label for that scale. Each
    /// bound sits at five times a power of ten, so a scaled value lands between 0.5 and 500. For
    /// example, 2e-9 is first caught by the 5e-7 test and becomes 2. Values of 0.5 or more are left
    /// as they are. Zero and negative values meet the first test.
    /// </summary>
    public string FormatWithPrefix(ref double amplitude)
    {
        // This label is returned unchanged when amplitude is 0.5 or more.
        string text = ResourceStrings.GetString(23400910);

        if (amplitude < 5E-22)
        {
            amplitude = 1E+24 * amplitude;
            text = ResourceStrings.GetString(23400882);
        }
        else if (amplitude < 5E-19)
        {
            amplitude = 1E+21 * amplitude;
            text = ResourceStrings.GetString(23400888);
        }
        else if (amplitude < 5E-16)
        {
            amplitude = 1E+18 * amplitude;
            text = ResourceStrings.GetString(23400878);
        }
        else if (amplitude < 5E-13)
        {
            amplitude = 1E+15 * amplitude;
            text = ResourceStrings.GetString(23400852);
        }
        else if (amplitude < 5E-10)
        {
            amplitude = 1E+12 * amplitude;
            text = ResourceStrings.GetString(23400858);
        }
        else if (amplitude < 5E-07)
        {
            amplitude = 1E+09 * amplitude;
            text = ResourceStrings.GetString(23400832);
        }
        else if (amplitude < 0.0005)
        {
            amplitude = 1E+06 * amplitude;
            text = ResourceStrings.GetString(23400822);
        }
        else if (amplitude < 0.5)
        {
            amplitude = 1000.0 * amplitude;
            text = ResourceStrings.GetString(23400828);
        }

        return text;
    }

    public DeviceModel GetDeviceModel()
    {
        return primaryModel;
    }

    public DeviceModel GetTargetModel()
    {
        return secondaryModel;
    }

    public DeviceModel GetCurrentModel()
    {
        return DetectedModel;
    }

    public bool IsConnected2()
    {
        return IsAlternateProtocol;
    }

    public uint GetPollInterval()
    {
        return pollIntervalMs;
    }

    public void SetPollInterval(uint value)
    {
        pollIntervalMs = value;
    }

    public int GetBaudRate()
    {
        // Returns 0 when no port object exists.
        if (serialPort != null)
        {
            return serialPort.BaudRate;
        }
        return 0;
    }

    public string GetFirmwareVersion()
    {
        string result;
        // The status text is returned only while it is non-empty and the port is open; otherwise
        // the resource fallback string is returned.
        if (!string.IsNullOrEmpty(StatusText) && IsPortOpen)
        {
            result = StatusText;
        }
        else
        {
            result = ResourceStrings.GetString(23340955);
        }
        return result;
    }

    /// <summary>
    /// Return true if firmware is equal or newer than input parameter
    /// </summary>
    public bool IsFirmwareAtLeast(double major)
    {
        bool result = false;
        try
        {
            // Leading zeros are stripped and the first four characters are parsed with invariant
            // culture, so "01.28x" reads as 1.28. Text equal to the fallback string counts as no
            // version. Text shorter than four characters makes Substring throw, and the catch then
            // logs the error and returns false.
            if ((!string.IsNullOrEmpty(StatusText) && StatusText != ResourceStrings.GetString(23340955)) &&
                (double.Parse(StatusText.TrimStart('0').Substring(0, 4),
                                        CultureInfo.InvariantCulture) >= major))
            {
                result = true;
            }
        }
        catch (Exception ex)
        {
            Log(ex.ToString() + ResourceStrings.GetString(23424810) + major.ToString() + ResourceStrings.GetString(23366200) + StatusText, true);
        }
        return result;
    }

    public bool IsSupportedFirmware()
    {
        bool result = false;
        if (IsWirelessModel())
        {
            // Wireless models pass only from 3.1 up to, but not including, 3.19. Other models pass
            // only below 1.28.
            result = IsFirmwareAtLeast(3.1) && !IsFirmwareAtLeast(3.19);
        }
        else
        {
            result = !IsFirmwareAtLeast(1.28);
        }
        return result;
    }

    public string BuildReport()
    {
        string info = ResourceStrings.GetString(23424796);
        // The report is built only when the port is open or ResultLog has a version above zero;
        // otherwise the default resource text is returned. modelNames is indexed by the enum's
        // numeric value, so the array order must follow DeviceModel.
        if (IsPortOpen || ResultLog.GetNextVersion() > 0u)
        {
            string mainModelText = modelNames[(int)primaryModel];
            // The marker suffix is added to whichever model is currently detected: the main model
            // when detection differs from the secondary model, and the expansion model otherwise.
            if (DetectedModel != secondaryModel)
            {
                mainModelText += ResourceStrings.GetString(23424777);
            }

            string expansionModelText;
            if (secondaryModel == DeviceModel.MODEL_NONE)
            {
                expansionModelText = ResourceStrings.GetString(23424250);
            }
            else
            {
                expansionModelText = ResourceStrings.GetString(23424199) + modelNames[(int)secondaryModel];
                if (DetectedModel == secondaryModel)
                {
                    expansionModelText += ResourceStrings.GetString(23424777);
                }
            }

            info = ResourceStrings.GetString(23424188) +
                      Assembly.GetExecutingAssembly().GetName().Version.ToString() +
                      ResourceStrings.GetString(23424173) + StatusText +
                      ResourceStrings.GetString(23424153) + mainModelText + expansionModelText +
                      ResourceStrings.GetString(23424137) + baseLevel.ToString() +
                      ResourceStrings.GetString(23338428) + stopFrequency.ToString() +
                      ResourceStrings.GetString(23449600);
        }
        return info;
    }

    private string BuildStatusText()
    {
        string sReturnString = ResourceStrings.GetString(23424796);
        CultureInfo ci = CultureInfo.InvariantCulture;
        string frequencyFormat = ResourceStrings.GetString(23383947);
        string levelFormat = ResourceStrings.GetString(23384057);

        // Two layouts are possible. Sweep parameters are shown when IsNotRfGenerator(false) holds
        // and data is available, and threshold and filter settings are shown when the device is
        // online in the other case. If neither applies, the default resource text remains. Numbers
        // are formatted with invariant culture, so the decimal separator does not follow the
        // user's locale.
        if (IsNotRfGenerator(false))
        {
            if (IsPortOpen || ResultLog.GetNextVersion() > 0u)
            {
                sReturnString = ResourceStrings.GetString(23424098) + GetStartFrequency().ToString(frequencyFormat, ci) +
                    ResourceStrings.GetString(23424084) + GetStopFrequency().ToString(frequencyFormat, ci) +
                    ResourceStrings.GetString(23424066) + GetMarkerFrequency().ToString(frequencyFormat, ci) +
                    ResourceStrings.GetString(23424062) + GetBinWidth().ToString(frequencyFormat, ci) +
                    ResourceStrings.GetString(23424044) + (stepSize * 1000.0).ToString(levelFormat, ci) +
                    ResourceStrings.GetString(23396648);

                // The marker level is appended only when it is positive.
                if (markerLevel > 0.0)
                {
                    sReturnString += ResourceStrings.GetString(23424004) + markerLevel.ToString(levelFormat, ci) + ResourceStrings.GetString(23396648);
                }
                sReturnString += ResourceStrings.GetString(23424502) + offsetValue.ToString(levelFormat, ci) + ResourceStrings.GetString(23394342);
                sReturnString += ResourceStrings.GetString(23424481) + correction.ToString(frequencyFormat, ci) + ResourceStrings.GetString(23449600);
                if (applyCorrection)
                {
                    sReturnString += ResourceStrings.GetString(23424475);
                }
                else
                {
                    sReturnString += ResourceStrings.GetString(23424432);
                }
            }
        }
        else if (IsDeviceOnline())
        {
            sReturnString = ResourceStrings.GetString(23424405) + thresholdHigh.ToString(frequencyFormat, ci) +
                ResourceStrings.GetString(23424410) + EndValue.ToString(frequencyFormat, ci) +
                ResourceStrings.GetString(23424084) + AccumulatedValue.ToString(frequencyFormat, ci) +
                ResourceStrings.GetString(23424375) + GetRangeDistance().ToString(frequencyFormat, ci) +
                ResourceStrings.GetString(23424357) + FilterMode.ToString(ResourceStrings.GetString(23382286)) +
                ResourceStrings.GetString(23424349) + UseFilter.ToString() +
                ResourceStrings.GetString(23424307) + SampleCount.ToString(ResourceStrings.GetString(23382279)) +
                ResourceStrings.GetString(23424302) + maxSampleCount.ToString(ResourceStrings.GetString(23390340)) +
                ResourceStrings.GetString(23435051);
            sReturnString += ResourceStrings.GetString(23424481) + correction.ToString(frequencyFormat, ci) + ResourceStrings.GetString(23449600);
            if (applyCorrection)
            {
                sReturnString += ResourceStrings.GetString(23424475);
            }
            else
            {
                sReturnString += ResourceStrings.GetString(23424432);
            }
        }
        return sReturnString;
    }

    public string GetProductName()
    {
        return productName;
    }

    public string GetHardwareRevision()
    {
        return hardwareRevision;
    }

    public string GetBuildDate()
    {
        return buildDate;
    }

    /// <summary>
    /// Return the device operating mode
    /// </summary>
    public OperatingMode GetOperatingMode()
    {
        return operatingMode;
    }

    public double GetPeakLevel()
    {
        return peakLevel;
    }

    public void SetPeakLevel(double value)
    {
        peakLevel = value;
    }

    public double GetMinLevel()
    {
        return minLevel;
    }

    public void SetMinLevel(double value)
    {
        minLevel = value;
    }

    public double GetBaseLevel()
    {
        return baseLevel;
    }

    public void SetBaseLevel(double value)
    {
        baseLevel = value;
    }

    public double GetAdjustedLevel()
    {
        // Recomputes base plus correction on every call and clamps the result at 0, so base 0.1
        // with correction -0.5 returns 0. A value stored through SetAdjustedLevel is overwritten
        // by the next call here.
        adjustedLevel = baseLevel + GetCorrection();
        if (adjustedLevel < 0.0)
        {
            adjustedLevel = 0.0;
        }
        return adjustedLevel;
    }

    public void SetAdjustedLevel(double value)
    {
        adjustedLevel = value;
    }

    public double GetUpperLimit()
    {
        return stopFrequency;
    }

    public void SetUpperLimit(double value)
    {
        stopFrequency = value;
    }

    public double GetAdjustedUpperLimit()
    {
        // This value is recomputed on each call and is not clamped, so SetAdjustedUpperLimit only
        // lasts until the next read.
        adjustedUpperLimit = stopFrequency + GetCorrection();
        return adjustedUpperLimit;
    }

    public void SetAdjustedUpperLimit(double value)
    {
        adjustedUpperLimit = value;
    }

    public double GetNoiseFloor()
    {
        return measuredFrequency;
    }

    public void SetNoiseFloor(double value)
    {
        measuredFrequency = value;
    }

    public double GetAverageOffset()
    {
        return averageOffset;
    }

    public void SetAverageOffset(double value)
    {
        averageOffset = value;
    }

    public double GetReferenceOffset()
    {
        return ReferenceDistance;
    }

    public void SetReferenceOffset(double value)
    {
        ReferenceDistance = value;
    }

    public double GetReferenceWithScale()
    {
        // Adds the offset and the gain offset to the stored value. The setter subtracts the same
        // terms, so a set followed by a get round-trips as long as neither term changes in
        // between.
        return ReferenceDistance + offsetValue + GetGainOffset();
    }

    public void SetReferenceWithScale(double value)
    {
        ReferenceDistance = value - offsetValue - GetGainOffset();
    }

    public double GetAdjustedReference()
    {
        return ReferenceTilt;
    }

    public void SetAdjustedReference(double value)
    {
        ReferenceTilt = value;
    }

    public double GetAdjustedWithScale()
    {
        // Uses the same add-and-subtract pairing as the reference scale above, applied to
        // ReferenceTilt.
        return ReferenceTilt + offsetValue + GetGainOffset();
    }

    public void SetAdjustedWithScale(double value)
    {
        ReferenceTilt = value - offsetValue - GetGainOffset();
    }

    public bool ConsumeStartRequest()
    {
        // Read-and-clear: a request reports true once, and later calls return false until the flag
        // is set again. The two flag methods below behave the same way.
        bool requested = pendingStartFlag;
        pendingStartFlag = false;
        return requested;
    }

    public bool ConsumeStopRequest()
    {
        bool requested = pendingStopFlag;
        pendingStopFlag = false;
        return requested;
    }

    public bool ConsumeResetRequest()
    {
        bool requested = pendingResetFlag;
        pendingResetFlag = false;
        return requested;
    }

    public bool IsAutoRefresh()
    {
        return UseRelayPulse;
    }

    public void SetAutoRefresh(bool value)
    {
        UseRelayPulse = value;
    }

    public double GetMarkerLevel()
    {
        return markerLevel;
    }

    public void SetMarkerLevel(double value)
    {
        markerLevel = value;
    }

    public float GetScaleFactor()
    {
        return scaleFactor;
    }

    public void SetScaleFactor(float value)
    {
        scaleFactor = value;
    }

    public float GetOffsetValue()
    {
        return offsetValue;
    }

    public void SetOffsetValue(float value)
    {
        offsetValue = value;
    }

    public double GetCorrection()
    {
        return correction;
    }

    public void SetCorrection(double value)
    {
        correction = value;
    }

    public void SetShowLabels(bool value)
    {
        applyCorrection = value;
    }

    public bool IsDeviceOnline()
    {
        return IsPortOpen;
    }

    /// <summary>
    /// Read string with com port name
    /// </summary>
    public string GetPortName()
    {
        return serialPort.PortName;
    }

    public string GetSelectedPort()
    {
        return selectedPort;
    }

    public void SetSelectedPort(string value)
    {
        selectedPort = value;
    }

    public SampleHistory GetPrimaryTrace()
    {
        return primaryTrace;
    }

    public RecordStore GetFormatter()
    {
        return formatter;
    }

    public SampleHistory GetSecondaryTrace()
    {
        return ResultLog;
    }

    public PageStore GetLimits()
    {
        return limits;
    }

    public ushort GetCursorIndex()
    {
        return cursorIndex;
    }

    public void SetCursorIndex(ushort value)
    {
        // The index is capped at the store's next index, so with a next index of 10, a request for
        // 15 stores 10.
        if (value > limits.PeekNextIndex())
        {
            cursorIndex = limits.PeekNextIndex();
            return;
        }
        cursorIndex = value;
    }

    public bool IsSweepActive()
    {
        // The sweep counts as active only while it is enabled and no handshake is pending.
        return sweepEnabled && !IsHandshakePending;
    }

    public void SetSweepEnabled(bool value)
    {
        sweepEnabled = value;
    }

    public double GetSweepStart()
    {
        return StartDistance;
    }

    public void SetSweepStart(double value)
    {
        StartDistance = value;
    }

    public double GetStartFrequency()
    {
        // Returns the raw start plus correction, clamped at 0. Because the setter subtracts
        // correction, a value that was clamped does not round-trip.
        if (StartDistance + correction < 0.0)
        {
            return 0.0;
        }
        return StartDistance + correction;
    }

    public void SetStartFrequency(double value)
    {
        StartDistance = value - correction;
    }

    public double GetStepSize()
    {
        return stepSize;
    }

    public void SetStepSize(double value)
    {
        stepSize = value;
    }

    public double GetSpanHz()
    {
        // Multiplies stepSize by one million, so 0.1 becomes 100000.
        return stepSize * 1000.0 * 1000.0;
    }

    public double GetSweepEnd()
    {
        // End is start plus stepSize times stepIndex; for example, start 2400 with step 0.5 and
        // index 100 gives 2450. The result is raw, without correction.
        return StartDistance + stepSize * stepIndex;
    }

    public double GetStopFrequency()
    {
        return GetSweepEnd() + correction;
    }

    public double GetBinWidth()
    {
        // In WiFi analyzer mode on the two 6G models the width is a fixed 645. In every other case
        // it is stepSize times stepIndex.
        if (operatingMode == OperatingMode.MODE_WIFI_ANALYZER)
        {
            if (DetectedModel == DeviceModel.MODEL_6G || DetectedModel == DeviceModel.MODEL_6G_PLUS)
            {
                return 645.0;
            }
        }
        return stepSize * stepIndex;
    }

    public double GetCenterFrequency()
    {
        // The center is measured from the raw start, without correction.
        return StartDistance + GetBinWidth() / 2.0;
    }

    public double GetMarkerFrequency()
    {
        // When the corrected start is clamped at 0, the marker sits half a width above 0.
        // Otherwise it is the center plus correction.
        if (GetStartFrequency() == 0.0)
        {
            return GetStartFrequency() + GetBinWidth() / 2.0;
        }
        return GetCenterFrequency() + GetCorrection();
    }

    public double GetReferenceLevel()
    {
        return referenceLevel;
    }

    public void SetReferenceLevel(double value)
    {
        referenceLevel = value;
    }

    public double GetThresholdLow()
    {
        return EndValue;
    }

    public void SetThresholdLow(double value)
    {
        EndValue = value;
    }

    public double GetThresholdHigh()
    {
        return thresholdHigh;
    }

    public void SetThresholdHigh(double value)
    {
        // Rounds to three decimal places, so 2.43456 is stored as 2.435.
        thresholdHigh = Math.Round(1000.0 * value) / 1000.0;
    }

    public double GetThresholdMid()
    {
        return AccumulatedValue;
    }

    public void SetThresholdMid(double value)
    {
        AccumulatedValue = value;
    }

    public double GetAdjustedThresholdLow()
    {
        if (EndValue + correction < 0.0)
        {
            return 0.0;
        }
        return EndValue + correction;
    }

    public void SetAdjustedThresholdLow(double value)
    {
        EndValue = value - correction;
    }

    public double GetAdjustedThresholdHigh()
    {
        // A negative corrected value triggers ResetThresholdRange and returns the constant 23.438
        // instead of reading the fields that the reset leaves.
        if (thresholdHigh + correction < 0.0)
        {
            ResetThresholdRange();
            return 23.438;
        }
        return thresholdHigh + correction;
    }

    public void SetAdjustedThresholdHigh(double value)
    {
        thresholdHigh = value - correction;
    }

    public double GetAdjustedThresholdMid()
    {
        return AccumulatedValue + correction;
    }

    public void SetAdjustedThresholdMid(double value)
    {
        AccumulatedValue = value - correction;
    }

    public ushort GetSampleCount2()
    {
        return SampleCount;
    }

    public void SetSampleCount(ushort value)
    {
        SampleCount = value;
    }

    public ushort GetMaxSampleCount()
    {
        return maxSampleCount;
    }

    public void SetMaxSampleCount(ushort value)
    {
        maxSampleCount = value;
    }

    public bool IsAutoRange()
    {
        return UseFilter;
    }

    public void SetAutoRange(bool value)
    {
        UseFilter = value;
    }

    public byte GetModeCode()
    {
        return FilterMode;
    }

    public void SetModeCode(byte value)
    {
        FilterMode = value;
    }

    public bool HasCalibration()
    {
        return TrackingEnabled;
    }

    public bool IsCalibrated2()
    {
        return isCalibrated2;
    }

    public void SetCalibrated2(bool value)
    {
        isCalibrated2 = value;
    }

    public byte GetUnitCode()
    {
        return unitCode;
    }

    public void SetUnitCode(byte value)
    {
        unitCode = value;
    }

    public bool IsLocked2()
    {
        return isLocked;
    }

    public void SetLocked(bool value)
    {
        isLocked = value;
    }

    public byte GetRangeCode()
    {
        return rangeCode;
    }

    public void SetRangeCode(byte value)
    {
        rangeCode = value;
    }

    public double GetDeviation()
    {
        return deviation;
    }

    public void SetDeviation(double value)
    {
        deviation = value;
    }

    public double GetVariance()
    {
        return variance;
    }

    public void SetVariance(double value)
    {
        variance = value;
    }

    public double GetSpread()
    {
        return spread;
    }

    public void SetSpread(double value)
    {
        spread = value;
    }

    public double GetSpreadFactor()
    {
        return spreadFactor;
    }

    public void SetSpreadFactor(double value)
    {
        spreadFactor = value;
    }

    public double GetAverageLevel()
    {
        return averageInterval;
    }

    public string GetLastMessage2()
    {
        // The bufferLock mutex guards lastMessage. WaitOne and ReleaseMutex have to run on the
        // same thread, or the release throws.
        bufferLock.WaitOne();
        string message = lastMessage;
        bufferLock.ReleaseMutex();
        return message;
    }

    public void ClearLastMessage()
    {
        bufferLock.WaitOne();
        lastMessage = string.Empty;
        bufferLock.ReleaseMutex();
    }

    public static void SetDebugEnabled(bool value)
    {
        debugEnabled = value;
    }

    public bool IsPaused()
    {
        return IsHandshakePending;
    }

    public void SetPaused(bool value)
    {
        IsHandshakePending = value;
    }

    public bool IsSupported()
    {
        return ReopenPending;
    }

    public SerialPort GetSerialPort()
    {
        return serialPort;
    }

    public bool IsWriting()
    {
        return TraceOutgoing;
    }

    public void SetWriting(bool value)
    {
        TraceOutgoing = value;
    }

    public bool IsSending()
    {
        return TraceIncoming;
    }

    public void SetSending(bool value)
    {
        TraceIncoming = value;
    }

    public bool IsBusy()
    {
        return isBusy;
    }

    public void SetBusy(bool value)
    {
        isBusy = value;
    }

    public int GetErrorCount()
    {
        return TransmitDepth;
    }

    public bool ConsumePendingFlag()
    {
        bool pending = commandPending;
        commandPending = false;
        return pending;
    }

    public void SetPendingFlag(bool value)
    {
        commandPending = value;
    }

    public void Dispose()
    {
        // Runs the managed cleanup path and then suppresses the finalizer, because cleanup has
        // already been done.
        Dispose3(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose3(bool disposing)
    {
        // The reader thread is stopped on every call, before the isDisposed check, including the
        // finalizer's call. Only the port and the mutex are guarded, so a second call skips their
        // disposal.
        StopReaderThread();
        if (!isDisposed)
        {
            if (disposing)
            {
                if (serialPort != null)
                {
                    if (serialPort.IsOpen)
                    {
                        serialPort.Close();
                    }
                    serialPort.Dispose();
                    serialPort = null;
                }
                if (bufferLock != null)
                {
                    bufferLock.Dispose();
                    bufferLock = null;
                }
            }
            isDisposed = true;
        }
    }

    public void StopReaderThread()
    {
        try
        {
            // Clearing isReading lets the reader loop exit on its own. After a one-second wait,
            // the thread is aborted only if it is still alive. Any exception is swallowed, and the
            // port is closed afterwards in every case, with UseRelayPulse passed through.
            if (isReading)
            {
                isReading = false;
                Thread.Sleep(1000);
                if (readerThread != null && readerThread.IsAlive)
                {
                    readerThread.Abort();
                }
            }
        }
        catch
        {
        }
        ClosePort(UseRelayPulse);
    }

    ~DeviceController()
    {
        Dispose3(false);
    }

    public static bool EndsWithIgnoreCase(string text, string suffix)
    {
        // The comparison uses the current culture and ignores case.
        return text.EndsWith(suffix, StringComparison.CurrentCultureIgnoreCase);
    }

    public double GetSweepStopRaw()
    {
        // Computes the same raw end as GetSweepEnd.
        return StartDistance + stepSize * stepIndex;
    }

    public void SendSweepCommand(double startMhz, double stopMhz, double topDbm, double bottomDbm, double rbwKhz, int delayMs)
    {
        // Nothing is sent while the port is closed. Start is raised to the base level, stop is
        // capped at stopFrequency, top is capped at 35 and bottom is floored at -120.
        if (IsPortOpen)
        {
            if (startMhz < GetBaseLevel())
            {
                startMhz = GetBaseLevel();
            }
            if (stopMhz > stopFrequency)
            {
                stopMhz = stopFrequency;
            }
            if (topDbm > 35.0)
            {
                topDbm = 35.0;
            }
            if (bottomDbm < -120.0)
            {
                bottomDbm = -120.0;
            }

            // The conversion to kHz truncates, so 2400.5 MHz becomes 2400500 kHz. A negative value
            // must not reach the uint cast.
            uint startKhz = (uint)(startMhz * 1000.0);
            uint stopKhz = (uint)(stopMhz * 1000.0);
            // The short cast truncates toward zero, so -30.7 becomes -30.
            short topValue = (short)topDbm;
            short bottomValue = (short)bottomDbm;

            string topText = string.Empty;
            // Non-negative and negative values use separate format strings. Text shorter than four
            // characters is then given the resource prefix.
            if (topValue >= 0)
            {
                topText = topValue.ToString(ResourceStrings.GetString(23382279));
            }
            else
            {
                topText = topValue.ToString(ResourceStrings.GetString(23382286));
            }

            string bottomText = string.Empty;
            if (bottomValue >= 0)
            {
                bottomText = bottomValue.ToString(ResourceStrings.GetString(23382279));
            }
            else
            {
                bottomText = bottomValue.ToString(ResourceStrings.GetString(23382286));
            }

            if (topText.Length < 4)
            {
                topText = ResourceStrings.GetString(23371428) + topText;
            }
            if (bottomText.Length < 4)
            {
                bottomText = ResourceStrings.GetString(23371428) + bottomText;
            }

            string separator = ResourceStrings.GetString(23381728);
            string command = ResourceStrings.GetString(23381749) +
                startKhz.ToString(ResourceStrings.GetString(23381753)) + separator +
                stopKhz.ToString(ResourceStrings.GetString(23381753)) + separator +
                topText + separator + bottomText;

            if (rbwKhz >= 3.0 && rbwKhz <= 670.0)
            {
                // The point count is the span in kHz divided by the RBW, rounded, then clamped
                // between 111 and 65535, and the RBW is recomputed from it. A 10 MHz span at 200
                // kHz gives 50 points, which is raised to 111, for an RBW of about 90.09. The
                // count is appended only when the recomputed RBW is between 3 and 620; otherwise
                // it is logged and the command goes out without a count.
                uint sweepPoints = Convert.ToUInt32(Math.Round((stopMhz - startMhz) * 1000.0 / rbwKhz));
                if (sweepPoints < 111u)
                {
                    sweepPoints = 111u;
                }
                if (sweepPoints > 65535u)
                {
                    sweepPoints = 65535u;
                }
                rbwKhz = Math.Round((stopMhz - startMhz) * 1000.0) / sweepPoints;
                if (rbwKhz >= 3.0 && rbwKhz <= 620.0)
                {
                    command += separator + sweepPoints.ToString(ResourceStrings.GetString(23390340));
                }
                else
                {
                    Log(ResourceStrings.GetString(23424283) + rbwKhz.ToString() + ResourceStrings.GetString(23424264), false);
                }
            }

            SendRaw(command);
            // Blocks the calling thread for delayMs after sending.
            Thread.Sleep(delayMs);
        }
    }

    /// <summary>
    /// A frame is taken from the front of buffer only when the buffer is longer than minLength and
    /// its second character matches frameType. A payloadLength of 0 means the length is read from
    /// the third character, cut to a byte. The first payloadLength+2 characters are queued and
    /// payloadLength+4 are removed. With payloadLength 10 and a 20-character buffer, 12 characters
    /// are queued and the last 6 are kept. True tells the caller that a frame was consumed.
    /// </summary>
    private bool QueueFrame(ref string buffer, int minLength, char frameType, ushort payloadLength)
    {
        bool queued = false;
        if (buffer.Length > minLength && buffer[1] == frameType)
        {
            if (payloadLength == 0)
            {
                payloadLength = (byte)buffer[2];
            }
            if (buffer.Length >= payloadLength + 4)
            {
                queued = true;
                // The queue is locked only for the enqueue, because another thread reads
                // PendingMessages.
                Monitor.Enter(PendingMessages);
                PendingMessages.Enqueue(buffer.Substring(0, payloadLength + 2));
                Monitor.Exit(PendingMessages);
                buffer = buffer.Substring(payloadLength + 4);
            }
        }
        return queued;
    }
}
