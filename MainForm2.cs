/*
 * Builds the main window and connects it to two DeviceController instances. The constructor sets
 * up painting styles and the designer controls, adds the page canvases only when advanced mode is
 * on, creates the curve sets and page editors, then subscribes form handlers to the events of
 * `analyzer` and `dataState` before calling InitializeControls last. The other members respond to
 * UI and device events: they clamp the filter width, route progress and error text to labels or
 * dialogs, open a chosen file, and check the installation through the shared DiagnosticReporter.
 * If any construction step throws, the exception is appended to a log file instead of being
 * rethrown.
 */
#region Arquivos de Referência

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Media;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ZedGraph;
using Label = System.Windows.Forms.Label;

#endregion

public sealed partial class MainForm2 : Form
{
    /// <summary>
    /// ShowProgressText writes to this host's ProgressLabel and MessageLabel.
    /// </summary>
    private StatusHost statusHost;
    /// <summary>
    /// The constructor creates this controller with logging turned on, and most device event
    /// handlers are attached to it. The marker panel, the screen-capture view and, in advanced
    /// mode, both page canvases are bound to it. UpdateGraphRange reads its frequency range and
    /// operating mode.
    /// </summary>
    private DeviceController analyzer;
    /// <summary>
    /// This second controller is created without logging and has its own set of handlers. It shares
    /// only OnScanData with `analyzer`, for WarningRaised.
    /// </summary>
    private DeviceController dataState;
    private MarkerPanel explorerTracker;
    private MarkerPanel generatorTracker;
    private PageEditor explorerSweep;
    private PageEditor generatorSweep;
    internal SplashForm ViewState;
    private int pageIndex;
    private DataSet cacheDataSet;
    private PageEditorForm dataSink;
    private DataSet exportDataSet;
    private bool isDirty;
    private DashStyle gridDashStyle;
    private bool showGrid;
    public AboutDialog Session;
    private string chartTitle;
    private Pen axisPen;
    private Pen axisPen2;
    private Brush fillBrush;
    private Color lineColor;
    private Color fillColor;
    private Color gridColor;
    private Color axisColor;
    private Panel topPanel;
    private Panel leftPanel;
    private Panel rightPanel;
    private Panel bottomPanel;
    private WifiChannelTable graphSettings;
    /// <summary>
    /// The connected-event handler hides `footerLabel` before it logs the device info.
    /// </summary>
    private TextObj peakLabel;
    private TextObj trackingLabel;
    private TextObj overlayLabel;
    private TextObj footerLabel;
    private TextObj hintLabel;
    private bool isZoomed;
    private LineItem curveTotal;
    private LineItem curveMin;
    private LineItem curveMax;
    private LineItem curveAverage;
    private LineItem curveLow;
    private LineItem curveHigh;
    private LineItem curveReference;
    private HistogramBar[] channelSlots;
    private PointPairList pointsFirst;
    private PointPairList maxPeakData;
    private PointPairList minData;
    private PointPairList averageData;
    private PointPairList maxHoldData;
    private PointPairList pointsSixth;
    private PointPairList pointsSeventh;
    private PointPairList pointsEighth;
    private PointPairList pointsNinth;
    private PointPairList historyData;
    private HistogramBar seriesLeft;
    private HistogramBar seriesRight;
    private HistogramBar seriesUpper;
    private HistogramBar seriesLower;
    private LineItem curveOpen;
    private LineItem curveClose;
    private LineItem curveMarkers;
    private FrequencyMarkerList labelStart;
    private FrequencyMarkerList labelEnd;
    private FrequencyMarkerList frequencyMarkers;
    private FrequencyMarkerList labelTrough;
    private LineItem curveCursor;
    private LineItem curveBand;
    private FrequencyMarkerList labelCursor;
    private FrequencyMarkerList labelHover;
    private bool isLoaded;
    private SampleHistory markerController;
    private bool isBusy;
    private CurveSet mainSignal;
    private CurveSet graphDrawer;
    private ToolStripMenuItem[] channelMenuItems;
    private ToolStripTextBox[] recentTextBoxes;
    private ZedGraphControl gridView;
    private GasGaugeRegion buttonRowPrimary;
    private GasGaugeRegion buttonRowSecondary;
    private GasGaugeRegion buttonRowTertiary;
    private GasGaugeNeedle chartLegend;
    private TextObj footerText;
    private Bitmap imageBuffer;
    /// <summary>
    /// The constructor creates this after InitializeComponent. Until then it is null, and
    /// UpdateGraphRange returns early without touching the axes.
    /// </summary>
    private ZedGraphControl primaryGraph;
    /// <summary>
    /// The connected-event handler refreshes this graph right after it hides `footerLabel`, so the
    /// hidden label is redrawn away at once.
    /// </summary>
    private ZedGraphControl secondaryGraph;
    private bool isRefreshing;
    private int selectedIndex;
    /// <summary>
    /// This canvas is created by BuildPagePanels, which the constructor calls only when
    /// `graphsReady` is true. It gets its session from `analyzer` later, under the same check.
    /// </summary>
    private SurfaceView pageCanvas;
    private Panel colorPanel;
    /// <summary>
    /// This canvas is also built by BuildPagePanels. It sits in `previewCanvasHost` on the context
    /// tab, while `pageCanvas` sits inside `colorPanel`.
    /// </summary>
    private SurfaceView previewCanvas;
    private Panel previewCanvasHost;
    private bool isPrinting;
    private bool isAutoSave;
    private bool isReadOnly;
    private uint refreshCounter;
    private bool hasChanges;
    private int scrollOffset;
    private bool showHints;
    private bool showTooltips;
    public MenuStrip MainMenu;
    public ToolStripMenuItem FileMenuItem;
    public ToolStripMenuItem EditMenuItem;
    public ToolStripMenuItem ViewMenuItem;
    public System.Windows.Forms.Timer RefreshTimer;
    public ToolStripMenuItem ExportMenuItem;
    public ToolStripSeparator ExportSeparator;
    public ToolStripMenuItem PrintMenuItem;
    public ToolStripMenuItem PrintPreviewMenuItem;
    public ToolStripMenuItem SettingsMenuItem;
    public ToolStripMenuItem HelpMenuItem;
    public ToolStripMenuItem AboutMenuItem;
    public ToolStripMenuItem ExitMenuItem;
    public ToolStripMenuItem OpenMenuItem;
    public TabControl mainTabs;
    public TabPage graphTab;
    public StatusStrip StatusBar;
    public ToolStripStatusLabel StatusMessageLabel;
    public ToolStripProgressBar StatusProgressBar;
    public ToolStripStatusLabel StatusTimeLabel;
    public TabPage PageLogTab;
    public TextBox LogTextBox;
    public ToolStripSeparator LogSeparator;
    public ToolStripMenuItem LogClearMenuItem;
    public ToolStripMenuItem LogSaveMenuItem;
    public ToolStripMenuItem LogCopyMenuItem;
    public TabPage PageDataTab;
    public ToolStripMenuItem DataRefreshMenuItem;
    public ToolStripSeparator DataSeparatorOne;
    public ToolStripSeparator DataSeparatorTwo;
    public ToolStripMenuItem DataExportMenuItem;
    public ToolStripMenuItem DataImportMenuItem;
    public ToolStripSeparator DataSeparatorThree;
    public ToolStripMenuItem DataClearMenuItem;
    public Panel DataPanel;
    public TabPage PageSettingsTab;
    public ToolStripMenuItem SettingsResetMenuItem;
    public ToolStripSeparator SettingsSeparator;
    public ToolStripMenuItem SettingsSaveMenuItem;
    public TabPage PageAlertsTab;
    private ZedGraphControl alertView;
    public GroupBox AlertGroup;
    public NumericUpDown AlertThresholdUpDown;
    public Label AlertThresholdLabel;
    public NumericUpDown AlertIntervalUpDown;
    public Label AlertIntervalLabel;
    public Label AlertUnitLabel;
    public TextBox AlertMessageBox;
    public Label AlertMessageLabel;
    public Label AlertStatusLabel;
    public Button AlertAddButton;
    public Button AlertRemoveButton;
    public Button AlertEditButton;
    public Button AlertUpButton;
    public Button AlertDownButton;
    public Button AlertTestButton;
    public Button AlertApplyButton;
    public Button AlertCancelButton;
    public Button AlertResetButton;
    public Button AlertSnoozeButton;
    public Button AlertEnableButton;
    public Button AlertDisableButton;
    public Button AlertHelpButton;
    public Button AlertCopyButton;
    public Button AlertPasteButton;
    public Panel AlertPanel;
    public GroupBox FilterGroup;
    /// <summary>
    /// ClampFilterWidth reads and rewrites this box's text, keeping it between 250 and 950.
    /// </summary>
    public TextBox FilterWidthBox;
    public Label FilterWidthLabel;
    public Button FilterApplyButton;
    public TextBox FilterHeightBox;
    public Label FilterHeightLabel;
    public GroupBox ZoomGroup;
    public Button ZoomResetButton;
    public Label ZoomLabel;
    public ToolTip HintTooltip;
    public Button ZoomInButton;
    public Button ZoomOutButton;
    public ToolStripMenuItem ViewZoomMenuItem;
    public Label ChartTypeLabel;
    public ComboBox ChartTypeComboBox;
    public Button ChartTypeApplyButton;
    public ToolStripMenuItem autoSaveItem;
    private CaptureView deviceConnection;
    public Panel ChartPanel;
    private RecordList recordList;
    public ToolStripMenuItem ChartCopyMenuItem;
    public ToolStripMenuItem ChartExportMenuItem;
    public ToolStripMenuItem ChartPrintMenuItem;
    public ToolStripMenuItem ChartPreviewMenuItem;
    public ToolStripMenuItem ChartPageSetupMenuItem;
    public ToolStripMenuItem ChartZoomInMenuItem;
    public ToolStripSeparator ChartSeparatorOne;
    public ToolStripMenuItem ChartZoomOutMenuItem;
    public ToolStripMenuItem ChartResetZoomMenuItem;
    public ToolStripSeparator ChartSeparatorTwo;
    public ToolStripStatusLabel ChartStatusLabel;
    public ToolStripMenuItem ChartGridMenuItem;
    public ToolStripMenuItem ChartLegendMenuItem;
    public ToolStripSeparator ChartSeparatorThree;
    public ToolStripSeparator ChartSeparatorFour;
    public ToolStripMenuItem ChartAxisMenuItem;
    public ToolStripMenuItem ChartTitleMenuItem;
    public ToolStripMenuItem ChartSaveMenuItem;
    public ToolStripSeparator ChartSeparatorFive;
    public PrintDocument ChartPrintDocument;
    public PrintPreviewDialog ChartPreviewDialog;
    public PrintDialog ChartPrintDialog;
    public ToolStripMenuItem ViewPrintMenuItem;
    public TabPage PageContextTab;
    public ContextMenuStrip PanelContextMenu;
    public ToolStripMenuItem ContextCopyMenuItem;
    public ToolStripMenuItem ContextPasteMenuItem;
    public ToolStripMenuItem ContextCutMenuItem;
    public ToolStripMenuItem ContextDeleteMenuItem;
    public ToolStripMenuItem ContextSelectAllMenuItem;
    public ToolStripSeparator ContextSeparatorOne;
    public ToolStripMenuItem ContextPropertiesMenuItem;
    public ToolStripSeparator ContextSeparatorTwo;
    public TableLayoutPanel ToolLayout;
    public GroupBox OptionsGroup;
    public TableLayoutPanel OptionsLayout;
    public CheckBox OptionShowGridCheck;
    public CheckBox OptionShowLegendCheck;
    public Label OptionLabel;
    public ComboBox OptionComboBox;
    public CheckBox OptionAutoScaleCheck;
    public NumericUpDown OptionStepUpDown;
    public Label OptionStepLabel;
    public Label OptionHintLabel;
    public Label OptionNoteLabel;
    public Button OptionOkButton;
    public Button OptionCancelButton;
    public TableLayoutPanel OptionButtonLayout;
    public ToolStripMenuItem ToolsMenuItem;
    public ToolStripSeparator ToolsSeparatorOne;
    public ToolStripMenuItem ToolsCalibrateMenuItem;
    public ToolStripMenuItem ToolsOptionsMenuItem;
    public ToolStripMenuItem ToolsConnectMenuItem;
    public ToolStripMenuItem ToolsDisconnectMenuItem;
    public ToolStripMenuItem ToolsScanMenuItem;
    public ToolStripMenuItem ToolsUpdateMenuItem;
    public ToolStripMenuItem ToolsLogMenuItem;
    public ToolStripMenuItem ToolsDiagnosticsMenuItem;
    public ToolStripMenuItem ToolsAlertsMenuItem;
    public ToolStripMenuItem ToolsSnapshotMenuItem;
    public ToolStripSeparator ToolsSeparatorTwo;
    public ToolStripMenuItem ToolsBackupMenuItem;
    public ToolStripMenuItem ToolsRestoreMenuItem;
    public ToolStripMenuItem ToolsImportMenuItem;
    public ToolStripSeparator ToolsSeparatorThree;
    public ToolStripMenuItem ToolsExportMenuItem;
    public ToolStripMenuItem ToolsResetMenuItem;
    public ToolStripSeparator ToolsSeparatorFour;
    public ToolStripMenuItem ToolsUserMenuItem;
    public ToolStripMenuItem ToolsRoleMenuItem;
    public ToolStripMenuItem ToolsLanguageMenuItem;
    public ToolStripMenuItem ToolsThemeMenuItem;
    public ToolStripMenuItem ToolsFontMenuItem;
    public ToolStripMenuItem ToolsColorMenuItem;
    public TableLayoutPanel ChartLayout;
    public TableLayoutPanel FooterLayout;
    public ToolStripMenuItem HistoryBackMenuItem;
    public ToolStripMenuItem HistoryForwardMenuItem;
    public ToolStripMenuItem NavigateMenuItem;
    public ToolStripMenuItem NavigateFirstMenuItem;
    public ToolStripMenuItem NavigateStepMenuItem;
    public ToolStripSeparator NavigateSeparator;
    public ToolStripMenuItem NavigateNextMenuItem;
    public ToolStripMenuItem NavigatePreviousMenuItem;
    public ToolStripMenuItem BookmarkAddMenuItem;
    public ToolStripMenuItem BookmarkRemoveMenuItem;
    public ToolStripMenuItem BookmarkListMenuItem;
    public ToolStripMenuItem BookmarkClearMenuItem;
    public ToolStripMenuItem FilterAddMenuItem;
    public ToolStripMenuItem FilterRemoveMenuItem;
    public ToolStripMenuItem FilterClearMenuItem;
    public ToolStripMenuItem SortAscendingMenuItem;
    public ToolStripMenuItem SortDescendingMenuItem;
    /// <summary>
    /// When checked, and GroupByMenuItem is not, the unit helpers convert dBm to dBuV and use the
    /// matching label.
    /// </summary>
    public ToolStripMenuItem DbuVMenu;
    /// <summary>
    /// When checked, this item selects watt units in ConvertToSelectedUnits, ConvertToDbm,
    /// GetUnitsText, GetSelectedLevelUnit and GetValueFormat. It is tested before DbuVMenu in each
    /// of them, so it wins if both are checked.
    /// </summary>
    public ToolStripMenuItem GroupByMenuItem;
    public ToolStripMenuItem UngroupMenuItem;
    public ToolStripMenuItem SummaryMenuItem;
    public ToolStripMenuItem DetailMenuItem;
    public ToolStripSeparator DetailSeparator;
    public ToolStripMenuItem RowsMenuItem;
    public ToolStripMenuItem ColumnsMenuItem;
    public ToolStripMenuItem CellsMenuItem;
    public TabPage PowerChannelTab;
    public Panel HistoryPanel;
    public ToolStripMenuItem ReportMenuItem;
    public ToolStripMenuItem ReportPrintMenuItem;
    public ToolStripSeparator ReportSeparatorOne;
    public ToolStripMenuItem ReportSaveMenuItem;
    public ToolStripMenuItem ReportEmailMenuItem;
    public ToolStripMenuItem ReportShareMenuItem;
    public ToolStripSeparator ReportSeparatorTwo;
    public ToolStripMenuItem ReportPublishMenuItem;
    public ToolStripMenuItem ReportArchiveMenuItem;
    public ToolStripMenuItem ReportDeleteMenuItem;
    public ToolStripMenuItem ReportRestoreMenuItem;
    public GroupBox ReportGroup;
    private IContainer components;
    public ToolStripMenuItem HelpContentsMenuItem;
    public ToolStripMenuItem HelpSupportMenuItem;
    private ToolStripSeparator trayMenuSeparatorOne;
    private ToolStripSeparator trayMenuSeparatorTwo;
    private ToolStripSeparator trayMenuSeparatorThree;
    private ToolStripMenuItem trayOpenMenuItem;
    public ToolStripSeparator TrayExitSeparator;
    private ToolStripMenuItem trayShowMenuItem;
    private ToolStripMenuItem trayHideMenuItem;
    private ToolStripMenuItem trayExitMenuItem;
    private ToolStripMenuItem trayPauseMenuItem;
    private ToolStripMenuItem trayResumeMenuItem;
    private ToolStripMenuItem trayRestartMenuItem;
    public GroupBox NotesGroup;
    public TableLayoutPanel NotesLayout;
    public TextBox NotesTextBox;
    public Label NotesLabel;
    private CheckBox notesPinCheck;
    private CheckBox notesWrapCheck;
    public TextBox NotesSearchBox;
    public Label NotesSearchLabel;
    private ToolStripSeparator notesSeparator;
    private ToolStripMenuItem notesNewMenuItem;
    private ToolStripMenuItem notesOpenMenuItem;
    private ToolStripMenuItem notesCloseMenuItem;
    private ToolStripMenuItem notesUndoMenuItem;
    private ToolStripMenuItem notesRedoMenuItem;
    private ToolStripMenuItem notesCutMenuItem;
    internal ToolStripComboBox ToolbarComboBox;
    private ToolStripSeparator toolbarSeparator;
    private ToolStripMenuItem toolbarOpenMenuItem;
    private ToolStripMenuItem toolbarSaveMenuItem;
    private ToolStripMenuItem toolbarRefreshMenuItem;
    private ToolStripMenuItem toolbarHelpMenuItem;
    public Button StartButton;
    /// <summary>
    /// This field and the other volatile fields are marked volatile so that a value written on one
    /// thread is seen at once by another, such as `workerThread` and the UI thread.
    /// </summary>
    private volatile DialogHelper.DeviceMode deviceMode;
    private Thread workerThread;
    private volatile bool connectSucceeded;
    private volatile bool messagePending;
    private bool isWorkerRunning;
    /// <summary>
    /// GetUnitsText compares the selected tab with this one, so the analyzer view gets a
    /// channel-based label instead of a power unit.
    /// </summary>
    private TabPage analyzerTab;
    /// <summary>
    /// The connected-event handler counts failed readings here. At zero it retries sniffing once
    /// and increments the count. That handler never resets it, so any later failed reading shows a
    /// message box instead.
    /// </summary>
    private ushort retryCount;
    private bool isSilent;
    private ValueEditor logger = new ValueEditor();
    private OptionsPanel cache = new OptionsPanel();
    private AppConfiguration configuration = new AppConfiguration();
    private ScreenCaptureOptions bufferManager = new ScreenCaptureOptions();
    /// <summary>
    /// UpdateGraphRange calls RefreshState(true) on this object after every axis change.
    /// </summary>
    internal SweepSettingsControl TaskQueue = new SweepSettingsControl();
    private SettingsPanel actionBar = new SettingsPanel();
    private InputPanel router = new InputPanel();
    private SweepPanel chartRefresher2 = new SweepPanel();
    private SweepControl calibrationControl = new SweepControl();
    private string currentStatus = ResourceStrings.GetString(23459944);
    /// <summary>
    /// This single instance is created with an empty string and handed out by GetRepository. The
    /// constructor routes its status events to OnErrorMessage.
    /// </summary>
    private DiagnosticReporter repository = new DiagnosticReporter(string.Empty);
    private bool isEnabled = true;
    private bool isVisible = true;
    private bool isActive = true;
    private ushort lineWidth = 14;
    /// <summary>
    /// The constructor overwrites this default with its `enableAdvanced` argument before any check
    /// reads it.
    /// </summary>
    private bool graphsReady = true;
    /// <summary>
    /// This stays empty unless the constructor receives a non-empty file path.
    /// </summary>
    private string sourcePath = string.Empty;
    private string currentFileName = string.Empty;
    private string outputPath = string.Empty;
    /// <summary>
    /// VerifyInstallation queues this path for upload on both of its export paths.
    /// </summary>
    private string lastLogPath = string.Empty;
    private bool clearMessagePending = true;
    private bool showTimes = true;
    private bool dialogOpen = true;
    private List<string> pendingNames = new List<string>();
    private List<string> pendingValues = new List<string>();
    private List<string> pendingUnits = new List<string>();
    private List<string> pendingLabels = new List<string>();
    private string headerText = string.Empty;
    private string dataFilePath = string.Empty;
    private Button[] buttonArray = new Button[15];
    private string lastMessage = string.Empty;
    private string lastError = string.Empty;
    private string exportFolder = string.Empty;
    private string exportPath = string.Empty;
    private string lastStatus = string.Empty;
    private SoundPlayer alertSound = new SoundPlayer();
    private EntryPromptDialog namePrompt = new EntryPromptDialog();
    /// <summary>
    /// Field initializers run before the constructor body, so this flag is fixed once per form. It
    /// is true when the environment variable named by the resource string exists and is non-empty.
    /// </summary>
    private bool isHeadless = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(ResourceStrings.GetString(23437137)));
    private bool autoRefresh = true;
    private DateTime lastRefreshTime = DateTime.Now;
    private uint keepDays = 30u;
    private int columnWidth = 112;
    private int bufferSize = 512;
    private bool isLogEnabled = true;
    private DateTime lastMarkerTime = DateTime.Now;
    private Size lastClientSize = new Size(-1, -1);
    private DataSet deviceData = new DataSet(ResourceStrings.GetString(23338752));
    private volatile string currentStatus2 = string.Empty;

    public MainForm2(string filePath, bool enableAdvanced)
    {
        try
        {
            // A null or empty path leaves `sourcePath` at its empty initial value.
            if (!string.IsNullOrEmpty(filePath))
                sourcePath = filePath;

            // This flag decides below whether the page canvases, the marker history and their
            // session bindings are created.
            graphsReady = enableAdvanced;
            // Together these three styles make the form paint everything itself in WM_PAINT
            // through an off-screen buffer, which avoids flicker. They are set before the designer
            // controls are built.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            // Every later step uses designer-created controls such as `mainTabs`, PageContextTab
            // and ChartPrintDocument. This call must therefore come before them.
            InitializeComponent();
            ViewState = new SplashForm();

            if (graphsReady)
            {
                // This needs PageContextTab and `graphTab`, so it can only run after
                // InitializeComponent.
                BuildPagePanels();
            }
            else
            {
                // Without advanced mode the context tab is removed and four menu items are hidden.
                // `previewCanvas` and `pageCanvas` are not created on this path.
                mainTabs.TabPages.Remove(PageContextTab);
                ToolsConnectMenuItem.Visible = false;
                ToolsUserMenuItem.Visible = false;
                ContextPropertiesMenuItem.Visible = false;
                ToolsDiagnosticsMenuItem.Visible = false;
            }

            // This is created before BuildTrackingTab, so that method can use the control.
            primaryGraph = new ZedGraphControl();
            BuildTrackingTab();

            // This holds 100 entries. It is created only in advanced mode, so it stays null
            // otherwise.
            if (graphsReady)
                markerController = new SampleHistory(100u, false);

            // This array has ten slots, which are still null at this point.
            channelSlots = new HistogramBar[10];
            // Each CurveSet has its curves created before it is handed to a PageEditor.
            // `generatorSweep` wraps `mainSignal` and `explorerSweep` wraps `graphDrawer`.
            mainSignal = new CurveSet();
            mainSignal.CreateCurves();
            graphDrawer = new CurveSet();
            graphDrawer.CreateCurves();
            generatorSweep = new PageEditor(mainSignal);
            explorerSweep = new PageEditor(graphDrawer);
            BuildChannelMenu();

            dataSink = new PageEditorForm();
            // The page editor form, the repository, DialogHelper and Activation all send their
            // status text to the same OnErrorMessage handler.
            dataSink.AddStatusChanged(new EventHandler(OnErrorMessage));
            repository.AddStatusHandler(new EventHandler(OnErrorMessage));

            // Logging is turned on before the trace section opens. The section heading joins the
            // executing assembly's name, a resource separator and its version.
            analyzer = new DeviceController(true, false);
            analyzer.SetIsLogging(true);
            TraceLog.BeginSection(Assembly.GetExecutingAssembly().GetName().Name + ResourceStrings.GetString(23338232) + Assembly.GetExecutingAssembly().GetName().Version.ToString());
            analyzer.AddBusyChanged(new EventHandler(OnModeReset));
            analyzer.AddReadyRaised(new EventHandler(OnAutoSweep));
            analyzer.AddFrameReceived(new EventHandler(OnTrackStart));
            analyzer.AddDataReceived(new EventHandler(OnMessageReceived));
            analyzer.AddGainChanged(new EventHandler(OnSweepComplete));
            analyzer.AddOffsetChanged(new EventHandler(UpdateModeLabel));
            analyzer.AddClosingRaised(new EventHandler(OnTrackingUpdate));
            analyzer.AddWarningRaised(new EventHandler(OnScanData));
            analyzer.AddScanCompleted(new EventHandler(OnSweepToggle));
            // After a connection, this handler hides the footer label, logs the active device info
            // and checks the reading. If the reading is invalid, it clears the info; on the first
            // failure (`retryCount` 0) it restarts sniffing once and returns without a message. A
            // later failure shows a message box. A valid reading shows a different message.
            analyzer.AddConnectedRaised(new EventHandler((sender, e) =>
            {
                using (ConfirmDialog dialog = new ConfirmDialog(this))
                {
                    footerLabel.IsVisible = false;
                    secondaryGraph.Refresh();
                    LogMessage(ResourceStrings.GetString(23414396) + analyzer.GetActiveInfo().Dump(), false);

                    if (!analyzer.HasValidReading())
                    {
                        analyzer.ClearInfo();

                        if (retryCount == 0)
                        {
                            LogMessage(ResourceStrings.GetString(23414365), false);
                            retryCount++;
                            // Returning right after the restart keeps the failure message box from
                            // appearing during the single retry.
                            analyzer.StartSniffing(true);
                            return;
                        }

                        MessageBox.Show(ResourceStrings.GetString(23414328), ResourceStrings.GetString(23393026));
                        return;
                    }

                    MessageBox.Show(ResourceStrings.GetString(23414632), ResourceStrings.GetString(23393026));
                }
            }));
            analyzer.AddTimeoutRaised(new EventHandler(OnTimestampStatus));
            analyzer.AddIdleRaised(new EventHandler((sender, e) =>
            {
                // When the device becomes idle, SynchronizeDevice runs.
                SynchronizeDevice();
            }));
            analyzer.SetVerbose(false);
            analyzer.AddErrorRaised(new EventHandler((sender, e) =>
            {
            }));

            explorerTracker = new MarkerPanel();
            // The explorer marker panel follows `analyzer`, and its close and open requests go to
            // OnUnusedB and OnUnusedA.
            explorerTracker.SetDevice(analyzer);
            // The waterfall views and the screen-capture view (whose device the File menu reads)
            // read from the analyzer, which exists only from here on.
            deviceConnection.SetSession(analyzer);
            // Both canvases exist only if BuildPagePanels ran, so this uses the same `graphsReady`
            // check that decided whether to build them.
            if (graphsReady)
            {
                previewCanvas.SetSession(analyzer);
                pageCanvas.SetSession(analyzer);
            }
            explorerTracker.AddCloseRequested(new EventHandler(OnUnusedB));
            explorerTracker.AddOpenRequested(new EventHandler(OnUnusedA));
            explorerTracker.SetCaption(ResourceStrings.GetString(23455278));

            // The second controller gets its handlers in the same style as `analyzer`. Busy,
            // frame, data, gain and scan events go to the reset, load, data-message, refresh and
            // track-toggle handlers.
            dataState = new DeviceController(false, false);
            dataState.AddBusyChanged(new EventHandler(OnResetClick));
            dataState.AddFrameReceived(new EventHandler(OnLoadTrackClick));
            dataState.AddDataReceived(new EventHandler(OnDataMessage));
            dataState.AddGainChanged(new EventHandler(OnRefreshClick));
            dataState.AddWarningRaised(new EventHandler(OnScanData));
            dataState.AddScanCompleted(new EventHandler(OnTrackToggle));
            dataState.SetVerbose(false);
            dataState.AddErrorRaised(new EventHandler((sender, e) =>
            {
                // An error from `dataState` makes `logger` recalculate its choices.
                logger.RecalculateChoices();
            }));

            generatorTracker = new MarkerPanel();
            // The generator marker panel follows `dataState` instead of `analyzer`.
            generatorTracker.SetDevice(dataState);
            generatorTracker.AddCloseRequested(new EventHandler(OnUnusedG));
            generatorTracker.AddOpenRequested(new EventHandler(OnUnusedF));
            generatorTracker.SetCaption(ResourceStrings.GetString(23455245));

            // OnPrintPage draws each printed page, and the document name comes from the same
            // resource string used as the warning dialog title.
            ChartPrintDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);
            ChartPrintDocument.DocumentName = ResourceStrings.GetString(23331762);
            DialogHelper.AddMessageHandler(new EventHandler(OnErrorMessage));
            Activation.AddMessageLogged(new EventHandler(OnErrorMessage));
            // This runs last, after both controllers, the marker panels and every handler exist.
            InitializeControls();
        }
        catch (Exception ex)
        {
            // The log file path is the value of an environment variable with a resource string
            // appended directly, with no separator added. The `true` argument appends instead of
            // overwriting. The exception is not rethrown, so the caller gets a form whose
            // remaining setup steps did not run.
            using (StreamWriter writer = new StreamWriter(Environment.GetEnvironmentVariable(ResourceStrings.GetString(23452171)) + ResourceStrings.GetString(23455725), true))
            {
                // Each entry starts with blank lines, a heading and the local time formatted by
                // DateTime.ToString in the current culture.
                writer.WriteLine(Environment.NewLine + Environment.NewLine + ResourceStrings.GetString(23455681) + Environment.NewLine + ResourceStrings.GetString(23455630) + DateTime.Now.ToString() + Environment.NewLine);
                // ex.ToString() writes the exception type, message, inner exceptions and stack
                // trace.
                writer.WriteLine(ResourceStrings.GetString(23452627) + ex.ToString());
                writer.Flush();
            }
        }
    }

    private void RelayEvent(object sender, EventArgs e)
    {
        // The form, the original sender and the event arguments are packed in that order into one
        // argument array for the shared host's Invoke call.
        object[] args = new object[] { this, sender, e };
        ResourceLoader.GetSharedHost().Invoke(ResourceLoader.GetResourceStream(), "", args);
    }

    private void ClampFilterWidth(object sender, EventArgs e)
    {
        try
        {
            // The text is parsed with the current culture. Empty or non-numeric text throws, which
            // sends control to the catch block.
            double dWidth = Convert.ToDouble(FilterWidthBox.Text);

            // Out-of-range values are clamped and the user is warned, for example 1200 becomes
            // 950. Values from 250 to 950 pass through unchanged and are only reformatted.
            if (dWidth < 250d)
            {
                dWidth = 250d;
                DialogHelper.ShowMessage(ResourceStrings.GetString(23454238) + Environment.NewLine + ResourceStrings.GetString(23454715), this, DialogHelper.DialogFlags.Warning, ResourceStrings.GetString(23331762), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
            }
            else if (dWidth > 950d)
            {
                dWidth = 950d;
                DialogHelper.ShowMessage(ResourceStrings.GetString(23454683) + Environment.NewLine + ResourceStrings.GetString(23454715), this, DialogHelper.DialogFlags.Warning, ResourceStrings.GetString(23331762), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
            }

            // Every successful parse writes the value back using the resource number format, so
            // clamped and in-range values look the same.
            FilterWidthBox.Text = dWidth.ToString(ResourceStrings.GetString(23383947));
        }
        catch (Exception ex)
        {
            // When parsing fails, the box is reset to 910 with the default ToString format, and
            // the exception message is shown.
            FilterWidthBox.Text = 910d.ToString();
            DialogHelper.ShowMessage(ex.Message, this, DialogHelper.DialogFlags.Warning, ResourceStrings.GetString(23331762), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
        }
    }

    private void ShowProgressText(object sender, EventArgs e)
    {
        string strMsg = string.Empty;

        // Arguments of any other type are ignored, and the cursor is left as it is.
        if (e is TextEventArgs)
        {
            strMsg = ((TextEventArgs)e).GetText();
            if (!string.IsNullOrEmpty(strMsg))
            {
                // Text with the prefix goes to the progress label. Replace removes every
                // occurrence of the prefix, not just the leading one.
                if (strMsg.StartsWith(ResourceStrings.GetString(23454648)))
                    statusHost.ProgressLabel.Text = strMsg.Replace(ResourceStrings.GetString(23454648), string.Empty);
                else
                    statusHost.MessageLabel.Text = strMsg;
            }

            // These run even for empty text. DoEvents lets the labels repaint during long work on
            // the UI thread, and the wait cursor is set afterwards.
            System.Windows.Forms.Application.DoEvents();
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
        }
    }

    private void ShowErrorMessage(object sender, EventArgs e)
    {
        string strMsg = string.Empty;

        if (e is TextEventArgs)
        {
            strMsg = ((TextEventArgs)e).GetText();
            // Empty text and non-TextEventArgs arguments show no dialog.
            if (!string.IsNullOrEmpty(strMsg))
                DialogHelper.ShowMessage(strMsg, this, DialogHelper.DialogFlags.None, ResourceStrings.GetString(23454634), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
        }
    }

    private void HandleRefreshRequest(object sender, EventArgs e)
    {
        RefreshGraphs();
    }

    private void OpenSelectedPath(object sender, EventArgs e)
    {
        // Whatever name the file dialog helper returns is stored, loaded and logged, with no check
        // in between.
        currentFileName = DialogHelper.SelectFileName(DialogHelper.FileNameKind.Default);
        LoadRfeFile(currentFileName);
        LogMessage(ResourceStrings.GetString(23454594) + currentFileName, true);
    }

    internal DiagnosticReporter GetRepository()
    {
        // This returns the same instance created at field initialization, so handlers wired in the
        // constructor stay attached.
        return repository;
    }

    internal bool VerifyInstallation()
    {
        // A successful export takes the short path below: the log upload is queued, the log is
        // flushed and the result is true. When the export fails, the same two steps run, and then
        // the marker file under CommonApplicationData decides the result.
        if (!GetRepository().ExportReport(ResourceStrings.GetString(23331487), null, string.Empty))
        {
            GetRepository().QueueFileForUpload(lastLogPath, 0);
            FlushLog();

            // The path is CommonApplicationData joined with two resource-named parts. Only a
            // missing file on the failed-export path makes this method return false.
            if (!File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ResourceStrings.GetString(23362171), ResourceStrings.GetString(23454587))))
            {
                DialogHelper.ShowMessage(Localization.Translate(ResourceStrings.GetString(23331423)), this, DialogHelper.DialogFlags.None, Localization.Translate(ResourceStrings.GetString(23332881)), MessageBoxButtons.OK, MessageBoxIcon.None, false, MessageBoxDefaultButton.Button2);
                // After the translated message is dismissed, the calling thread is blocked for
                // five seconds before logging and shutdown.
                Thread.Sleep(5000);
                LogMessage(ResourceStrings.GetString(23331401), true);
                ReleaseResources();
                // Application.Exit asks the message loops to close and then returns. The caller
                // still receives false and should stop its work.
                System.Windows.Forms.Application.Exit();
                return false;
            }

            // The export failed but the marker file exists, so this is logged and the method still
            // returns true.
            LogMessage(ResourceStrings.GetString(23454550), true);
            return true;
        }

        GetRepository().QueueFileForUpload(lastLogPath, 0);
        FlushLog();
        return true;
    }

    /// <summary>
    /// Builds two SurfaceView canvases, each docked inside its own 912×363 host panel at (12, 140).
    /// The preview canvas shows the grid, is enabled, uses standard mode and is translucent on the
    /// context tab. The page canvas has no grid, is disabled, uses compact mode and has 10 pixels
    /// of right padding inside a hidden, bordered panel on the graph tab. Both start with no
    /// session, and the constructor binds them to `analyzer` afterwards.
    /// </summary>
    private void BuildPagePanels()
    {
        previewCanvas = new SurfaceView();
        previewCanvas.SetSession(null);
        previewCanvas.AutoSize = true;
        previewCanvas.ContextMenuStrip = PanelContextMenu;
        previewCanvas.SetShowGrid(true);
        previewCanvas.SetCanvasEnabled(true);
        previewCanvas.SetImageVisible(false);
        previewCanvas.Location = new Point(0, 0);
        previewCanvas.Margin = new Padding(4);
        previewCanvas.Name = ResourceStrings.GetString(23454523);
        previewCanvas.SetViewMode(SurfaceView.ViewMode.Standard);
        // The 50×50 size and the origin location are replaced once Dock is set to Fill, which
        // makes the canvas fill its host panel.
        previewCanvas.Size = new Size(50, 50);
        previewCanvas.TabIndex = 0;
        previewCanvas.SetTranslucent(true);

        previewCanvasHost = new Panel();
        previewCanvasHost.Controls.Add(previewCanvas);
        previewCanvasHost.Location = new Point(12, 140);
        previewCanvasHost.Name = ResourceStrings.GetString(23454482);
        previewCanvasHost.Size = new Size(912, 363);
        previewCanvasHost.TabIndex = 1;
        previewCanvasHost.BorderStyle = BorderStyle.None;
        PageContextTab.Controls.Add(previewCanvasHost);
        // Dock is set after the canvas is added to its host, so it fills that panel and not the
        // tab.
        previewCanvas.Dock = DockStyle.Fill;

        pageCanvas = new SurfaceView();
        pageCanvas.SetSession(null);
        pageCanvas.AutoSize = true;
        pageCanvas.ContextMenuStrip = PanelContextMenu;
        pageCanvas.SetShowGrid(false);
        pageCanvas.SetCanvasEnabled(false);
        pageCanvas.SetImageVisible(false);
        pageCanvas.Location = new Point(0, 0);
        pageCanvas.Margin = new Padding(0);
        pageCanvas.Padding = new Padding(0, 0, 10, 0);
        pageCanvas.Name = ResourceStrings.GetString(23453940);
        pageCanvas.SetViewMode(SurfaceView.ViewMode.Compact);
        pageCanvas.Size = new Size(50, 50);
        pageCanvas.TabIndex = 0;
        pageCanvas.SetTranslucent(false);

        colorPanel = new Panel();
        colorPanel.Controls.Add(pageCanvas);
        colorPanel.Location = new Point(12, 140);
        colorPanel.Name = ResourceStrings.GetString(23453933);
        colorPanel.Size = new Size(912, 363);
        colorPanel.TabIndex = 1;
        colorPanel.BorderStyle = BorderStyle.FixedSingle;
        // The hidden host keeps the compact canvas out of view until some other code shows
        // `colorPanel`.
        colorPanel.Visible = false;
        graphTab.Controls.Add(colorPanel);
        pageCanvas.Dock = DockStyle.Fill;
    }
}
