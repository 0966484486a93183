using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using System.Net;
using System.Security.Cryptography;

static class Activation
{
    private static string firmwareVersionTag;
    private static string bootloaderVersionTag;
    private static int lineLength;
    private static byte[] firmwareImage;
    private static bool[] firmwareImageValid;
    private static EventHandler statusChanged;
    private static EventHandler messageLogged;
    private static DeviceController device = null;
    private static double[] blockedVersions1G = new double[] { 1.12, 1.13, 1.14, 1.15, 1.16, 1.17, 1.18, 1.19, 1.2, 1.21, 1.22, 1.23, 1.24, 1.25, 1.26, 1.29 };
    private static double[] blockedVersionsStandard = new double[] { 1.32 };
    private static bool loaded = false;
    private static bool upgradeStarted = false;
    private static bool verified = false;
    private static bool locked = false;
    private static bool authenticated = false;
    private static uint addressReport = 0;
    private static int pageSize = 512;
    private static uint memoryStart = 0;
    private static uint memoryEnd = 0;
    private static bool restartRequested = false;
    private static char fileModel = '?';
    private static char deviceModel = '?';
    private static string productVersion = ResourceStrings.GetString(23342995);
    private static byte descriptorType = 0;
    private static string productIdentifier = string.Empty;
    private static bool completedWithErrors = false;
    private static bool reportPending = false;
    private static string pendingLog = string.Empty;
    private static string pendingStatus = string.Empty;
    private static int progress = 0;
    private static bool isSilabs = true;
    private static bool isMultiCommand = false;
    private static string serialNumber = string.Empty;

    public static DeviceController GetDevice() { return device; }
    public static void SetDevice(DeviceController Value) { device = Value; }
    public static bool IsLoaded() { return loaded; }
    internal static bool IsVerified() { return verified; }
    internal static bool IsLocked() { return locked; }
    internal static bool IsAuthenticated() { return authenticated; }
    internal static string GetProductVersion() {  return productVersion; }
    internal static string GetProductIdentifier() { return productIdentifier; }
    internal static string TakePendingLog()
    {
        string TempLog = pendingLog;
        pendingLog = string.Empty;
        return TempLog;
    }
    internal static void QueueLog(string Value)
    {
        pendingLog = Value;
        RaiseStatusChanged(null);
    }
    internal static string TakePendingStatus()
    {
        string TempLog = pendingStatus;
        pendingStatus = string.Empty;
        return TempLog;
    }
    internal static void QueueStatus(string Value)
    {
        pendingStatus = Value;
        RaiseStatusChanged(null);
    }
    internal static int GetProgress()
    {
        return progress;
    }
    internal static void SetProgress(int Value)
    {
        progress = Value;
        RaiseStatusChanged(null);
    }
    public static bool SendAndVerify(string sCommand)
    {
        if (string.IsNullOrEmpty(sCommand))
        {
            sCommand = GenerateRandomString(80, 255);
        }
        bool fAllOk = false;
        for (int i = 0; i < 10 && !fAllOk; i++)
        {
            device.NotifyHost(10, sCommand);
            var  sExpectedPrefix = "#CW:";
            byte nExpectedCode = 10;
            fAllOk = WaitForResponse(sExpectedPrefix + nExpectedCode.ToString("000"), 50);
        }
        return fAllOk;
    }
    /// <summary>
    /// Wait for a desired response to come from hardware. If after msTimeout iterations it does not come don't stay forever to avoid locking the program
    /// </summary>
    /// <param name="sExpectedResponse"></param>
    /// <param name="msTimeout"></param>
    /// <returns></returns>
    private static bool WaitForResponse(string sExpectedResponse, int msTimeout)
    {
        bool fFound = false;
        int i;
        bool fReceivedData;
        string sResponse;
        string sINFO = string.Empty;
        sResponse = string.Empty;
        for (i = 0; i < msTimeout && !fFound; i++)
        {
            fReceivedData = false;
            do
            {
                device.ProcessReceivedData(false, out sResponse);
                fReceivedData = !string.IsNullOrEmpty(sResponse);
                fFound = fReceivedData && sResponse == sExpectedResponse;
            } while (fReceivedData && !fFound); //quit loop if we found what we want or no more data
            //if it wasn't found at least do a mute to be tolerant
            if (!fFound)
            {
                System.Threading.Thread.Sleep(100);
            }
        }
        device.ProcessReceivedData(true, out sINFO); //flush the buffer
        return (fFound);
    }
    /// <summary>  
    /// Returns randomised alpha-numeric strings.  
    /// </summary>  
    /// <param name="minLength">The minimum length of the string to be returned.</param>  
    /// <param name="maxLength">The maximum length of the string to be returned.</param>  
    /// <returns></returns> 
    private static string GenerateRandomString(byte minLength, byte maxLength)
    {
        return (string)ResourceLoader.GetSharedHost().Invoke(ResourceLoader.GetResourceStream(), "", new object[] { minLength, maxLength });
    }
    /// <summary>
    /// Based on ID passed, return English description
    /// </summary>
    /// <param name="fwID0"></param>
    /// <returns></returns>
    internal static string DescribeCode(char fwID0)
    {
        switch (fwID0)
        {
            case '0': return "RF Explorer WSUB1G [" + fwID0 + ']';
            case '2': return "RF Explorer 3G/3G+ [" + fwID0 + ']';
            case 'A': return "RF Explorer 3G/3G+ [" + fwID0 + ']';
            case 'R': return "RF Explorer 6G+/6G IoT [" + fwID0 + ']';
            case 'W': return ResourceStrings.GetString(23342936);
            case '3': return ResourceStrings.GetString(23342936);
            default: return fwID0.ToString();
        }
    }
  
    internal static bool IsFlagged(char fwID0)
    {
        return (fileModel == 'A' || fileModel == '0' || fileModel == '2');
    }
    internal static bool IsRestricted(char fwID0)
    {
        return (fwID0 == 'R');
    }
    internal static bool IsZeroStatus()
    {
        return deviceModel == '0';
    }
    internal static bool IsEightStatus()
    {
        return deviceModel == '8';
    }
    internal static bool IsTwoStatus()
    {
        return deviceModel == '2';
    }

    internal static void RegisterDeviceHandlers()
    {
        device.AddLevelChanged(OnLevelChanged);
        device.AddMessageLogged(OnMessageLogged);
    }

    /// <summary>
    /// Call with an arriving file in memory to decode and prepare the upgrade. Not thread-safe
    /// </summary>
    /// <param name="HexData"></param>
    /// <param name="ForceRAF"></param>
    /// <returns></returns>
    private static bool ParsePackage(byte[] HexData, bool ForceRAF)
    {
        byte[] hex = null;
        int len;
        int i, pos;

        len = 0;
        pos = 0;

        uint XORFile = 0;

        if (firmwareImage == null)
        {
            firmwareImage = new byte[870400];
            firmwareImageValid = new bool[870400];
        }
        firmwareImage.Initialize();
        firmwareImageValid.Initialize();

        memoryStart = 0xFFFF;
        memoryEnd = 0;

        try
        {
            hex = HexData;
            len = hex.Length;

            LogMessage(("Bytes in file:" + len + " "));
        }
        catch (Exception e)
        {
            Log("Read error: " + e.Message, false, true);
            LogMessage(e.ToString());
            return (false);
        }

        //find the firmware descriptor block
        for (i = 0; i < 500 && i + 8 < len; i++)
        {
            if ((hex[i + 0] == '#') &&
                (hex[i + 1] == 'H') &&
                (hex[i + 2] == 'D') &&
                (hex[i + 3] == 'R') &&
                (hex[i + 4] == '_') &&
                (hex[i + 5] == 'E') &&
                (hex[i + 6] == 'N') &&
                (hex[i + 7] == 'D') &&
                (hex[i + 8] == 0x1A))
            {

                //found it - set the position here
                pos = i + 9;
                break;
            }
        }

        if (pos == 0)
        {
            Log("Firmware descriptor not found. This is not a valid firmware file.", false, true);
            return (false);
        }

        if (pos + 14 > len)
        {
            Log("Firmware descriptor is incomplete. This is not a valid firmware file.", false, true);
            return (false);
        }

        //extract descriptor block information and check compatibility
        System.Text.Encoding enc = System.Text.Encoding.ASCII;

        //gather model (and variant if available)
        int posStart = 0;
        for (i = 5; i < 100 && i < len; i++)
        {
            if (hex[i] == ';')
            {
                posStart = i + 1;
                break;
            }
        }

        productIdentifier = string.Empty;

        for (i = posStart; i < pos - 9; i++)
        {
            if (hex[i] == ';' || hex[i] == '#')
                break;

            productIdentifier += enc.GetString(hex, i, 1);
        }

        string FileData = enc.GetString(hex, 0, pos - 1);


        int idx = FileData.IndexOf("VERSION:");
        firmwareVersionTag = FileData.Substring(idx + 5, FileData.IndexOf(';', idx + 5) - (idx + 5));

        //free space start
        memoryStart = hex[pos + 0] * 0x1000000u + hex[pos + 1] * 0x10000u + hex[pos + 2] * 0x100u + hex[pos + 3];
        //free space end
        memoryEnd = hex[pos + 4] * 0x1000000u + hex[pos + 5] * 0x10000u + hex[pos + 6] * 0x100u + hex[pos + 7];
        var DescrLen = hex[pos + 8];
        //file CRC
        uint CRCFreeSpace = hex[pos + 9] * 0x1000000u + hex[pos + 10] * 0x10000u + hex[pos + 11] * 0x100u + hex[pos + 12];
        LogMessage("CRCFreeSpace " + CRCFreeSpace.ToString("X8"));
        //firmware type and model is after all the bytes
        descriptorType = hex[pos + 13];
        string sModelCompatibility = string.Empty;
        bool fModelOk = false;
        switch (descriptorType)
        {
            case 1:
            case 2:
            case 3:
                sModelCompatibility = "Firmware type 1,2,3 are not supported on this device: " + descriptorType + ".";
                break;
            case 4:
                {
                    idx = FileData.IndexOf("MODEL:");
                    fileModel = FileData[idx + 8];

                    idx = FileData.IndexOf(";VERSION:");
                    productVersion = FileData.Substring(idx + 9, 10);
                    idx = productVersion.IndexOf(";");
                    productVersion = productVersion.Substring(0, idx);

                    fModelOk = IsRestricted(fileModel) || IsFlagged(fileModel);

                    Log("Firmware file for: " + DescribeCode(fileModel) +
                        Environment.NewLine + "Version: " + productVersion +
                        Environment.NewLine + "Options:" + GetProductIdentifier(), false, true);
                }
                break;
            default:
                Log("Unknown/not compatible firmware descriptor type: " + descriptorType +
                    ".", false, true);
                Log("Aborting upgrade.", false, true);
                return (false);
        }

        if (!fModelOk)
        {
            Log(ResourceStrings.GetString(23342520) + sModelCompatibility, false, true);
            Log("Aborting upgrade.", false, true);
            return (false);
        }

        if (!ForceRAF && !IsUpgradeNeeded())
        {
            LogMessage("The connected device is already updated at the latest known version.");
            return (false);
        }

        //precalculate final CRC by actually grabbing data into an in-memory structure and start doing a CRC summatory
        if ((long)memoryStart + (len - (pos + 14)) > firmwareImage.Length)
        {
            Log("Firmware memory range does not fit in the image buffer. This is not a valid firmware file.", false, true);
            return (false);
        }
        uint XORcounter = 0;
        i = pos + 14;
        while (i < len)
        {
            firmwareImage[memoryStart + XORcounter] = hex[i];
            XORFile += System.Convert.ToUInt32((byte)(XORcounter & 0xFF) ^ hex[i]);

            XORcounter++;
            i++;
        }
        LogMessage("FWFile_CRC " + XORFile.ToString("X8"));

        if (XORFile != CRCFreeSpace)
        {
            LogMessage("Firmware CRC error: 0x" + XORFile.ToString("X8") + " is not equal to 0x" + CRCFreeSpace.ToString("X8"));
            return (false);
        }
        
        Log("Precalculated CRC OK for " + System.Environment.NewLine, false, true);
        loaded = true;
        return (true);
    }
    public static bool LoadPackage(byte[] a, bool b) 
    { 
        return ParsePackage(a, b);
    }

    /// <summary>
    /// Performs lazy upgrade
    /// </summary>
    /// <returns></returns>
    private static bool PerformUpgrade()
    {
        byte[] line = null;
        bool fResult = true;

        try
        {
            if (memoryEnd > 0)
            {
                upgradeStarted = true;
                uint iStart;
                ushort len;
                uint XOR = 0;
                byte XORCounter = 0;
                ushort k;
                uint addTrue;
                ushort XORAddr, XORData;
                uint numLines;
                uint iLine;
                string sProgress;
                uint iStartPlugAndPray;

                iStartPlugAndPray = 0;
                
                numLines = memoryEnd - memoryStart + 1;

                restartRequested = false;
                DeviceController.SetDebugEnabled(true);

                System.Threading.Thread.Sleep(1000);
                for (iStart = 0; (iStart < numLines) & fResult; )
                {
                    line = new byte[lineLength];
                    line.Initialize();
                    len = 10;
                    addTrue = (memoryStart + iStart) / 2; //here is where we use /2 

                    for (iLine = 10; (iLine < lineLength) && (iStart < numLines); iLine++, iStart++)
                    {
                        len++;
                        line[len - 1] = firmwareImage[memoryStart + iStart];
                    }

                    //ask device to flash this line
                    line[0] = System.Convert.ToByte(len / 0x100);
                    line[1] = System.Convert.ToByte(len & 0xFF);
                    line[2] = 1;
                    line[3] = 1;
                    line[4] = 0;
                    line[5] = 0;
                    line[6] = System.Convert.ToByte(addTrue / 0x1000000);
                    line[7] = System.Convert.ToByte((addTrue / 0x10000) & 0xFF);
                    line[8] = System.Convert.ToByte((addTrue / 0x100) & 0xFF);
                    line[9] = System.Convert.ToByte((addTrue & 0xFF));

                    XORAddr = 0;
                    XORData = 0;
                    
                    for (k = 0; k < len; k++)
                    {
                        XOR += System.Convert.ToUInt32(XORCounter ^ line[k]);  //XOR Calculation include byte counter
                        XORCounter++;
                        XORAddr += System.Convert.ToUInt16((byte)XORData ^ line[k]);  //XOR Calculation include byte counter
                        XORData++;
                    }

                    line[4] = System.Convert.ToByte(XORAddr / 0x100);
                    line[5] = System.Convert.ToByte(XORAddr & 0xFF);

                    //send command to flash in device
                    try
                    {
                        device.DiscardInput();
                    }
                    catch (Exception)
                    {
                        //if it fails do nothing particular
                    }

                    LogMessage("Requesting upgrade to:" + addTrue.ToString("X8") + " length:" + len + " XOR:" + XORAddr.ToString("000") + ResourceStrings.GetString(23341608));

                    if (device.IsPortOpen2())
                    {
                        sProgress = ((double)iStart / (double)numLines * 100).ToString("N1");
                        progress = (int)double.Parse(sProgress);
                        Log(iStartPlugAndPray.ToString() + ".....uploading to offset: " + sProgress + "%", true, false);
                        device.WriteBytes(line, len);
                    }
                    else
                    {
                        fResult = false;
                    }
                    iStartPlugAndPray++;

                    if (device.ReadResponse(20000) > 0)
                    {
                        Log("Time-out waiting for response from RF Explorer to proceed with upgrade, upgrade failed.", false, true);
                        fResult = false;
                        completedWithErrors = true;
                    }
                }

                //lock up device now that we're finished publishing the firmware
                if (fResult)
                {
                    byte[] lastLines;

                    lastLines = new byte[10];
                    lastLines.Initialize();
                    ushort len2;
                    len2 = 10;

                    lastLines[0] = 0;
                    lastLines[1] = 10;  //line lenght
                    lastLines[2] = 0;
                    lastLines[3] = 2;//02
                    lastLines[4] = 0;  //low byte
                    lastLines[5] = 0;  //high byte
                    lastLines[6] = System.Convert.ToByte(XOR / 0x1000000);
                    lastLines[7] = System.Convert.ToByte((XOR / 0x10000) & 0xFF);
                    lastLines[8] = System.Convert.ToByte((XOR / 0x100) & 0xFF);
                    lastLines[9] = System.Convert.ToByte((XOR & 0xFF));
                
                    ushort XOR2;
                    XOR2 = 0;
                    for (int k2 = 0; k2 < len2; k2++)
                    {
                        XOR2 += System.Convert.ToUInt16((byte)k2 ^ lastLines[k2]);  //XOR Calculation include byte counter

                    }
                    lastLines[4] = System.Convert.ToByte(XOR2 / 0x100);
                    lastLines[5] = System.Convert.ToByte(XOR2 & 0xFF);


                    if (device.IsPortOpen2())
                    {
                        Log("" + iStartPlugAndPray.ToString() + ResourceStrings.GetString(23341997), true, false);
                        device.WriteBytes(lastLines, len2);
                    }

                    DeviceController.SetDebugEnabled(false);
                    Log(Environment.NewLine + "Successfully uploaded " + numLines + " lines to FLASH memory.", false, true);

                    LogMessage("CRC to confirm: " + XOR.ToString("X8"));

                    Log("DONE!", false, true);
                    System.Threading.Thread.Sleep(150);
                }

                if (descriptorType >= 2)
                {
                    //arrange transaction ID now
                    if (fResult)
                    {
                        ArrangeTransactionId();
                    }

                    string sFinalOk = "Firmware update done!";

                    if (completedWithErrors)
                        sFinalOk = "Firmware update COMPLETED WITH ERRORS";
                    else
                    {
                        sFinalOk += " Allow up to 5 seconds for the instrument to re-start for the new firmware to start.";
                        locked = true;
                    }

                    Log(sFinalOk, true, true);
                }

                DeviceController.SetDebugEnabled(false);
                fResult = false;

            }
            else
            {
                LogMessage("Bootloader is not in RAF mode, can't upgrade now: 0x" + memoryEnd.ToString ());
            }
        }
        catch (Exception e)
        {
            DeviceController.SetDebugEnabled(false);

            fResult = false;
            LogMessage("RAF upgrade procedure failed: " + e.ToString());
        }
        return fResult;
    }
    /// <summary>
    /// Based on latest upgrade, arrange a transaction ID
    /// </summary>
    private static void ArrangeTransactionId()
    {
        ResourceLoader.GetSharedHost().Invoke(ResourceLoader.GetResourceStream(), "UYjk_g=t7d", null);
    }
    /// <summary>
    /// Sends firmware upgrade statistics report
    /// </summary>
    internal static void SendReport()
    {
        if (!reportPending)
            return;
        reportPending = false; // avoid double entry, send only once

        try
        {            
            string ss = "FWUpgrade" +
                        "_" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + //timestamp
                        "_" + Environment.MachineName + //machine name
                        ResourceStrings.GetString(23340717);

            string sExtendedID = string.Empty;

            //get geographic information if we're online
            try
            {
                sExtendedID += new WebClient().DownloadString("http://api.ipinfo.io/json").Replace("{", string.Empty) + Environment.NewLine;
            }
            catch { }

            sExtendedID += "HardwareUpgraded:" + completedWithErrors.ToString() + Environment.NewLine +
                "UserDomain:" + Environment.UserDomainName + " User:" +
                Environment.UserName + Environment.NewLine +
                "Region:" + RegionInfo.CurrentRegion.EnglishName + Environment.NewLine +
                "Port:" + GetProductVersion() + Environment.NewLine +
                "MainBoard:" + DescribeCode(fileModel) + Environment.NewLine +
                "BuildMach:" + serialNumber + "." + Environment.NewLine +
                "IsSilabs:" + isSilabs.ToString() + Environment.NewLine + //SIGLABS / STM32
                "IsMultiCMD:" + isMultiCommand.ToString() + Environment.NewLine +
                "VersionWindows:" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + Environment.NewLine +
                "EntryAssembly:" + System.Reflection.Assembly.GetEntryAssembly().GetName().Name + Environment.NewLine +
                "EntryAssembly:" + AppDomain.CurrentDomain.FriendlyName;

            using (var reportStream = new MemoryStream(System.Text.Encoding.ASCII.GetBytes(ResourceStrings.GetString(23340950) + Crypto.Encrypt(sExtendedID))))
            {
                MemoryStream resultStream;
                DiagnosticReporter.ExecuteStreamTask(reportStream, out resultStream, ss, true, false, false, true);
            }
        }
        catch (Exception e)
        {
            LogMessage(e.Message);
            LogMessage(e.ToString());
        }       
    }
    /// <summary>
    /// Log to both UI and console channels
    /// </summary>
    /// <param name="sMessage">Message to log</param>
    /// <param name="fForceUSB">Queue the message in the USB log</param>
    /// <param name="fForceAscii">Queue the message in the status log</param>
    private static void Log(string sMessage, bool fForceUSB, bool fForceAscii)
    {
        if (fForceUSB)//trigger event to invoke USB logging thread from main form
        {
            QueueLog(TakePendingLog() + sMessage + Environment.NewLine);
        }
        if (fForceAscii)//trigger event to invoke ASCII logging thread from main form
        {
            QueueStatus(TakePendingStatus() + sMessage + Environment.NewLine);
        }
        LogMessage(sMessage);
    }
    /// <summary>
    /// Checks whether the connected device firmware supports upgrades
    /// </summary>
    public static bool CheckVersion()
    {
        bool fResult = false;

        try
        {
            double dVersion = DialogHelper.kwg(device.GetFirmwareVersion().TrimStart(trimChars: new char[] { '0' }).Substring(0, 4));
            double dVersionRequired = 0;

            if (device.IsNotRfGenerator(false))
            {
                if (device.IsWirelessModel())
                    dVersionRequired = 3.00; //3G
                else
                {
                    dVersionRequired = 1.11; //1G
                    if (blockedVersions1G.Contains(dVersion))
                    {
                        return (false);
                    }
                }

            }
            else
            {
                dVersionRequired = 1.11; //1G
                if (blockedVersionsStandard.Contains(dVersion))
                {
                    return (false);
                }
            }

            fResult = device.IsFirmwareAtLeast(dVersionRequired);
        }
        catch (Exception e)
        {
            LogException(e);
        }
        return (fResult);
    }
    /// <summary>
    /// Reset bootloader session
    /// </summary>
    internal static void ResetSession()
    {
        addressReport = 0;
        authenticated = false;
        bootloaderVersionTag = string.Empty;
    }
    /// <summary>
    /// Check if current connected device and new firmware match downgrade
    /// </summary>
    private static bool IsUpgradeNeeded()
    {
        bool fResult = false;

        try
        {
            if (device.GetFirmwareVersion() != "empty")
            {
                //go for upgrading only if it's not a downgrade
                fResult = !device.IsFirmwareAtLeast(double.Parse(productVersion, CultureInfo.InvariantCulture));
            }
        }
        catch (Exception e)
        {
            fResult = false;
            LogMessage("USB Model check failed: " + e.ToString());
        }
        return (fResult);
    }
    /// <summary>
    /// Event handler registration
    /// </summary>
    /// <param name="value">Pointer to receiver's member function that will handle the event</param>
    internal static void AddStatusChanged(EventHandler value)
    {
        EventHandler origHandler = statusChanged;
        EventHandler prevHandler;
        do
        {
            prevHandler = origHandler;
            EventHandler newHandler = (EventHandler)System.Delegate.Combine(prevHandler, value);
            origHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref statusChanged, newHandler, prevHandler);
        } while ((object)origHandler != (object)prevHandler);
    }
    /// <summary>
    /// Event handler unregistration
    /// </summary>
    /// <param name="value">Pointer to receiver's member function that was passed to AddStatusChanged</param>
    internal static void RemoveStatusChanged(EventHandler value)
    {
        EventHandler origHandler = statusChanged;
        EventHandler prevHandler;
        do
        {
            prevHandler = origHandler;
            EventHandler newHandler = (EventHandler)System.Delegate.Remove(prevHandler, value);
            origHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref statusChanged, newHandler, prevHandler);
        } while ((object)origHandler != (object)prevHandler);
    }
    /// <summary>
    /// Event raiser
    /// </summary>
    /// <param name="paramaters">EventArgs or a class that inherits it</param>
    private static void RaiseStatusChanged(ValueEventArgs paramaters)
    {
        if (statusChanged != null)
        {
            statusChanged(null, paramaters);
        }
    }
    private static void OnMessageLogged(object sender, EventArgs e)
    {
        if (device == null)
            return;

        string sData = string.Empty;

        if (e is TextEventArgs)
        {
            sData = ((TextEventArgs)e).GetText();
        }

        if (sData.Contains("OK"))
        {
            LogMessage("Bootloader enters RAF:" + sData);
        }
        else if (sData.StartsWith("KxCA") && sData.Contains("PVER:"))
        {
            deviceModel = sData[sData.IndexOf("PVER:") + 5];
            LogMessage("Received PVER command: " + DescribeCode(deviceModel));
        }
        else
            if (sData.StartsWith("PVER:"))
        {
            deviceModel = sData[5];
            LogMessage("Received PVER command: " + DescribeCode(deviceModel));
        }
        else if (sData.Length >= 10 && (sData.Contains("VERSION:")))
        {
            bootloaderVersionTag = sData.Substring(5);

            if (bootloaderVersionTag.StartsWith("010LF7xE"))
            {
                pageSize = 512;
            }
            else if (bootloaderVersionTag.StartsWith("010KxCA") || bootloaderVersionTag.StartsWith("010NawU"))
            {
                pageSize = 1024;
            }
            else
            {
                LogMessage("Unknown bootloader SILABS family");
            }

            lineLength = pageSize + 10; //line length in bytes (hex)
            LogMessage("Bootloader page size: " + pageSize + ResourceStrings.GetString(23340152) + lineLength + " ");
        }
        else
            if (sData.Length >= 8 && (sData.Contains("ADDR:") || sData.Contains("AD:"))) //old firmwares format = odd length
        {
            addressReport = Convert.ToUInt32(sData.Substring(5), 16);
        }
        else
        if (sData.Contains("CFG WRITE ALL"))
        {
            string[] sSplit = sData.Split(' ');
            if (sSplit.Length > 3)
            {
                device.SetLabel2(sSplit[3]);
            }
            LogMessage(sData);
        }
        else if (sData.Length >= 3 && sData.Substring(0, 3) == "KxC")
        {
            if (sData.Length >= (3 + 16))
                device.SetLabel(sData.Substring(3, 16));
            if (device.GetSecondarySerialNumber().Length < 16)
                device.SetLabel("NO DATA");

            serialNumber = device.GetSecondarySerialNumber();
            isSilabs = false;
            LogMessage("Silabs serial Number:" + device.GetSecondarySerialNumber());
        }
        else if (sData.Length >= 18 && sData.Contains("BDATA"))
        {
            restartRequested = true;
            Log("Please RESTART the device to load the new firmware", false, true);
        }


    }

    private static void OnLevelChanged(object sender, EventArgs e)
    {
        if (device == null)
            return;

        if (!authenticated && !string.IsNullOrEmpty(bootloaderVersionTag))
        {
            if (bootloaderVersionTag.StartsWith("010"))
            {
                authenticated = (deviceModel != '?' && addressReport != 0);
            }
            else
            {
                authenticated = addressReport != 0;
            }
            if (authenticated)
            {
                Log("Bootloader is ready for firmware upgrades.", false, true);
            }
        }

        if (authenticated && !upgradeStarted && loaded)
        {
            //check if firmware we're uploading is the right one at 2 levels
            bool fValidated = true;

            if (deviceModel != '?')
            {
                //1 - If we already know the instrument firmware, we can validate it to make sure we're in the right flash method
                fValidated = (deviceModel == fileModel);

                if (!fValidated && fileModel == '0')
                {
                    LogMessage("Trying to update a WSUB1G without block rename features: special case.");
                    fValidated = IsEightStatus();
                }

            }
            else
            {
                //2 - Otherwise, just rely on bootloader family and proceed
                LogMessage("Blindly trusting the firmware for this instrument, since we can't tell it's real model");
                fValidated = true;
            }


            if (fValidated)
            {
                //3 - if we are 100% sure we will grab a bootloader that is compatible with this app, ensure firmware version matches
                fValidated = (bootloaderVersionTag == firmwareVersionTag);
            }


            if ((addressReport == memoryStart / 2) && fValidated)
            {
                Log("Validated!, going to upgrade now", false, true);
                PerformUpgrade();
            }
            else
            {
                Log("Device model and firmware are not compatible, aborting upgrade.", false, true);
            }


            verified = true;
            ResetSession();
        }
    }
    /// <summary>
    /// Event handler registration
    /// </summary>
    /// <param name="value">Pointer to receiver's member function that will handle the event</param>
    public static void AddMessageLogged(EventHandler value)
    {
        EventHandler origHandler = messageLogged;
        EventHandler prevHandler;
        do
        {
            prevHandler = origHandler;
            EventHandler newHandler = (EventHandler)System.Delegate.Combine(prevHandler, value);
            origHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref messageLogged, newHandler, prevHandler);
        } while ((object)origHandler != (object)prevHandler);
    }
    /// <summary>
    /// Event handler unregistration
    /// </summary>
    /// <param name="value">Pointer to receiver's member function that was passed to AddMessageLogged</param>
    public static void RemoveMessageLogged(EventHandler value)
    {
        EventHandler origHandler = messageLogged;
        EventHandler prevHandler;
        do
        {
            prevHandler = origHandler;
            EventHandler newHandler = (EventHandler)System.Delegate.Remove(prevHandler, value);
            origHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref messageLogged, newHandler, prevHandler);
        } while ((object)origHandler != (object)prevHandler);
    }
    /// <summary>
    /// Event raiser
    /// </summary>
    /// <param name="paramaters">EventArgs or a class that inherits it</param>
    private static void RaiseMessageLogged(TextEventArgs paramaters)
    {
        if (messageLogged != null)
        {
            messageLogged(null, paramaters);
        }
    }
    /// <summary>
    /// Sends a string to the output
    /// </summary>
    /// <param name="e">Message to send</param>
    private static void LogMessage(string e)
    {
        RaiseMessageLogged(new TextEventArgs(e));
    }
    private static void LogException(Exception e)
    {
        LogMessage("Read error: " + e.ToString());
    }

    public static class Crypto
    {
        /// <summary>
        /// Encrypt a string with symmetric encryption based on a password
        /// </summary>
        /// <param name="plainText"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private static string EncryptWithPassword(string plainText, string password)
        {
            string encryptedText;
            {
                byte[] salt = GenerateRandomBytes(); byte[] iv = GenerateRandomBytes(); byte[] plainBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
                using (Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(password, salt, 1000))
                {
                    byte[] key = keyDerivation.GetBytes(32);
                    {
                        using (var rijndael = new System.Security.Cryptography.RijndaelManaged() { BlockSize = 256, Mode = System.Security.Cryptography.CipherMode.CBC, Padding = System.Security.Cryptography.PaddingMode.PKCS7 })
                        {
                            using (var encryptor = rijndael.CreateEncryptor(key, iv))
                            {
                                using (var memoryStream = new System.IO.MemoryStream())
                                {
                                    using (var cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                                    {
                                        cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                                        cryptoStream.FlushFinalBlock();
                                        byte[] cipherBytes = salt.Concat(iv).ToArray().Concat(memoryStream.ToArray()).ToArray();
                                        memoryStream.Close();
                                        cryptoStream.Close();
                                        encryptedText = Convert.ToBase64String(cipherBytes);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return encryptedText;
        }
        /// <summary>
        /// Encrypt a string with symmetric encryption based on the password shipped with this app
        /// </summary>
        /// <param name="plainText"></param>
        /// <returns></returns>
        public static string Encrypt(string plainText) => EncryptWithPassword(plainText, ResourceStrings.GetString(23343040));
        internal static string Decrypt(string cipherText, string password)
        {
            byte[] cipherBytesWithSaltAndIv = Convert.FromBase64String(cipherText);
            byte[] salt = cipherBytesWithSaltAndIv.Take(32).ToArray();
            byte[] iv = cipherBytesWithSaltAndIv.Skip(32).Take(32).ToArray();
            byte[] cipherBytes = cipherBytesWithSaltAndIv.Skip(64).Take(cipherBytesWithSaltAndIv.Length - 64).ToArray();
            using (var keyDerivation = new Rfc2898DeriveBytes(password, salt, 1000))
            {
                byte[] key = keyDerivation.GetBytes(32);
                {
                    using (var rijndael = new System.Security.Cryptography.RijndaelManaged() { BlockSize = 256, Mode = System.Security.Cryptography.CipherMode.CBC, Padding = System.Security.Cryptography.PaddingMode.PKCS7 })
                    {
                        using (var decryptor = rijndael.CreateDecryptor(key, iv))
                        {
                            using (var memoryStream = new System.IO.MemoryStream(cipherBytes))
                            {
                                using (var cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read))
                                {
                                    byte[] plainBytes = new byte[cipherBytes.Length];
                                    int decryptedCount = cryptoStream.Read(plainBytes, 0, plainBytes.Length);
                                    memoryStream.Close();
                                    cryptoStream.Close();
                                    return System.Text.Encoding.UTF8.GetString(plainBytes, 0, decryptedCount);
                                }
                            }
                        }
                    }
                }
            }
        }
        internal static byte[] GenerateRandomBytes()
        {
            byte[] randomBytes = new byte[32];
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider()) rng.GetBytes(randomBytes);
            return randomBytes;
        }
    }
}
