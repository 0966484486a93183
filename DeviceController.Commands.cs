/*
 * Builds and sends framed command strings to a serial-attached device, waits for its start and
 * stop replies, and hands queued sweep samples to callers. It also clamps requested output power
 * to limits that depend on the high threshold, and starts and stops tracking together with a
 * paired controller. The rest finds, opens and closes the serial port. Every outgoing command
 * passes through SendRaw, which takes a lock on serialPort, adds a prefix and a length character,
 * and can record a CRC of the packet. Port discovery refreshes AllPortNames first and then fills
 * CandidatePorts, which AutoDetectPort and ClosePort rely on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

public sealed partial class DeviceController : IDisposable
{
    /// <summary>
    /// Sends the start or stop request chosen by isStart, then polls the receive path every 50 ms
    /// until one of two accepted replies arrives. Returns false when no accepted reply arrives
    /// within the attempt budget, and AwaitingStart or AwaitingStop is then left unchanged.
    /// </summary>
    public bool WaitForReply(bool isStart)
    {
        string reply = string.Empty;
        bool result = false;
        if (isStart)
        {
            SendRaw(ResourceStrings.GetString(23500559));
        }
        else
        {
            SendRaw(ResourceStrings.GetString(23500021));
        }
        Log(ResourceStrings.GetString(23500027) + isStart, false);
        Log(ResourceStrings.GetString(23501656), false);
        int attempts;
        // 100 attempts of 50 ms give about 5 s, used for wide-band models or for a stop on devices
        // needing a longer timeout; otherwise 30 attempts give about 1.5 s.
        attempts = ((!isStart && NeedsLongerTimeout()) || IsWideBandModel()) ? 100 : 30;
        for (int i = 0; i < attempts; i++)
        {
            Thread.Sleep(50);
            ProcessReceivedData(false, out reply);
            if (reply == ResourceStrings.GetString(23499963) || reply == ResourceStrings.GetString(23499936))
            {
                Log(ResourceStrings.GetString(23501586) + reply, false);
                if (isStart)
                {
                    // After a start is confirmed, an idle command is sent and the receive path is
                    // drained for 5 × 100 ms, so replies to it are consumed here and not seen by
                    // later readers.
                    SendIdleCommand();
                    string discarded = string.Empty;
                    for (int j = 0; j < 5; j++)
                    {
                        Thread.Sleep(100);
                        ProcessReceivedData(true, out discarded);
                    }
                }
                Log(ResourceStrings.GetString(23499925), false);
                result = true;
                if (isStart)
                {
                    AwaitingStart = false;
                    break;
                }
                AwaitingStop = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Sends the 16-bit word as two characters, high byte first; for example 0x1234 becomes the
    /// characters 0x12 then 0x34.
    /// </summary>
    public void SendCommandWord(ushort word)
    {
        byte high = Convert.ToByte(word >> 8);
        byte low = Convert.ToByte(word & 255);
        SendRaw(ResourceStrings.GetString(23499902) + Convert.ToChar(high).ToString() + Convert.ToChar(low));
    }

    public void SendRange(double start, double end)
    {
        // Both bounds are scaled by 1000 and truncated to uint before formatting, so 100.5 is sent
        // as 100500; negative inputs do not produce a negative number here.
        SendRaw(ResourceStrings.GetString(23499878) + ((uint)(start * 1000.0)).ToString(ResourceStrings.GetString(23381753)) + ResourceStrings.GetString(23381728) + ((uint)(end * 1000.0)).ToString(ResourceStrings.GetString(23381753)));
    }

    public void SendFlag(bool enabled)
    {
        SendRaw(ResourceStrings.GetString(23499882) + (enabled ? ResourceStrings.GetString(23393655) : string.Empty));
    }

    public void SendMainModule()
    {
        SendRaw(ResourceStrings.GetString(23499857));
        AppendLog(CommandId.MODULE_MAIN, string.Empty);
    }

    public void SendReset()
    {
        SendRaw(ResourceStrings.GetString(23400569));
    }

    public void SendExpModule()
    {
        SendRaw(ResourceStrings.GetString(23499847));
        AppendLog(CommandId.MODULE_EXP, string.Empty);
    }

    public void SendStop()
    {
        SendRaw(ResourceStrings.GetString(23499853));
    }

    public void SendInit()
    {
        SendRaw(ResourceStrings.GetString(23499828));
    }

    public void SendClose()
    {
        SendRaw(ResourceStrings.GetString(23499835));
    }

    public void SendClear()
    {
        SendRaw(ResourceStrings.GetString(23499810));
    }

    public void SendAddress(ushort address)
    {
        // Some devices need an address of at least 101, so for example 50 is raised to 101 and
        // then sent as the characters 0 and 101.
        if (NeedsMinimumAddress() && address < 101)
        {
            address = 101;
        }
        SendRaw(ResourceStrings.GetString(23499817) + Convert.ToChar((address & 65280) >> 8).ToString() + Convert.ToChar(address & 255).ToString());
    }

    public void SendNewResolution(int resolution)
    {
        // The resolution is encoded as one character, (resolution - 16) / 16, so 112 is sent as 6;
        // integer division maps 1 to 15 onto 0, and 0 or less gives a negative value, on which
        // Convert.ToChar throws OverflowException.
        SendRaw(ResourceStrings.GetString(23499792) + Convert.ToChar((resolution - 16) / 16).ToString());
        AppendLog(CommandId.NEW_RES, resolution.ToString());
    }

    public void SendHold()
    {
        SendRaw(ResourceStrings.GetString(23499783));
    }

    public void SendResume()
    {
        SendRaw(ResourceStrings.GetString(23499789));
    }

    public void SendRangeReport()
    {
        if (IsRfGenerator(false))
        {
            // The alternate protocol sends the scaled high threshold plus the deviation, and does
            // not change TrackingEnabled; the other protocol appends BuildRangeSuffix and sets
            // TrackingEnabled.
            if (IsAlternateProtocol)
            {
                SendRaw(ResourceStrings.GetString(23500275) + ((uint)(GetAdjustedThresholdHigh() * 1000.0)).ToString(ResourceStrings.GetString(23381753)) + ResourceStrings.GetString(23381728) + GetDeviation().ToString(ResourceStrings.GetString(23500263)));
            }
            else
            {
                SendRaw(ResourceStrings.GetString(23500245) + ((uint)(GetAdjustedThresholdHigh() * 1000.0)).ToString(ResourceStrings.GetString(23381753)) + BuildRangeSuffix());
                TrackingEnabled = true;
            }
        }
    }

    public void SendTrackingData(bool reset)
    {
        if (IsRfGenerator(false))
        {
            string separator = ResourceStrings.GetString(23381728);
            int sampleCount = GetSampleCount2();
            string countPart = separator + sampleCount.ToString(ResourceStrings.GetString(23382279)) + ResourceStrings.GetString(23381728);
            double distance = GetRangeDistance();
            // A negative range distance makes the method return without sending anything, so
            // StartSniffing's request to the paired device can be silently skipped.
            if (distance < 0.0)
            {
                return;
            }
            string command = ResourceStrings.GetString(23500249);
            if (IsAlternateProtocol)
            {
                command = ResourceStrings.GetString(23500239);
            }
            // A reset also sets operatingMode to MODE_NONE on this instance before the command
            // goes out.
            if (reset)
            {
                command += ResourceStrings.GetString(23500213);
                operatingMode = OperatingMode.MODE_NONE;
            }
            else
            {
                command += ResourceStrings.GetString(23427195);
            }
            command += ResourceStrings.GetString(23444621);
            command += ((uint)(GetAdjustedThresholdLow() * 1000.0)).ToString(ResourceStrings.GetString(23381753));
            command += BuildRangeSuffix();
            // countPart carries a separator on both sides, so the count sits between the range
            // suffix and the scaled distance.
            command += countPart;
            command += ((uint)(distance * 1000.0)).ToString(ResourceStrings.GetString(23381753));
            command += ResourceStrings.GetString(23381728);
            int maxSampleCount = GetMaxSampleCount();
            command += maxSampleCount.ToString(ResourceStrings.GetString(23390340));
            SendRaw(command);
        }
    }

    public void SendStatusReport()
    {
        if (IsRfGenerator(false))
        {
            string command = ResourceStrings.GetString(23500221);
            int sampleCount = GetSampleCount2();
            // Without the separators used in SendTrackingData; in the standard branch, rangePart
            // and unitPart supply the separators around it.
            string countPart = sampleCount.ToString(ResourceStrings.GetString(23382279));
            if (IsAlternateProtocol)
            {
                command = ResourceStrings.GetString(23500193);
                command += ((uint)(GetAdjustedThresholdHigh() * 1000.0)).ToString(ResourceStrings.GetString(23381753));
                command += ResourceStrings.GetString(23381728);
                command += GetSpread().ToString(ResourceStrings.GetString(23500263));
                command += ResourceStrings.GetString(23381728);
                command += GetVariance().ToString(ResourceStrings.GetString(23500263));
                command += ResourceStrings.GetString(23381728);
                command += GetSpreadFactor().ToString(ResourceStrings.GetString(23500263));
                command += ResourceStrings.GetString(23381728);
                int maxSampleCount = GetMaxSampleCount();
                command += maxSampleCount.ToString(ResourceStrings.GetString(23390340));
            }
            else
            {
                string rangePart = ResourceStrings.GetString(23381728);
                // The same pair of resource strings is used here, in unitPart and in
                // BuildRangeSuffix to encode a boolean state ahead of a code.
                rangePart += (IsLocked2() ? ResourceStrings.GetString(23500181) : ResourceStrings.GetString(23500188));
                rangePart += GetRangeCode();
                rangePart += ResourceStrings.GetString(23381728);
                string unitPart = ResourceStrings.GetString(23381728);
                unitPart += (IsCalibrated2() ? ResourceStrings.GetString(23500181) : ResourceStrings.GetString(23500188));
                unitPart += GetUnitCode();
                unitPart += ResourceStrings.GetString(23381728);
                command += ((uint)(GetAdjustedThresholdHigh() * 1000.0)).ToString(ResourceStrings.GetString(23381753));
                command += rangePart;
                command += countPart;
                command += unitPart;
                int maxSampleCount = GetMaxSampleCount();
                command += maxSampleCount.ToString(ResourceStrings.GetString(23390340));
            }
            SendRaw(command);
        }
    }

    public void SendTrackingOff()
    {
        if (IsRfGenerator(false))
        {
            TrackingEnabled = false;
            SendRaw(ResourceStrings.GetString(23500163));
        }
    }

    public void SendTrackingOn()
    {
        if (IsRfGenerator(false))
        {
            TrackingEnabled = true;
            SendRaw(ResourceStrings.GetString(23500169));
        }
    }

    public void SendQueryA()
    {
        SendRaw(ResourceStrings.GetString(23500159));
    }

    public void SendSetupOff()
    {
        SendRaw(ResourceStrings.GetString(23500133));
    }

    public void SendSetupOn()
    {
        SendRaw(ResourceStrings.GetString(23500139));
    }

    /// <summary>
    /// Sends setup-on or setup-off according to GetIsEnabled, so callers can resynchronise the
    /// device with the local state.
    /// </summary>
    public void SendSetupForState()
    {
        if (GetIsEnabled())
        {
            SendSetupOn();
        }
        else
        {
            SendSetupOff();
        }
    }

    public void SendByteLevel(double level)
    {
        // Negative levels wrap to the two's-complement byte, so -10 is sent as 246; positive
        // fractions are truncated, so 12.7 becomes 12.
        byte levelByte = 0;
        if (level < 0.0)
        {
            levelByte = (byte)(256.0 + level);
        }
        else
        {
            levelByte = (byte)level;
        }
        string prefix = ResourceStrings.GetString(23500113);
        char levelChar = Convert.ToChar(levelByte);
        SendRaw(prefix + levelChar.ToString());
        // Firmware below 1.17 is sent SendFlag(false) 100 ms after the level.
        if (!IsFirmwareAtLeast(1.17))
        {
            Thread.Sleep(100);
            SendFlag(false);
        }
    }

    /// <summary>
    /// Writes the first character straight to the port without a frame, then sends the remainder
    /// through SendRaw, which frames it.
    /// </summary>
    public void WriteCharByChar(string data)
    {
        if (TraceOutgoing)
        {
            // data[0] is read here, outside any try block, so data must be non-empty.
            Log(ResourceStrings.GetString(23500120) + data[0], true);
        }
        if (!IsPortOpen)
        {
            return;
        }
        if (TraceOutgoing)
        {
            Log(ResourceStrings.GetString(23500095), true);
        }
        try
        {
            Monitor.Enter(serialPort);
            serialPort.Write(data[0].ToString());
            // If Write throws, this line is skipped and the full string, first character included,
            // goes to SendRaw.
            data = data.Substring(1);
        }
        catch (Exception ex)
        {
            Log(ResourceStrings.GetString(23500038) + ex.Message, false);
        }
        finally
        {
            Monitor.Exit(serialPort);
        }
        if (TraceIncoming || TraceOutgoing)
        {
            Log(ResourceStrings.GetString(23499495), false);
        }
        SendRaw(data);
    }

    public void SendEchoSetting(bool enabled)
    {
        EchoEnabled = enabled;
        SendRaw(ResourceStrings.GetString(23499484) + (enabled ? ResourceStrings.GetString(23382677) : ResourceStrings.GetString(23371428)));
    }

    public void ClearReceived()
    {
        ReceivedCodes.Clear();
    }

    public bool HasReceived(ushort code)
    {
        return ReceivedCodes.Contains(code);
    }

    public ushort GetLastCrc()
    {
        return LastPacketCrc;
    }

    public bool GetCaptureCrc()
    {
        return CaptureCrc;
    }

    public void SetCaptureCrc(bool enabled)
    {
        CaptureCrc = enabled;
    }

    /// <summary>
    /// Code page 28591 is ISO-8859-1, which maps characters 0 to 255 one-to-one to bytes, the same
    /// encoding OpenPort sets on the port. The CRC covers the whole framed packet, including the
    /// prefix and length character.
    /// </summary>
    private ushort ComputeCrc(string packet)
    {
        byte[] bytes = Encoding.GetEncoding(28591).GetBytes(packet);
        Crc16 crc = new Crc16(CrcPolynomial.Standard);
        ushort checksum = crc.ComputeChecksum(bytes);
        Log(ResourceStrings.GetString(23499459) + checksum.ToString(ResourceStrings.GetString(23359342)) + ResourceStrings.GetString(23499445) + packet + ResourceStrings.GetString(23342233), true);
        return checksum;
    }

    /// <summary>
    /// Frames and writes one command under the serialPort lock; if the port is closed, nothing is
    /// sent and no CRC is recorded. data must be non-empty when TraceOutgoing is set, because
    /// data[0] is read before the check.
    /// </summary>
    public void SendRaw(string data)
    {
        if (TraceOutgoing)
        {
            Log(ResourceStrings.GetString(23500120) + data[0], true);
        }
        if (!IsPortOpen)
        {
            return;
        }
        // The bracketing log lines are written only when TransmitDepth is 0.
        if (TraceIncoming && TransmitDepth == 0)
        {
            Log(ResourceStrings.GetString(23500095), true);
        }
        try
        {
            // The length character is the payload length plus two; a 5-character payload gets the
            // character with code 7.
            string packet = ResourceStrings.GetString(23415167) + Convert.ToChar(data.Length + 2).ToString() + data;
            Monitor.Enter(serialPort);
            serialPort.Write(packet);
            // LastPacketCrc is updated only while CaptureCrc is set, so GetLastCrc otherwise
            // returns the CRC of an earlier packet.
            if (CaptureCrc)
            {
                LastPacketCrc = ComputeCrc(packet);
            }
        }
        catch (Exception ex)
        {
            Log(ResourceStrings.GetString(23499450) + data + ResourceStrings.GetString(23433814) + ex.ToString(), false);
        }
        finally
        {
            Monitor.Exit(serialPort);
            if (TraceIncoming && TransmitDepth == 0)
            {
                Log(ResourceStrings.GetString(23499408), true);
            }
        }
        if (TraceIncoming || TraceOutgoing)
        {
            string readable = string.Empty;
            string source = data;
            for (int i = 0; i < source.Length; i++)
            {
                char c = source[i];
                byte value = Convert.ToByte(c);
                // Control characters and anything above '}' are logged as hex between resource
                // delimiters, so binary fields stay readable in the trace.
                if (value < 32 || c > '}')
                {
                    readable = readable + ResourceStrings.GetString(23397108) + value.ToString(ResourceStrings.GetString(23361005)) + ResourceStrings.GetString(23342233);
                }
                else
                {
                    readable += c.ToString();
                }
            }
            // The logged length is the same data.Length + 2 value that was written as the length
            // character.
            Log(ResourceStrings.GetString(23499387) + (data.Length + 2).ToString(ResourceStrings.GetString(23361005)) + ResourceStrings.GetString(23342233) + readable, false);
        }
    }

    /// <summary>
    /// Formats data as rows of 16 hex bytes, each followed by its printable characters, with
    /// non-printable characters replaced by a resource string. The leading header is added only
    /// when data is longer than 16 characters.
    /// </summary>
    public static string HexDump(string data)
    {
        string printable = string.Empty;
        string dump = string.Empty;
        if (data.Length > 16)
        {
            dump = Environment.NewLine + ResourceStrings.GetString(23499357);
        }
        int column = 0;
        int offset = 0;
        string source = data;
        for (int i = 0; i < source.Length; i++)
        {
            char c = source[i];
            dump = dump + Convert.ToByte(c).ToString(ResourceStrings.GetString(23361005)) + ResourceStrings.GetString(23366184);
            if (c >= ' ' && c < 127)
            {
                printable += c.ToString();
            }
            else
            {
                printable += ResourceStrings.GetString(23371061);
            }
            column++;
            offset++;
            // After each full row, the next row's offset prefix is appended at once, so input of
            // exactly 16 or 32 characters ends with a prefix and no bytes after it.
            if (column >= 16)
            {
                column = 0;
                dump = dump + ResourceStrings.GetString(23340961) + printable + Environment.NewLine;
                dump = dump + ResourceStrings.GetString(23430798) + offset.ToString(ResourceStrings.GetString(23499328)) + ResourceStrings.GetString(23455271);
                printable = string.Empty;
            }
        }
        if (!string.IsNullOrEmpty(printable))
        {
            dump = dump + ResourceStrings.GetString(23340961) + printable + Environment.NewLine;
        }
        return dump;
    }

    public bool HasSamples()
    {
        return SampleQueueStore.GetCount() > 0;
    }

    /// <summary>
    /// Dequeues under the SampleQueueStore lock so it does not interleave with HasSampleSafe or
    /// ResetSamples.
    /// </summary>
    public DeviceLock TakeSample()
    {
        DeviceLock result = null;
        try
        {
            Monitor.Enter(SampleQueueStore);
            result = SampleQueueStore.Dequeue();
        }
        finally
        {
            Monitor.Exit(SampleQueueStore);
        }
        return result;
    }

    public bool HasSampleSafe()
    {
        bool result = false;
        try
        {
            Monitor.Enter(SampleQueueStore);
            result = (SampleQueueStore != null && SampleQueueStore.GetCount() > 0);
        }
        finally
        {
            Monitor.Exit(SampleQueueStore);
        }
        return result;
    }

    /// <summary>
    /// Takes one sample and, if updateMaximum is set, merges it into the maximum trace in
    /// ResultLog. The first merge creates that trace from the sample's start frequency, step and
    /// point count. Any exception is logged and whatever was taken, possibly null, is still
    /// returned.
    /// </summary>
    public DeviceLock TakeAndLog(bool updateMaximum)
    {
        DeviceLock result = null;
        try
        {
            result = TakeSample();
            if (updateMaximum)
            {
                if (ResultLog.GetMaximum() == null)
                {
                    ResultLog.SetMaximum(new Sample(result.GetStartFrequency(), result.GetStepFrequency(), result.GetPointCount()));
                }
                ResultLog.GetMaximum().Merge(result);
            }
        }
        catch (Exception ex)
        {
            Log(ResourceStrings.GetString(23499319) + ex.ToString(), false);
        }
        return result;
    }

    private void ResetSamples()
    {
        try
        {
            Monitor.Enter(SampleQueueStore);
            SampleQueueStore.Reset(0);
        }
        finally
        {
            Monitor.Exit(SampleQueueStore);
        }
    }

    public bool GetReady()
    {
        return IsReady;
    }

    public void SetReady(bool ready)
    {
        IsReady = ready;
    }

    public ushort GetStartCounter()
    {
        return StartCounter;
    }

    /// <summary>
    /// True while a stop is pending or the controller is running.
    /// </summary>
    public bool IsActiveState()
    {
        return IsStopPending || IsRunning;
    }

    public ushort GetEndCounter()
    {
        return EndCounter;
    }

    public bool IsSniffing()
    {
        return IsSniffingStarted;
    }

    public ushort GetElapsedCounter()
    {
        return ElapsedCounter;
    }

    public double ConvertWithCalibration(double value)
    {
        return Calibration.Interpolate(value, UseFilter, FilterMode);
    }

    /// <summary>
    /// Returns power limited to a window whose floor is -40 and whose ceiling depends on
    /// GetThresholdHigh; without clamp, values past a limit stay as given and outOfRange is set.
    /// Values below -60 are always raised to -60 first.
    /// </summary>
    public double ClampPower(double power, bool clamp, out bool outOfRange)
    {
        outOfRange = false;
        if (power < -60.0)
        {
            power = -60.0;
        }
        // Example: -50 with clamp false stays -50 and sets outOfRange; -70 with clamp true becomes
        // -60 and then -40.
        if (power < -40.0)
        {
            if (clamp)
            {
                power = -40.0;
            }
            else
            {
                outOfRange = true;
            }
        }
        if (GetThresholdHigh() <= 1.0)
        {
            if (power > 0.0)
            {
                if (clamp)
                {
                    power = 0.0;
                }
                else
                {
                    outOfRange = true;
                }
            }
        }
        else if (GetThresholdHigh() <= 10.0)
        {
            if (power > 5.0)
            {
                if (clamp)
                {
                    power = 5.0;
                }
                else
                {
                    outOfRange = true;
                }
            }
        }
        else if (GetThresholdHigh() <= 3200.0)
        {
            if (power > 15.0)
            {
                power = 15.0;
            }
        }
        else if (GetThresholdHigh() <= 3650.0)
        {
            if (power > 10.0)
            {
                if (clamp)
                {
                    power = 10.0;
                }
                else
                {
                    outOfRange = true;
                }
            }
        }
        else if (GetThresholdHigh() <= 5200.0)
        {
            if (power > 15.0)
            {
                power = 15.0;
            }
        }
        else if (power > 0.0)
        {
            if (clamp)
            {
                power = 0.0;
            }
            else
            {
                outOfRange = true;
            }
        }
        // This final ceiling applies after every band. With a high threshold of 2000: 14 with
        // clamp true becomes 10; 20 with clamp false becomes 15 in the band and then sets
        // outOfRange here.
        if (power > 10.0)
        {
            if (clamp)
            {
                power = 10.0;
            }
            else
            {
                outOfRange = true;
            }
        }
        return power;
    }

    public bool HasCalibrationData()
    {
        return SampleBuffer != null && SampleBuffer.Length != 0;
    }

    public CalibrationTable GetCalibration3()
    {
        return Calibration;
    }

    /// <summary>
    /// Starts with a separator; the alternate protocol appends the deviation, and the other
    /// protocol appends a boolean marker for auto range followed by the mode code.
    /// </summary>
    private string BuildRangeSuffix()
    {
        string suffix = ResourceStrings.GetString(23381728);
        if (IsAlternateProtocol)
        {
            suffix += GetDeviation().ToString(ResourceStrings.GetString(23500263));
        }
        else
        {
            if (IsAutoRange())
            {
                suffix += ResourceStrings.GetString(23500181);
            }
            else
            {
                suffix += ResourceStrings.GetString(23500188);
            }
            suffix += GetModeCode();
        }
        return suffix;
    }

    /// <summary>
    /// Starts tracking through the paired controller. It returns false if this controller is an RF
    /// generator, or if the paired device is missing or offline. START_TRACKING is logged before
    /// these checks, so it is logged even when starting fails.
    /// </summary>
    public bool StartSniffing(bool clearInfo)
    {
        AppendLog(CommandId.START_TRACKING, string.Empty);
        bool result = true;
        if (IsRfGenerator(false))
        {
            Log(ResourceStrings.GetString(23499293), false);
            return false;
        }
        if (PairedDevice == null || !PairedDevice.IsDeviceOnline())
        {
            Log(ResourceStrings.GetString(23499722), false);
            return false;
        }
        StartCounter = 0;
        EndCounter = 0;
        IsSniffingStarted = clearInfo;
        if (clearInfo)
        {
            ClearInfo();
        }
        IsRunning = true;
        operatingMode = OperatingMode.MODE_TRACKING;
        // The current sweep start, end, reference distance and tilt are saved here so StopSniffing
        // can restore them.
        SavedStartA = StartDistance;
        SavedStartB = GetSweepEnd();
        SavedStartC = ReferenceDistance;
        SavedStartD = ReferenceTilt;
        ElapsedCounter = 0;
        // The paired device is reset into tracking first, which sets its operatingMode to
        // MODE_NONE. The 500 ms pause comes before the range is sent here.
        PairedDevice.SendTrackingData(true);
        PairedDevice.TrackingEnabled = true;
        Thread.Sleep(500);
        // The range start is the paired low threshold plus this device's correction; the end is
        // the paired range distance. Both are scaled by 1000 and truncated.
        SendRaw(ResourceStrings.GetString(23499878) + ((uint)((PairedDevice.GetThresholdLow() + GetCorrection()) * 1000.0)).ToString(ResourceStrings.GetString(23381753)) + ResourceStrings.GetString(23381728) + ((uint)(PairedDevice.GetRangeDistance() * 1000.0)).ToString(ResourceStrings.GetString(23381753)));
        return result;
    }

    public double GetRangeDistance()
    {
        return (AccumulatedValue - EndValue) / SampleCount;
    }

    /// <summary>
    /// Does nothing when operatingMode is MODE_NONE. Otherwise it turns off tracking on the paired
    /// device and waits for IsStopPending to clear, then re-sends the sweep saved by StartSniffing.
    /// </summary>
    public void StopSniffing()
    {
        if (operatingMode != OperatingMode.MODE_NONE)
        {
            AppendLog(CommandId.STOP_TRACKING, string.Empty);
            IsRunning = false;
            IsSniffingStarted = false;
            PairedDevice.SendTrackingOff();
            int waited = 0;
            while (IsStopPending)
            {
                Thread.Sleep(100);
                waited++;
                // The wait is 100 ms per loop; after 101 loops, about 10 s, the pending flag is
                // cleared by force.
                if (waited > 100)
                {
                    IsStopPending = false;
                    break;
                }
            }
            SendSweepCommand(SavedStartA, SavedStartB, SavedStartC, SavedStartD, 0.0, 500);
        }
    }

    /// <summary>
    /// With the port closed this returns fixed limits, 3.0 here and -40.0 from GetLowLimit; with it
    /// open, both interpolate the calibration at the high threshold, using different flags.
    /// </summary>
    public double GetHighLimit()
    {
        if (IsPortOpen)
        {
            return GetCalibration3().Interpolate(GetThresholdHigh(), true, 3);
        }
        return 3.0;
    }

    public double GetLowLimit()
    {
        if (IsPortOpen)
        {
            return GetCalibration3().Interpolate(GetThresholdHigh(), false, 0);
        }
        return -40.0;
    }

    public bool GetScanAllPorts()
    {
        return ScanAllPorts;
    }

    public void SetScanAllPorts(bool scanAll)
    {
        ScanAllPorts = scanAll;
    }

    public string[] GetCandidatePorts()
    {
        return CandidatePorts;
    }

    private void RefreshPortNames()
    {
        AllPortNames = SerialPort.GetPortNames();
        for (int i = 0; i < AllPortNames.Length; i++)
        {
            // Keeps only the text before the first NUL in each name returned by
            // SerialPort.GetPortNames.
            string[] parts = AllPortNames[i].Split('\0');
            AllPortNames[i] = parts[0];
        }
    }

    public bool AutoDetectPort(bool logResult)
    {
        // When CheckFlagFileB and LegacyDriverMode both hold, success is reported without
        // scanning, and CandidatePorts is left as it was.
        if (CheckFlagFileB() && LegacyDriverMode)
        {
            return true;
        }
        try
        {
            ScanPorts(logResult);
            if (CandidatePorts != null && CandidatePorts.Length != 0)
            {
                if (logResult)
                {
                    string portList = string.Empty;
                    string[] ports = CandidatePorts;
                    foreach (string port in ports)
                    {
                        portList = portList + port + ResourceStrings.GetString(23366184);
                    }
                    Log(ResourceStrings.GetString(23499673) + portList.Trim(), false);
                }
                return true;
            }
            if (logResult)
            {
                Log(ResourceStrings.GetString(23499619), false);
            }
        }
        catch (Exception ex)
        {
            Log(ResourceStrings.GetString(23499525) + ex.Message, false);
        }
        return false;
    }

    /// <summary>
    /// Accepts only non-empty names made of letters, digits, '/', '_', '-' and '.'; RunDriverTool
    /// and ProbePort place the name into process arguments only after this check.
    /// </summary>
    private static bool IsSafePortName(string portName)
    {
        if (string.IsNullOrEmpty(portName))
        {
            return false;
        }
        foreach (char c in portName)
        {
            if (!char.IsLetterOrDigit(c) && c != '/' && c != '_' && c != '-' && c != '.')
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Formats arguments from the port name and baud rate, runs the external tool, and blocks until
    /// it exits; failures are only logged.
    /// </summary>
    private void RunDriverTool(string portName, int baudRate)
    {
        if (!IsSafePortName(portName))
        {
            return;
        }
        try
        {
            string arguments = string.Format(ResourceStrings.GetString(23498980), portName, baudRate);
            Log(ResourceStrings.GetString(23498973) + arguments, true);
            Process process = new Process();
            process.EnableRaisingEvents = false;
            process.StartInfo.FileName = ResourceStrings.GetString(23498952);
            process.StartInfo.Arguments = arguments;
            process.Start();
            process.WaitForExit();
        }
        catch (Exception ex)
        {
            Log(ex.Message, false);
            Log(ex.ToString(), true);
        }
    }

    /// <summary>
    /// Clears IsPortOpen and ConnectInProgress, then configures and opens the port as 8 data bits,
    /// no parity and one stop bit, with a 100 ms read timeout. A baud rate of -1 or keepBaudRate
    /// leaves the port's current rate unchanged. OnIdle is raised at the end even when opening
    /// failed.
    /// </summary>
    public void OpenPort(string portName, int baudRate, bool allowDriverTool, bool keepBaudRate)
    {
        if (string.IsNullOrEmpty(portName))
        {
            return;
        }
        IsPortOpen = false;
        ConnectInProgress = false;
        try
        {
            Monitor.Enter(serialPort);
            if (baudRate != -1 && !keepBaudRate)
            {
                serialPort.BaudRate = baudRate;
            }
            serialPort.DataBits = 8;
            serialPort.StopBits = StopBits.One;
            serialPort.Parity = Parity.None;
            serialPort.PortName = portName;
            serialPort.ReadTimeout = 100;
            serialPort.WriteBufferSize = 1024;
            serialPort.ReadBufferSize = 8192;
            serialPort.Open();
            // Handshake and encoding are set after Open; ISO-8859-1 makes each character map to
            // one byte, which the length character and binary fields rely on.
            serialPort.Handshake = Handshake.None;
            serialPort.Encoding = Encoding.GetEncoding(28591);
            IsPortOpen = true;
            AppendLog(CommandId.CONNECT, string.Empty);
            IsHandshakePending = false;
            ReopenPending = false;
            ConnectionMode = ConnectionKind.Direct;
            Log(ResourceStrings.GetString(23498941) + serialPort.PortName + ResourceStrings.GetString(23370635) + serialPort.BaudRate + ResourceStrings.GetString(23498923), false);
        }
        catch (Exception ex)
        {
            Log(ResourceStrings.GetString(23498910) + portName + ResourceStrings.GetString(23366200) + baudRate + ResourceStrings.GetString(23498879) + ex.ToString(), false);
        }
        finally
        {
            Monitor.Exit(serialPort);
        }
        if (!keepBaudRate && serialPort.IsOpen)
        {
            OnFrameReceived(new EventArgs());
        }
        Thread.Sleep(500);
        // With UseRelayPulse, a SendFlag(false) is sent and followed by a 500 ms pause.
        if (UseRelayPulse && !keepBaudRate && serialPort.IsOpen)
        {
            SendFlag(false);
            Thread.Sleep(500);
        }
        // Rates above 115200, or a kept rate, run the external driver tool if allowDriverTool is
        // set, then repeat the frame event, pause and relay pulse.
        if (serialPort.IsOpen && (baudRate > 115200 || keepBaudRate) && allowDriverTool)
        {
            RunDriverTool(portName, baudRate);
            OnFrameReceived(new EventArgs());
            Thread.Sleep(500);
            if (UseRelayPulse)
            {
                SendFlag(false);
                Thread.Sleep(500);
            }
            if (TraceIncoming)
            {
                Log(ResourceStrings.GetString(23498852) + baudRate, false);
            }
        }
        OnIdle(new EventArgs());
    }

    /// <summary>
    /// Closes the port under its lock and, if notifyDevice is set, first sends a shutdown sequence
    /// to the device. It then resets all connection, model and calibration state. SendRaw locks
    /// serialPort again inside this lock, which works because Monitor locks are reentrant.
    /// </summary>
    public void ClosePort(bool notifyDevice)
    {
        bool wasConnected = true;
        try
        {
            Monitor.Enter(serialPort);
            if (serialPort.IsOpen)
            {
                try
                {
                    // Events are raised only on the owner thread, so a close from another thread
                    // does not raise them.
                    if (OwnerThreadId == Thread.CurrentThread.ManagedThreadId)
                    {
                        OnReady(new EventArgs());
                    }
                    AppendLog(CommandId.DISCONNECT, string.Empty);
                }
                catch (Exception ex)
                {
                    Log(ex.ToString(), true);
                }
                if (notifyDevice)
                {
                    Thread.Sleep(200);
                    if (IsNotRfGenerator(false))
                    {
                        // In sniffer mode the saved sweep start and end, scaled by 1000, and the
                        // reference distance and tilt are sent back before the reset.
                        if (operatingMode == OperatingMode.MODE_SNIFFER)
                        {
                            SendRaw(ResourceStrings.GetString(23381749) + (StartDistance * 1000.0) + ResourceStrings.GetString(23381728) + (GetSweepEnd() * 1000.0) + ResourceStrings.GetString(23381728) + ReferenceDistance + ResourceStrings.GetString(23381728) + ReferenceTilt);
                        }
                        if (operatingMode != OperatingMode.MODE_NONE && operatingMode != OperatingMode.MODE_SNIFFER)
                        {
                            SendFlag(false);
                        }
                        Thread.Sleep(200);
                        SendReset();
                        Thread.Sleep(200);
                        // Below 115200 baud an extra 2 s is waited after the reset.
                        if (serialPort.BaudRate < 115200)
                        {
                            Thread.Sleep(2000);
                        }
                    }
                    else
                    {
                        SendTrackingOff();
                        Thread.Sleep(200);
                    }
                    Thread.Sleep(200);
                    CheckIndexLimit();
                    SendStop();
                    SendClose();
                }
                Log(ResourceStrings.GetString(23498825), false);
                serialPort.Close();
                // Pending messages are cleared under their own lock.
                Monitor.Enter(PendingMessages);
                PendingMessages.Clear();
                Monitor.Exit(PendingMessages);
            }
            // Whether the port counted as open is captured before clearing, and decides the
            // auto-detect at the end.
            wasConnected = IsPortOpen;
            IsPortOpen = false;
            if (OwnerThreadId == Thread.CurrentThread.ManagedThreadId)
            {
                OnBusyChanged(new EventArgs());
            }
        }
        catch (Exception ex)
        {
            Log(ResourceStrings.GetString(23498789) + ex.ToString(), false);
        }
        finally
        {
            Monitor.Exit(serialPort);
        }
        IsPortOpen = false;
        ConnectInProgress = false;
        primaryModel = DeviceModel.MODEL_NONE;
        secondaryModel = DeviceModel.MODEL_NONE;
        AwaitingStart = false;
        IsAlternateProtocol = false;
        AwaitingStop = false;
        IsTrackingEnabled = false;
        DetectedModel = DeviceModel.MODEL_NONE;
        DeviceName = string.Empty;
        DeviceVersion = string.Empty;
        ConnectionMode = ConnectionKind.Direct;
        // A fixed past timestamp marks the device as not seen.
        LastSeenAt = new DateTime(2000, 1, 1);
        ProtocolRevision = 0;
        IsIdentified = false;
        Tag = string.Empty;
        LastCommand = string.Empty;
        HasBufferedSample = false;
        StatusText = ResourceStrings.GetString(23340955);
        RawSamplesA = null;
        RawSamplesB = null;
        SampleBuffer = null;
        ClearInfo();
        Calibration.Clear();
        ClearRecords();
        ChannelIndex = 0;
        ChannelFlag = false;
        IsInitialized = true;
        // Ports are re-scanned only on the owner thread and only if the port had been open; &
        // evaluates both operands but gives the same result as &&.
        if (OwnerThreadId == Thread.CurrentThread.ManagedThreadId & wasConnected)
        {
            AutoDetectPort(true);
        }
    }

    /// <summary>
    /// Lists the subkeys of a resource-named key under HKLM in the log, along with several values
    /// from each subkey whose description contains a resource marker. A subkey missing one of those
    /// values throws on ToString; the generic catch logs that, and SecurityException is skipped
    /// silently.
    /// </summary>
    public void ScanRegistryDevices()
    {
        RegistryKey localMachine = Registry.LocalMachine;
        RegistryKey rootKey = localMachine.OpenSubKey(ResourceStrings.GetString(23498776), RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.QueryValues | RegistryRights.EnumerateSubKeys);
        if (rootKey == null)
        {
            return;
        }
        string[] subKeyNames = rootKey.GetSubKeyNames();
        Log(ResourceStrings.GetString(23499188) + subKeyNames.Length, false);
        string[] names = subKeyNames;
        foreach (string name in names)
        {
            try
            {
                RegistryKey deviceKey = rootKey.OpenSubKey(name, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.QueryValues);
                Log(ResourceStrings.GetString(23499178) + name, false);
                if (deviceKey != null)
                {
                    string description = deviceKey.GetValue(ResourceStrings.GetString(23499139)).ToString();
                    Log(ResourceStrings.GetString(23499122) + description, false);
                    if (!description.Contains(ResourceStrings.GetString(23499116)))
                    {
                        continue;
                    }
                    object firstValue = deviceKey.GetValue(ResourceStrings.GetString(23499103));
                    if (firstValue != null)
                    {
                        Log(ResourceStrings.GetString(23499057) + firstValue, false);
                    }
                    object secondValue = deviceKey.GetValue(ResourceStrings.GetString(23499038));
                    Log(ResourceStrings.GetString(23499018) + secondValue.ToString(), false);
                    object thirdValue = deviceKey.GetValue(ResourceStrings.GetString(23498465));
                    Log(ResourceStrings.GetString(23498448) + thirdValue.ToString(), false);
                    object hardwareId = deviceKey.GetValue(ResourceStrings.GetString(23498442));
                    Log(ResourceStrings.GetString(23498403) + hardwareId.ToString(), false);
                }
            }
            catch (SecurityException)
            {
            }
            catch (Exception ex)
            {
                Log(ex.ToString(), false);
            }
        }
    }

    /// <summary>
    /// Exact, case-sensitive comparison against the last RefreshPortNames result.
    /// </summary>
    private bool IsInAllPorts(string portName)
    {
        string[] ports = AllPortNames;
        foreach (string port in ports)
        {
            if (port == portName)
            {
                return true;
            }
        }
        return false;
    }

    private bool IsInCandidates(string portName)
    {
        if (CandidatePorts == null)
        {
            return false;
        }
        string[] ports = CandidatePorts;
        foreach (string port in ports)
        {
            if (port == portName)
            {
                return true;
            }
        }
        return false;
    }

    public bool GetVerbose()
    {
        return VerboseLogging;
    }

    public void SetVerbose(bool verbose)
    {
        VerboseLogging = verbose;
    }

    /// <summary>
    /// Fills CandidatePorts by one of three routes: every system port when ScanAllPorts is set,
    /// registry matching when the USB driver key exists, and otherwise the system port list.
    /// </summary>
    private void ScanPorts(bool logResult)
    {
        RefreshPortNames();
        if (ScanAllPorts)
        {
            CandidatePorts = AllPortNames;
        }
        else if (HasUsbRegistryKey())
        {
            ScanRegistryPorts(logResult);
        }
        else
        {
            // Without the USB driver's registry key (no Windows registry) the system's list is used.
            ListPortNamesFromSystem(logResult);
        }
    }

    private bool ProbePort(string portPath)
    {
        bool result = false;
        try
        {
            // The third '/'-separated segment is the device name, so "/dev/ttyUSB0" gives
            // "ttyUSB0"; a path with fewer segments throws, and the catch turns that into false.
            string deviceName = portPath.Split('/')[2];
            if (!IsSafePortName(deviceName))
            {
                return false;
            }
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = ResourceStrings.GetString(23498375),
                Arguments = ResourceStrings.GetString(23498382) + deviceName + ResourceStrings.GetString(23498339),
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(startInfo))
            {
                using (StreamReader standardOutput = process.StandardOutput)
                {
                    string output = standardOutput.ReadToEnd();
                    Log(output, false);
                    // The port counts as a match only if the tool's standard output contains a
                    // resource marker.
                    if (output.Contains(ResourceStrings.GetString(23498333)))
                    {
                        result = true;
                    }
                }
            }
        }
        catch
        {
            result = false;
        }
        return result;
    }

    private void ListPortNamesFromSystem(bool logResult)
    {
        try
        {
            // If this throws, CandidatePorts keeps its previous value, and that value is what gets
            // counted.
            CandidatePorts = SerialPort.GetPortNames();
        }
        catch (Exception ex)
        {
            Log(ResourceStrings.GetString(23498304) + Environment.NewLine, false);
            Log(ex.ToString(), false);
        }
        string count = ResourceStrings.GetString(23371428);
        if (CandidatePorts != null)
        {
            count = CandidatePorts.Length.ToString();
        }
        if (logResult)
        {
            Log(ResourceStrings.GetString(23498259) + count + Environment.NewLine, false);
        }
    }

    /// <summary>
    /// Keeps ports whose names contain both resource markers; if none match, the result is an empty
    /// array, not null.
    /// </summary>
    private void FilterPortsByName(bool logResult)
    {
        CandidatePorts = null;
        List<string> list = new List<string>();
        string[] ports = AllPortNames;
        foreach (string port in ports)
        {
            if (port.Length > 0 && port.Contains(ResourceStrings.GetString(23498711)) && port.Contains(ResourceStrings.GetString(23498717)))
            {
                list.Add(port);
                if (logResult)
                {
                    Log(ResourceStrings.GetString(23498702) + port, false);
                }
            }
        }
        CandidatePorts = list.ToArray();
    }

    private void FilterPortsByProbe(bool logResult)
    {
        CandidatePorts = null;
        List<string> list = new List<string>();
        // In legacy driver mode, ports are matched by name alone and no external probe runs.
        if (CheckFlagFileB() && LegacyDriverMode)
        {
            string[] ports = AllPortNames;
            foreach (string port in ports)
            {
                if (port.Contains(ResourceStrings.GetString(23498663)))
                {
                    list.Add(port);
                }
            }
        }
        else
        {
            string[] ports = AllPortNames;
            foreach (string port in ports)
            {
                if (port.Length > 0 && port.Contains(ResourceStrings.GetString(23498711)) && ProbePort(port))
                {
                    list.Add(port);
                    if (logResult)
                    {
                        Log(ResourceStrings.GetString(23498702) + port, false);
                    }
                }
            }
        }
        CandidatePorts = list.ToArray();
    }

    /// <summary>
    /// True only if the key opens; any exception, including on systems without a registry, is
    /// treated as the key being absent.
    /// </summary>
    public static bool HasUsbRegistryKey()
    {
        RegistryKey registryKey = null;
        try
        {
            RegistryKey localMachine = Registry.LocalMachine;
            registryKey = localMachine.OpenSubKey(ResourceStrings.GetString(23498669), RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.QueryValues | RegistryRights.EnumerateSubKeys);
        }
        catch
        {
        }
        return registryKey != null;
    }

    /// <summary>
    /// For each driver subkey with the marker value, reads the port name from its parameters
    /// subkey. Ports not in AllPortNames and ports already listed are skipped, so entries are
    /// unique. CandidatePorts stays null, not empty, when nothing matches.
    /// </summary>
    private void ScanRegistryPorts(bool logResult)
    {
        CandidatePorts = null;
        RegistryKey localMachine = Registry.LocalMachine;
        RegistryKey rootKey = localMachine.OpenSubKey(ResourceStrings.GetString(23498669), RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.QueryValues | RegistryRights.EnumerateSubKeys);
        if (rootKey == null)
        {
            if (logResult)
            {
                Log(ResourceStrings.GetString(23498595), false);
            }
            return;
        }
        string[] subKeyNames = rootKey.GetSubKeyNames();
        if (VerboseLogging & logResult)
        {
            Log(ResourceStrings.GetString(23498572) + subKeyNames.Length, false);
        }
        string[] names = subKeyNames;
        foreach (string name in names)
        {
            try
            {
                RegistryKey deviceKey = rootKey.OpenSubKey(name, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.QueryValues | RegistryRights.EnumerateSubKeys);
                if (deviceKey == null)
                {
                    continue;
                }
                object value = deviceKey.GetValue(ResourceStrings.GetString(23498537));
                if (value == null)
                {
                    continue;
                }
                if (VerboseLogging & logResult)
                {
                    Log(ResourceStrings.GetString(23498502) + value, false);
                }
                RegistryKey parametersKey = deviceKey.OpenSubKey(ResourceStrings.GetString(23497982), RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.QueryValues);
                if (parametersKey == null)
                {
                    continue;
                }
                string portName = parametersKey.GetValue(ResourceStrings.GetString(23497942)).ToString();
                if (VerboseLogging & logResult)
                {
                    Log(ResourceStrings.GetString(23497927) + portName, false);
                }
                if (!IsInAllPorts(portName) || IsInCandidates(portName))
                {
                    continue;
                }
                if (VerboseLogging & logResult)
                {
                    Log(portName + ResourceStrings.GetString(23497907), false);
                }
                if (CandidatePorts == null)
                {
                    CandidatePorts = new string[1] { portName };
                    continue;
                }
                // The array grows by one element for each accepted port.
                Array.Resize(ref CandidatePorts, CandidatePorts.Length + 1);
                CandidatePorts[CandidatePorts.Length - 1] = portName;
            }
            catch (SecurityException)
            {
            }
            catch (Exception ex)
            {
                Log(ex.ToString(), false);
            }
        }
        long count = 0L;
        if (CandidatePorts != null)
        {
            count = CandidatePorts.Length;
        }
        if (logResult)
        {
            Log(ResourceStrings.GetString(23497873) + count, false);
        }
    }

    public static bool IsWindowsOs()
    {
        return Environment.OSVersion.VersionString.Contains(ResourceStrings.GetString(23497847));
    }

    /// <summary>
    /// Looks for a resource marker in a resource-named file and caches the three-state answer in
    /// FlagCacheB. Because the cache is set in finally, a missing or unreadable file is cached as
    /// No and the file is not read again.
    /// </summary>
    public static bool CheckFlagFileA()
    {
        if (FlagCacheB != FlagCache.Unknown)
        {
            return FlagCacheB == FlagCache.Yes;
        }
        bool found = false;
        try
        {
            if (File.Exists(ResourceStrings.GetString(23497852)))
            {
                using (StreamReader streamReader = new StreamReader(ResourceStrings.GetString(23497852)))
                {
                    found = streamReader.ReadToEnd().Contains(ResourceStrings.GetString(23497822));
                }
            }
        }
        catch
        {
            found = false;
        }
        finally
        {
            FlagCacheB = (found ? FlagCache.Yes : FlagCache.No);
        }
        return found;
    }

    /// <summary>
    /// Reads the same file as CheckFlagFileA but looks for a different marker, and caches the
    /// answer in FlagCacheA in the same way.
    /// </summary>
    public static bool CheckFlagFileB()
    {
        if (FlagCacheA != FlagCache.Unknown)
        {
            return FlagCacheA == FlagCache.Yes;
        }
        bool found = false;
        try
        {
            if (File.Exists(ResourceStrings.GetString(23497852)))
            {
                using (StreamReader streamReader = new StreamReader(ResourceStrings.GetString(23497852)))
                {
                    found = streamReader.ReadToEnd().Contains(ResourceStrings.GetString(23497800));
                }
            }
        }
        catch
        {
            found = false;
        }
        finally
        {
            FlagCacheA = (found ? FlagCache.Yes : FlagCache.No);
        }
        return found;
    }
}
