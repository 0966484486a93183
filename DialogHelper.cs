using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Message boxes, default file names, help links and the requests to the maker's web service that
/// the main window and the upgrade wizard make. Every request goes through
/// DiagnosticReporter.ExecuteStreamTask, so it reaches only the server named by its setting; a
/// refused request leaves the update, firmware and licence state unchanged.
/// </summary>
internal static class DialogHelper
{
    /// <summary>
    /// What the start-up check found to offer: nothing, a newer program, or a newer firmware.
    /// </summary>
    public enum DeviceMode
    {
        NONE,
        RFEWIN_SOFTWARE,
        FIRMWARE
    }

    /// <summary>
    /// How ShowMessage presents a message; None is the plain message box.
    /// </summary>
    public enum DialogFlags
    {
        None = 0,
        OK,
        Question,
        Warning
    }

    /// <summary>
    /// The kinds of file whose default name GetDefaultFileName builds.
    /// </summary>
    public enum FileNameKind
    {
        NONE,
        Default,
        SweepData,
        CsvData,
        ApplicationRootPathWithDateSuffix,
        ExportFileCumPowerFullPath,
        ExportFileStepPowerFullPath,
        GraphImage,
        AnalyzerImage,
        ContextImage,
        DataImage,
        HistoryImage,
        CaptureFile,
        SCREENSHOT,
        RECORD_DATA,
        tHistory
    }

    /// <summary>
    /// What the last request left behind: its error or message text and the data it downloaded.
    /// </summary>
    public static class StatusMessages
    {
        public static string LastError = string.Empty;
        public static string LastMessage = string.Empty;
        public static byte[] FirmwareData;
        public static byte[] FirmwarePackage;
        public static byte[] DocumentData;
        public static Image FirmwareImage;
    }

    private static bool offlineMode;
    private static bool softwareOutdated;
    private static string firmwareAddress = string.Empty;
    private static event EventHandler MessageRaised;

    public static void AddMessageHandler(EventHandler handler)
    {
        MessageRaised += handler;
    }

    /// <summary>
    /// Shows a message box over owner. Returns true when the user answers OK or Yes.
    /// </summary>
    public static bool ShowMessage(string message, IWin32Window owner, DialogFlags flags, string title, MessageBoxButtons buttons, MessageBoxIcon icon, bool option, MessageBoxDefaultButton defaultButton)
    {
        if (flags == DialogFlags.Warning && icon == MessageBoxIcon.None)
            icon = MessageBoxIcon.Warning;
        else if (flags == DialogFlags.Question && icon == MessageBoxIcon.None)
            icon = MessageBoxIcon.Question;
        MessageRaised?.Invoke(null, new TextEventArgs(message));
        DialogResult result = MessageBox.Show(owner, message, title, buttons, icon, defaultButton);
        return result == DialogResult.OK || result == DialogResult.Yes;
    }

    /// <summary>
    /// A file name for kind, made of the kind and the current time, without folder.
    /// </summary>
    public static string GetDefaultFileName(FileNameKind kind)
    {
        return kind.ToString() + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Lets the user pick a file to open; returns its path, or an empty string when cancelled.
    /// </summary>
    public static string SelectFileName(FileNameKind kind)
    {
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            dialog.FileName = GetDefaultFileName(kind);
            if (dialog.ShowDialog() == DialogResult.OK)
                return dialog.FileName;
        }
        return string.Empty;
    }

    /// <summary>
    /// The log file's header line: the text followed by the program's name and version.
    /// </summary>
    public static string FormatBanner(string text)
    {
        AssemblyName name = Assembly.GetExecutingAssembly().GetName();
        return text + name.Name + " " + name.Version;
    }

    /// <summary>
    /// Drops control characters other than line breaks and tabs, for the log file.
    /// </summary>
    public static string StripFormatting(string text)
    {
        StringBuilder plain = new StringBuilder(text.Length);
        foreach (char c in text)
        {
            if (c >= ' ' || c == '\r' || c == '\n' || c == '\t')
                plain.Append(c);
        }
        return plain.ToString();
    }

    /// <summary>
    /// Reads a version text such as "3.25" as a number, whatever the user's culture.
    /// </summary>
    public static double kwg(string version)
    {
        return Convert.ToDouble(version, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Release notes come HTML-encoded from the service.
    /// </summary>
    public static string DecodeText(string text)
    {
        return System.Net.WebUtility.HtmlDecode(text);
    }

    /// <summary>
    /// Opens a help page in the browser: the topic under the service's address when relative,
    /// else the topic as a full address. A failure is shown with title.
    /// </summary>
    public static void OpenHelp(string topic, IWin32Window owner, string title, bool relative)
    {
        try
        {
            string address = topic;
            if (relative)
                address = GetServerAddress().TrimEnd('/') + "/" + topic;
            Process.Start(address);
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message, owner, DialogFlags.Warning, title, MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button1);
        }
    }

    public static void OpenWebsite(IWin32Window owner)
    {
        OpenHelp(string.Empty, owner, string.Empty, true);
    }

    public static void OpenLicenseHelp(IWin32Window owner)
    {
        OpenWebsite(owner);
    }

    public static bool IsOfflineMode()
    {
        return offlineMode;
    }

    public static void SetOfflineMode(bool value)
    {
        offlineMode = value;
    }

    /// <summary>
    /// Whether this program version is blocked, which would close the upgrade wizard. Always
    /// false: no service answer read here marks a version blocked.
    /// </summary>
    public static bool IsSoftwareBlocked()
    {
        return false;
    }

    public static bool IsSoftwareOutdated()
    {
        return softwareOutdated;
    }

    /// <summary>
    /// Licence upgrades are offered only by the service, which has not enabled them.
    /// </summary>
    public static bool IsLicenseUpgradeEnabled()
    {
        return false;
    }

    public static bool HasFirmwarePackage()
    {
        return StatusMessages.FirmwarePackage != null && StatusMessages.FirmwarePackage.Length > 0;
    }

    /// <summary>
    /// A firmware was downloaded that has not been loaded as the package to send yet.
    /// </summary>
    public static bool IsUpgradePending()
    {
        return StatusMessages.FirmwareData != null && !HasFirmwarePackage();
    }

    /// <summary>
    /// Identifies this computer to the service: the machine and user names.
    /// </summary>
    public static string GetMachineId()
    {
        return Environment.MachineName + "\\" + Environment.UserName;
    }

    /// <summary>
    /// Asks the service whether a newer program than version exists. The answer fills
    /// deviceData; true means the service offers one.
    /// </summary>
    public static bool CheckSoftwareUpdate(DataSet deviceData, string request, Version version)
    {
        softwareOutdated = Request(request + version, deviceData);
        return softwareOutdated;
    }

    /// <summary>
    /// Asks the service for the firmware of the connected model; on success DownloadFirmware
    /// fetches it.
    /// </summary>
    public static bool PrepareFirmwareUpdate(DataSet deviceData, string model, string firmwareVersion)
    {
        firmwareAddress = model + firmwareVersion;
        return Request(firmwareAddress, deviceData);
    }

    public static bool DownloadFirmware()
    {
        StatusMessages.FirmwareData = null;
        MemoryStream response;
        if (!Send(firmwareAddress, out response, false))
            return false;
        StatusMessages.FirmwareData = response.ToArray();
        return StatusMessages.FirmwareData.Length > 0;
    }

    /// <summary>
    /// Asks the service whether it offers firmware at all; the device is checked once connected.
    /// </summary>
    public static bool FindFirmwareUpdate(out string text)
    {
        bool ok = Request(string.Empty, null);
        text = StatusMessages.LastError;
        return ok;
    }

    public static bool CheckServerFirmware(DataSet status, string model, string firmware)
    {
        return Request(model + firmware, status);
    }

    /// <summary>
    /// Internet access means the server address resolves to a host that answers at all.
    /// </summary>
    public static bool CheckInternetAccess(out string message)
    {
        message = string.Empty;
        try
        {
            Uri server = new Uri(GetServerAddress());
            System.Net.Dns.GetHostAddresses(server.Host);
            return true;
        }
        catch (Exception ex)
        {
            message = ex.Message;
            return false;
        }
    }

    public static bool CheckServerStatus(out string message)
    {
        bool ok = Request(string.Empty, null);
        message = StatusMessages.LastError;
        return ok;
    }

    /// <summary>
    /// Sends the licence hash to the licence server and returns the activation code it answers,
    /// or an empty string when it refuses.
    /// </summary>
    public static string RequestActivationCode(string hash)
    {
        MemoryStream response;
        if (!Send(hash, out response, true))
            return string.Empty;
        return Encoding.ASCII.GetString(response.ToArray()).Trim();
    }

    /// <summary>
    /// Reads a firmware package file chosen by the user for an offline upgrade.
    /// </summary>
    public static bool LoadOfflinePackage(string path)
    {
        try
        {
            StatusMessages.FirmwarePackage = File.ReadAllBytes(path);
            StatusMessages.LastMessage = "Loaded package " + path + ", " + StatusMessages.FirmwarePackage.Length + " bytes";
            return HasFirmwarePackage();
        }
        catch (Exception ex)
        {
            StatusMessages.FirmwarePackage = null;
            StatusMessages.LastMessage = ex.Message;
            return false;
        }
    }

    private static string GetServerAddress()
    {
        string server = System.Configuration.ConfigurationManager.AppSettings[DiagnosticReporter.SERVER_SETTING];
        if (string.IsNullOrEmpty(server))
            server = Environment.GetEnvironmentVariable(DiagnosticReporter.SERVER_SETTING);
        return server ?? string.Empty;
    }

    /// <summary>
    /// One request; an XML answer is read into target when one is given.
    /// </summary>
    private static bool Request(string address, DataSet target)
    {
        MemoryStream response;
        if (!Send(address, out response, false))
            return false;
        try
        {
            if (target != null && response.Length > 0)
                target.ReadXml(response);
            return true;
        }
        catch (Exception ex)
        {
            StatusMessages.LastError = ex.Message;
            return false;
        }
    }

    private static bool Send(string address, out MemoryStream response, bool license)
    {
        StatusMessages.LastError = string.Empty;
        bool ok = DiagnosticReporter.ExecuteStreamTask(null, out response, address, false, false, license, false);
        if (!ok)
            StatusMessages.LastError = "Request refused or failed: " + address;
        return ok;
    }
}
