/*
 * Drives a multi-page firmware upgrade and license activation wizard for a device on a serial
 * port. Pages are stacked group boxes of one size, and only one is shown at a time. A WizardStep
 * state machine in GoNext moves between them. The form either runs standalone and opens ports
 * itself, or sits on top of a caller's connected DeviceController, which it reuses and hands back
 * through DialogResult. Every page change goes through SetStatus, so m_LastStatus decides what
 * Next, help, the title and the close prompt do. A 50 ms WinForms timer and Activation status
 * events poll long operations, and all log text flows through ReportLog to StatusUpdated
 * listeners.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Implements all upgrade system using a wizard-alike interface
/// </summary>
internal sealed class UpgradeWizardForm : Form
{
    #region enums

    /// <summary>
    /// Set through SetLaunchMode before the form loads. OFFLINE switches DialogHelper into offline
    /// mode, and MANUAL goes straight to the manual bootloader page and requires exactly one
    /// candidate port. LICENSE sends a single detected device to the license page when an upgrade
    /// is available. STANDARD is the normal flow, and ShowDeviceInfoPage resets the mode to it.
    /// </summary>
    public enum LaunchMode
    {
        STANDARD,
        LICENSE,
        MANUAL,
        OFFLINE
    }

    /// <summary>
    /// Current page, stored in m_LastStatus by SetStatus. UNKNOWN is the initial value, so the
    /// first GoNext call from OnLoad lands on the welcome page. DEVICE_LICENSE_PROGRESS means the
    /// license page is showing and the next Next click submits the key.
    /// </summary>
    private enum WizardStep
    {
        UNKNOWN,
        WELCOME,
        DEVICE_CONNECTION,
        DEVICE_INFO,
        UPGRADE_INFO,
        UPGRADE_PROGRESS,
        UPGRADE_RESULTS,
        UPGRADE_OFFLINE,
        MANUAL_BOOTLOADER,
        DEVICE_LICENSE,
        DEVICE_LICENSE_PROGRESS
    }

    /// <summary>
    /// Device family as resolved by DetectDeviceModel. It picks image resources in StartUpgrade,
    /// the model key sent to the firmware server in GetModelKey, and the title texts. UNKNOWN falls
    /// to each switch's default branch, which logs the case and keeps a fallback.
    /// </summary>
    private enum ProductModel
    {
        UNKNOWN,
        SA_STANDARD,
        SA_PLUS,
        SA_AUDIOPRO,
        GENERATOR
    }

    #endregion

    #region constants

    /// <summary>
    /// Rate used for the automatic first connection and for the STANDARD radio option.
    /// StartUpgrade, ShowManualBootloaderPage and UpdateManualModelImages compare m_LastBaud with
    /// it to pick one of two image sets.
    /// </summary>
    private const int DEFAULT_BAUDRATE = 500000;
    /// <summary>
    /// Rate chosen when the STANDARD radio is not checked. OpenDevicePort does not return success
    /// for an open at this rate; it offers manual mode instead.
    /// </summary>
    private const int LOW_BAUDRATE = 2400;

    #endregion

    #region Fields

    /// <summary>
    /// Device connection. In standalone mode the form owns it and ReleaseResources disposes it.
    /// When the constructor receives a controller, it is borrowed, and closing only restores its
    /// auto refresh.
    /// </summary>
    private DeviceController RFEGeneral;
    /// <summary>
    /// Launch mode from SetLaunchMode. OnLoad reads it, so it has to be set before the form is
    /// shown.
    /// </summary>
    private LaunchMode m_Mode;

    /// <summary>
    /// Splash shown during license activation and during closing work; ReleaseResources hides it
    /// and clears the reference.
    /// </summary>
    internal SplashForm session;

    /// <summary>
    /// Report store whose status events are forwarded into ReportLog in standalone mode. It
    /// supplies the default e-mail address and the upload queue.
    /// </summary>
    private DiagnosticReporter m_Reporter = new DiagnosticReporter(string.Empty);
    /// <summary>
    /// Current page, written only through SetStatus so the window title stays in sync. GoNext,
    /// OnHelp, ConfirmClose and the timer all branch on it.
    /// </summary>
    private WizardStep m_LastStatus;

    /// <summary>
    /// Baud rate used for every port open after the welcome step. The constructor seeds it from the
    /// caller, and UpdateBaudRate rewrites it from the radio buttons.
    /// </summary>
    private int m_LastBaud = DEFAULT_BAUDRATE;

    /// <summary>
    /// Port name last chosen or detected. ConnectSelectedPort parses it out of the port label, and
    /// ShowUpgradeResults reopens it after flashing.
    /// </summary>
    private string m_LastPort = string.Empty;
    /// <summary>
    /// Extra text appended to the close confirmation while an upgrade runs. StartUpgrade fills it,
    /// and the timer clears it once Activation reports a locked result.
    /// </summary>
    private string m_strCloseWarning = string.Empty;
    /// <summary>
    /// Decoded release notes from the status data: this field holds the full history, and the next
    /// one the latest entry. The two radio buttons on the upgrade info page switch between them.
    /// </summary>
    private string m_strNotesFull = string.Empty;
    private string m_strNotesLatest = string.Empty;
    /// <summary>
    /// Firmware version read from the device with leading zeros removed, shown in the upgrade
    /// confirmation and on the results page.
    /// </summary>
    private string m_strDeviceFirmware = string.Empty;
    /// <summary>
    /// Latest firmware version from the status table as stored. The page title trims its leading
    /// zeros, but the confirmation message uses it unchanged.
    /// </summary>
    private string m_LatestFirmware = string.Empty;

    /// <summary>
    /// Software status data from the server. A data set with no tables means it has not been
    /// fetched yet (see IsStatusEmpty). LoadUpgradeInfo reads the first row of one named table from
    /// it.
    /// </summary>
    private DataSet dStatus = new DataSet(ResourceStrings.GetString(23338752));

    /// <summary>
    /// Timer started by StartTimer with a 50 ms interval. It polls the device during manual
    /// bootloader detection and during flashing.
    /// </summary>
    private System.Windows.Forms.Timer m_RunningTimer = new System.Windows.Forms.Timer();
    /// <summary>
    /// When false, the timer skips reading device data while a package is loaded. It is cleared
    /// while an Activation status change is handled and while the close prompt is open, then set
    /// back.
    /// </summary>
    private bool m_bTimerFocus = true;

    //we keep updating status to device after firmware upgrade finished
    //in case it finished sucessfully
    private bool m_bUpgradeFinished = false;

    /// <summary>
    /// Armed before an upgrade starts so that the first Activation status change swaps in the
    /// progress panel exactly once.
    /// </summary>
    private bool m_bShowProgress = false;
    /// <summary>
    /// Manual bootloader mode. It skips the device identification loops, and the model comes from
    /// Activation status and the radio choice. The timer clears it once a firmware package is
    /// loaded.
    /// </summary>
    private bool m_bManualModeOnly = false;
    /// <summary>
    /// Offline firmware file picked in the file dialog. GoNext checks that it exists, and
    /// CheckFirmwareServer loads it as the offline package.
    /// </summary>
    private string FirmwarePath = string.Empty;
    /// <summary>
    /// True when a connected controller was passed in. It skips the server check, changes the title
    /// and close messages, and decides how OnFormClosing ends.
    /// </summary>
    private bool m_bProceedCancel = false;
    /// <summary>
    /// Makes the low baud rate warning in UpdateBaudRate appear only the first time.
    /// </summary>
    private bool m_bShowBaudWarning = true;
    /// <summary>
    /// Manual-mode model choice: true for the analyzer radio, false for the generator.
    /// DetectDeviceModel falls back to it when Activation status gives no answer.
    /// </summary>
    private bool m_bStandardUpgrade = true;
    /// <summary>
    /// In manual mode this gates port rescanning in the timer. While it is false and Next is
    /// disabled, each tick rescans ports. It becomes true when the expected port is present, and
    /// that also enables Next.
    /// </summary>
    private bool m_bLicenseMode = true;
    /// <summary>
    /// Ensures the manual model confirmation and the firmware server check run only once per manual
    /// detection.
    /// </summary>
    private bool m_bManualLicenseChecked = false;
    /// <summary>
    /// Last result of DetectDeviceModel; it keeps its previous value when the device is offline.
    /// </summary>
    private ProductModel m_DeviceModel;
    /// <summary>
    /// Makes CheckFirmwareServer run once. It is reset when an offline package is missing, so a new
    /// file can be tried, and on the license path that falls back to the device info page.
    /// </summary>
    private bool m_bFirmwareChecked = false;
    /// <summary>
    /// Re-entry guard for OnTimerTick, set for the duration of one tick.
    /// </summary>
    private bool m_bTimerRunning = false;
    /// <summary>
    /// Makes CheckServerAccess run only once per form.
    /// </summary>
    private bool m_bServerChecked = false;
    /// <summary>
    /// Machine id cached by GetDeviceId.
    /// </summary>
    private string m_strDeviceId = string.Empty;
    /// <summary>
    /// Counts manual-mode port scans up to 5. The first five scans pass true to AutoDetectPort,
    /// later ones pass false.
    /// </summary>
    private int m_iCountScan = 0;
    /// <summary>
    /// Raised by ReportLog with each log text; subscribers added through AddStatusListener receive
    /// everything the wizard logs.
    /// </summary>
    private event EventHandler StatusUpdated;

    /// <summary>
    /// Identifier passed by the caller and handed to QueueFileForUpload whenever the report is
    /// queued.
    /// </summary>
    private string m_Device = string.Empty;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button buttonNext;
    private System.Windows.Forms.GroupBox groupBoxRunning;
    private System.Windows.Forms.Label labelServerVersion;
    private System.Windows.Forms.Label labelFirmwareVersionCurrent;
    private System.Windows.Forms.Label labelModel;
    private System.Windows.Forms.Label labelServiceStatus;
    private System.Windows.Forms.Label labelService;
    private System.Windows.Forms.Label labelFirmwareVersionRunning;
    private System.Windows.Forms.Label labelFirmwareServer;
    private System.Windows.Forms.Label labelServiceRunning;
    private System.Windows.Forms.Label labelRunningInfo;
    private System.Windows.Forms.GroupBox groupBoxUpgraded;
    private System.Windows.Forms.Label labelUpgradedFWContent;
    private System.Windows.Forms.GroupBox groupBoxPage1;
    private System.Windows.Forms.Label labelFirmwareTitle;
    private System.Windows.Forms.PictureBox pictureBoxFirmware;
    private System.Windows.Forms.Label labelWelcome2;
    private System.Windows.Forms.Label labelFirmwareUpdateServer;
    private System.Windows.Forms.Label labelDeviceServer;
    private System.Windows.Forms.PictureBox pictureBoxConnection;
    private System.Windows.Forms.GroupBox groupBoxUpgrade;
    private System.Windows.Forms.Button buttonRefresh;
    private System.Windows.Forms.Button buttonOtherDevice;
    private System.Windows.Forms.RadioButton radioButtonPrevious;
    private System.Windows.Forms.RadioButton radioButtonNew;
    private System.Windows.Forms.TextBox textBoxPrevious;
    private System.Windows.Forms.TextBox textDetails;
    private System.Windows.Forms.Button buttonCancelServer;
    private System.Windows.Forms.Label labelWelcome1;
    private System.Windows.Forms.Label labelWelcomeLink;
    private System.Windows.Forms.GroupBox groupBoxWelcome;
    private System.Windows.Forms.RadioButton radioOptionPLUS;
    private System.Windows.Forms.RadioButton radioOptionSTANDARD;
    private System.Windows.Forms.Button buttonSelectPort;
    private System.Windows.Forms.ProgressBar progressBarUpdating;
    private System.Windows.Forms.Button buttonOpenDocument;
    private System.Windows.Forms.Button buttonOpenNotes;
    private System.Windows.Forms.GroupBox groupBoxOfflineFile;
    private System.Windows.Forms.TextBox textBoxOfflineFilePath;
    private System.Windows.Forms.LinkLabel linkOfflineFile;
    private System.Windows.Forms.Label labelOfflineTitle;
    private System.Windows.Forms.Button buttonOfflineFile;
    private System.Windows.Forms.Label labelUpgradeInfo;
    private System.Windows.Forms.Panel panelUpgradeInfo;
    private System.Windows.Forms.PictureBox pictureBoxUpgradeProgress;
    private System.Windows.Forms.Panel panelUpgrading;
    private System.Windows.Forms.Label labelUpgradingStatus;
    private System.Windows.Forms.Label labelNoDevice;
    private System.Windows.Forms.GroupBox groupBoxManualBootloader;
    private System.Windows.Forms.RadioButton radioOptionGenerator;
    private System.Windows.Forms.RadioButton radioOptionAnalyzer;
    private System.Windows.Forms.PictureBox pictureBoxManual;
    private System.Windows.Forms.Label labelAvailable;
    private System.Windows.Forms.Label labelSAModel;
    private System.Windows.Forms.PictureBox pictureBoxLogo;
    private System.Windows.Forms.GroupBox groupBoxLicense;
    private System.Windows.Forms.TextBox textBoxValueLicense;
    private System.Windows.Forms.TextBox textBoxEmail;
    private System.Windows.Forms.Label labelEmail;
    private System.Windows.Forms.Label labelLicenseKey;
    private System.Windows.Forms.Label labelLicenseTitle;
    private System.Windows.Forms.ToolTip toolTipMessage;
    private System.Windows.Forms.Button buttonLicenseCheck;
    private System.Windows.Forms.Label labelLicenseMsg1;
    private System.Windows.Forms.Label labelDeviceCode;
    private System.Windows.Forms.TextBox textBoxDeviceCode;
    private System.Windows.Forms.Label labelLicenseFound;
    private System.Windows.Forms.Label labelOfflineStep2;

    #endregion

    #region Constructor

    /// <summary>
    /// Builds the form in one of two modes. Without a parent controller it creates its own
    /// controller, routes reporter and device data events into the log, and opens a trace section.
    /// With a parent it reuses that connection and its status data, starts at DEVICE_INFO, and
    /// reads the port and firmware from it. In both modes Activation is bound to the controller
    /// before the labels receive their resource texts.
    /// </summary>
    public UpgradeWizardForm(string strDevice, DeviceController TheParent = null, DataSet SoftwareStatus = null, int iBaudRate = DEFAULT_BAUDRATE)
    {
        m_Device = strDevice;

        InitializeComponent();

        // Fixes the form at 550x520. OnLoad repeats this after the designer layout and sizes every
        // page from the resulting client area.
        Size = new Size(550, 520);
        MaximumSize = Size;
        MinimumSize = Size;

        //detect if we are using a connected device, in that case RFE is not null
        m_bProceedCancel = (TheParent != null);
        // The caller's rate is kept even in standalone mode; ConnectSelectedPort later overwrites
        // it from the radio buttons.
        m_LastBaud = iBaudRate;

        if (!m_bProceedCancel)
        {
            m_Reporter.AddStatusHandler(new EventHandler(OnStatusUpdated));
            RFEGeneral = new DeviceController(true, false); //pure dummy class, only static content, no connection involved
            RFEGeneral.AddDataReceived(new EventHandler(OnStatusUpdated));
            // On the manual bootloader page in manual mode with Next still disabled, a busy change
            // clears m_bLicenseMode so the timer resumes scanning for the device port.
            RFEGeneral.AddBusyChanged(delegate (object o, EventArgs e)
            {
                if (m_LastStatus == WizardStep.MANUAL_BOOTLOADER && m_bManualModeOnly)
                {
                    if (buttonNext.Enabled == false)
                        //Allow to check status, this is enabled when the "Next" button is enabled
                        m_bLicenseMode = false;
                }
            });
            // Opens a trace section titled with the entry assembly name and the machine id;
            // FlushTraceLog later moves the buffered trace into the log.
            TraceLog.BeginSection(Assembly.GetEntryAssembly().GetName().Name + ResourceStrings.GetString(23338232) + GetDeviceId());
        }
        else
        {
            // Reuses the caller's connection and status data. SetStatus(DEVICE_INFO) makes the
            // GoNext call at the end of OnLoad run the device info branch instead of showing the
            // welcome page.
            RFEGeneral = TheParent;
            dStatus = SoftwareStatus;
            SetStatus(WizardStep.DEVICE_INFO);
            m_LastPort = RFEGeneral.GetPortName();
            // Firmware versions are kept without leading zeros throughout this form, so "00123"
            // becomes "123".
            m_strDeviceFirmware = RFEGeneral.GetFirmwareVersion().TrimStart('0');
            labelServiceStatus.Text = Resources2.GetStringResource17();
        }
        session = new SplashForm();
        // Activation reports flashing progress through OnActivationStatusChanged. It receives the
        // controller before it registers its device handlers.
        Activation.AddStatusChanged(new EventHandler(OnActivationStatusChanged));
        Activation.SetDevice(RFEGeneral);
        Activation.RegisterDeviceHandlers();
        labelWelcome1.Text = Resources2.GetStringResource16();
        labelWelcome2.Text = ResourceStrings.GetString(23338223);
        labelUpgradeInfo.Text = Resources2.GetStringResource18();
        textDetails.Text = ResourceStrings.GetString(23338153) + Environment.NewLine;
        // The baud label starts at the default rate; UpdateBaudRate rewrites it when the radio
        // selection changes.
        labelDeviceServer.Text = ResourceStrings.GetString(23338121) + DEFAULT_BAUDRATE.ToString();
        labelOfflineTitle.Text = Resources2.GetStringResource19();
        labelOfflineStep2.Text = Resources2.GetStringResource20();
        labelUpgradingStatus.Text = Resources2.GetStringResource22();
        labelNoDevice.Text = ResourceStrings.GetString(23338089);
    }

    #endregion

    #region properties

    /// <summary>
    /// Must be called before the form loads, because OnLoad reads m_Mode for the no-device hint and
    /// for the first GoNext. OFFLINE is pushed into DialogHelper globally. MANUAL also sets the
    /// manual-only flag used by connection and model detection.
    /// </summary>
    public void SetLaunchMode(LaunchMode opt)
    {
        m_Mode = opt;
        if (m_Mode == LaunchMode.OFFLINE)
            DialogHelper.SetOfflineMode(true);
        else if (m_Mode == LaunchMode.MANUAL)
            m_bManualModeOnly = true;
    }

    public DiagnosticReporter GetConfigStore()
    {
        return m_Reporter;
    }

    /// <summary>
    /// Replaces the report store that EnsureLoggedIn and OnFormClosing use for uploads.
    /// </summary>
    public void SetConfigStore(DiagnosticReporter objReporter)
    {
        m_Reporter = objReporter;
    }

    /// <summary>
    /// Fetches the machine id from DialogHelper on first use and caches it. An empty result is
    /// fetched again on the next call.
    /// </summary>
    public string GetDeviceId()
    {
        if (string.IsNullOrEmpty(m_strDeviceId))
            m_strDeviceId = DialogHelper.GetMachineId();
        return m_strDeviceId;
    }

    #endregion

    #region Wizard pages

    /// <summary>
    /// Every page change goes through here so the window title follows the step; UpdateTitle also
    /// logs the step title.
    /// </summary>
    private void SetStatus(WizardStep eStatus)
    {
        m_LastStatus = eStatus;
        UpdateTitle();
    }

    /// <summary>
    /// Lays out all pages at one size and position and places their controls relative to each
    /// other. It then runs a port scan for the no-device hint and calls GoNext to show the first
    /// page. An exception is logged instead of aborting the load.
    /// </summary>
    private void OnLoad(object sender, EventArgs e)
    {
        try
        {
            ReportLog(ResourceStrings.GetString(23338020) + m_Mode.ToString());
            Size = new Size(550, 520);
            MaximumSize = Size;
            MinimumSize = Size;
            // Must run before the layout below, which reads buttonNext.Height after this call has
            // set it to 56.
            ApplyButtonStyles();
            HideAllPages();

            // Every page gets this size, leaving room for the button row at the bottom. From here
            // on, HideAllPages and the Show methods change only visibility.
            groupBoxWelcome.Size = new Size(ClientSize.Width - 10, ClientSize.Height - 20 - buttonNext.Height);
            groupBoxRunning.Size = groupBoxWelcome.Size;
            groupBoxUpgrade.Size = groupBoxWelcome.Size;
            groupBoxUpgraded.Size = groupBoxWelcome.Size;
            groupBoxPage1.Size = groupBoxWelcome.Size;
            groupBoxOfflineFile.Size = groupBoxWelcome.Size;
            groupBoxManualBootloader.Size = groupBoxWelcome.Size;
            groupBoxLicense.Size = groupBoxWelcome.Size;
            groupBoxWelcome.Location = new Point(5, 0);
            groupBoxRunning.Location = groupBoxWelcome.Location;
            groupBoxUpgrade.Location = groupBoxWelcome.Location;
            groupBoxUpgraded.Location = groupBoxWelcome.Location;
            groupBoxPage1.Location = groupBoxWelcome.Location;
            groupBoxOfflineFile.Location = groupBoxWelcome.Location;
            groupBoxManualBootloader.Location = groupBoxWelcome.Location;
            groupBoxLicense.Location = groupBoxWelcome.Location;

            // Centres the button row in the gap below the pages, shifted down by 10. Example: page
            // bottom 420, form height 520 and button height 56 give 420 + 50 - 56 + 10 = 424.
            int iButtonsTop = groupBoxWelcome.Bottom + (Height - groupBoxWelcome.Bottom) / 2 - buttonNext.Height + 10;
            buttonNext.Location = new Point(groupBoxWelcome.Right - buttonNext.Width, iButtonsTop);
            buttonOtherDevice.Location = new Point(groupBoxWelcome.Left, iButtonsTop);
            buttonCancelServer.Location = new Point(CenterX(buttonCancelServer.Width), iButtonsTop);

            pictureBoxLogo.Location = new Point(5, 10);
            pictureBoxLogo.Size = new Size(groupBoxWelcome.ClientRectangle.Width - 10, 170);
            labelWelcome1.Location = new Point(CenterX(labelWelcome1.Width), pictureBoxLogo.Bottom + 5);
            labelWelcomeLink.Location = new Point(CenterX(labelWelcomeLink.Width), groupBoxWelcome.Height - 40);
            labelNoDevice.Location = new Point(CenterX(labelNoDevice.Width), labelWelcomeLink.Top - 40);
            // This scan only drives the no-device hint. The hint stays hidden in MANUAL mode,
            // where the device is expected to appear later.
            RFEGeneral.AutoDetectPort(true);
            labelNoDevice.Visible = (RFEGeneral.GetCandidatePorts() == null || RFEGeneral.GetCandidatePorts().Length < 1) && m_Mode != LaunchMode.MANUAL;
            LayoutConnectionPage();

            labelRunningInfo.Location = new Point(CenterX(labelRunningInfo.Width), 20);
            labelFirmwareServer.Location = new Point(CenterX(labelFirmwareServer.Width), labelRunningInfo.Bottom + 20);
            labelService.Location = new Point(20, labelFirmwareServer.Bottom + 30);
            labelServerVersion.Location = new Point(labelService.Left, labelService.Bottom + 10);
            labelFirmwareVersionCurrent.Location = new Point(labelService.Left, labelServerVersion.Bottom + 10);
            labelModel.Location = new Point(labelService.Left, labelFirmwareVersionCurrent.Bottom + 10);
            labelServiceRunning.Location = new Point(labelService.Left, labelModel.Bottom + 10);
            labelFirmwareVersionRunning.Location = new Point(labelService.Left, labelServiceRunning.Bottom + 10);

            panelUpgradeInfo.Dock = DockStyle.Fill;
            panelUpgrading.Dock = DockStyle.Fill;
            pictureBoxUpgradeProgress.Size = new Size(150, 243);
            // Centres the image vertically in the panel: a 243 high image in a 400 high panel
            // starts at 200 - 121 = 79.
            pictureBoxUpgradeProgress.Location = new Point(5, panelUpgradeInfo.Height / 2 - pictureBoxUpgradeProgress.Height / 2);
            labelUpgradeInfo.Location = new Point(pictureBoxUpgradeProgress.Right + 10, pictureBoxUpgradeProgress.Top);
            labelUpgradeInfo.MaximumSize = new Size(groupBoxWelcome.Width - pictureBoxUpgradeProgress.Width - 30, pictureBoxUpgradeProgress.Height);
            textDetails.Size = new Size(panelUpgrading.Width - 10, panelUpgrading.Height / 2 - 10);
            textDetails.Location = new Point(5, panelUpgrading.Height - textDetails.Height - 10);
            progressBarUpdating.Size = new Size(panelUpgrading.Width - 10, progressBarUpdating.Height);
            progressBarUpdating.Location = new Point(5, textDetails.Top - progressBarUpdating.Height - 10);
            labelUpgradedFWContent.Location = new Point(panelUpgrading.Width / 2 - labelUpgradedFWContent.Width / 2, progressBarUpdating.Top - labelUpgradedFWContent.Height - 10);
            // Setting minimum and maximum to the same size makes the status label fill the whole
            // space above the log text.
            labelUpgradingStatus.MaximumSize = new Size(groupBoxWelcome.Width - 10, labelUpgradedFWContent.Top - 10);
            labelUpgradingStatus.MinimumSize = labelUpgradingStatus.MaximumSize;
            labelUpgradingStatus.Location = new Point(panelUpgrading.Width / 2 - labelUpgradingStatus.Width / 2, 5);

            labelOfflineTitle.Location = new Point(CenterX(labelOfflineTitle.Width), 20);
            linkOfflineFile.Location = new Point(CenterX(linkOfflineFile.Width), labelOfflineTitle.Bottom + 10);
            labelOfflineStep2.Location = new Point(CenterX(labelOfflineStep2.Width), linkOfflineFile.Bottom + 20);
            textBoxOfflineFilePath.Size = new Size(groupBoxOfflineFile.Width - 20, textBoxOfflineFilePath.Height);
            textBoxOfflineFilePath.Location = new Point(10, labelOfflineStep2.Bottom + 20);
            buttonOfflineFile.Location = new Point(CenterX(buttonOfflineFile.Width), textBoxOfflineFilePath.Bottom + 20);

            labelAvailable.Location = new Point(CenterX(labelAvailable.Width), 10);
            radioOptionAnalyzer.Location = new Point(groupBoxWelcome.Width / 2 - radioOptionAnalyzer.Width - 5, labelAvailable.Bottom + 10);
            radioOptionGenerator.Location = new Point(groupBoxWelcome.Width / 2 + 5, radioOptionAnalyzer.Top);
            pictureBoxManual.Size = new Size(293, 200);
            StartPosition = FormStartPosition.CenterScreen;
            // Without a parent the step is UNKNOWN, so this shows the welcome page. With a parent
            // the step is DEVICE_INFO, and GoNext moves on from there.
            GoNext();
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
        }
    }

    /// <summary>
    /// The server check runs once the form is visible and only in standalone mode;
    /// CheckServerAccess also guards itself against a second run.
    /// </summary>
    private void OnFormUpgradeShown(object sender, EventArgs e)
    {
        if (!m_bProceedCancel)
            CheckServerAccess();
    }

    private void ShowWelcomePage()
    {
        try
        {
            SetStatus(WizardStep.WELCOME);
            HideAllPages();
            groupBoxWelcome.Visible = true;
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
        }
    }

    /// <summary>
    /// Rescans ports so UpdatePortLabel shows the first candidate. The non-silent call warns when
    /// none is found and disables Select and Next.
    /// </summary>
    private void ShowConnectionPage()
    {
        HideAllPages();
        SetStatus(WizardStep.DEVICE_CONNECTION);
        RFEGeneral.AutoDetectPort(true);
        groupBoxUpgrade.Visible = true;
        UpdatePortLabel(false);
    }

    /// <summary>
    /// Shows the manual bootloader page with Next disabled. The started timer polls for the device
    /// and enables Next once its port appears. The instruction label and image follow m_LastBaud.
    /// </summary>
    private void ShowManualBootloaderPage()
    {
        HideAllPages();
        SetStatus(WizardStep.MANUAL_BOOTLOADER);
        buttonNext.Enabled = false;
        buttonNext.Visible = true;
        if (m_LastBaud == DEFAULT_BAUDRATE)
            labelSAModel.Text = Resources2.GetStringResource11();
        else
            labelSAModel.Text = Resources2.GetStringResource12();
        labelSAModel.Location = new Point(CenterX(labelSAModel.Width), radioOptionGenerator.Bottom + 10);
        pictureBoxManual.Location = new Point(CenterX(pictureBoxManual.Width), labelSAModel.Bottom + 10);
        UpdateManualModelImages();
        RFEGeneral.SetCalibrated(true);
        StartTimer();
        groupBoxManualBootloader.Visible = true;
    }

    /// <summary>
    /// Hides every top-level GroupBox or Panel, but buttons stay visible. Panels nested inside
    /// groupBoxUpgraded are not top-level, which is why StartUpgrade hides them itself.
    /// </summary>
    private void HideAllPages()
    {
        foreach (Control objControl in Controls)
        {
            if (objControl is GroupBox || objControl is Panel)
                objControl.Visible = false;
        }
    }

    /// <summary>
    /// Resets the launch mode to STANDARD, then checks the Activation version. On a mismatch it
    /// offers manual mode and returns without showing this page, whatever the answer. Otherwise it
    /// runs the one-time firmware server check and may turn Next into the license button. It then
    /// resets the device and shows its details.
    /// </summary>
    private void ShowDeviceInfoPage()
    {
        try
        {
            m_Mode = LaunchMode.STANDARD;
            if (!Activation.CheckVersion())
            {
                if (ShowMessage(Resources2.GetStringResource21(), this, DialogHelper.DialogFlags.Question, ResourceStrings.GetString(23338015), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2))
                {
                    m_bManualModeOnly = true;
                    ReportLog(ResourceStrings.GetString(23338495));
                    ShowManualBootloaderPage();
                    m_strDeviceFirmware = RFEGeneral.GetFirmwareVersion().TrimStart('0');
                }
                return;
            }
            HideAllPages();
            SetStatus(WizardStep.DEVICE_INFO);
            CheckFirmwareServer();
            labelRunningInfo.Location = new Point(CenterX(labelRunningInfo.Width), 20);
            labelFirmwareServer.Location = new Point(CenterX(labelFirmwareServer.Width), labelRunningInfo.Bottom + 10);
            labelServiceStatus.Location = new Point(CenterX(labelServiceStatus.Width), labelFirmwareVersionRunning.Bottom + 20);
            // The Tag holds a marker resource string. GoNext, ConfirmClose and ShowUpgradeResults
            // compare against the same string to treat Next as the license step.
            if (!DialogHelper.HasFirmwarePackage() && !DialogHelper.IsOfflineMode() && IsLicenseUpgradeAvailable())
            {
                buttonNext.Tag = ResourceStrings.GetString(23338442);
                buttonNext.Visible = true;
                buttonNext.Image = Resources2.GetBitmapResource14();
            }
            // Sends a reset and drains one batch of received data before the page becomes visible.
            RFEGeneral.SendReset();
            string strReceived = string.Empty;
            RFEGeneral.ProcessReceivedData(true, out strReceived);
            groupBoxRunning.Visible = true;
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
        }
    }

    /// <summary>
    /// With bSubmit false, it lays out and shows the license form and moves to
    /// DEVICE_LICENSE_PROGRESS so the next Next click submits. With bSubmit true, it validates the
    /// e-mail and key, then activates a 24 character key or requests one for an 18 character key.
    /// The cursor is reset in finally on every path.
    /// </summary>
    private void ShowLicensePage(bool bSubmit)
    {
        try
        {
            // The timer is stopped so background device polling does not run during license
            // traffic.
            StopTimer();
            buttonNext.Image = Resources2.GetBitmapResource20();
            if (!bSubmit)
            {
                HideAllPages();
                labelLicenseTitle.Text = Resources2.GetStringResource3();
                labelLicenseMsg1.Text = Resources2.GetStringResource4();
                textBoxDeviceCode.Text = HashUtility.GetDeviceCode();
                labelLicenseTitle.Location = new Point(5, 20);
                buttonLicenseCheck.Location = new Point(CenterX(buttonLicenseCheck.Width), labelLicenseTitle.Bottom + 10);
                buttonLicenseCheck.Visible = true;
                labelLicenseMsg1.Top = buttonLicenseCheck.Bottom + 30;
                labelLicenseMsg1.Left = labelLicenseTitle.Left;
                textBoxDeviceCode.Top = labelLicenseMsg1.Bottom + 20;
                // Centres each label vertically on its text box: a 26 high box and an 18 high
                // label give an offset of 4.
                labelDeviceCode.Top = textBoxDeviceCode.Top + (textBoxDeviceCode.Height - labelDeviceCode.Height) / 2;
                textBoxEmail.Top = textBoxDeviceCode.Bottom + 10;
                // A typed address is kept; only an empty box is filled from the reporter key.
                if (string.IsNullOrEmpty(textBoxEmail.Text))
                    textBoxEmail.Text = m_Reporter.GetKey();
                labelEmail.Top = textBoxEmail.Top + (textBoxEmail.Height - labelEmail.Height) / 2;
                textBoxValueLicense.Top = textBoxEmail.Bottom + 10;
                labelLicenseKey.Top = textBoxValueLicense.Top + (textBoxValueLicense.Height - labelLicenseKey.Height) / 2;
                // The text boxes start 5 past the wider of the two labels and stretch to 10 short
                // of the page edge.
                int iLeft = Math.Max(labelEmail.Right, labelLicenseKey.Right) + 5;
                int iWidth = groupBoxLicense.Width - iLeft - 10;
                textBoxValueLicense.Left = iLeft;
                textBoxEmail.Left = iLeft;
                textBoxDeviceCode.Left = iLeft;
                textBoxValueLicense.Width = iWidth;
                textBoxEmail.Width = textBoxValueLicense.Width;
                textBoxDeviceCode.Width = textBoxValueLicense.Width;
                labelLicenseFound.Top = labelLicenseKey.Bottom + 20;
                UpdateLicenseOptions();
                groupBoxLicense.Visible = true;
                buttonNext.Enabled = false;
                // The key box's TextChanged handler re-enables Next once the trimmed key has 18 or
                // 24 characters.
                SetStatus(WizardStep.DEVICE_LICENSE_PROGRESS);
            }
            else
            {
                string strKey = textBoxValueLicense.Text.ToUpper().Trim();
                // Removes every occurrence of a separator resource string from the key. The length
                // pairs below require that removal to shorten the key by exactly 4 (24 to 20) or
                // by 2 (18 to 16).
                string strKeyClean = strKey.Replace(ResourceStrings.GetString(23338428), string.Empty);
                bool bRequest = false;
                bool bActivate = false;
                // The e-mail is checked first, so a bad address blocks both activation and
                // request.
                if (string.IsNullOrEmpty(textBoxEmail.Text) || !CrashReporter.IsValidEmail(textBoxEmail.Text, false))
                {
                    ReportLog(ResourceStrings.GetString(23338404) + textBoxEmail.Text);
                    ShowMessage(ResourceStrings.GetString(23338392), this, DialogHelper.DialogFlags.Warning, ResourceStrings.GetString(23338323), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
                }
                else if (strKey.Length == 24 && strKeyClean.Length == 20)
                    bActivate = true;
                else if (strKey.Length == 18 && strKeyClean.Length == 16)
                    bRequest = true;
                else
                    ShowMessage(ResourceStrings.GetString(23338319), this, DialogHelper.DialogFlags.Warning, ResourceStrings.GetString(23338250), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);

                if (bActivate)
                {
                    buttonNext.Enabled = false;
                    textBoxValueLicense.Enabled = false;
                    textBoxEmail.Enabled = false;
                    // On success Next is hidden, so the page cannot be submitted again. On failure
                    // the key is cleared and both boxes are re-enabled for another try.
                    if (ActivateLicense())
                    {
                        buttonNext.Visible = false;
                        labelLicenseFound.Visible = false;
                    }
                    else
                    {
                        textBoxValueLicense.Enabled = true;
                        textBoxValueLicense.Text = string.Empty;
                        textBoxEmail.Enabled = true;
                    }
                    session.HideSplash();
                    FlushReporterLog();
                }
                else if (bRequest)
                {
                    // A successful request rewrites the page for the activation step: the key
                    // replaces a placeholder in the title, the key box is cleared and focused, and
                    // the e-mail is frozen. The step stays DEVICE_LICENSE_PROGRESS, so entering
                    // the received 24 character key and pressing Next reaches ActivateLicense.
                    if (RequestLicense())
                    {
                        labelLicenseTitle.Text = Resources2.GetStringResource1().Replace(ResourceStrings.GetString(23337703), strKey);
                        labelLicenseMsg1.Text = Resources2.GetStringResource2();
                        labelLicenseKey.Text = labelLicenseKey.Text.Replace(ResourceStrings.GetString(23337708), string.Empty);
                        textBoxValueLicense.Text = string.Empty;
                        textBoxEmail.Enabled = false;
                        labelEmail.Enabled = false;
                        buttonLicenseCheck.Visible = false;
                        textBoxValueLicense.Focus();
                    }
                    FlushReporterLog();
                }
            }
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
            FlushReporterLog();
        }
        finally
        {
            Cursor.Current = Cursors.Default;
        }
    }

    /// <summary>
    /// Hides only the two pages that can precede this one instead of calling HideAllPages, then
    /// fills the release notes page from the status data.
    /// </summary>
    private void ShowUpgradeInfoPage()
    {
        groupBoxRunning.Visible = false;
        groupBoxManualBootloader.Visible = false;
        SetStatus(WizardStep.UPGRADE_INFO);
        LoadUpgradeInfo();
        groupBoxPage1.Visible = true;
    }

    /// <summary>
    /// Switches to the upgrade view and picks the device image by model and baud rate. If
    /// Activation already has a package loaded, it disables auto refresh, drains pending data,
    /// sends the start command unless in manual mode, and starts the timer. The finally block shows
    /// the info panel and the group box even when an exception was logged.
    /// </summary>
    private void StartUpgrade()
    {
        try
        {
            HideAllPages();
            buttonOfflineFile.Visible = false;
            panelUpgradeInfo.Visible = false;
            panelUpgrading.Visible = false;
            SetStatus(WizardStep.UPGRADE_PROGRESS);
            Cursor.Current = Cursors.WaitCursor;
            DetectDeviceModel();
            // Each model has two images, chosen by whether the connection uses the default rate.
            // An unknown model is logged and gets the same image as SA_STANDARD at the default
            // rate.
            switch (m_DeviceModel)
            {
                case ProductModel.SA_STANDARD:
                case ProductModel.SA_AUDIOPRO:
                    if (m_LastBaud == DEFAULT_BAUDRATE)
                        pictureBoxUpgradeProgress.Image = Resources2.GetBitmapResource40();
                    else
                        pictureBoxUpgradeProgress.Image = Resources2.GetBitmapResource39();
                    break;
                case ProductModel.SA_PLUS:
                    if (m_LastBaud == DEFAULT_BAUDRATE)
                        pictureBoxUpgradeProgress.Image = Resources2.GetBitmapResource34();
                    else
                        pictureBoxUpgradeProgress.Image = Resources2.GetBitmapResource33();
                    break;
                case ProductModel.GENERATOR:
                    if (m_LastBaud == DEFAULT_BAUDRATE)
                        pictureBoxUpgradeProgress.Image = Resources2.GetBitmapResource26();
                    else
                        pictureBoxUpgradeProgress.Image = Resources2.GetBitmapResource25();
                    break;
                default:
                    ReportLog(ResourceStrings.GetString(23337690));
                    pictureBoxUpgradeProgress.Image = Resources2.GetBitmapResource40();
                    break;
            }
            // In manual mode the progress panel is armed even when no package is loaded yet.
            if (m_bManualModeOnly)
                m_bShowProgress = true;
            // Locks the info label to its maximum size so its text wraps within the area beside
            // the image.
            labelUpgradeInfo.MinimumSize = labelUpgradeInfo.MaximumSize;
            buttonNext.Enabled = false;
            if (Activation.IsLoaded())
            {
                RFEGeneral.SetAutoRefresh(false);
                string strReceived = string.Empty;
                RFEGeneral.ProcessReceivedData(true, out strReceived);
                if (!m_bManualModeOnly)
                    RFEGeneral.SendRaw(ResourceStrings.GetString(23367801));
                ReportLog(ResourceStrings.GetString(23337658));
                StartTimer();
                // This warning is appended to the close prompt until the timer sees a locked
                // result; with a parent session an extra sentence is added.
                m_strCloseWarning = Environment.NewLine + Resources2.GetStringResource5();
                if (m_bProceedCancel)
                    m_strCloseWarning += ResourceStrings.GetString(23337616);
                m_bShowProgress = true;
            }
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
        }
        finally
        {
            panelUpgradeInfo.Visible = true;
            groupBoxUpgraded.Visible = true;
            Cursor.Current = Cursors.Default;
        }
    }

    /// <summary>
    /// Restores auto refresh and reopens the port if needed. It then polls up to 50 times, 100 ms
    /// apart, for the device to identify itself, and shows the device page again with a locked or
    /// failed result. Next becomes the license button when a license upgrade is available;
    /// otherwise it is hidden, so closing does not prompt.
    /// </summary>
    private void ShowUpgradeResults()
    {
        try
        {
            Cursor.Current = Cursors.WaitCursor;
            RFEGeneral.SetAutoRefresh(true);
            if (!RFEGeneral.IsDeviceOnline())
            {
                ReportLog(ResourceStrings.GetString(23337588) + m_LastPort + ResourceStrings.GetString(23337580) + m_LastBaud.ToString());
                RFEGeneral.OpenPort(m_LastPort, m_LastBaud, DeviceController.IsWindowsOs(), DeviceController.IsWindowsOs() && !DeviceController.IsSupportedPlatform());
            }
            RFEGeneral.SendFlag(false);
            int iRetries = 0;
            string strReceived = string.Empty;
            // Runs at least once and only once in manual mode. Ending at 50 retries means no model
            // appeared within about 5 seconds.
            do
            {
                RFEGeneral.ProcessReceivedData(true, out strReceived);
                iRetries++;
                Thread.Sleep(100);
            } while (RFEGeneral.GetCurrentModel() == DeviceController.DeviceModel.MODEL_NONE && iRetries < 50 && !m_bManualModeOnly);
            Cursor.Current = Cursors.Default;
            if (iRetries >= 50 || !RFEGeneral.IsDeviceOnline())
            {
                string strError = ResourceStrings.GetString(23337561) + m_LastPort + Environment.NewLine;
                ReportLog(ResourceStrings.GetString(23337533) + strError);
                ShowMessage(strError, this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23337519), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
            }
            groupBoxUpgraded.Visible = false;
            UpdateDeviceInfo(true);
            // A locked Activation result marks success. Otherwise the heading turns red and a
            // failure text is appended.
            if (Activation.IsLocked())
            {
                labelRunningInfo.Text += ResourceStrings.GetString(23337497);
            }
            else
            {
                labelRunningInfo.ForeColor = Color.Red;
                labelRunningInfo.Text += ResourceStrings.GetString(23337980);
            }
            // When the pre-upgrade firmware is known, the label shows old and new versions.
            // Otherwise it shows only the version the device reports now.
            if (!string.IsNullOrEmpty(m_strDeviceFirmware))
                labelService.Text = Activation.IsLocked() ? ResourceStrings.GetString(23337905) + m_strDeviceFirmware.TrimStart('0') + ResourceStrings.GetString(23337884) + Activation.GetProductVersion().TrimStart('0') : ResourceStrings.GetString(23337940);
            else
                labelService.Text = Activation.IsLocked() ? ResourceStrings.GetString(23337857) + RFEGeneral.GetFirmwareVersion().TrimStart('0') : ResourceStrings.GetString(23337940);
            ReportLog(labelService.Text);
            labelRunningInfo.Location = new Point(CenterX(labelRunningInfo.Width), 20);
            labelServerVersion.Text = ResourceStrings.GetString(23337838) + Activation.GetProductIdentifier();
            labelServiceStatus.Visible = false;
            buttonOtherDevice.Visible = true;
            buttonOpenDocument.Location = new Point(CenterX(buttonOpenDocument.Width), labelFirmwareVersionRunning.Bottom + 20);
            if (IsLicenseUpgradeAvailable())
            {
                buttonNext.Tag = ResourceStrings.GetString(23338442);
                buttonNext.Visible = true;
                buttonNext.Image = Resources2.GetBitmapResource14();
            }
            else
            {
                buttonNext.Visible = false;
            }
            SetStatus(WizardStep.UPGRADE_RESULTS);
            buttonOpenDocument.Visible = true;
            groupBoxRunning.Visible = true;
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
        }
        finally
        {
            Cursor.Current = Cursors.Default;
        }
    }

    /// <summary>
    /// Next stays disabled until a file is chosen in buttonOfflineFile_Click.
    /// </summary>
    private void ShowOfflinePage()
    {
        HideAllPages();
        ReportLog(ResourceStrings.GetString(23337793));
        SetStatus(WizardStep.UPGRADE_OFFLINE);
        buttonNext.Enabled = false;
        buttonOfflineFile.Visible = true;
        groupBoxOfflineFile.Visible = true;
    }

    private void OnButton1(object sender, EventArgs e)
    {
        GoNext();
    }

    /// <summary>
    /// State machine behind the Next button: each case acts on the page currently shown and moves
    /// to the following one. The default branch covers UNKNOWN and shows the welcome page.
    /// Exceptions are logged, so a failed step leaves the current page in place.
    /// </summary>
    private void GoNext()
    {
        try
        {
            switch (m_LastStatus)
            {
                case WizardStep.WELCOME:
                    if (m_Mode == LaunchMode.MANUAL)
                    {
                        m_bLicenseMode = false;
                        ShowManualBootloaderPage();
                    }
                    else
                    {
                        RFEGeneral.AutoDetectPort(true);
                        // Only a single detected port is opened automatically, at the default
                        // rate. Zero or several candidates, or a failed open, lead to the
                        // connection page so the user can choose. OpenDevicePort shows no error
                        // dialog at this step.
                        if (RFEGeneral.GetCandidatePorts() != null && RFEGeneral.GetCandidatePorts().Length == 1)
                        {
                            m_LastPort = RFEGeneral.GetCandidatePorts()[0];
                            if (OpenDevicePort(RFEGeneral.GetCandidatePorts()[0], DEFAULT_BAUDRATE))
                            {
                                if (m_Mode == LaunchMode.OFFLINE)
                                    ShowOfflinePage();
                                else if (m_Mode == LaunchMode.LICENSE && IsLicenseUpgradeAvailable())
                                {
                                    // License mode still runs the server check. When license
                                    // upgrades are turned off, it clears the check flag so the
                                    // device info page runs the check again.
                                    CheckFirmwareServer();
                                    if (DialogHelper.IsLicenseUpgradeEnabled())
                                        ShowLicensePage(false);
                                    else
                                    {
                                        m_bFirmwareChecked = false;
                                        ShowDeviceInfoPage();
                                    }
                                }
                                else
                                    ShowDeviceInfoPage();
                            }
                            else
                                ShowConnectionPage();
                        }
                        else
                            ShowConnectionPage();
                    }
                    break;
                case WizardStep.DEVICE_CONNECTION:
                    // A failed open may have switched on manual mode if the user accepted it in
                    // OpenDevicePort; in that case the manual bootloader page follows.
                    if (ConnectSelectedPort())
                        ShowDeviceInfoPage();
                    else if (m_bManualModeOnly)
                        ShowManualBootloaderPage();
                    break;
                case WizardStep.DEVICE_INFO:
                    if (buttonNext.Tag != null && buttonNext.Tag.ToString() == ResourceStrings.GetString(23338442))
                        ShowLicensePage(false);
                    else if (DialogHelper.IsOfflineMode())
                        ShowOfflinePage();
                    else
                        ShowUpgradeInfoPage();
                    break;
                case WizardStep.UPGRADE_INFO:
                    // Asks for confirmation, showing the current and latest versions; Cancel
                    // leaves the page as it is. Clearing the home button tag stops that button
                    // acting as Back during the upgrade.
                    string strMessage = ResourceStrings.GetString(23337767) + Environment.NewLine + ResourceStrings.GetString(23337207) + m_strDeviceFirmware + ResourceStrings.GetString(23337194) + m_LatestFirmware;
                    if (ShowMessage(strMessage, this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23337159), MessageBoxButtons.OKCancel, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2))
                    {
                        buttonOtherDevice.Image = Resources2.GetBitmapResource6();
                        buttonOtherDevice.Tag = null;
                        StartUpgrade();
                    }
                    break;
                case WizardStep.UPGRADE_PROGRESS:
                    ShowUpgradeResults();
                    break;
                case WizardStep.UPGRADE_RESULTS:
                    if (buttonNext.Tag != null && buttonNext.Tag.ToString() == ResourceStrings.GetString(23338442))
                        ShowLicensePage(false);
                    else
                        Close();
                    break;
                case WizardStep.UPGRADE_OFFLINE:
                    // The offline file must still exist. Manual mode starts flashing directly;
                    // otherwise the device info page loads the file through CheckFirmwareServer.
                    if (File.Exists(FirmwarePath))
                    {
                        if (m_bManualModeOnly)
                            StartUpgrade();
                        else
                            ShowDeviceInfoPage();
                    }
                    else
                    {
                        string strError = ResourceStrings.GetString(23337144) + Environment.NewLine + FirmwarePath;
                        ShowMessage(strError, this, DialogHelper.DialogFlags.Warning, ResourceStrings.GetString(23337070), MessageBoxButtons.OK, MessageBoxIcon.Error, false, MessageBoxDefaultButton.Button2);
                        ReportLog(ResourceStrings.GetString(23337533) + strError + FirmwarePath);
                    }
                    break;
                case WizardStep.MANUAL_BOOTLOADER:
                    // Connects to the newly appeared bootloader port. In offline mode the wizard
                    // then asks for the file before flashing.
                    if (ConnectManualDevice())
                    {
                        if (DialogHelper.IsOfflineMode())
                            ShowOfflinePage();
                        else
                            StartUpgrade();
                    }
                    break;
                case WizardStep.DEVICE_LICENSE:
                    // Requires a connected, wireless-capable device; otherwise it shows a message
                    // and closes.
                    if (RFEGeneral == null || !RFEGeneral.IsDeviceOnline())
                    {
                        MessageBox.Show(this, ResourceStrings.GetString(23337048), ResourceStrings.GetString(23336975));
                        buttonNext.Visible = false;
                        Close();
                    }
                    else if (!RFEGeneral.IsWirelessModel())
                    {
                        MessageBox.Show(this, ResourceStrings.GetString(23337454), ResourceStrings.GetString(23336975));
                        buttonNext.Visible = false;
                        Close();
                    }
                    else
                        ShowLicensePage(false);
                    break;
                case WizardStep.DEVICE_LICENSE_PROGRESS:
                    // The second Next click on the license page submits the entered key.
                    ShowLicensePage(true);
                    break;
                default:
                    ShowWelcomePage();
                    break;
            }
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
        }
    }

    /// <summary>
    /// Gives the action buttons and image radio buttons one 122x56 size and replaces their text
    /// with images. OnLoad depends on this size for its layout.
    /// </summary>
    private void ApplyButtonStyles()
    {
        buttonNext.Size = new Size(122, 56);
        buttonOtherDevice.Size = buttonNext.Size;
        buttonRefresh.Size = buttonNext.Size;
        buttonCancelServer.Size = buttonNext.Size;
        buttonSelectPort.Size = buttonNext.Size;
        buttonLicenseCheck.Size = buttonNext.Size;
        radioOptionSTANDARD.Size = buttonNext.Size;
        radioOptionPLUS.Size = buttonNext.Size;
        radioButtonNew.Size = buttonNext.Size;
        radioButtonPrevious.Size = buttonNext.Size;
        buttonOpenNotes.Size = buttonNext.Size;
        buttonOpenDocument.Size = buttonNext.Size;
        buttonOfflineFile.Size = buttonNext.Size;
        radioOptionAnalyzer.Size = buttonNext.Size;
        radioOptionGenerator.Size = buttonNext.Size;

        ApplyFlatStyle(buttonCancelServer, Resources2.GetBitmapResource10());
        ApplyFlatStyle(buttonOtherDevice, Resources2.GetBitmapResource6());
        ApplyFlatStyle(buttonNext, Resources2.GetBitmapResource20());
        ApplyFlatStyle(buttonRefresh, Resources2.GetBitmapResource23());
        ApplyFlatStyle(buttonSelectPort, Resources2.GetBitmapResource24());
        ApplyFlatStyle(radioOptionSTANDARD, Resources2.GetBitmapResource11());
        ApplyFlatStyle(radioOptionPLUS, Resources2.GetBitmapResource17());
        ApplyFlatStyle(radioButtonNew, Resources2.GetBitmapResource18());
        ApplyFlatStyle(radioButtonPrevious, Resources2.GetBitmapResource5());
        ApplyFlatStyle(buttonOpenDocument, Resources2.GetBitmapResource22());
        ApplyFlatStyle(buttonOpenNotes, Resources2.GetBitmapResource22());
        ApplyFlatStyle(buttonOfflineFile, Resources2.GetBitmapResource15());
        ApplyFlatStyle(buttonLicenseCheck, Resources2.GetBitmapResource21());
        ApplyFlatStyle(radioOptionAnalyzer, Resources2.GetBitmapResource1());
        ApplyFlatStyle(radioOptionGenerator, Resources2.GetBitmapResource9());
    }

    /// <summary>
    /// Applies a flat, borderless, image-only style. For radio buttons the checked background uses
    /// the normal control color, so only the swapped image shows the checked state.
    /// </summary>
    private void ApplyFlatStyle(ButtonBase objButton, Image objImage)
    {
        objButton.Image = objImage;
        objButton.FlatStyle = FlatStyle.Flat;
        objButton.FlatAppearance.BorderSize = 0;
        objButton.Text = string.Empty;
        if (objButton is RadioButton)
            objButton.FlatAppearance.CheckedBackColor = SystemColors.Control;
    }

    /// <summary>
    /// Returns true when closing should be cancelled, meaning the prompt was shown and ShowMessage
    /// returned false. There is no prompt while Next is hidden, nor on the welcome, connection and
    /// upgrade progress steps. The message depends on the step and on whether a parent session
    /// exists, and m_strCloseWarning is always appended.
    /// </summary>
    private bool ConfirmClose()
    {
        bool bAsk = buttonNext.Visible;
        string strMessage = string.Empty;
        if (m_LastStatus == WizardStep.WELCOME || m_LastStatus == WizardStep.DEVICE_CONNECTION || m_LastStatus == WizardStep.UPGRADE_PROGRESS)
        {
            bAsk = false;
        }
        else if (m_LastStatus == WizardStep.DEVICE_INFO)
        {
            if (buttonNext.Tag != null && buttonNext.Tag.ToString() == ResourceStrings.GetString(23338442))
                strMessage = Resources2.GetStringResource7();
            else
                strMessage = m_bProceedCancel ? Resources2.GetStringResource6() : Resources2.GetStringResource8();
        }
        else if (m_LastStatus == WizardStep.DEVICE_LICENSE || m_LastStatus == WizardStep.DEVICE_LICENSE_PROGRESS || m_LastStatus == WizardStep.UPGRADE_RESULTS)
        {
            strMessage = Resources2.GetStringResource7();
        }
        else
        {
            strMessage = m_bProceedCancel ? Resources2.GetStringResource6() : Resources2.GetStringResource8();
        }
        return bAsk && !ShowMessage(strMessage + Environment.NewLine + m_strCloseWarning, this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23337265), MessageBoxButtons.YesNo, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
    }

    private void OnWelcomeLinkClick(object sender, EventArgs e)
    {
        DialogHelper.OpenWebsite(this);
    }

    /// <summary>
    /// Builds the help topic from a base string plus a step suffix. The offline and manual steps
    /// replace the whole topic instead of adding a suffix. Unknown steps fall back to the welcome
    /// suffix and are logged.
    /// </summary>
    private void OnHelp(object sender, EventArgs e)
    {
        string strTopic = ResourceStrings.GetString(23337238);
        switch (m_LastStatus)
        {
            case WizardStep.WELCOME:
                strTopic += ResourceStrings.GetString(23336676);
                break;
            case WizardStep.DEVICE_CONNECTION:
                strTopic += ResourceStrings.GetString(23336662);
                break;
            case WizardStep.DEVICE_INFO:
                strTopic += ResourceStrings.GetString(23336655);
                break;
            case WizardStep.UPGRADE_INFO:
                strTopic += ResourceStrings.GetString(23336615);
                break;
            case WizardStep.UPGRADE_PROGRESS:
            case WizardStep.UPGRADE_RESULTS:
                strTopic += ResourceStrings.GetString(23336606);
                break;
            case WizardStep.UPGRADE_OFFLINE:
                strTopic = ResourceStrings.GetString(23336584);
                break;
            case WizardStep.MANUAL_BOOTLOADER:
                strTopic = ResourceStrings.GetString(23336514);
                break;
            case WizardStep.DEVICE_LICENSE:
            case WizardStep.DEVICE_LICENSE_PROGRESS:
                strTopic += ResourceStrings.GetString(23336477);
                break;
            default:
                strTopic += ResourceStrings.GetString(23336676);
                ReportLog(ResourceStrings.GetString(23336945) + m_LastStatus.ToString());
                break;
        }
        DialogHelper.OpenHelp(strTopic, this, ResourceStrings.GetString(23337265), true);
    }

    /// <summary>
    /// The tag marker set by LoadUpgradeInfo turns this button into Back, from the upgrade info
    /// page to the device info page. In every other state it closes the form.
    /// </summary>
    private void OnHome(object sender, EventArgs e)
    {
        try
        {
            if (buttonOtherDevice.Tag != null && buttonOtherDevice.Tag.ToString() == ResourceStrings.GetString(23336914))
            {
                SetStatus(WizardStep.DEVICE_INFO);
                groupBoxPage1.Visible = false;
                buttonOtherDevice.Image = Resources2.GetBitmapResource6();
                buttonOtherDevice.Tag = null;
                UpdateDeviceInfo(false);
                labelServiceStatus.Location = new Point(CenterX(labelServiceStatus.Width), labelFirmwareVersionRunning.Bottom + 20);
                groupBoxRunning.Visible = true;
            }
            else
            {
                Close();
            }
        }
        catch (Exception obEx)
        {
            ReportLog(obEx.ToString());
        }
    }

    /// <summary>
    /// Maps the step to a title resource and logs it; UNKNOWN yields an empty title plus a log
    /// entry.
    /// </summary>
    private string GetStepTitle()
    {
        string strTitle = string.Empty;
        switch (m_LastStatus)
        {
            case WizardStep.WELCOME:
                strTitle = ResourceStrings.GetString(23336676);
                break;
            case WizardStep.DEVICE_CONNECTION:
                strTitle = ResourceStrings.GetString(23336903);
                break;
            case WizardStep.DEVICE_INFO:
                strTitle = ResourceStrings.GetString(23336895);
                break;
            case WizardStep.UPGRADE_INFO:
                strTitle = ResourceStrings.GetString(23336877);
                break;
            case WizardStep.UPGRADE_PROGRESS:
                strTitle = ResourceStrings.GetString(23336858);
                break;
            case WizardStep.UPGRADE_RESULTS:
                strTitle = ResourceStrings.GetString(23336819);
                break;
            case WizardStep.UPGRADE_OFFLINE:
                strTitle = ResourceStrings.GetString(23337070);
                break;
            case WizardStep.MANUAL_BOOTLOADER:
                strTitle = ResourceStrings.GetString(23336813);
                break;
            case WizardStep.DEVICE_LICENSE:
            case WizardStep.DEVICE_LICENSE_PROGRESS:
                strTitle = ResourceStrings.GetString(23336795);
                break;
            default:
                ReportLog(ResourceStrings.GetString(23336945) + m_LastStatus.ToString());
                break;
        }
        ReportLog(ResourceStrings.GetString(23336765) + strTitle);
        return strTitle;
    }

    /// <summary>
    /// With a parent the title is a prefix plus the step title. Standalone, it also contains the
    /// machine id.
    /// </summary>
    private void UpdateTitle()
    {
        Text = m_bProceedCancel ? ResourceStrings.GetString(23336177) + GetStepTitle() : ResourceStrings.GetString(23336744) + GetDeviceId() + ResourceStrings.GetString(23336715) + GetStepTitle();
    }

    /// <summary>
    /// Works only while the device is online; otherwise m_DeviceModel keeps its last value.
    /// Normally the device itself decides: a non-generator device is SA_AUDIOPRO with an RF module
    /// installed, SA_PLUS if wireless, else SA_STANDARD. In manual mode the Activation status flags
    /// decide, then the radio choice, and this path also arms the progress panel.
    /// </summary>
    private void DetectDeviceModel()
    {
        if (!RFEGeneral.IsDeviceOnline())
            return;

        if (!m_bManualModeOnly)
        {
            if (RFEGeneral.IsNotRfGenerator(false))
            {
                if (RFEGeneral.IsRfModuleInstalled())
                    m_DeviceModel = ProductModel.SA_AUDIOPRO;
                else if (RFEGeneral.IsWirelessModel())
                    m_DeviceModel = ProductModel.SA_PLUS;
                else
                    m_DeviceModel = ProductModel.SA_STANDARD;
            }
            else
                m_DeviceModel = ProductModel.GENERATOR;
            return;
        }

        if (Activation.IsZeroStatus() || Activation.IsEightStatus())
            m_DeviceModel = ProductModel.SA_PLUS;
        else if (Activation.IsTwoStatus())
            m_DeviceModel = ProductModel.SA_AUDIOPRO;
        else if (m_bStandardUpgrade)
            m_DeviceModel = ProductModel.SA_STANDARD;
        else
            m_DeviceModel = ProductModel.GENERATOR;
        m_bShowProgress = true;
    }

    /// <summary>
    /// One-shot check that the server, or the offline file, has a package for this device. In
    /// manual mode the version comes from a resource string, because the device is not queried.
    /// Online, the server is asked only while the status data set has no tables. On failure Next is
    /// hidden; in modes other than LICENSE, a found package is loaded into Activation.
    /// </summary>
    private void CheckFirmwareServer()
    {
        if (m_bFirmwareChecked)
            return;

        m_bFirmwareChecked = true;
        bool bOk = true;
        try
        {
            Cursor.Current = Cursors.WaitCursor;
            string strFirmware = ResourceStrings.GetString(23336147);
            if (!m_bManualModeOnly)
            {
                UpdateDeviceInfo(false);
                strFirmware = RFEGeneral.GetFirmwareVersion();
            }
            labelServiceStatus.Text = Resources2.GetStringResource17();
            labelServiceStatus.ForeColor = Color.Blue;
            // An offline file takes the place of the server query: its load result decides bOk. A
            // successful load also rechecks whether the software is blocked or outdated.
            if (DialogHelper.IsOfflineMode() && !string.IsNullOrEmpty(FirmwarePath))
            {
                bOk = DialogHelper.LoadOfflinePackage(FirmwarePath);
                if (!string.IsNullOrEmpty(DialogHelper.StatusMessages.LastMessage))
                {
                    ReportLog(DialogHelper.StatusMessages.LastMessage);
                    DialogHelper.StatusMessages.LastMessage = string.Empty;
                }
                if (bOk)
                    CheckSoftwareStatus();
            }
            if (!DialogHelper.IsSoftwareBlocked())
            {
                // IsStatusEmpty is false for a null data set, so a null status skips the server
                // query.
                if (IsStatusEmpty() && bOk)
                    bOk = DialogHelper.CheckServerFirmware(dStatus, GetModelKey(), strFirmware);

                // Offline mode never shows the server error here. A missing offline package
                // instead leaves the check open for another file.
                if (!bOk && !DialogHelper.IsOfflineMode())
                {
                    labelServiceStatus.Text = ResourceStrings.GetString(23336136) + Environment.NewLine + ResourceStrings.GetString(23336084);
                    labelServiceStatus.ForeColor = Color.DarkRed;
                    buttonNext.Visible = false;
                    ReportLog(ResourceStrings.GetString(23337533) + labelServiceStatus.Text);
                }
                else if (m_Mode != LaunchMode.LICENSE)
                {
                    if (!DialogHelper.HasFirmwarePackage())
                    {
                        if (DialogHelper.IsOfflineMode())
                        {
                            labelServiceStatus.Text = Resources2.GetStringResource15();
                            m_bFirmwareChecked = false;
                        }
                        else
                        {
                            labelServiceStatus.Text = Resources2.GetStringResource14();
                            buttonNext.Visible = false;
                        }
                        labelServiceStatus.ForeColor = Color.DarkRed;
                    }
                    else
                    {
                        LoadFirmwarePackage();
                    }
                }
            }
            if (!string.IsNullOrEmpty(DialogHelper.StatusMessages.LastMessage))
                ReportLog(DialogHelper.StatusMessages.LastMessage);
        }
        catch (Exception obEx)
        {
            ReportLog(ResourceStrings.GetString(23336059) + obEx.ToString());
        }
        finally
        {
            Cursor.Current = Cursors.Default;
        }
    }

    /// <summary>
    /// Stacks the connection page controls top to bottom. The two button pairs sit on either side
    /// of the page centre, 5 pixels away from it.
    /// </summary>
    private void LayoutConnectionPage()
    {
        labelWelcome2.Location = new Point(CenterX(labelWelcome2.Width), 20);
        pictureBoxConnection.Location = new Point(CenterX(pictureBoxConnection.Width), labelWelcome2.Bottom + 5);
        labelFirmwareUpdateServer.Location = new Point(5, pictureBoxConnection.Bottom + 5);
        buttonSelectPort.Location = new Point(groupBoxWelcome.Width / 2 - buttonSelectPort.Width - 5, labelFirmwareUpdateServer.Bottom + 10);
        buttonRefresh.Location = new Point(groupBoxWelcome.Width / 2 + 5, buttonSelectPort.Top);
        labelDeviceServer.Location = new Point(5, buttonSelectPort.Bottom + 10);
        radioOptionSTANDARD.Location = new Point(buttonSelectPort.Left, labelDeviceServer.Bottom + 10);
        radioOptionPLUS.Location = new Point(buttonRefresh.Left, labelDeviceServer.Bottom + 10);
    }

    /// <summary>
    /// Closes any open port, takes the port name from the port label, sets the rate from the radio
    /// buttons, then opens and identifies the device. The label holds a prefix plus the port name,
    /// written by UpdatePortLabel and OnSelectPort, so removing the prefix yields the port. A label
    /// containing a different marker string is refused with a warning.
    /// </summary>
    private bool ConnectSelectedPort()
    {
        bool bOk = false;
        if (RFEGeneral.IsDeviceOnline())
            RFEGeneral.ClosePort(true);

        if (!labelFirmwareUpdateServer.Text.Contains(ResourceStrings.GetString(23336028)))
        {
            m_LastPort = labelFirmwareUpdateServer.Text.Replace(ResourceStrings.GetString(23336012), string.Empty);
        }
        else
        {
            ShowMessage(ResourceStrings.GetString(23335974), this, DialogHelper.DialogFlags.Warning, ResourceStrings.GetString(23336903), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
            return false;
        }
        UpdateBaudRate();
        if (OpenDevicePort(m_LastPort, m_LastBaud))
        {
            ReportLog(ResourceStrings.GetString(23335943) + m_LastPort + ResourceStrings.GetString(23336715) + m_LastBaud.ToString() + ResourceStrings.GetString(23336435));
            bOk = true;
        }
        return bOk;
    }

    /// <summary>
    /// Opens the port and waits up to 50 times 100 ms for the device to report a model; manual mode
    /// skips the wait. It returns true only when the device is online and m_LastBaud is not
    /// LOW_BAUDRATE. A timeout or offline port logs an error and, outside the welcome step, offers
    /// manual mode. Declining that offer re-enables the port buttons.
    /// </summary>
    private bool OpenDevicePort(string strPort, int iBaudRate)
    {
        bool bOk = false;
        Cursor.Current = Cursors.WaitCursor;
        try
        {
            ReportLog(ResourceStrings.GetString(23337588) + strPort + ResourceStrings.GetString(23337580) + iBaudRate.ToString());
            RFEGeneral.OpenPort(strPort, iBaudRate, DeviceController.IsWindowsOs(), DeviceController.IsWindowsOs() && !DeviceController.IsSupportedPlatform());
            int iRetries = 0;
            string strReceived = string.Empty;
            while (RFEGeneral.GetCurrentModel() == DeviceController.DeviceModel.MODEL_NONE && iRetries < 50 && !m_bManualModeOnly)
            {
                RFEGeneral.ProcessReceivedData(true, out strReceived);
                iRetries++;
                Thread.Sleep(100);
            }
            Cursor.Current = Cursors.Default;
            if (iRetries >= 50 || !RFEGeneral.IsDeviceOnline())
            {
                string strError = ResourceStrings.GetString(23337561) + strPort + Environment.NewLine + ResourceStrings.GetString(23336440) + Environment.NewLine + ResourceStrings.GetString(23336382) + Environment.NewLine + Environment.NewLine + ResourceStrings.GetString(23336347) + Environment.NewLine + ResourceStrings.GetString(23336298) + iBaudRate.ToString() + ResourceStrings.GetString(23336262) + Environment.NewLine + ResourceStrings.GetString(23336265) + Environment.NewLine + Environment.NewLine + ResourceStrings.GetString(23336222);
                ReportLog(strError);
                if (m_LastStatus != WizardStep.WELCOME)
                {
                    if (ShowMessage(strError, this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23337519), MessageBoxButtons.YesNo, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2))
                    {
                        m_bManualModeOnly = true;
                        ReportLog(ResourceStrings.GetString(23335628));
                    }
                    else
                    {
                        buttonSelectPort.Enabled = true;
                        buttonRefresh.Enabled = true;
                    }
                }
            }
            else if (m_LastBaud == LOW_BAUDRATE)
            {
                if (ShowMessage(Resources2.GetStringResource13(), this, DialogHelper.DialogFlags.Question, ResourceStrings.GetString(23335566), MessageBoxButtons.OKCancel, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2))
                {
                    m_bManualModeOnly = true;
                    ReportLog(ResourceStrings.GetString(23335526));
                }
            }
            else
            {
                bOk = RFEGeneral.IsDeviceOnline();
            }
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
        }
        finally
        {
            Cursor.Current = Cursors.Default;
        }
        return bOk;
    }

    /// <summary>
    /// Maps the detected model to the key string sent to the firmware server. A null controller or
    /// an unknown model yields an empty string.
    /// </summary>
    private string GetModelKey()
    {
        string strModel = string.Empty;
        if (RFEGeneral == null)
            return strModel;

        DetectDeviceModel();
        switch (m_DeviceModel)
        {
            case ProductModel.SA_STANDARD:
                strModel = ResourceStrings.GetString(23335484);
                break;
            case ProductModel.SA_PLUS:
                strModel = ResourceStrings.GetString(23335471);
                break;
            case ProductModel.SA_AUDIOPRO:
                strModel = ResourceStrings.GetString(23335454);
                break;
            case ProductModel.GENERATOR:
                strModel = ResourceStrings.GetString(23335435);
                break;
            default:
                ReportLog(ResourceStrings.GetString(23337690));
                break;
        }
        return strModel;
    }

    /// <summary>
    /// Reads the STANDARD radio: checked means DEFAULT_BAUDRATE, unchecked means LOW_BAUDRATE. It
    /// swaps one fragment of the connection heading between two resource strings, so repeating the
    /// same choice leaves the text unchanged. It also updates the images and the baud label.
    /// </summary>
    private void UpdateBaudRate()
    {
        if (radioOptionSTANDARD.Checked)
        {
            labelWelcome2.Text = labelWelcome2.Text.Replace(ResourceStrings.GetString(23335933), ResourceStrings.GetString(23335907));
            m_LastBaud = DEFAULT_BAUDRATE;
            pictureBoxConnection.Image = Resources2.GetBitmapResource35();
            radioOptionSTANDARD.Image = Resources2.GetBitmapResource11();
            radioOptionPLUS.Image = Resources2.GetBitmapResource17();
        }
        else
        {
            labelWelcome2.Text = labelWelcome2.Text.Replace(ResourceStrings.GetString(23335907), ResourceStrings.GetString(23335933));
            if (m_bShowBaudWarning)
            {
                m_bShowBaudWarning = false;
                ShowMessage(ResourceStrings.GetString(23335913) + Environment.NewLine + ResourceStrings.GetString(23335867) + Environment.NewLine + Environment.NewLine + ResourceStrings.GetString(23335753), this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23335683), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
            }
            m_LastBaud = LOW_BAUDRATE;
            pictureBoxConnection.Image = Resources2.GetBitmapResource36();
            radioOptionSTANDARD.Image = Resources2.GetBitmapResource12();
            radioOptionPLUS.Image = Resources2.GetBitmapResource16();
        }
        labelDeviceServer.Text = ResourceStrings.GetString(23338121) + m_LastBaud.ToString();
    }

    /// <summary>
    /// Shows the first candidate port behind the shared prefix that ConnectSelectedPort strips
    /// again. With no candidate it shows a no-port text and disables Select and Next. bSilent
    /// suppresses the warning dialog.
    /// </summary>
    private void UpdatePortLabel(bool bSilent)
    {
        try
        {
            bool bFound = false;
            if (RFEGeneral.GetCandidatePorts() != null && RFEGeneral.GetCandidatePorts().Length >= 1)
            {
                labelFirmwareUpdateServer.Text = ResourceStrings.GetString(23336012) + RFEGeneral.GetCandidatePorts()[0];
                bFound = true;
            }
            if (!bFound)
            {
                labelFirmwareUpdateServer.Text = ResourceStrings.GetString(23335149);
                if (!bSilent)
                    ShowMessage(ResourceStrings.GetString(23335118), this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23335683), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
            }
            buttonSelectPort.Enabled = bFound;
            buttonNext.Enabled = bFound;
        }
        catch (Exception obEx)
        {
            ReportLog(obEx.ToString());
        }
    }

    /// <summary>
    /// Refresh rescans silently and updates only the label and button states.
    /// </summary>
    private void OnRefreshPorts(object sender, EventArgs e)
    {
        try
        {
            ReportLog(ResourceStrings.GetString(23335028));
            RFEGeneral.AutoDetectPort(true);
            UpdatePortLabel(true);
        }
        catch (Exception obEx)
        {
            ReportLog(obEx.ToString());
        }
    }

    /// <summary>
    /// Wired to STANDARD's CheckedChanged. That event fires both when STANDARD is checked and when
    /// selecting PLUS unchecks it, so one handler covers both choices.
    /// </summary>
    private void OnSelectPlus(object sender, EventArgs e)
    {
        try
        {
            UpdateBaudRate();
        }
        catch (Exception obEx)
        {
            ReportLog(obEx.ToString());
        }
    }

    /// <summary>
    /// Lets the user pick among the detected ports. Cancel keeps the previous label and port.
    /// </summary>
    private void OnSelectPort(object sender, EventArgs e)
    {
        try
        {
            if (RFEGeneral.GetCandidatePorts() != null && RFEGeneral.GetCandidatePorts().Length != 0)
            {
                using (PortSelectionForm objForm = new PortSelectionForm(RFEGeneral.GetCandidatePorts().ToList()))
                {
                    if (objForm.ShowDialog(this) == DialogResult.OK)
                    {
                        m_LastPort = objForm.GetSelectedPort();
                        labelFirmwareUpdateServer.Text = ResourceStrings.GetString(23336012) + m_LastPort;
                    }
                }
            }
        }
        catch (Exception obEx)
        {
            ReportLog(obEx.ToString());
        }
    }

    /// <summary>
    /// Fills the device info page from the controller. With bUpgraded false it adds a first heading
    /// line and rereads the firmware into m_strDeviceFirmware. With true it keeps the pre-upgrade
    /// version so the results page can show old and new. Expansion and serial labels are hidden or
    /// blanked when the device reports nothing for them.
    /// </summary>
    private void UpdateDeviceInfo(bool bUpgraded)
    {
        string strTitle = string.Empty;
        if (!bUpgraded)
            strTitle = ResourceStrings.GetString(23335018) + Environment.NewLine;
        strTitle += ResourceStrings.GetString(23334978);
        DetectDeviceModel();
        switch (m_DeviceModel)
        {
            case ProductModel.SA_STANDARD:
                strTitle += ResourceStrings.GetString(23334975);
                break;
            case ProductModel.SA_PLUS:
                strTitle += ResourceStrings.GetString(23334942);
                break;
            case ProductModel.SA_AUDIOPRO:
                strTitle += ResourceStrings.GetString(23335409);
                break;
            case ProductModel.GENERATOR:
                strTitle += ResourceStrings.GetString(23335391);
                break;
            default:
                ReportLog(ResourceStrings.GetString(23335368) + m_DeviceModel.ToString());
                break;
        }
        labelRunningInfo.Text = strTitle;
        if (!bUpgraded)
        {
            m_strDeviceFirmware = RFEGeneral.GetFirmwareVersion().TrimStart('0');
            labelService.Text = ResourceStrings.GetString(23335319) + m_strDeviceFirmware;
        }
        labelFirmwareServer.Text = ResourceStrings.GetString(23335311) + RFEGeneral.GetModelDescription();
        string strName = RFEGeneral.GetDeviceName();
        labelServerVersion.Text = ResourceStrings.GetString(23337838) + strName;
        labelServerVersion.Visible = !string.IsNullOrEmpty(strName);
        labelFirmwareVersionCurrent.Text = ResourceStrings.GetString(23335269) + RFEGeneral.GetPrimaryModelText();
        if (string.IsNullOrEmpty(RFEGeneral.GetSecondarySerialNumber()))
            labelModel.Text = string.Empty;
        else
            labelModel.Text = ResourceStrings.GetString(23335260) + RFEGeneral.GetSecondarySerialNumber() + ResourceStrings.GetString(23335221) + RFEGeneral.GetSerialSuffix(false) + ResourceStrings.GetString(23370618);
        string strExpansion = RFEGeneral.GetSecondaryModelText();
        // Both expansion labels are hidden when the secondary model text equals one specific
        // resource string.
        labelServiceRunning.Visible = strExpansion != ResourceStrings.GetString(23335228);
        labelFirmwareVersionRunning.Visible = strExpansion != ResourceStrings.GetString(23335228);
        labelServiceRunning.Text = ResourceStrings.GetString(23335201) + strExpansion;
        if (string.IsNullOrEmpty(RFEGeneral.GetSerialNumber()))
            labelFirmwareVersionRunning.Text = string.Empty;
        else
            labelFirmwareVersionRunning.Text = ResourceStrings.GetString(23335171) + RFEGeneral.GetSerialNumber() + ResourceStrings.GetString(23335221) + RFEGeneral.GetSerialSuffix(true) + ResourceStrings.GetString(23370618);
        labelRunningInfo.Location = new Point(CenterX(labelRunningInfo.Width), 20);
        labelFirmwareServer.Location = new Point(CenterX(labelFirmwareServer.Width), labelRunningInfo.Bottom + 20);
    }

    /// <summary>
    /// Writes the document bytes from the last status response to a fixed file name and opens the
    /// file with the shell. The folder comes from an environment variable, with a second variable
    /// as fallback. Nothing is written when there is no document data, and errors are only logged.
    /// </summary>
    private void OnOpenDocument(object sender, EventArgs e)
    {
        try
        {
            string strFolder = Environment.GetEnvironmentVariable(ResourceStrings.GetString(23334631));
            if (string.IsNullOrEmpty(strFolder))
                strFolder = Environment.GetEnvironmentVariable(ResourceStrings.GetString(23334636));
            string strFile = Path.Combine(strFolder, ResourceStrings.GetString(23334610));
            if (DialogHelper.StatusMessages.DocumentData != null && DialogHelper.StatusMessages.DocumentData.Length != 0)
            {
                File.WriteAllBytes(strFile, DialogHelper.StatusMessages.DocumentData);
                Process.Start(strFile);
            }
            else
            {
                ReportLog(ResourceStrings.GetString(23334603));
            }
        }
        catch (Exception obEx)
        {
            ReportLog(ResourceStrings.GetString(23334546) + obEx.ToString());
        }
    }

    /// <summary>
    /// Loads the downloaded package into Activation once. On failure the status turns red and Next
    /// is hidden, so flashing cannot start.
    /// </summary>
    private void LoadFirmwarePackage()
    {
        if (Activation.IsLoaded())
            return;

        Activation.LoadPackage(DialogHelper.StatusMessages.FirmwarePackage, m_bManualModeOnly);
        if (!Activation.IsLoaded())
        {
            labelServiceStatus.Text = ResourceStrings.GetString(23334501) + Environment.NewLine + ResourceStrings.GetString(23334480);
            buttonNext.Visible = false;
            labelServiceStatus.ForeColor = Color.Red;
            ReportLog(ResourceStrings.GetString(23334436));
        }
    }

    /// <summary>
    /// Fills the upgrade info page from the first row of one table in dStatus. Both notes columns
    /// are optional and are decoded; the latest version column is read directly. It also turns the
    /// home button into Back by setting its tag.
    /// </summary>
    private void LoadUpgradeInfo()
    {
        buttonOtherDevice.Image = Resources2.GetBitmapResource3();
        buttonOtherDevice.Tag = ResourceStrings.GetString(23336914);
        DataRow objRow = dStatus.Tables[ResourceStrings.GetString(23334415)].Rows[0];
        if (objRow[ResourceStrings.GetString(23334896)] != DBNull.Value && !string.IsNullOrEmpty((string)objRow[ResourceStrings.GetString(23334896)]))
            m_strNotesFull = DialogHelper.DecodeText((string)objRow[ResourceStrings.GetString(23334896)]);
        else
            ReportLog(ResourceStrings.GetString(23334895));
        if (objRow[ResourceStrings.GetString(23334835)] != DBNull.Value && !string.IsNullOrEmpty((string)objRow[ResourceStrings.GetString(23334835)]))
            m_strNotesLatest = DialogHelper.DecodeText((string)objRow[ResourceStrings.GetString(23334835)]);
        else
            ReportLog(ResourceStrings.GetString(23334816));
        textBoxPrevious.Text = m_strNotesLatest;
        m_LatestFirmware = (string)objRow[ResourceStrings.GetString(23334770)];
        DetectDeviceModel();
        switch (m_DeviceModel)
        {
            case ProductModel.SA_STANDARD:
                labelFirmwareTitle.Text = ResourceStrings.GetString(23334752);
                break;
            case ProductModel.SA_PLUS:
                labelFirmwareTitle.Text = ResourceStrings.GetString(23334705);
                break;
            case ProductModel.SA_AUDIOPRO:
                labelFirmwareTitle.Text = ResourceStrings.GetString(23334662);
                break;
            case ProductModel.GENERATOR:
                labelFirmwareTitle.Text = ResourceStrings.GetString(23334127);
                break;
            default:
                ReportLog(ResourceStrings.GetString(23337690));
                break;
        }
        labelFirmwareTitle.Text += m_LatestFirmware.TrimStart('0');
        labelFirmwareTitle.Location = new Point(CenterX(labelFirmwareTitle.Width), 20);
        pictureBoxFirmware.Image = DialogHelper.StatusMessages.FirmwareImage;
        // With no full notes, the toggles are hidden and the latest notes stay shown. With no
        // latest notes, the full notes are shown and the toggles are hidden.
        if (string.IsNullOrEmpty(m_strNotesFull))
        {
            radioButtonPrevious.Visible = false;
            radioButtonNew.Visible = false;
        }
        else if (string.IsNullOrEmpty(m_strNotesLatest))
        {
            textBoxPrevious.Text = m_strNotesFull;
            radioButtonPrevious.Visible = false;
            radioButtonNew.Visible = false;
        }
        pictureBoxFirmware.Size = new Size(330, 220);
        pictureBoxFirmware.Location = new Point(5, labelFirmwareTitle.Bottom + 10);
        // Centres the toggle in the column right of the image: image right 335, page width 530 and
        // button width 122 give 335 + 97 - 61 = 371.
        radioButtonNew.Location = new Point(pictureBoxFirmware.Right + (groupBoxPage1.Width - pictureBoxFirmware.Right) / 2 - radioButtonNew.Width / 2, pictureBoxFirmware.Top);
        radioButtonPrevious.Location = new Point(radioButtonNew.Left, radioButtonNew.Bottom + 10);
        textBoxPrevious.Location = new Point(5, pictureBoxFirmware.Bottom + 10);
        textBoxPrevious.Size = new Size(groupBoxPage1.Width - 10, groupBoxPage1.Height - pictureBoxFirmware.Bottom - 20);
        buttonOpenNotes.Location = new Point(radioButtonNew.Left, pictureBoxFirmware.Bottom - buttonOpenNotes.Height);
    }

    /// <summary>
    /// Swaps the notes text and the two toggle images; the image pair marks which option is
    /// selected.
    /// </summary>
    private void OnNotesOptionClick(object sender, EventArgs e)
    {
        if (radioButtonNew.Checked)
        {
            textBoxPrevious.Text = m_strNotesLatest;
            radioButtonNew.Image = Resources2.GetBitmapResource18();
            radioButtonPrevious.Image = Resources2.GetBitmapResource5();
            return;
        }
        textBoxPrevious.Text = m_strNotesFull;
        radioButtonNew.Image = Resources2.GetBitmapResource19();
        radioButtonPrevious.Image = Resources2.GetBitmapResource4();
    }

    /// <summary>
    /// Opens the release image in a modal viewer when one is loaded.
    /// </summary>
    private void OnFirmwareImageClick(object sender, EventArgs e)
    {
        if (pictureBoxFirmware.Image != null)
        {
            using (ImageViewerForm objViewer = new ImageViewerForm(pictureBoxFirmware.Image))
            {
                objViewer.ShowDialog(this);
            }
        }
    }

    /// <summary>
    /// Replaces the info panel with the progress panel. The help and home buttons stay disabled
    /// until the timer sees a verified result.
    /// </summary>
    private void ShowProgressPanel()
    {
        Cursor.Current = Cursors.WaitCursor;
        panelUpgradeInfo.Visible = false;
        buttonCancelServer.Enabled = false;
        buttonOtherDevice.Enabled = false;
        labelUpgradedFWContent.Text = ResourceStrings.GetString(23334090);
        labelUpgradingStatus.Location = new Point(CenterX(labelUpgradingStatus.Width), 10);
        progressBarUpdating.Visible = true;
        labelUpgradedFWContent.Visible = true;
        textDetails.Focus();
        panelUpgrading.Visible = true;
    }

    /// <summary>
    /// Called by Activation during flashing and ignored in manual mode. While a package is loaded
    /// it pauses timer polling, and the first call after an upgrade starts shows the progress
    /// panel. It moves the progress value, log text and detail lines into the controls, then pumps
    /// messages so the UI repaints.
    /// </summary>
    private void OnActivationStatusChanged(object sender, EventArgs e)
    {
        if (m_bManualModeOnly)
            return;

        m_bTimerFocus = !Activation.IsLoaded();
        if (m_bShowProgress)
        {
            m_bShowProgress = false;
            ShowProgressPanel();
        }
        string strLog = Activation.TakePendingLog();
        string strStatus = Activation.TakePendingStatus();
        progressBarUpdating.Value = Activation.GetProgress();
        if (!string.IsNullOrEmpty(strLog))
        {
            labelUpgradedFWContent.Text = strLog;
            labelUpgradedFWContent.Location = new Point(CenterX(labelUpgradedFWContent.Width), labelUpgradedFWContent.Top);
            // A log text containing a certain resource string is treated as an error: the text
            // turns red, an extra line is added, and the cursor returns to normal.
            if (strLog.Contains(ResourceStrings.GetString(23334018)))
            {
                labelUpgradedFWContent.ForeColor = Color.Red;
                labelUpgradedFWContent.Text += Environment.NewLine + ResourceStrings.GetString(23334005);
                Cursor.Current = Cursors.Default;
            }
        }
        if (!string.IsNullOrEmpty(strStatus))
            textDetails.AppendText(strStatus);
        Application.DoEvents();
        m_bTimerFocus = true;
    }

    private void linkOfflineFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        DialogHelper.OpenHelp(ResourceStrings.GetString(23333942) + linkOfflineFile.Text, this, ResourceStrings.GetString(23337265), false);
    }

    /// <summary>
    /// Choosing a file stores its path and enables Next; GoNext still checks that the file exists.
    /// </summary>
    private void buttonOfflineFile_Click(object sender, EventArgs e)
    {
        try
        {
            using (OpenFileDialog objDialog = new OpenFileDialog())
            {
                objDialog.Filter = ResourceStrings.GetString(23333944);
                objDialog.RestoreDirectory = false;
                if (objDialog.ShowDialog() == DialogResult.OK)
                {
                    textBoxOfflineFilePath.Text = objDialog.FileName;
                    FirmwarePath = textBoxOfflineFilePath.Text;
                    buttonNext.Enabled = true;
                }
            }
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
        }
    }

    /// <summary>
    /// Opens the bootloader port when the device is not already online. In MANUAL launch mode
    /// exactly one candidate port is required and used; other modes reuse the previous port and
    /// rate. An already online device, no candidate, or a failed open each show a message and
    /// return false.
    /// </summary>
    private bool ConnectManualDevice()
    {
        bool bOk = false;
        try
        {
            Cursor.Current = Cursors.WaitCursor;
            if (!RFEGeneral.IsDeviceOnline())
            {
                RFEGeneral.SetAutoRefresh(false);
                RFEGeneral.AutoDetectPort(true);
                if (RFEGeneral.GetCandidatePorts() != null && RFEGeneral.GetCandidatePorts().Length != 0)
                {
                    if (m_Mode == LaunchMode.MANUAL)
                    {
                        if (RFEGeneral.GetCandidatePorts().Length > 1)
                        {
                            ShowMessage(ResourceStrings.GetString(23333890), this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23335683), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
                            return false;
                        }
                        m_LastPort = RFEGeneral.GetCandidatePorts()[0];
                    }
                    RFEGeneral.OpenPort(m_LastPort, m_LastBaud, DeviceController.IsWindowsOs(), DeviceController.IsWindowsOs() && !DeviceController.IsSupportedPlatform());
                    Cursor.Current = Cursors.Default;
                    if (RFEGeneral.IsDeviceOnline())
                    {
                        ReportLog(ResourceStrings.GetString(23335943) + m_LastPort + ResourceStrings.GetString(23336715) + m_LastBaud.ToString() + ResourceStrings.GetString(23336435));
                        bOk = true;
                    }
                    else
                    {
                        ShowMessage(ResourceStrings.GetString(23334381) + m_LastPort + ResourceStrings.GetString(23336715) + m_LastBaud.ToString() + ResourceStrings.GetString(23336435), this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23335683), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
                    }
                }
                else
                {
                    ShowMessage(ResourceStrings.GetString(23334340), this, DialogHelper.DialogFlags.Warning, ResourceStrings.GetString(23335683), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
                }
            }
            else
            {
                ShowMessage(ResourceStrings.GetString(23334257), this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23335683), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
            }
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
        }
        finally
        {
            Cursor.Current = Cursors.Default;
        }
        return bOk;
    }

    /// <summary>
    /// Reads the analyzer radio into m_bStandardUpgrade, then sets the radio images and the
    /// instruction picture for the chosen model and baud rate.
    /// </summary>
    private void UpdateManualModelImages()
    {
        m_bStandardUpgrade = radioOptionAnalyzer.Checked;
        if (m_bStandardUpgrade)
        {
            radioOptionAnalyzer.Image = Resources2.GetBitmapResource1();
            radioOptionGenerator.Image = Resources2.GetBitmapResource9();
            if (m_LastBaud == DEFAULT_BAUDRATE)
                pictureBoxManual.Image = Resources2.GetBitmapResource37();
            else
                pictureBoxManual.Image = Resources2.GetBitmapResource38();
            return;
        }
        radioOptionAnalyzer.Image = Resources2.GetBitmapResource2();
        radioOptionGenerator.Image = Resources2.GetBitmapResource8();
        if (m_LastBaud == DEFAULT_BAUDRATE)
            pictureBoxManual.Image = Resources2.GetBitmapResource27();
        else
            pictureBoxManual.Image = Resources2.GetBitmapResource28();
    }

    /// <summary>
    /// Wired to the analyzer radio's CheckedChanged, which also fires when choosing the generator
    /// unchecks it.
    /// </summary>
    private void OnManualModelChanged(object sender, EventArgs e)
    {
        try
        {
            UpdateManualModelImages();
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
        }
    }

    /// <summary>
    /// Asks the user to confirm the model chosen in manual mode. Cancel and exceptions both return
    /// false, and a cancel is logged together with the chosen model.
    /// </summary>
    private bool ConfirmManualModel()
    {
        bool bOk = false;
        try
        {
            using (ResultDialog objDialog = new ResultDialog(m_bStandardUpgrade))
            {
                bOk = objDialog.ShowDialog() == DialogResult.OK;
                if (!bOk)
                    ReportLog(ResourceStrings.GetString(23334187) + (m_bStandardUpgrade ? ResourceStrings.GetString(23333614) : ResourceStrings.GetString(23333630)));
            }
        }
        catch (Exception obEx)
        {
            ReportLog(ResourceStrings.GetString(23333599) + obEx.ToString());
        }
        return bOk;
    }

    #endregion

    #region License

    private void buttonLicenseCheck_Click(object sender, EventArgs e)
    {
        DialogHelper.OpenLicenseHelp(this);
    }

    /// <summary>
    /// Enables Next only for the two key lengths ShowLicensePage accepts: 18 or 24 characters after
    /// trimming.
    /// </summary>
    private void textBoxValueLicense_TextChanged(object sender, EventArgs e)
    {
        int iLength = textBoxValueLicense.Text.Trim().Length;
        buttonNext.Enabled = iLength == 18 || iLength == 24;
    }

    /// <summary>
    /// Lists the options already present on the device from its status byte. Each set bit among
    /// 128, 64, 32, 16 and 8 appends its own resource string, and a zero byte shows a no-options
    /// text.
    /// </summary>
    private void UpdateLicenseOptions()
    {
        if (RFEGeneral.GetStatusByte() != 0)
        {
            string strOptions = ((RFEGeneral.GetStatusByte() & 128) != 0 ? ResourceStrings.GetString(23333562) : string.Empty)
                + ((RFEGeneral.GetStatusByte() & 64) != 0 ? ResourceStrings.GetString(23333547) : string.Empty)
                + ((RFEGeneral.GetStatusByte() & 32) != 0 ? ResourceStrings.GetString(23333531) : string.Empty)
                + ((RFEGeneral.GetStatusByte() & 16) != 0 ? ResourceStrings.GetString(23333515) : string.Empty)
                + ((RFEGeneral.GetStatusByte() & 8) != 0 ? ResourceStrings.GetString(23333499) : string.Empty);
            strOptions = strOptions.Trim();
            labelLicenseFound.Text = ResourceStrings.GetString(23333483) + strOptions;
            return;
        }
        labelLicenseFound.Text = ResourceStrings.GetString(23333436);
    }

    /// <summary>
    /// Masks a key or code for logs by keeping at most the first 4 characters: "AB12CD34" becomes
    /// "AB12****". Null, empty, or strings of up to 4 characters become "****".
    /// </summary>
    private static string MaskSecret(string strSecret)
    {
        if (string.IsNullOrEmpty(strSecret) || strSecret.Length <= 4)
            return "****";
        return strSecret.Substring(0, 4) + "****";
    }

    /// <summary>
    /// Activates a 24 character key. It sends the device code and key to the server and requires
    /// the ASCII response to equal the device code. On firmware 3.19 or newer it brackets the work
    /// with raw command sequences spaced 500 ms apart. Wireless devices on 3.25 or newer with a
    /// secondary serial also need a 20 character activation code and a handshake, then a record
    /// upload. Any other device counts as activated once the server check passes.
    /// </summary>
    private bool ActivateLicense()
    {
        bool bOk = true;
        try
        {
            MemoryStream objResponse = null;
            string strLicense = textBoxValueLicense.Text.Trim().ToUpper();
            string strLicenseClean = strLicense.Replace(ResourceStrings.GetString(23338428), string.Empty);
            string strDeviceCode = textBoxDeviceCode.Text;
            string strRequest = strDeviceCode + ResourceStrings.GetString(23333388) + strLicense + ResourceStrings.GetString(23333876);
            ReportLog(ResourceStrings.GetString(23333862) + strDeviceCode + ResourceStrings.GetString(23333388) + MaskSecret(strLicense) + ResourceStrings.GetString(23333876));
            // Read once before any traffic, so the same value decides every command sequence and
            // the final command.
            bool bSendCommands = RFEGeneral.IsFirmwareAtLeast(3.19);
            Cursor.Current = Cursors.WaitCursor;
            using (ProgressForm objProgress = new ProgressForm())
            {
                objProgress.SetStyle(1);
                objProgress.Location = new Point(Location.X + 100, Location.Y + 100);
                objProgress.Show(this);
                // The short sleep and DoEvents let the progress window paint before the blocking
                // server call.
                Thread.Sleep(100);
                Application.DoEvents();
                if (!DiagnosticReporter.ExecuteStreamTask(null, out objResponse, strRequest, false, false, true, false))
                {
                    objProgress.Hide();
                    string strError;
                    // An unauthorized result gets its own message; any other failure gets a
                    // generic one.
                    if (DiagnosticReporter.TakePendingResult() == DiagnosticReporter.ResultKind.Unauthorized)
                    {
                        strError = ResourceStrings.GetString(23333843);
                        ShowMessage(strError, this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23333727), MessageBoxButtons.OK, MessageBoxIcon.Error, false, MessageBoxDefaultButton.Button2);
                    }
                    else
                    {
                        strError = ResourceStrings.GetString(23333684);
                        ShowMessage(strError, this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23333013), MessageBoxButtons.OK, MessageBoxIcon.Error, false, MessageBoxDefaultButton.Button2);
                    }
                    ReportLog(strError);
                    bOk = false;
                }
            }
            if (bOk)
            {
                session.ShowSplash(this, true);
                // The response must be the device code in ASCII, byte for byte. On a mismatch, the
                // else branch below also logs the model and firmware and shows a second warning.
                if (Encoding.ASCII.GetString(objResponse.ToArray()) != strDeviceCode)
                {
                    bOk = false;
                    string strMismatch = ResourceStrings.GetString(23333004);
                    ReportLog(ResourceStrings.GetString(23332901) + strMismatch);
                    ShowMessage(strMismatch, this, DialogHelper.DialogFlags.None, Localization.Translate(ResourceStrings.GetString(23332881)), MessageBoxButtons.OK, MessageBoxIcon.Error, false, MessageBoxDefaultButton.Button2);
                }
                if (bOk)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    if (bSendCommands)
                    {
                        RFEGeneral.SendRaw(ResourceStrings.GetString(23332877));
                        Thread.Sleep(500);
                        RFEGeneral.SendRaw(ResourceStrings.GetString(23333364));
                        Thread.Sleep(500);
                        RFEGeneral.SendRaw(ResourceStrings.GetString(23333357));
                        Thread.Sleep(500);
                        RFEGeneral.SendRaw(ResourceStrings.GetString(23333315));
                        Thread.Sleep(500);
                    }
                    if (RFEGeneral.IsWirelessModel() && RFEGeneral.IsFirmwareAtLeast(3.25) && !string.IsNullOrEmpty(RFEGeneral.GetSecondarySerialNumber()))
                    {
                        string strActivation = DialogHelper.RequestActivationCode(HashUtility.ComputeHash(strLicenseClean));
                        ReportLog(ResourceStrings.GetString(23333305) + MaskSecret(strActivation));
                        Cursor.Current = Cursors.WaitCursor;
                        // Only a code of exactly 20 characters reaches the handshake, converted
                        // from hex along with the session key. Any other length fails.
                        if (strActivation.Length == 20)
                        {
                            bOk = RFEGeneral.TryHandshake(HashUtility.HexToBytes(strActivation), HashUtility.HexToBytes(HashUtility.GetSessionKey()));
                            if (bOk)
                            {
                                // The uploaded record has four lines: device code, local time in a
                                // resource format, secondary serial, and serial.
                                string strRecord = strDeviceCode + Environment.NewLine + DateTime.Now.ToString(ResourceStrings.GetString(23373188)) + Environment.NewLine + RFEGeneral.GetSecondarySerialNumber() + Environment.NewLine + RFEGeneral.GetSerialNumber();
                                ReportLog(ResourceStrings.GetString(23333275) + MaskSecret(strActivation) + ResourceStrings.GetString(23333234) + strRecord);
                                using (MemoryStream objRecord = new MemoryStream(Encoding.ASCII.GetBytes(strRecord)))
                                {
                                    MemoryStream objIgnored = null;
                                    DiagnosticReporter.ExecuteStreamTask(objRecord, out objIgnored, strRequest, true, false, true, true);
                                }
                                RFEGeneral.SendRaw(ResourceStrings.GetString(23333229));
                                if (bSendCommands)
                                {
                                    RFEGeneral.SendRaw(ResourceStrings.GetString(23332877));
                                    Thread.Sleep(500);
                                    RFEGeneral.SendRaw(ResourceStrings.GetString(23333202));
                                    Thread.Sleep(500);
                                    RFEGeneral.SendRaw(ResourceStrings.GetString(23333199));
                                    Thread.Sleep(500);
                                    RFEGeneral.SendRaw(ResourceStrings.GetString(23333177));
                                    Thread.Sleep(500);
                                }
                            }
                        }
                        else
                        {
                            bOk = false;
                        }
                        if (!bOk)
                            ReportLog(ResourceStrings.GetString(23333137));
                    }
                    // A failed activation on newer firmware sends a different closing sequence
                    // from the success path.
                    if (!bOk && bSendCommands)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        RFEGeneral.SendRaw(ResourceStrings.GetString(23332877));
                        Thread.Sleep(500);
                        RFEGeneral.SendRaw(ResourceStrings.GetString(23333202));
                        Thread.Sleep(500);
                        RFEGeneral.SendRaw(ResourceStrings.GetString(23332579));
                        Thread.Sleep(500);
                        RFEGeneral.SendRaw(ResourceStrings.GetString(23332571));
                        Thread.Sleep(500);
                    }
                }
                else
                {
                    string strInfo = ResourceStrings.GetString(23332553) + RFEGeneral.GetModelDescription() + ResourceStrings.GetString(23332414) + RFEGeneral.GetFirmwareVersion();
                    ReportLog(strInfo);
                    session.HideSplash();
                    ShowMessage(strInfo, this, DialogHelper.DialogFlags.Warning, ResourceStrings.GetString(23332383), MessageBoxButtons.OK, MessageBoxIcon.Error, false, MessageBoxDefaultButton.Button2);
                    bOk = false;
                }
            }
            session.HideSplash();
            Cursor.Current = Cursors.Default;
            if (bOk)
            {
                ReportLog(ResourceStrings.GetString(23332848));
                ShowMessage(ResourceStrings.GetString(23332822), this, DialogHelper.DialogFlags.None, Localization.Translate(ResourceStrings.GetString(23332881)), MessageBoxButtons.OK, MessageBoxIcon.Information, false, MessageBoxDefaultButton.Button2);
            }
            else
            {
                ReportLog(ResourceStrings.GetString(23332794));
                ShowMessage(ResourceStrings.GetString(23332740), this, DialogHelper.DialogFlags.None, Localization.Translate(ResourceStrings.GetString(23332881)), MessageBoxButtons.OK, MessageBoxIcon.Error, false, MessageBoxDefaultButton.Button2);
            }
            // This last command is sent after both success and failure.
            if (bSendCommands)
                RFEGeneral.SendRaw(ResourceStrings.GetString(23332694));
        }
        catch (Exception obEx)
        {
            ReportLog(ResourceStrings.GetString(23337533) + obEx.ToString());
            bOk = false;
        }
        return bOk;
    }

    /// <summary>
    /// Requests an activation key for an 18 character request key. The request joins key, e-mail
    /// and device code with a separator. The progress window uploads it under a name built from the
    /// key and the current time. Logs mask the key but keep the e-mail and device code.
    /// </summary>
    private bool RequestLicense()
    {
        bool bOk = true;
        try
        {
            string strKey = textBoxValueLicense.Text.ToUpper().Trim();
            ReportLog(ResourceStrings.GetString(23332701) + MaskSecret(strKey) + ResourceStrings.GetString(23366184) + textBoxEmail.Text + ResourceStrings.GetString(23366184) + textBoxDeviceCode.Text);
            string strRequest = strKey + ResourceStrings.GetString(23332663) + textBoxEmail.Text + ResourceStrings.GetString(23332663) + textBoxDeviceCode.Text + ResourceStrings.GetString(23332663);
            if (DiagnosticReporter.ShowProgressWindow(strKey + ResourceStrings.GetString(23333388) + DateTime.Now.ToString(ResourceStrings.GetString(23332670)) + ResourceStrings.GetString(23332648), strRequest, this))
            {
                ReportLog(ResourceStrings.GetString(23332633) + MaskSecret(strKey) + ResourceStrings.GetString(23366184) + textBoxEmail.Text + ResourceStrings.GetString(23366184) + textBoxDeviceCode.Text);
                ShowMessage(ResourceStrings.GetString(23332094) + textBoxEmail.Text + ResourceStrings.GetString(23331924), this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23332324), MessageBoxButtons.OK, MessageBoxIcon.Information, false, MessageBoxDefaultButton.Button2);
            }
            else
            {
                bOk = false;
                ReportLog(ResourceStrings.GetString(23332295) + MaskSecret(strKey) + ResourceStrings.GetString(23366184) + textBoxEmail.Text + ResourceStrings.GetString(23366184) + textBoxDeviceCode.Text);
                ShowMessage(ResourceStrings.GetString(23332258), this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23332109), MessageBoxButtons.OK, MessageBoxIcon.Error, false, MessageBoxDefaultButton.Button2);
            }
        }
        catch (Exception obEx)
        {
            ReportLog(Environment.NewLine + obEx.ToString());
            bOk = false;
            ShowMessage(ResourceStrings.GetString(23331561), this, DialogHelper.DialogFlags.None, obEx.Message, MessageBoxButtons.OK, MessageBoxIcon.Error, false, MessageBoxDefaultButton.Button2);
        }
        return bOk;
    }

    /// <summary>
    /// A license upgrade is offered only when licensing is enabled and the connected device is
    /// wireless and reports that it needs an update.
    /// </summary>
    private bool IsLicenseUpgradeAvailable()
    {
        return RFEGeneral != null && DialogHelper.IsLicenseUpgradeEnabled() && RFEGeneral.IsWirelessModel() && RFEGeneral.NeedsUpdate();
    }

    #endregion

    #region Timer and status

    /// <summary>
    /// Removing the handler before adding it keeps exactly one subscription, however often the
    /// timer is restarted.
    /// </summary>
    private void StartTimer()
    {
        m_RunningTimer.Interval = 50;
        m_RunningTimer.Tick -= OnTimerTick;
        m_RunningTimer.Tick += OnTimerTick;
        m_RunningTimer.Enabled = true;
    }

    /// <summary>
    /// Each tick runs one of three modes. After a verified upgrade it keeps draining device data.
    /// While a package is loaded it polls until Activation is verified, then finalises the buttons.
    /// In manual mode it polls for the bootloader, confirms the model once and rescans ports. The
    /// guard flag stops overlapping ticks when the handler pumps messages, and every tick flushes
    /// the reporter and trace logs.
    /// </summary>
    private void OnTimerTick(object sender, EventArgs e)
    {
        if (m_bTimerRunning)
            return;

        m_bTimerRunning = true;
        try
        {
            string strReceived = string.Empty;
            if (m_bUpgradeFinished)
            {
                RFEGeneral.ProcessReceivedData(true, out strReceived);
            }
            else if (Activation.IsLoaded())
            {
                // A loaded package means flashing is under way, so manual-only handling ends here.
                m_bManualModeOnly = false;
                if (m_bTimerFocus && !Activation.IsVerified())
                    RFEGeneral.ProcessReceivedData(true, out strReceived);
                if (Activation.IsVerified())
                {
                    Cursor.Current = Cursors.Default;
                    m_bTimerFocus = true;
                    m_bUpgradeFinished = true;
                    labelUpgradingStatus.Visible = false;
                    labelUpgradedFWContent.Location = new Point(CenterX(labelUpgradedFWContent.Width), progressBarUpdating.Top / 2);
                    // A locked result enables Next, which leads to the results page, and hides the
                    // home button. Otherwise the home button is shown so the user can leave.
                    buttonOtherDevice.Visible = !Activation.IsLocked();
                    buttonNext.Enabled = Activation.IsLocked();
                    buttonCancelServer.Enabled = true;
                    buttonOtherDevice.Enabled = true;
                    m_strCloseWarning = Activation.IsLocked() ? string.Empty : m_strCloseWarning;
                }
            }
            else if (m_bManualModeOnly)
            {
                RFEGeneral.ProcessReceivedData(true, out strReceived);
                Thread.Sleep(100);
                if (Activation.IsAuthenticated())
                {
                    // Devices without any of the three status flags need the user to confirm the
                    // analyzer or generator choice. The timer is stopped while the modal dialog is
                    // open. Declining resets the Activation session and starts the manual page
                    // over.
                    if (!Activation.IsTwoStatus() && !Activation.IsEightStatus() && !Activation.IsZeroStatus())
                    {
                        if (!m_bManualLicenseChecked)
                        {
                            StopTimer();
                            if (ConfirmManualModel())
                            {
                                m_bManualLicenseChecked = true;
                                StartTimer();
                                CheckFirmwareServer();
                            }
                            else
                            {
                                Activation.ResetSession();
                                ShowManualBootloaderPage();
                            }
                        }
                    }
                    else if (!m_bManualLicenseChecked)
                    {
                        m_bManualLicenseChecked = true;
                        CheckFirmwareServer();
                    }
                }
                // Rescans ports while waiting for the device. The first five scans call
                // AutoDetectPort with true, later ones with false. MANUAL launch mode waits for
                // exactly one candidate; other modes wait for the port used before.
                if (m_bManualModeOnly && !m_bLicenseMode && !RFEGeneral.IsDeviceOnline() && !buttonNext.Enabled)
                {
                    RFEGeneral.AutoDetectPort(m_iCountScan < 5);
                    if (m_iCountScan < 5)
                        m_iCountScan++;
                    if (m_Mode == LaunchMode.MANUAL)
                        m_bLicenseMode = RFEGeneral.GetCandidatePorts() != null && RFEGeneral.GetCandidatePorts().Length == 1;
                    else
                        m_bLicenseMode = RFEGeneral.GetCandidatePorts() != null && RFEGeneral.GetCandidatePorts().Contains(m_LastPort);
                    buttonNext.Enabled = m_bLicenseMode;
                }
            }
            FlushReporterLog();
            FlushTraceLog();
        }
        catch (Exception obEx)
        {
            ReportLog(ResourceStrings.GetString(23331506) + obEx.Message);
        }
        finally
        {
            m_bTimerRunning = false;
        }
    }

    private void StopTimer()
    {
        m_RunningTimer.Enabled = false;
    }

    /// <summary>
    /// Forwards text from reporter and device events into ReportLog; any other event args log an
    /// empty string.
    /// </summary>
    private void OnStatusUpdated(object sender, EventArgs e)
    {
        try
        {
            string strText = string.Empty;
            if (e is ValueEventArgs)
                strText = ((ValueEventArgs)e).GetValue();
            else if (e is TextEventArgs)
                strText = ((TextEventArgs)e).GetText();
            ReportLog(strText);
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
        }
    }

    /// <summary>
    /// Exports the report. On failure it queues the upload and shows a message unless in debug
    /// mode. It then waits 3 seconds, frees the device, exits the application and returns false. On
    /// success it queues the upload and returns true.
    /// </summary>
    public bool EnsureLoggedIn()
    {
        if (!GetConfigStore().ExportReport(ResourceStrings.GetString(23331487), null, ResourceStrings.GetString(23331452)))
        {
            GetConfigStore().QueueFileForUpload(m_Device, 0);
            FlushReporterLog();
            if (!DiagnosticReporter.IsDebugMode())
                DialogHelper.ShowMessage(Localization.Translate(ResourceStrings.GetString(23331423)), this, DialogHelper.DialogFlags.None, Localization.Translate(ResourceStrings.GetString(23332881)), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
            Thread.Sleep(3000);
            ReportLog(ResourceStrings.GetString(23331401));
            ReleaseResources();
            Application.Exit();
            return false;
        }
        GetConfigStore().QueueFileForUpload(m_Device, 0);
        FlushReporterLog();
        return true;
    }

    /// <summary>
    /// Drains reporter lines into the log; an empty or null line ends the drain.
    /// </summary>
    private void FlushReporterLog()
    {
        try
        {
            bool bDone = false;
            do
            {
                string strLine = DiagnosticReporter.DequeueLogLine();
                if (!string.IsNullOrEmpty(strLine))
                    ReportLog(ResourceStrings.GetString(23331373) + strLine + Environment.NewLine);
                else
                    bDone = true;
            } while (!bDone);
        }
        catch (Exception obEx)
        {
            ReportLog(obEx.ToString());
        }
    }

    /// <summary>
    /// Moves buffered trace text and the controller's log text into ReportLog.
    /// </summary>
    private void FlushTraceLog()
    {
        try
        {
            string strTrace = TraceLog.TakeLog();
            if (!string.IsNullOrEmpty(strTrace))
                ReportLog(strTrace);
            if (RFEGeneral != null)
            {
                string strDevice = RFEGeneral.TakeLogText();
                if (!string.IsNullOrEmpty(strDevice))
                    ReportLog(strDevice);
            }
        }
        catch (Exception obEx)
        {
            ReportLog(ResourceStrings.GetString(23331346) + obEx.ToString());
        }
    }

    public void AddStatusListener(EventHandler objHandler)
    {
        StatusUpdated += objHandler;
    }

    public void RemoveStatusListener(EventHandler objHandler)
    {
        StatusUpdated -= objHandler;
    }

    /// <summary>
    /// Raises StatusUpdated; with no subscriber, the log text is dropped.
    /// </summary>
    private void RaiseStatusUpdated(TextEventArgs objArgs)
    {
        if (StatusUpdated != null)
            StatusUpdated(this, objArgs);
    }

    private void ReportLog(string strText)
    {
        RaiseStatusUpdated(new TextEventArgs(strText));
    }

    private void ReportException(Exception obEx)
    {
        ReportLog(ResourceStrings.GetString(23337533) + obEx.ToString());
    }

    /// <summary>
    /// Runs once and is skipped in OFFLINE launch mode. Behind a progress window it checks internet
    /// access, then server status. If either check fails outside offline mode, it shows an error,
    /// hides Next and closes the form; the blocked or outdated check follows.
    /// </summary>
    private void CheckServerAccess()
    {
        if (m_bServerChecked)
            return;

        m_bServerChecked = true;
        try
        {
            Cursor.Current = Cursors.WaitCursor;
            string strMessage = string.Empty;
            bool bOk = false;
            if (m_Mode != LaunchMode.OFFLINE)
            {
                ActiveControl = null;
                using (ProgressForm objProgress = new ProgressForm())
                {
                    objProgress.SetStyle(1);
                    objProgress.Show(this);
                    Thread.Sleep(100);
                    Application.DoEvents();
                    bOk = DialogHelper.CheckInternetAccess(out strMessage);
                    if (!string.IsNullOrEmpty(strMessage))
                        ReportLog(strMessage);
                    if (bOk)
                    {
                        bOk = DialogHelper.CheckServerStatus(out strMessage);
                        if (!string.IsNullOrEmpty(strMessage))
                            ReportLog(strMessage + Environment.NewLine);
                    }
                    objProgress.Hide();
                }
                if (!bOk && !DialogHelper.IsOfflineMode())
                {
                    string strError = ResourceStrings.GetString(23331826) + Environment.NewLine;
                    ReportLog(strError);
                    ShowMessage(strError, this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23331762), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
                    buttonNext.Visible = false;
                    Close();
                }
                CheckSoftwareStatus();
            }
        }
        catch (Exception obEx)
        {
            ReportException(obEx);
        }
        finally
        {
            Cursor.Current = Cursors.Default;
        }
    }

    /// <summary>
    /// Blocked software shows a message, hides Next and closes the form. Outdated software shows
    /// the same message but lets the wizard continue.
    /// </summary>
    private void CheckSoftwareStatus()
    {
        ReportLog(ResourceStrings.GetString(23331744) + DialogHelper.IsSoftwareBlocked().ToString() + ResourceStrings.GetString(23331711) + DialogHelper.IsSoftwareOutdated().ToString() + ResourceStrings.GetString(23370618));
        string strMessage = ResourceStrings.GetString(23331671) + Environment.NewLine + ResourceStrings.GetString(23331603) + Environment.NewLine + Environment.NewLine + ResourceStrings.GetString(23383831) + GetSupportInfo();
        if (DialogHelper.IsSoftwareBlocked())
        {
            ReportLog(ResourceStrings.GetString(23337533) + strMessage);
            ShowMessage(strMessage, this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23331762), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
            buttonNext.Visible = false;
            Close();
            return;
        }
        if (DialogHelper.IsSoftwareOutdated())
        {
            ReportLog(strMessage);
            ShowMessage(strMessage, this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23331762), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
        }
    }

    private string GetSupportInfo()
    {
        return string.Empty + ResourceStrings.GetString(23331044);
    }

    /// <summary>
    /// Hides the splash and disposes the controller, clearing both references so a second call does
    /// nothing. Errors are ignored.
    /// </summary>
    private void ReleaseResources()
    {
        try
        {
            if (session != null)
            {
                session.HideSplash();
                session = null;
            }
            if (RFEGeneral != null)
            {
                RFEGeneral.Dispose();
                RFEGeneral = null;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Returns the left offset that centres a control of the given width in the page area; all
    /// pages share groupBoxWelcome's width. Example: page width 530 and control width 122 give 204.
    /// </summary>
    private int CenterX(int iWidth)
    {
        return (groupBoxWelcome.Width - iWidth) / 2;
    }

    /// <summary>
    /// True only for a non-null data set without tables, meaning the server status still has to be
    /// fetched.
    /// </summary>
    private bool IsStatusEmpty()
    {
        return dStatus != null && dStatus.Tables.Count == 0;
    }

    /// <summary>
    /// Clears the active control before showing the dialog; the result is DialogHelper's boolean
    /// answer.
    /// </summary>
    private bool ShowMessage(string strMessage, IWin32Window objOwner, DialogHelper.DialogFlags eFlags, string strTitle, MessageBoxButtons eButtons, MessageBoxIcon eIcon, bool bOption, MessageBoxDefaultButton eDefaultButton)
    {
        ActiveControl = null;
        return DialogHelper.ShowMessage(strMessage, objOwner, eFlags, strTitle, eButtons, eIcon, bOption, eDefaultButton);
    }

    /// <summary>
    /// Pauses timer polling during the close prompt and cancels the close if ConfirmClose says so.
    /// Standalone, it shows the splash, flushes logs, queues the report upload, sends the
    /// Activation report and releases the device. With a parent, it restores auto refresh on the
    /// borrowed connection. It returns OK only if Activation verified the upgrade, otherwise Abort.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        m_bTimerFocus = false;
        if (ConfirmClose())
        {
            e.Cancel = true;
            m_bTimerFocus = true;
            return;
        }
        StopTimer();
        if (DialogHelper.IsUpgradePending())
            ReportLog(ResourceStrings.GetString(23337358));
        ReportLog(ResourceStrings.GetString(23337320));
        if (!m_bProceedCancel)
        {
            session.ShowSplash(this, true);
            Cursor.Current = Cursors.WaitCursor;
            FlushReporterLog();
            FlushTraceLog();
            GetConfigStore().QueueFileForUpload(m_Device, 5);
            Activation.SendReport();
            FlushReporterLog();
            ReleaseResources();
            Cursor.Current = Cursors.Default;
            return;
        }
        RFEGeneral.SetAutoRefresh(true);
        DialogResult = Activation.IsVerified() ? DialogResult.OK : DialogResult.Abort;
    }

    /// <summary>
    /// Disposes the designer components; the device controller is released separately by
    /// ReleaseResources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    #endregion

    #region Designer

    /// <summary>
    /// Creates every page and control at design positions that OnLoad later replaces. It sets
    /// defaults such as the checked STANDARD, analyzer and new-notes radios. It also wires the
    /// form's Load, Shown and FormClosing events and the control click and change handlers.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeWizardForm));
        this.buttonNext = new System.Windows.Forms.Button();
        this.groupBoxRunning = new System.Windows.Forms.GroupBox();
        this.buttonOpenDocument = new System.Windows.Forms.Button();
        this.labelServerVersion = new System.Windows.Forms.Label();
        this.labelFirmwareVersionCurrent = new System.Windows.Forms.Label();
        this.labelModel = new System.Windows.Forms.Label();
        this.labelServiceStatus = new System.Windows.Forms.Label();
        this.labelService = new System.Windows.Forms.Label();
        this.labelFirmwareVersionRunning = new System.Windows.Forms.Label();
        this.labelFirmwareServer = new System.Windows.Forms.Label();
        this.labelServiceRunning = new System.Windows.Forms.Label();
        this.labelRunningInfo = new System.Windows.Forms.Label();
        this.groupBoxUpgraded = new System.Windows.Forms.GroupBox();
        this.panelUpgrading = new System.Windows.Forms.Panel();
        this.labelUpgradingStatus = new System.Windows.Forms.Label();
        this.labelUpgradedFWContent = new System.Windows.Forms.Label();
        this.progressBarUpdating = new System.Windows.Forms.ProgressBar();
        this.textDetails = new System.Windows.Forms.TextBox();
        this.panelUpgradeInfo = new System.Windows.Forms.Panel();
        this.pictureBoxUpgradeProgress = new System.Windows.Forms.PictureBox();
        this.labelUpgradeInfo = new System.Windows.Forms.Label();
        this.groupBoxPage1 = new System.Windows.Forms.GroupBox();
        this.buttonOpenNotes = new System.Windows.Forms.Button();
        this.textBoxPrevious = new System.Windows.Forms.TextBox();
        this.radioButtonPrevious = new System.Windows.Forms.RadioButton();
        this.radioButtonNew = new System.Windows.Forms.RadioButton();
        this.pictureBoxFirmware = new System.Windows.Forms.PictureBox();
        this.labelFirmwareTitle = new System.Windows.Forms.Label();
        this.labelWelcome2 = new System.Windows.Forms.Label();
        this.labelFirmwareUpdateServer = new System.Windows.Forms.Label();
        this.labelDeviceServer = new System.Windows.Forms.Label();
        this.groupBoxUpgrade = new System.Windows.Forms.GroupBox();
        this.buttonSelectPort = new System.Windows.Forms.Button();
        this.radioOptionPLUS = new System.Windows.Forms.RadioButton();
        this.radioOptionSTANDARD = new System.Windows.Forms.RadioButton();
        this.pictureBoxConnection = new System.Windows.Forms.PictureBox();
        this.buttonRefresh = new System.Windows.Forms.Button();
        this.buttonOtherDevice = new System.Windows.Forms.Button();
        this.buttonCancelServer = new System.Windows.Forms.Button();
        this.labelWelcome1 = new System.Windows.Forms.Label();
        this.labelWelcomeLink = new System.Windows.Forms.Label();
        this.groupBoxWelcome = new System.Windows.Forms.GroupBox();
        this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
        this.labelNoDevice = new System.Windows.Forms.Label();
        this.groupBoxOfflineFile = new System.Windows.Forms.GroupBox();
        this.labelOfflineStep2 = new System.Windows.Forms.Label();
        this.buttonOfflineFile = new System.Windows.Forms.Button();
        this.textBoxOfflineFilePath = new System.Windows.Forms.TextBox();
        this.linkOfflineFile = new System.Windows.Forms.LinkLabel();
        this.labelOfflineTitle = new System.Windows.Forms.Label();
        this.groupBoxManualBootloader = new System.Windows.Forms.GroupBox();
        this.labelSAModel = new System.Windows.Forms.Label();
        this.radioOptionGenerator = new System.Windows.Forms.RadioButton();
        this.radioOptionAnalyzer = new System.Windows.Forms.RadioButton();
        this.pictureBoxManual = new System.Windows.Forms.PictureBox();
        this.labelAvailable = new System.Windows.Forms.Label();
        this.groupBoxLicense = new System.Windows.Forms.GroupBox();
        this.labelLicenseFound = new System.Windows.Forms.Label();
        this.labelDeviceCode = new System.Windows.Forms.Label();
        this.textBoxDeviceCode = new System.Windows.Forms.TextBox();
        this.labelLicenseMsg1 = new System.Windows.Forms.Label();
        this.buttonLicenseCheck = new System.Windows.Forms.Button();
        this.labelLicenseTitle = new System.Windows.Forms.Label();
        this.labelEmail = new System.Windows.Forms.Label();
        this.textBoxEmail = new System.Windows.Forms.TextBox();
        this.textBoxValueLicense = new System.Windows.Forms.TextBox();
        this.labelLicenseKey = new System.Windows.Forms.Label();
        this.toolTipMessage = new System.Windows.Forms.ToolTip(this.components);
        this.groupBoxRunning.SuspendLayout();
        this.groupBoxUpgraded.SuspendLayout();
        this.panelUpgrading.SuspendLayout();
        this.panelUpgradeInfo.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpgradeProgress)).BeginInit();
        this.groupBoxPage1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFirmware)).BeginInit();
        this.groupBoxUpgrade.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnection)).BeginInit();
        this.groupBoxWelcome.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
        this.groupBoxOfflineFile.SuspendLayout();
        this.groupBoxManualBootloader.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxManual)).BeginInit();
        this.groupBoxLicense.SuspendLayout();
        this.SuspendLayout();
        // 
        // buttonNext
        // 
        this.buttonNext.Location = new System.Drawing.Point(177, 368);
        this.buttonNext.Name = ResourceStrings.GetString(23331022);
        this.buttonNext.Size = new System.Drawing.Size(79, 43);
        this.buttonNext.TabIndex = 0;
        this.buttonNext.Text = ResourceStrings.GetString(23331006);
        this.buttonNext.UseVisualStyleBackColor = true;
        this.buttonNext.Click += new System.EventHandler(this.OnButton1);
        // 
        // groupBoxRunning
        // 
        this.groupBoxRunning.Controls.Add(this.buttonOpenDocument);
        this.groupBoxRunning.Controls.Add(this.labelServerVersion);
        this.groupBoxRunning.Controls.Add(this.labelFirmwareVersionCurrent);
        this.groupBoxRunning.Controls.Add(this.labelModel);
        this.groupBoxRunning.Controls.Add(this.labelServiceStatus);
        this.groupBoxRunning.Controls.Add(this.labelService);
        this.groupBoxRunning.Controls.Add(this.labelFirmwareVersionRunning);
        this.groupBoxRunning.Controls.Add(this.labelFirmwareServer);
        this.groupBoxRunning.Controls.Add(this.labelServiceRunning);
        this.groupBoxRunning.Controls.Add(this.labelRunningInfo);
        this.groupBoxRunning.Location = new System.Drawing.Point(556, 21);
        this.groupBoxRunning.Name = ResourceStrings.GetString(23330978);
        this.groupBoxRunning.Size = new System.Drawing.Size(300, 194);
        this.groupBoxRunning.TabIndex = 3;
        this.groupBoxRunning.TabStop = false;
        this.groupBoxRunning.Visible = false;
        // 
        // buttonOpenDocument
        // 
        this.buttonOpenDocument.ForeColor = System.Drawing.Color.Blue;
        this.buttonOpenDocument.Location = new System.Drawing.Point(221, 94);
        this.buttonOpenDocument.Name = ResourceStrings.GetString(23330970);
        this.buttonOpenDocument.Size = new System.Drawing.Size(73, 47);
        this.buttonOpenDocument.TabIndex = 11;
        this.buttonOpenDocument.Text = ResourceStrings.GetString(23330934);
        this.toolTipMessage.SetToolTip(this.buttonOpenDocument, ResourceStrings.GetString(23330914));
        this.buttonOpenDocument.UseVisualStyleBackColor = true;
        this.buttonOpenDocument.Visible = false;
        this.buttonOpenDocument.Click += new System.EventHandler(this.OnOpenDocument);
        // 
        // labelServerVersion
        // 
        this.labelServerVersion.AutoSize = true;
        this.labelServerVersion.Location = new System.Drawing.Point(20, 78);
        this.labelServerVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelServerVersion.Name = ResourceStrings.GetString(23330875);
        this.labelServerVersion.Size = new System.Drawing.Size(161, 18);
        this.labelServerVersion.TabIndex = 8;
        this.labelServerVersion.Text = ResourceStrings.GetString(23337838);
        // 
        // labelFirmwareVersionCurrent
        // 
        this.labelFirmwareVersionCurrent.AutoSize = true;
        this.labelFirmwareVersionCurrent.Location = new System.Drawing.Point(20, 94);
        this.labelFirmwareVersionCurrent.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelFirmwareVersionCurrent.Name = ResourceStrings.GetString(23330857);
        this.labelFirmwareVersionCurrent.Size = new System.Drawing.Size(134, 18);
        this.labelFirmwareVersionCurrent.TabIndex = 7;
        this.labelFirmwareVersionCurrent.Text = ResourceStrings.GetString(23330820);
        // 
        // labelModel
        // 
        this.labelModel.AutoSize = true;
        this.labelModel.Location = new System.Drawing.Point(20, 110);
        this.labelModel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelModel.Name = ResourceStrings.GetString(23331323);
        this.labelModel.Size = new System.Drawing.Size(186, 18);
        this.labelModel.TabIndex = 6;
        this.labelModel.Text = ResourceStrings.GetString(23331305);
        // 
        // labelServiceStatus
        // 
        this.labelServiceStatus.AutoSize = true;
        this.labelServiceStatus.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelServiceStatus.ForeColor = System.Drawing.Color.Blue;
        this.labelServiceStatus.Location = new System.Drawing.Point(10, 172);
        this.labelServiceStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelServiceStatus.Name = ResourceStrings.GetString(23331272);
        this.labelServiceStatus.Size = new System.Drawing.Size(191, 18);
        this.labelServiceStatus.TabIndex = 3;
        this.labelServiceStatus.Text = ResourceStrings.GetString(23331239);
        this.labelServiceStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // labelService
        // 
        this.labelService.AutoSize = true;
        this.labelService.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelService.Location = new System.Drawing.Point(20, 62);
        this.labelService.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelService.Name = ResourceStrings.GetString(23331226);
        this.labelService.Size = new System.Drawing.Size(144, 18);
        this.labelService.TabIndex = 2;
        this.labelService.Text = ResourceStrings.GetString(23335319);
        // 
        // labelFirmwareVersionRunning
        // 
        this.labelFirmwareVersionRunning.AutoSize = true;
        this.labelFirmwareVersionRunning.Location = new System.Drawing.Point(21, 142);
        this.labelFirmwareVersionRunning.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelFirmwareVersionRunning.Name = ResourceStrings.GetString(23331212);
        this.labelFirmwareVersionRunning.Size = new System.Drawing.Size(221, 18);
        this.labelFirmwareVersionRunning.TabIndex = 4;
        this.labelFirmwareVersionRunning.Text = ResourceStrings.GetString(23331173);
        // 
        // labelFirmwareServer
        // 
        this.labelFirmwareServer.AutoSize = true;
        this.labelFirmwareServer.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelFirmwareServer.ForeColor = System.Drawing.Color.Blue;
        this.labelFirmwareServer.Location = new System.Drawing.Point(103, 46);
        this.labelFirmwareServer.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelFirmwareServer.Name = ResourceStrings.GetString(23331151);
        this.labelFirmwareServer.Size = new System.Drawing.Size(136, 18);
        this.labelFirmwareServer.TabIndex = 1;
        this.labelFirmwareServer.Text = ResourceStrings.GetString(23335311);
        // 
        // labelServiceRunning
        // 
        this.labelServiceRunning.AutoSize = true;
        this.labelServiceRunning.Location = new System.Drawing.Point(21, 126);
        this.labelServiceRunning.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelServiceRunning.Name = ResourceStrings.GetString(23331134);
        this.labelServiceRunning.Size = new System.Drawing.Size(169, 18);
        this.labelServiceRunning.TabIndex = 5;
        this.labelServiceRunning.Text = ResourceStrings.GetString(23331093);
        // 
        // labelRunningInfo
        // 
        this.labelRunningInfo.AutoSize = true;
        this.labelRunningInfo.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelRunningInfo.ForeColor = System.Drawing.Color.Blue;
        this.labelRunningInfo.Location = new System.Drawing.Point(20, 30);
        this.labelRunningInfo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelRunningInfo.Name = ResourceStrings.GetString(23388555);
        this.labelRunningInfo.Size = new System.Drawing.Size(313, 18);
        this.labelRunningInfo.TabIndex = 0;
        this.labelRunningInfo.Text = ResourceStrings.GetString(23346935);
        this.labelRunningInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // groupBoxUpgraded
        // 
        this.groupBoxUpgraded.Controls.Add(this.panelUpgrading);
        this.groupBoxUpgraded.Controls.Add(this.panelUpgradeInfo);
        this.groupBoxUpgraded.Location = new System.Drawing.Point(875, 311);
        this.groupBoxUpgraded.Name = ResourceStrings.GetString(23346906);
        this.groupBoxUpgraded.Size = new System.Drawing.Size(294, 234);
        this.groupBoxUpgraded.TabIndex = 3;
        this.groupBoxUpgraded.TabStop = false;
        this.groupBoxUpgraded.Visible = false;
        // 
        // panelUpgrading
        // 
        this.panelUpgrading.Controls.Add(this.labelUpgradingStatus);
        this.panelUpgrading.Controls.Add(this.labelUpgradedFWContent);
        this.panelUpgrading.Controls.Add(this.progressBarUpdating);
        this.panelUpgrading.Controls.Add(this.textDetails);
        this.panelUpgrading.Location = new System.Drawing.Point(17, 89);
        this.panelUpgrading.Name = ResourceStrings.GetString(23346877);
        this.panelUpgrading.Size = new System.Drawing.Size(267, 128);
        this.panelUpgrading.TabIndex = 128;
        // 
        // labelUpgradingStatus
        // 
        this.labelUpgradingStatus.AutoSize = true;
        this.labelUpgradingStatus.Location = new System.Drawing.Point(4, 103);
        this.labelUpgradingStatus.Name = ResourceStrings.GetString(23346835);
        this.labelUpgradingStatus.Size = new System.Drawing.Size(36, 18);
        this.labelUpgradingStatus.TabIndex = 127;
        this.labelUpgradingStatus.Text = ResourceStrings.GetString(23346804);
        this.labelUpgradingStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // labelUpgradedFWContent
        // 
        this.labelUpgradedFWContent.AutoSize = true;
        this.labelUpgradedFWContent.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelUpgradedFWContent.ForeColor = System.Drawing.Color.Blue;
        this.labelUpgradedFWContent.Location = new System.Drawing.Point(7, 12);
        this.labelUpgradedFWContent.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelUpgradedFWContent.Name = ResourceStrings.GetString(23346808);
        this.labelUpgradedFWContent.Size = new System.Drawing.Size(396, 18);
        this.labelUpgradedFWContent.TabIndex = 1;
        this.labelUpgradedFWContent.Text = ResourceStrings.GetString(23346783);
        this.labelUpgradedFWContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.labelUpgradedFWContent.Visible = false;
        // 
        // progressBarUpdating
        // 
        this.progressBarUpdating.ForeColor = System.Drawing.SystemColors.ControlText;
        this.progressBarUpdating.Location = new System.Drawing.Point(5, 33);
        this.progressBarUpdating.Name = ResourceStrings.GetString(23346728);
        this.progressBarUpdating.Size = new System.Drawing.Size(250, 23);
        this.progressBarUpdating.Step = 1;
        this.progressBarUpdating.TabIndex = 126;
        this.progressBarUpdating.Value = 50;
        this.progressBarUpdating.Visible = false;
        // 
        // textDetails
        // 
        this.textDetails.BackColor = System.Drawing.Color.White;
        this.textDetails.Font = new System.Drawing.Font(ResourceStrings.GetString(23346703), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textDetails.Location = new System.Drawing.Point(12, 62);
        this.textDetails.Multiline = true;
        this.textDetails.Name = ResourceStrings.GetString(23347184);
        this.textDetails.ReadOnly = true;
        this.textDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.textDetails.Size = new System.Drawing.Size(243, 38);
        this.textDetails.TabIndex = 125;
        // 
        // panelUpgradeInfo
        // 
        this.panelUpgradeInfo.Controls.Add(this.pictureBoxUpgradeProgress);
        this.panelUpgradeInfo.Controls.Add(this.labelUpgradeInfo);
        this.panelUpgradeInfo.Location = new System.Drawing.Point(19, 18);
        this.panelUpgradeInfo.Name = ResourceStrings.GetString(23347177);
        this.panelUpgradeInfo.Size = new System.Drawing.Size(267, 65);
        this.panelUpgradeInfo.TabIndex = 127;
        // 
        // pictureBoxUpgradeProgress
        // 
        this.pictureBoxUpgradeProgress.Location = new System.Drawing.Point(5, 7);
        this.pictureBoxUpgradeProgress.Name = ResourceStrings.GetString(23388561);
        this.pictureBoxUpgradeProgress.Size = new System.Drawing.Size(86, 50);
        this.pictureBoxUpgradeProgress.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.pictureBoxUpgradeProgress.TabIndex = 1;
        this.pictureBoxUpgradeProgress.TabStop = false;
        // 
        // labelUpgradeInfo
        // 
        this.labelUpgradeInfo.AutoSize = true;
        this.labelUpgradeInfo.Location = new System.Drawing.Point(183, 22);
        this.labelUpgradeInfo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelUpgradeInfo.Name = ResourceStrings.GetString(23347136);
        this.labelUpgradeInfo.Size = new System.Drawing.Size(44, 18);
        this.labelUpgradeInfo.TabIndex = 0;
        this.labelUpgradeInfo.Text = ResourceStrings.GetString(23347129);
        // 
        // groupBoxPage1
        // 
        this.groupBoxPage1.Controls.Add(this.buttonOpenNotes);
        this.groupBoxPage1.Controls.Add(this.textBoxPrevious);
        this.groupBoxPage1.Controls.Add(this.radioButtonPrevious);
        this.groupBoxPage1.Controls.Add(this.radioButtonNew);
        this.groupBoxPage1.Controls.Add(this.pictureBoxFirmware);
        this.groupBoxPage1.Controls.Add(this.labelFirmwareTitle);
        this.groupBoxPage1.Location = new System.Drawing.Point(14, 139);
        this.groupBoxPage1.Name = ResourceStrings.GetString(23347116);
        this.groupBoxPage1.Size = new System.Drawing.Size(245, 223);
        this.groupBoxPage1.TabIndex = 4;
        this.groupBoxPage1.TabStop = false;
        this.groupBoxPage1.Visible = false;
        // 
        // buttonOpenNotes
        // 
        this.buttonOpenNotes.AutoSize = true;
        this.buttonOpenNotes.ForeColor = System.Drawing.Color.Blue;
        this.buttonOpenNotes.Location = new System.Drawing.Point(130, 114);
        this.buttonOpenNotes.Name = ResourceStrings.GetString(23347075);
        this.buttonOpenNotes.Size = new System.Drawing.Size(111, 36);
        this.buttonOpenNotes.TabIndex = 125;
        this.buttonOpenNotes.Text = ResourceStrings.GetString(23330934);
        this.buttonOpenNotes.UseVisualStyleBackColor = true;
        this.buttonOpenNotes.Click += new System.EventHandler(this.OnOpenDocument);
        // 
        // textBoxPrevious
        // 
        this.textBoxPrevious.BackColor = System.Drawing.Color.White;
        this.textBoxPrevious.Font = new System.Drawing.Font(ResourceStrings.GetString(23346703), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBoxPrevious.Location = new System.Drawing.Point(17, 156);
        this.textBoxPrevious.Multiline = true;
        this.textBoxPrevious.Name = ResourceStrings.GetString(23347068);
        this.textBoxPrevious.ReadOnly = true;
        this.textBoxPrevious.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.textBoxPrevious.Size = new System.Drawing.Size(191, 53);
        this.textBoxPrevious.TabIndex = 124;
        // 
        // radioButtonPrevious
        // 
        this.radioButtonPrevious.Appearance = System.Windows.Forms.Appearance.Button;
        this.radioButtonPrevious.AutoSize = true;
        this.radioButtonPrevious.Location = new System.Drawing.Point(130, 83);
        this.radioButtonPrevious.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        this.radioButtonPrevious.Name = ResourceStrings.GetString(23347030);
        this.radioButtonPrevious.Size = new System.Drawing.Size(81, 28);
        this.radioButtonPrevious.TabIndex = 122;
        this.radioButtonPrevious.Text = ResourceStrings.GetString(23347008);
        this.radioButtonPrevious.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.radioButtonPrevious.UseVisualStyleBackColor = true;
        this.radioButtonPrevious.Click += new System.EventHandler(this.OnNotesOptionClick);
        // 
        // radioButtonNew
        // 
        this.radioButtonNew.Appearance = System.Windows.Forms.Appearance.Button;
        this.radioButtonNew.AutoSize = true;
        this.radioButtonNew.Checked = true;
        this.radioButtonNew.Location = new System.Drawing.Point(130, 54);
        this.radioButtonNew.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        this.radioButtonNew.Name = ResourceStrings.GetString(23347007);
        this.radioButtonNew.Size = new System.Drawing.Size(108, 28);
        this.radioButtonNew.TabIndex = 121;
        this.radioButtonNew.TabStop = true;
        this.radioButtonNew.Text = ResourceStrings.GetString(23346985);
        this.radioButtonNew.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.radioButtonNew.UseVisualStyleBackColor = true;
        this.radioButtonNew.Click += new System.EventHandler(this.OnNotesOptionClick);
        // 
        // pictureBoxFirmware
        // 
        this.pictureBoxFirmware.Location = new System.Drawing.Point(17, 54);
        this.pictureBoxFirmware.Margin = new System.Windows.Forms.Padding(2);
        this.pictureBoxFirmware.Name = ResourceStrings.GetString(23346949);
        this.pictureBoxFirmware.Size = new System.Drawing.Size(108, 62);
        this.pictureBoxFirmware.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.pictureBoxFirmware.TabIndex = 7;
        this.pictureBoxFirmware.TabStop = false;
        this.pictureBoxFirmware.Click += new System.EventHandler(this.OnFirmwareImageClick);
        // 
        // labelFirmwareTitle
        // 
        this.labelFirmwareTitle.AutoSize = true;
        this.labelFirmwareTitle.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelFirmwareTitle.ForeColor = System.Drawing.Color.Blue;
        this.labelFirmwareTitle.Location = new System.Drawing.Point(5, 29);
        this.labelFirmwareTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelFirmwareTitle.Name = ResourceStrings.GetString(23346430);
        this.labelFirmwareTitle.Size = new System.Drawing.Size(361, 18);
        this.labelFirmwareTitle.TabIndex = 0;
        this.labelFirmwareTitle.Text = ResourceStrings.GetString(23346387);
        // 
        // labelWelcome2
        // 
        this.labelWelcome2.AutoSize = true;
        this.labelWelcome2.Location = new System.Drawing.Point(3, 22);
        this.labelWelcome2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelWelcome2.Name = ResourceStrings.GetString(23346336);
        this.labelWelcome2.Size = new System.Drawing.Size(44, 18);
        this.labelWelcome2.TabIndex = 0;
        this.labelWelcome2.Text = ResourceStrings.GetString(23347129);
        this.labelWelcome2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // labelFirmwareUpdateServer
        // 
        this.labelFirmwareUpdateServer.AutoSize = true;
        this.labelFirmwareUpdateServer.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelFirmwareUpdateServer.ForeColor = System.Drawing.Color.Blue;
        this.labelFirmwareUpdateServer.Location = new System.Drawing.Point(92, 185);
        this.labelFirmwareUpdateServer.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelFirmwareUpdateServer.Name = ResourceStrings.GetString(23346331);
        this.labelFirmwareUpdateServer.Size = new System.Drawing.Size(49, 18);
        this.labelFirmwareUpdateServer.TabIndex = 4;
        this.labelFirmwareUpdateServer.Text = ResourceStrings.GetString(23346315);
        // 
        // labelDeviceServer
        // 
        this.labelDeviceServer.AutoSize = true;
        this.labelDeviceServer.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelDeviceServer.ForeColor = System.Drawing.Color.Blue;
        this.labelDeviceServer.Location = new System.Drawing.Point(16, 219);
        this.labelDeviceServer.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelDeviceServer.Name = ResourceStrings.GetString(23346302);
        this.labelDeviceServer.Size = new System.Drawing.Size(144, 18);
        this.labelDeviceServer.TabIndex = 5;
        this.labelDeviceServer.Text = ResourceStrings.GetString(23346285);
        // 
        // groupBoxUpgrade
        // 
        this.groupBoxUpgrade.Controls.Add(this.buttonSelectPort);
        this.groupBoxUpgrade.Controls.Add(this.radioOptionPLUS);
        this.groupBoxUpgrade.Controls.Add(this.radioOptionSTANDARD);
        this.groupBoxUpgrade.Controls.Add(this.pictureBoxConnection);
        this.groupBoxUpgrade.Controls.Add(this.buttonRefresh);
        this.groupBoxUpgrade.Controls.Add(this.labelDeviceServer);
        this.groupBoxUpgrade.Controls.Add(this.labelFirmwareUpdateServer);
        this.groupBoxUpgrade.Controls.Add(this.labelWelcome2);
        this.groupBoxUpgrade.Location = new System.Drawing.Point(265, 12);
        this.groupBoxUpgrade.Name = ResourceStrings.GetString(23346246);
        this.groupBoxUpgrade.Size = new System.Drawing.Size(285, 272);
        this.groupBoxUpgrade.TabIndex = 3;
        this.groupBoxUpgrade.TabStop = false;
        this.groupBoxUpgrade.Visible = false;
        // 
        // buttonSelectPort
        // 
        this.buttonSelectPort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonSelectPort.ForeColor = System.Drawing.Color.Blue;
        this.buttonSelectPort.Location = new System.Drawing.Point(14, 183);
        this.buttonSelectPort.Name = ResourceStrings.GetString(23346232);
        this.buttonSelectPort.Size = new System.Drawing.Size(73, 36);
        this.buttonSelectPort.TabIndex = 9;
        this.buttonSelectPort.Text = ResourceStrings.GetString(23346197);
        this.toolTipMessage.SetToolTip(this.buttonSelectPort, ResourceStrings.GetString(23346200));
        this.buttonSelectPort.UseVisualStyleBackColor = true;
        this.buttonSelectPort.Click += new System.EventHandler(this.OnSelectPort);
        // 
        // radioOptionPLUS
        // 
        this.radioOptionPLUS.Appearance = System.Windows.Forms.Appearance.Button;
        this.radioOptionPLUS.FlatAppearance.BorderSize = 0;
        this.radioOptionPLUS.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
        this.radioOptionPLUS.ForeColor = System.Drawing.Color.Blue;
        this.radioOptionPLUS.Location = new System.Drawing.Point(110, 240);
        this.radioOptionPLUS.Name = ResourceStrings.GetString(23346665);
        this.radioOptionPLUS.Size = new System.Drawing.Size(50, 28);
        this.radioOptionPLUS.TabIndex = 8;
        this.radioOptionPLUS.Text = ResourceStrings.GetString(23346627);
        this.radioOptionPLUS.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.toolTipMessage.SetToolTip(this.radioOptionPLUS, ResourceStrings.GetString(23346632));
        this.radioOptionPLUS.UseVisualStyleBackColor = true;
        // 
        // radioOptionSTANDARD
        // 
        this.radioOptionSTANDARD.Appearance = System.Windows.Forms.Appearance.Button;
        this.radioOptionSTANDARD.Checked = true;
        this.radioOptionSTANDARD.FlatAppearance.BorderSize = 0;
        this.radioOptionSTANDARD.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
        this.radioOptionSTANDARD.ForeColor = System.Drawing.Color.Blue;
        this.radioOptionSTANDARD.Location = new System.Drawing.Point(14, 241);
        this.radioOptionSTANDARD.Name = ResourceStrings.GetString(23346589);
        this.radioOptionSTANDARD.Size = new System.Drawing.Size(66, 29);
        this.radioOptionSTANDARD.TabIndex = 7;
        this.radioOptionSTANDARD.TabStop = true;
        this.radioOptionSTANDARD.Text = ResourceStrings.GetString(23346550);
        this.radioOptionSTANDARD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.toolTipMessage.SetToolTip(this.radioOptionSTANDARD, ResourceStrings.GetString(23346553));
        this.radioOptionSTANDARD.UseVisualStyleBackColor = true;
        this.radioOptionSTANDARD.CheckedChanged += new System.EventHandler(this.OnSelectPlus);
        // 
        // pictureBoxConnection
        // 
        this.pictureBoxConnection.Image = Resources2.GetBitmapResource35();
        this.pictureBoxConnection.Location = new System.Drawing.Point(19, 46);
        this.pictureBoxConnection.Margin = new System.Windows.Forms.Padding(2);
        this.pictureBoxConnection.Name = ResourceStrings.GetString(23346499);
        this.pictureBoxConnection.Size = new System.Drawing.Size(240, 137);
        this.pictureBoxConnection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.pictureBoxConnection.TabIndex = 6;
        this.pictureBoxConnection.TabStop = false;
        // 
        // buttonRefresh
        // 
        this.buttonRefresh.FlatAppearance.BorderSize = 2;
        this.buttonRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.buttonRefresh.ForeColor = System.Drawing.Color.Blue;
        this.buttonRefresh.Location = new System.Drawing.Point(146, 187);
        this.buttonRefresh.Name = ResourceStrings.GetString(23346491);
        this.buttonRefresh.Size = new System.Drawing.Size(68, 29);
        this.buttonRefresh.TabIndex = 4;
        this.buttonRefresh.Text = ResourceStrings.GetString(23346473);
        this.toolTipMessage.SetToolTip(this.buttonRefresh, ResourceStrings.GetString(23346459));
        this.buttonRefresh.UseVisualStyleBackColor = true;
        this.buttonRefresh.Click += new System.EventHandler(this.OnRefreshPorts);
        // 
        // buttonOtherDevice
        // 
        this.buttonOtherDevice.Location = new System.Drawing.Point(12, 368);
        this.buttonOtherDevice.Name = ResourceStrings.GetString(23345897);
        this.buttonOtherDevice.Size = new System.Drawing.Size(79, 43);
        this.buttonOtherDevice.TabIndex = 5;
        this.buttonOtherDevice.Text = ResourceStrings.GetString(23345880);
        this.buttonOtherDevice.UseVisualStyleBackColor = true;
        this.buttonOtherDevice.Click += new System.EventHandler(this.OnHome);
        // 
        // buttonCancelServer
        // 
        this.buttonCancelServer.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonCancelServer.Location = new System.Drawing.Point(92, 368);
        this.buttonCancelServer.Name = ResourceStrings.GetString(23345866);
        this.buttonCancelServer.Size = new System.Drawing.Size(79, 43);
        this.buttonCancelServer.TabIndex = 6;
        this.buttonCancelServer.Text = ResourceStrings.GetString(23345850);
        this.toolTipMessage.SetToolTip(this.buttonCancelServer, ResourceStrings.GetString(23345838));
        this.buttonCancelServer.UseVisualStyleBackColor = true;
        this.buttonCancelServer.Click += new System.EventHandler(this.OnHelp);
        // 
        // labelWelcome1
        // 
        this.labelWelcome1.AutoSize = true;
        this.labelWelcome1.Location = new System.Drawing.Point(96, 44);
        this.labelWelcome1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelWelcome1.Name = ResourceStrings.GetString(23345816);
        this.labelWelcome1.Size = new System.Drawing.Size(44, 18);
        this.labelWelcome1.TabIndex = 0;
        this.labelWelcome1.Text = ResourceStrings.GetString(23347129);
        this.labelWelcome1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // labelWelcomeLink
        // 
        this.labelWelcomeLink.AutoSize = true;
        this.labelWelcomeLink.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelWelcomeLink.ForeColor = System.Drawing.Color.Blue;
        this.labelWelcomeLink.Location = new System.Drawing.Point(62, 98);
        this.labelWelcomeLink.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelWelcomeLink.Name = ResourceStrings.GetString(23345776);
        this.labelWelcomeLink.Size = new System.Drawing.Size(115, 18);
        this.labelWelcomeLink.TabIndex = 1;
        this.labelWelcomeLink.Text = ResourceStrings.GetString(23345751);
        this.labelWelcomeLink.Click += new System.EventHandler(this.OnWelcomeLinkClick);
        // 
        // groupBoxWelcome
        // 
        this.groupBoxWelcome.Controls.Add(this.pictureBoxLogo);
        this.groupBoxWelcome.Controls.Add(this.labelNoDevice);
        this.groupBoxWelcome.Controls.Add(this.labelWelcomeLink);
        this.groupBoxWelcome.Controls.Add(this.labelWelcome1);
        this.groupBoxWelcome.Location = new System.Drawing.Point(14, 14);
        this.groupBoxWelcome.Name = ResourceStrings.GetString(23345730);
        this.groupBoxWelcome.Size = new System.Drawing.Size(245, 119);
        this.groupBoxWelcome.TabIndex = 2;
        this.groupBoxWelcome.TabStop = false;
        this.groupBoxWelcome.Visible = false;
        // 
        // pictureBoxLogo
        // 
        this.pictureBoxLogo.Image = Resources2.GetBitmapResource31();
        this.pictureBoxLogo.Location = new System.Drawing.Point(34, 18);
        this.pictureBoxLogo.Name = ResourceStrings.GetString(23345721);
        this.pictureBoxLogo.Size = new System.Drawing.Size(177, 20);
        this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.pictureBoxLogo.TabIndex = 3;
        this.pictureBoxLogo.TabStop = false;
        // 
        // labelNoDevice
        // 
        this.labelNoDevice.AutoSize = true;
        this.labelNoDevice.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelNoDevice.Location = new System.Drawing.Point(95, 80);
        this.labelNoDevice.Name = ResourceStrings.GetString(23345705);
        this.labelNoDevice.Size = new System.Drawing.Size(45, 18);
        this.labelNoDevice.TabIndex = 2;
        this.labelNoDevice.Text = ResourceStrings.GetString(23346804);
        this.labelNoDevice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // groupBoxOfflineFile
        // 
        this.groupBoxOfflineFile.Controls.Add(this.labelOfflineStep2);
        this.groupBoxOfflineFile.Controls.Add(this.buttonOfflineFile);
        this.groupBoxOfflineFile.Controls.Add(this.textBoxOfflineFilePath);
        this.groupBoxOfflineFile.Controls.Add(this.linkOfflineFile);
        this.groupBoxOfflineFile.Controls.Add(this.labelOfflineTitle);
        this.groupBoxOfflineFile.Location = new System.Drawing.Point(556, 221);
        this.groupBoxOfflineFile.Name = ResourceStrings.GetString(23345664);
        this.groupBoxOfflineFile.Size = new System.Drawing.Size(300, 190);
        this.groupBoxOfflineFile.TabIndex = 7;
        this.groupBoxOfflineFile.TabStop = false;
        this.groupBoxOfflineFile.Visible = false;
        // 
        // labelOfflineStep2
        // 
        this.labelOfflineStep2.AutoSize = true;
        this.labelOfflineStep2.Location = new System.Drawing.Point(110, 58);
        this.labelOfflineStep2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelOfflineStep2.Name = ResourceStrings.GetString(23346171);
        this.labelOfflineStep2.Size = new System.Drawing.Size(44, 18);
        this.labelOfflineStep2.TabIndex = 13;
        this.labelOfflineStep2.Text = ResourceStrings.GetString(23389387);
        this.labelOfflineStep2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // buttonOfflineFile
        // 
        this.buttonOfflineFile.ForeColor = System.Drawing.Color.Blue;
        this.buttonOfflineFile.Location = new System.Drawing.Point(108, 121);
        this.buttonOfflineFile.Name = ResourceStrings.GetString(23346131);
        this.buttonOfflineFile.Size = new System.Drawing.Size(73, 36);
        this.buttonOfflineFile.TabIndex = 12;
        this.buttonOfflineFile.Text = ResourceStrings.GetString(23346125);
        this.toolTipMessage.SetToolTip(this.buttonOfflineFile, ResourceStrings.GetString(23346109));
        this.buttonOfflineFile.UseVisualStyleBackColor = true;
        this.buttonOfflineFile.Click += new System.EventHandler(this.buttonOfflineFile_Click);
        // 
        // textBoxOfflineFilePath
        // 
        this.textBoxOfflineFilePath.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBoxOfflineFilePath.Location = new System.Drawing.Point(46, 89);
        this.textBoxOfflineFilePath.Name = ResourceStrings.GetString(23346063);
        this.textBoxOfflineFilePath.ReadOnly = true;
        this.textBoxOfflineFilePath.Size = new System.Drawing.Size(193, 26);
        this.textBoxOfflineFilePath.TabIndex = 2;
        this.textBoxOfflineFilePath.Text = ResourceStrings.GetString(23346042);
        // 
        // linkOfflineFile
        // 
        this.linkOfflineFile.AutoSize = true;
        this.linkOfflineFile.Location = new System.Drawing.Point(52, 36);
        this.linkOfflineFile.Name = ResourceStrings.GetString(23345986);
        this.linkOfflineFile.Size = new System.Drawing.Size(194, 18);
        this.linkOfflineFile.TabIndex = 1;
        this.linkOfflineFile.TabStop = true;
        this.linkOfflineFile.Text = ResourceStrings.GetString(23345983);
        this.linkOfflineFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkOfflineFile_LinkClicked);
        // 
        // labelOfflineTitle
        // 
        this.labelOfflineTitle.AutoSize = true;
        this.labelOfflineTitle.Location = new System.Drawing.Point(110, 16);
        this.labelOfflineTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelOfflineTitle.Name = ResourceStrings.GetString(23345950);
        this.labelOfflineTitle.Size = new System.Drawing.Size(44, 18);
        this.labelOfflineTitle.TabIndex = 0;
        this.labelOfflineTitle.Text = ResourceStrings.GetString(23347129);
        this.labelOfflineTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // groupBoxManualBootloader
        // 
        this.groupBoxManualBootloader.Controls.Add(this.labelSAModel);
        this.groupBoxManualBootloader.Controls.Add(this.radioOptionGenerator);
        this.groupBoxManualBootloader.Controls.Add(this.radioOptionAnalyzer);
        this.groupBoxManualBootloader.Controls.Add(this.pictureBoxManual);
        this.groupBoxManualBootloader.Controls.Add(this.labelAvailable);
        this.groupBoxManualBootloader.Location = new System.Drawing.Point(875, 33);
        this.groupBoxManualBootloader.Name = ResourceStrings.GetString(23345399);
        this.groupBoxManualBootloader.Size = new System.Drawing.Size(285, 272);
        this.groupBoxManualBootloader.TabIndex = 10;
        this.groupBoxManualBootloader.TabStop = false;
        this.groupBoxManualBootloader.Visible = false;
        // 
        // labelSAModel
        // 
        this.labelSAModel.AutoSize = true;
        this.labelSAModel.Location = new System.Drawing.Point(92, 194);
        this.labelSAModel.Name = ResourceStrings.GetString(23345385);
        this.labelSAModel.Size = new System.Drawing.Size(44, 18);
        this.labelSAModel.TabIndex = 9;
        this.labelSAModel.Text = ResourceStrings.GetString(23347129);
        this.labelSAModel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // radioOptionGenerator
        // 
        this.radioOptionGenerator.Appearance = System.Windows.Forms.Appearance.Button;
        this.radioOptionGenerator.FlatAppearance.BorderSize = 0;
        this.radioOptionGenerator.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
        this.radioOptionGenerator.ForeColor = System.Drawing.Color.Blue;
        this.radioOptionGenerator.Location = new System.Drawing.Point(110, 240);
        this.radioOptionGenerator.Name = ResourceStrings.GetString(23345357);
        this.radioOptionGenerator.Size = new System.Drawing.Size(50, 28);
        this.radioOptionGenerator.TabIndex = 8;
        this.radioOptionGenerator.Text = ResourceStrings.GetString(23333630);
        this.radioOptionGenerator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.radioOptionGenerator.UseVisualStyleBackColor = true;
        // 
        // radioOptionAnalyzer
        // 
        this.radioOptionAnalyzer.Appearance = System.Windows.Forms.Appearance.Button;
        this.radioOptionAnalyzer.Checked = true;
        this.radioOptionAnalyzer.FlatAppearance.BorderSize = 0;
        this.radioOptionAnalyzer.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
        this.radioOptionAnalyzer.ForeColor = System.Drawing.Color.Blue;
        this.radioOptionAnalyzer.Location = new System.Drawing.Point(14, 241);
        this.radioOptionAnalyzer.Name = ResourceStrings.GetString(23345318);
        this.radioOptionAnalyzer.Size = new System.Drawing.Size(66, 29);
        this.radioOptionAnalyzer.TabIndex = 7;
        this.radioOptionAnalyzer.TabStop = true;
        this.radioOptionAnalyzer.Text = ResourceStrings.GetString(23333614);
        this.radioOptionAnalyzer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.radioOptionAnalyzer.UseVisualStyleBackColor = true;
        this.radioOptionAnalyzer.CheckedChanged += new System.EventHandler(this.OnManualModelChanged);
        // 
        // pictureBoxManual
        // 
        this.pictureBoxManual.Image = Resources2.GetBitmapResource37();
        this.pictureBoxManual.Location = new System.Drawing.Point(19, 46);
        this.pictureBoxManual.Margin = new System.Windows.Forms.Padding(2);
        this.pictureBoxManual.Name = ResourceStrings.GetString(23345296);
        this.pictureBoxManual.Size = new System.Drawing.Size(240, 137);
        this.pictureBoxManual.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.pictureBoxManual.TabIndex = 6;
        this.pictureBoxManual.TabStop = false;
        // 
        // labelAvailable
        // 
        this.labelAvailable.AutoSize = true;
        this.labelAvailable.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.labelAvailable.ForeColor = System.Drawing.Color.Blue;
        this.labelAvailable.Location = new System.Drawing.Point(49, 22);
        this.labelAvailable.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelAvailable.Name = ResourceStrings.GetString(23345267);
        this.labelAvailable.Size = new System.Drawing.Size(184, 18);
        this.labelAvailable.TabIndex = 5;
        this.labelAvailable.Text = ResourceStrings.GetString(23345260);
        // 
        // groupBoxLicense
        // 
        this.groupBoxLicense.Controls.Add(this.labelLicenseFound);
        this.groupBoxLicense.Controls.Add(this.labelDeviceCode);
        this.groupBoxLicense.Controls.Add(this.textBoxDeviceCode);
        this.groupBoxLicense.Controls.Add(this.labelLicenseMsg1);
        this.groupBoxLicense.Controls.Add(this.buttonLicenseCheck);
        this.groupBoxLicense.Controls.Add(this.labelLicenseTitle);
        this.groupBoxLicense.Controls.Add(this.labelEmail);
        this.groupBoxLicense.Controls.Add(this.textBoxEmail);
        this.groupBoxLicense.Controls.Add(this.textBoxValueLicense);
        this.groupBoxLicense.Controls.Add(this.labelLicenseKey);
        this.groupBoxLicense.Location = new System.Drawing.Point(271, 339);
        this.groupBoxLicense.Name = ResourceStrings.GetString(23345231);
        this.groupBoxLicense.Size = new System.Drawing.Size(290, 232);
        this.groupBoxLicense.TabIndex = 11;
        this.groupBoxLicense.TabStop = false;
        this.groupBoxLicense.Visible = false;
        // 
        // labelLicenseFound
        // 
        this.labelLicenseFound.AutoSize = true;
        this.labelLicenseFound.Location = new System.Drawing.Point(10, 188);
        this.labelLicenseFound.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelLicenseFound.Name = ResourceStrings.GetString(23345210);
        this.labelLicenseFound.Size = new System.Drawing.Size(135, 18);
        this.labelLicenseFound.TabIndex = 10;
        this.labelLicenseFound.Text = ResourceStrings.GetString(23345181);
        // 
        // labelDeviceCode
        // 
        this.labelDeviceCode.AutoSize = true;
        this.labelDeviceCode.Location = new System.Drawing.Point(10, 152);
        this.labelDeviceCode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelDeviceCode.Name = ResourceStrings.GetString(23345649);
        this.labelDeviceCode.Size = new System.Drawing.Size(172, 18);
        this.labelDeviceCode.TabIndex = 9;
        this.labelDeviceCode.Text = ResourceStrings.GetString(23345641);
        // 
        // textBoxDeviceCode
        // 
        this.textBoxDeviceCode.BackColor = System.Drawing.Color.RoyalBlue;
        this.textBoxDeviceCode.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBoxDeviceCode.ForeColor = System.Drawing.Color.White;
        this.textBoxDeviceCode.Location = new System.Drawing.Point(189, 152);
        this.textBoxDeviceCode.Name = ResourceStrings.GetString(23345612);
        this.textBoxDeviceCode.ReadOnly = true;
        this.textBoxDeviceCode.Size = new System.Drawing.Size(90, 26);
        this.textBoxDeviceCode.TabIndex = 8;
        this.textBoxDeviceCode.Text = ResourceStrings.GetString(23345573);
        this.textBoxDeviceCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTipMessage.SetToolTip(this.textBoxDeviceCode, ResourceStrings.GetString(23345576));
        // 
        // labelLicenseMsg1
        // 
        this.labelLicenseMsg1.AutoSize = true;
        this.labelLicenseMsg1.Location = new System.Drawing.Point(137, 15);
        this.labelLicenseMsg1.Name = ResourceStrings.GetString(23345489);
        this.labelLicenseMsg1.Size = new System.Drawing.Size(84, 18);
        this.labelLicenseMsg1.TabIndex = 7;
        this.labelLicenseMsg1.Text = ResourceStrings.GetString(23345460);
        // 
        // buttonLicenseCheck
        // 
        this.buttonLicenseCheck.Location = new System.Drawing.Point(74, 51);
        this.buttonLicenseCheck.Name = ResourceStrings.GetString(23345442);
        this.buttonLicenseCheck.Size = new System.Drawing.Size(110, 30);
        this.buttonLicenseCheck.TabIndex = 6;
        this.buttonLicenseCheck.Text = ResourceStrings.GetString(23345412);
        this.toolTipMessage.SetToolTip(this.buttonLicenseCheck, ResourceStrings.GetString(23344881));
        this.buttonLicenseCheck.UseVisualStyleBackColor = true;
        this.buttonLicenseCheck.Click += new System.EventHandler(this.buttonLicenseCheck_Click);
        // 
        // labelLicenseTitle
        // 
        this.labelLicenseTitle.AutoSize = true;
        this.labelLicenseTitle.Location = new System.Drawing.Point(3, 15);
        this.labelLicenseTitle.Name = ResourceStrings.GetString(23344810);
        this.labelLicenseTitle.Size = new System.Drawing.Size(111, 18);
        this.labelLicenseTitle.TabIndex = 5;
        this.labelLicenseTitle.Text = ResourceStrings.GetString(23344781);
        // 
        // labelEmail
        // 
        this.labelEmail.AutoSize = true;
        this.labelEmail.Location = new System.Drawing.Point(10, 123);
        this.labelEmail.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelEmail.Name = ResourceStrings.GetString(23344742);
        this.labelEmail.Size = new System.Drawing.Size(178, 18);
        this.labelEmail.TabIndex = 4;
        this.labelEmail.Text = ResourceStrings.GetString(23344734);
        // 
        // textBoxEmail
        // 
        this.textBoxEmail.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBoxEmail.ForeColor = System.Drawing.Color.MediumBlue;
        this.textBoxEmail.Location = new System.Drawing.Point(189, 123);
        this.textBoxEmail.Name = ResourceStrings.GetString(23344700);
        this.textBoxEmail.Size = new System.Drawing.Size(90, 26);
        this.textBoxEmail.TabIndex = 3;
        this.textBoxEmail.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTipMessage.SetToolTip(this.textBoxEmail, ResourceStrings.GetString(23344680));
        // 
        // textBoxValueLicense
        // 
        this.textBoxValueLicense.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBoxValueLicense.ForeColor = System.Drawing.Color.MediumBlue;
        this.textBoxValueLicense.Location = new System.Drawing.Point(189, 94);
        this.textBoxValueLicense.Name = ResourceStrings.GetString(23345133);
        this.textBoxValueLicense.Size = new System.Drawing.Size(90, 26);
        this.textBoxValueLicense.TabIndex = 2;
        this.textBoxValueLicense.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.toolTipMessage.SetToolTip(this.textBoxValueLicense, ResourceStrings.GetString(23345112));
        this.textBoxValueLicense.TextChanged += new System.EventHandler(this.textBoxValueLicense_TextChanged);
        // 
        // labelLicenseKey
        // 
        this.labelLicenseKey.AutoSize = true;
        this.labelLicenseKey.Location = new System.Drawing.Point(10, 94);
        this.labelLicenseKey.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelLicenseKey.Name = ResourceStrings.GetString(23345023);
        this.labelLicenseKey.Size = new System.Drawing.Size(174, 18);
        this.labelLicenseKey.TabIndex = 0;
        this.labelLicenseKey.Text = ResourceStrings.GetString(23345000);
        // 
        // UpgradeWizardForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.ClientSize = new System.Drawing.Size(1458, 671);
        this.Controls.Add(this.groupBoxLicense);
        this.Controls.Add(this.groupBoxManualBootloader);
        this.Controls.Add(this.groupBoxOfflineFile);
        this.Controls.Add(this.buttonCancelServer);
        this.Controls.Add(this.buttonOtherDevice);
        this.Controls.Add(this.groupBoxPage1);
        this.Controls.Add(this.groupBoxUpgraded);
        this.Controls.Add(this.groupBoxRunning);
        this.Controls.Add(this.groupBoxUpgrade);
        this.Controls.Add(this.groupBoxWelcome);
        this.Controls.Add(this.buttonNext);
        this.DoubleBuffered = true;
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(23383205), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(23388186))));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(550, 520);
        this.Name = ResourceStrings.GetString(23344969);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = ResourceStrings.GetString(23337265);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
        this.Load += new System.EventHandler(this.OnLoad);
        this.Shown += new System.EventHandler(this.OnFormUpgradeShown);
        this.groupBoxRunning.ResumeLayout(false);
        this.groupBoxRunning.PerformLayout();
        this.groupBoxUpgraded.ResumeLayout(false);
        this.panelUpgrading.ResumeLayout(false);
        this.panelUpgrading.PerformLayout();
        this.panelUpgradeInfo.ResumeLayout(false);
        this.panelUpgradeInfo.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpgradeProgress)).EndInit();
        this.groupBoxPage1.ResumeLayout(false);
        this.groupBoxPage1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFirmware)).EndInit();
        this.groupBoxUpgrade.ResumeLayout(false);
        this.groupBoxUpgrade.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnection)).EndInit();
        this.groupBoxWelcome.ResumeLayout(false);
        this.groupBoxWelcome.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
        this.groupBoxOfflineFile.ResumeLayout(false);
        this.groupBoxOfflineFile.PerformLayout();
        this.groupBoxManualBootloader.ResumeLayout(false);
        this.groupBoxManualBootloader.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBoxManual)).EndInit();
        this.groupBoxLicense.ResumeLayout(false);
        this.groupBoxLicense.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion
}
