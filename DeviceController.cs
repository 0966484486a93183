/*
 * Holds the state of a controller for a serial-connected measurement device and answers questions
 * about which hardware is attached, using the main, expansion and in-use model fields plus the
 * RF-module flag. The constructor builds the sample stores and message queue, starts a background
 * reader thread on ReadLoop, and only then creates the SerialPort. Many capability checks call one
 * another, so changing one classification changes several answers. Display text comes from
 * ResourceStrings lookups by numeric id. The handshake runs in two stages: the public TryHandshake
 * unmasks and checks a request, then waits for challenge bytes before the private overload builds
 * and sends the reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Binds libc's uname under another name. It fills the caller's buffer with host identification
	/// and returns 0 on success or -1 on failure, so the buffer must be large enough for the
	/// platform's utsname structure.
	/// </summary>
	[DllImport("libc", EntryPoint = "uname")]
	private static extern int CheckHostPlatform([In] IntPtr buffer);

	private bool isMonitoring;
	private string DeviceName;
	private string DeviceVersion;
	private bool IsIdentified;
	/// <summary>
	/// GetRawData hands out this array itself, so callers share it with the controller.
	/// </summary>
	private byte[] rawData;
	private double[] SampleBuffer;
	private bool autoStart;
	private bool isConnected;
	private bool LegacyDriverMode;
	private LevelUnit powerUnit;
	private ChannelId channel;
	private uint receivedSamples;
	private ConnectionKind ConnectionMode;
	private bool isCalibrated;
	private ChannelMode channelMode;
	private Crc16 crcTable;
	/// <summary>
	/// Read by IsAwaitingResponse only when IsAlternateProtocol is false; AwaitingStop is read when
	/// it is true.
	/// </summary>
	private bool AwaitingStart;
	private bool AwaitingStop;
	private float[] RawSamplesA;
	private float[] RawSamplesB;
	private int ProtocolRevision;
	private bool IsTrackingEnabled;
	public byte[] RawHeader;
	private uint packetCounter;
	private bool ConnectInProgress;
	/// <summary>
	/// The public TryHandshake sets this to null and polls until it becomes non-null. The private
	/// overload then reads its first 8 bytes, so it must hold at least that many.
	/// </summary>
	private byte[] challengeBytes;
	private uint memoryAddress;
	/// <summary>
	/// A status byte whose bits NeedsUpdate tests against a model-dependent mask.
	/// </summary>
	private byte ChannelIndex;
	/// <summary>
	/// Caches the result of NeedsUpdate. After a call returns true, the next call takes the else
	/// branch and returns false without testing any bits.
	/// </summary>
	private bool ChannelFlag;
	private DeviceController PairedDevice;
	/// <summary>
	/// Selects which await flag IsAwaitingResponse reports, and is required by
	/// HasGeneratorExpansion.
	/// </summary>
	private bool IsAlternateProtocol;
	private uint pollIntervalMs;
	private string StatusText;
	private DateTime LastSeenAt;
	private string productName;
	private string hardwareRevision;
	private string buildDate;
	private OperatingMode operatingMode;
	private double measuredFrequency;
	private bool pendingStartFlag;
	private bool pendingStopFlag;
	private bool pendingResetFlag;
	private double markerLevel;
	private float scaleFactor;
	private float offsetValue;
	private double correction;
	/// <summary>
	/// Gates the serial-number getters, the model text and IsSensorModel; when it is false, the
	/// serial getters also erase the stored serial strings.
	/// </summary>
	private bool IsPortOpen;
	private string selectedPort;
	private SampleHistory primaryTrace;
	private SampleHistory ResultLog;
	private PageStore limits;
	private ushort cursorIndex;
	private bool sweepEnabled;
	/// <summary>
	/// Compared against 5160.0 in IsHighBandActive, which the band-channel checks depend on.
	/// </summary>
	private double StartDistance;
	private double stepSize;
	private double referenceLevel;
	private double EndValue;
	private double thresholdHigh;
	private double AccumulatedValue;
	private ushort maxSampleCount;
	private bool UseFilter;
	private byte FilterMode;
	private bool TrackingEnabled;
	private bool isCalibrated2;
	private byte unitCode;
	private bool isLocked;
	private byte rangeCode;
	private int sampleCount;
	private double averageInterval;
	private TimeSpan intervalSum;
	private Queue PendingMessages;
	private Thread readerThread;
	/// <summary>
	/// Volatile so that a write from another thread is seen by the reader thread. The constructor
	/// sets it to true before starting that thread.
	/// </summary>
	private volatile bool isReading;
	/// <summary>
	/// Static, so one value is shared by every DeviceController instance.
	/// </summary>
	private static volatile bool debugEnabled;
	private bool IsHandshakePending;
	private SerialPort serialPort;
	private volatile bool TraceOutgoing;
	private volatile bool TraceIncoming;
	private bool isBusy;
	private bool isSecondaryBusy;
	private List<ZipEntryHeader> primaryRecords;
	private List<ChannelOffset> setupRecords;
	private List<ZipEntryHeader> secondaryRecords;
	private List<ZipEntryHeader> allRecords;
	private byte recordCount;
	private DateTime lastUpdate;
	private uint errorCount;
	private bool commandPending;
	private bool isDisposed;
	private bool isTestEnvironment;
	/// <summary>
	/// The flag IsRfModuleInstalled returns. It also makes IsSubGigaModel false, so a WSUB3G with a
	/// module is classified as RF-module rather than sub-giga.
	/// </summary>
	private bool HasBufferedSample;
	private bool isBusy2;
	private ushort maxRetries;
	private ushort LastPacketCrc;
	private bool CaptureCrc;
	private DeviceLock SampleQueueStore;
	private bool IsReady;
	private bool IsSniffingStarted;
	private ushort StartCounter;
	private bool IsRunning;
	private bool IsStopPending;
	private ushort EndCounter;
	private ushort ElapsedCounter;
	private double SavedStartA;
	private double SavedStartB;
	private double SavedStartC;
	private double SavedStartD;
	private bool ScanAllPorts;
	private string[] AllPortNames;
	private string[] CandidatePorts;
	private EventHandler StatusChanged;
	private EventHandler DataReceived;
	private int bufferCount;
	private EventHandler SettingsChanged;
	private EventHandler RangeChanged;
	private EventHandler GainChanged;
	private EventHandler ModeChanged;
	private EventHandler OffsetChanged;
	private EventHandler HoldChanged;
	private EventHandler TriggerChanged;
	private EventHandler SyncChanged;
	private EventHandler ErrorRaised;
	private EventHandler CalibrationChanged;
	private EventHandler ScanCompleted;
	private EventHandler ClosingRaised;
	private SampleHistory pendingInfo;
	private Sample activeInfo;
	private EventHandler ConnectedRaised;
	private EventHandler DisconnectedRaised;
	private EventHandler ProgressChanged;
	private EventHandler TimeoutRaised;
	private EventHandler WarningRaised;
	private EventHandler ResetRaised;
	private EventHandler FrameReceived;
	private EventHandler ReadyRaised;
	private EventHandler BusyChanged;
	private EventHandler IdleRaised;
	private EventHandler PowerChanged;
	private EventHandler MessageLogged;
	private EventHandler LevelChanged;
	private bool isLogging;
	private byte channelA;
	private byte channelB;
	private SettingsSnapshot savedSettings;
	private float temperature;
	private bool isCalibrated3;
	private volatile bool resetPending;
	private EventHandler LogMessage;
	private EventHandler ErrorMessage;
	private EventHandler ReadingUpdated;
	private string label;
	private volatile bool cancelRequested;
	private bool EchoEnabled;
	private bool isLocked2;
	private ScanProfile scanProfile;
	private double calibrationOffset;
	private Calibration2 calibration2;
	private double referenceLevel2;
	private double referenceGain;

	private CalibrationTable Calibration = new CalibrationTable();
	/// <summary>
	/// Channel number as stored. IsUpperBandChannel matches 27 and IsMidBandChannel matches 12,
	/// because both add 1 before comparing.
	/// </summary>
	private ushort stepIndex = 111;
	/// <summary>
	/// Indexed by the byte value of ConnectionMode. Values of 4 or more fall outside the array, and
	/// GetGainOffset then returns 0.
	/// </summary>
	private float[] gainOffsets = new float[] { 0f, 30f, -25f, 60f };
	private double threshold = 25.0;
	private uint[] knownIds = new uint[] { 1426686263u };
	private string serialNumber = string.Empty;
	private bool IsInitialized = true;
	private string Tag = string.Empty;
	private bool hasMaxHold = true;
	/// <summary>
	/// primaryModel is the main unit and secondaryModel the expansion; most capability checks test
	/// DetectedModel instead, so the three can give different answers for the same device.
	/// </summary>
	private DeviceModel primaryModel = DeviceModel.MODEL_NONE;
	private DeviceModel secondaryModel = DeviceModel.MODEL_NONE;
	private DeviceModel DetectedModel = DeviceModel.MODEL_NONE;
	private double peakLevel = 0.112;
	private double minLevel = 100.0;
	private double baseLevel = 430.0;
	private double adjustedLevel = 430.0;
	private double stopFrequency = 440.0;
	private double adjustedUpperLimit = 440.0;
	private double averageOffset = -120.0;
	private double ReferenceDistance = 35.0;
	private double ReferenceTilt = -120.0;
	private bool UseRelayPulse = true;
	private bool applyCorrection = true;
	private RecordStore formatter = new RecordStore();
	private ushort SampleCount = 1;
	private double deviation = -100.0;
	private double variance = 0.25;
	private double spread = -100.0;
	private double spreadFactor = 15.0;
	private Mutex bufferLock = new Mutex();
	private string lastMessage = string.Empty;
	private string LastCommand = string.Empty;
	private TimeSpan elapsedTime = TimeSpan.Zero;
	private bool ReopenPending = true;
	private int TransmitDepth = 10;
	/// <summary>
	/// Public and fixed at 512 slots, each null until something assigns it.
	/// </summary>
	public MemoryImage[] memoryPages = new MemoryImage[512];
	public MemoryImage[] expansionPagesPrimary = new MemoryImage[8];
	public MemoryImage[] expansionPagesSecondary = new MemoryImage[8];
	private List<Sample> sweepTraces = new List<Sample>();
	private List<string> savedFiles = new List<string>();
	private bool isUnconfigured = true;
	private CurveData calibration = new CurveData();
	private List<ushort> ReceivedCodes = new List<ushort>();
	private bool VerboseLogging = true;
	private TextEventArgs[] logBuffer = new TextEventArgs[100];
	private bool isEnabled = true;
	private string logText = string.Empty;
	private OperatingState cachedOutputMode = OperatingState.QUICKSEARCH_HYPERSWEEP;
	private ByteTable<bool> protectedSetting = new ByteTable<bool>(">#S<t<``='");
	private string siteName = string.Empty;
	private string siteCode = string.Empty;
	private string siteNote = string.Empty;
	private string altitudeText = string.Empty;
	private ushort dataLength = 10;
	private string outputPrefix = ResourceStrings.GetString(23340955);
	private double peakLevel2 = 25.0;
	/// <summary>
	/// 80 rows of three ints, with the first column rising strictly row by row. readonly fixes only
	/// the array reference; the cells can still be written.
	/// </summary>
	private readonly int[,] levelTable = new int[,]
	{
		{ 11000, 10, -32 }, { 12000, 10, -34 }, { 13000, 10, -37 }, { 14000, 10, -38 }, { 15000, 10, -41 },
		{ 16000, 10, -42 }, { 17000, 10, -43 }, { 19000, 10, -44 }, { 21000, 10, -47 }, { 23000, 10, -48 },
		{ 29500, 5, -53 }, { 42500, 5, -55 }, { 69500, 5, -58 }, { 102000, 10, -59 }, { 125000, 10, -59 },
		{ 197000, 10, -59 }, { 308000, 10, -59 }, { 385500, 10, -59 }, { 805000, 10, -59 }, { 846000, 10, -59 },
		{ 995000, 10, -59 }, { 1200000, 10, -59 }, { 1208000, 10, -59 }, { 1517500, 10, -59 }, { 1693500, 10, -59 },
		{ 1875000, 10, -59 }, { 2007000, 8, -59 }, { 2119700, 7, -59 }, { 2306500, 6, -59 }, { 2400000, 4, -59 },
		{ 2419000, 4, -59 }, { 2443000, 6, -59 }, { 2455000, 8, -59 }, { 2473000, 10, -59 }, { 2483500, 8, -59 },
		{ 2484600, 9, -59 }, { 2487000, 10, -59 }, { 2500000, 9, -59 }, { 2535000, 10, -59 }, { 2550000, 10, -59 },
		{ 2585000, 7, -59 }, { 2679000, 8, -59 }, { 2718000, 9, -59 }, { 2720000, 9, -59 }, { 2780000, 9, -59 },
		{ 2782000, 7, -59 }, { 2880000, 8, -59 }, { 2890500, 9, -59 }, { 2942000, 9, -59 }, { 3050000, 10, -59 },
		{ 3108000, 9, -59 }, { 3211000, 9, -59 }, { 3223000, 10, -58 }, { 3279000, 10, -57 }, { 3375000, 10, -58 },
		{ 3496500, 10, -56 }, { 3595700, 10, -58 }, { 3609000, 10, -57 }, { 3676000, 10, -56 }, { 3930200, 10, -57 },
		{ 4013000, 10, -58 }, { 4019000, 10, -58 }, { 4066500, 10, -57 }, { 4081000, 10, -57 }, { 4085000, 10, -57 },
		{ 4134000, 10, -57 }, { 4285000, 10, -57 }, { 4410000, 10, -56 }, { 4455000, 10, -56 }, { 4800000, 10, -54 },
		{ 4880000, 10, -52 }, { 4961200, 10, -52 }, { 5285000, 10, -50 }, { 5401200, 10, -49 }, { 5506200, 10, -48 },
		{ 5700000, 10, -46 }, { 5850000, 10, -44 }, { 5925000, 10, -43 }, { 5985000, 10, -42 }, { 6021000, 10, -42 }
	};
	private bool autoRange = true;
	private short offsetCode = -30;
	private ushort segmentCount = 1000;
	private ushort segmentSize = 100;
	private double baseFrequency = -60.0;
	private int minLevel2 = -60;
	private int maxLevel = 10;
	private readonly ushort[] rangeLimits = new ushort[] { 50000, 50000, 50000, 14454, 5134, 2946, 1542, 1012, 513, 432, 50000, 339, 365, 309 };
	private short rawOffset = -30;
	private double reserveLevel = -140.0;
	private ushort pointCount = 1000;
	private ushort pointSize = 100;
	private ushort lastPoint = 50000;
	private bool isCalibrated4 = true;

	private static byte[][] nativeRoutines = new byte[][]
	{
		new byte[] { 8, 74, 9, 75, 67, 242, 189, 49, 2, 251, 0, 16, 0, 12, 163, 251, 0, 35, 194, 26, 3, 235, 82, 3, 155, 11, 195, 235, 195, 51, 192, 26, 128, 178, 112, 71, 109, 78, 198, 65, 5, 0, 2, 0 },
		new byte[] { 1, 235, 209, 115, 202, 15, 178, 235, 208, 127, 79, 234, 99, 3, 20, 191, 192, 26, 192, 24, 144, 251, 241, 240, 0, 178, 112, 71 },
		new byte[] { 0, 41, 186, 191, 1, 235, 209, 115, 160, 235, 99, 0, 0, 235, 97, 0, 144, 251, 241, 240, 128, 178, 112, 71 }
	};
	/// <summary>
	/// A static initializer, so it records the managed id of whichever thread first triggers type
	/// initialization, not the thread that later creates an instance.
	/// </summary>
	private static int OwnerThreadId = Thread.CurrentThread.ManagedThreadId;
	/// <summary>
	/// Null until the first constructor runs InitializeModelNames. GetModelName and ParseModel
	/// dereference it, so calling either before any instance exists throws NullReferenceException.
	/// </summary>
	private static string[] modelNames = null;
	private static FlagCache platformStatus = FlagCache.Unknown;
	private static FlagCache FlagCacheA = FlagCache.Unknown;
	private static FlagCache FlagCacheB = FlagCache.Unknown;
	private static readonly ByteTable<byte> protectedByteA = new ByteTable<byte>("6;pc\\<``='");
	private static readonly ByteTable<byte> protectedByteB = new ByteTable<byte>("8Q/Mc<``='");
	private static readonly ByteTable<byte> protectedByteC = new ByteTable<byte>("FAl(9<``='");
	private static readonly ByteTable<byte> protectedByteD = new ByteTable<byte>("@oH9(<``='");

	/// <summary>
	/// Runs setup in a fixed order: the shared model-name table, default unit and stores, then the
	/// reader thread, then buffers, record lists and the SerialPort. Because the thread starts
	/// midway, anything it touches that is assigned later may still be null when it first runs.
	/// </summary>
	public DeviceController(bool singleThreadMode, bool legacyDriverMode = false)
	{
		// The parameter is stored as given, under a different field name.
		this.isUnconfigured = singleThreadMode;
		this.LegacyDriverMode = legacyDriverMode;
		// Rebuilds the static table, so every new instance replaces the array that all instances
		// share.
		this.InitializeModelNames();
		this.SetIsEnabled(true);

		this.SetPowerUnit(LevelUnit.dBm);

		this.LastSeenAt = new DateTime(2000,1,1);

		// ResultLog gets 1024 * 100 = 102,400 as its first argument, 100 times the value
		// primaryTrace gets.
		this.ResultLog = new SampleHistory(1024 * 100, true);
		this.primaryTrace = new SampleHistory(1024, true);
		this.limits = new PageStore();
		this.SampleQueueStore = new DeviceLock();

		this.cursorIndex = 0;
		this.PendingMessages = new Queue();
		// Set before Start so the loop observes true on its first check.
		this.isReading = true;

		ThreadStart readStart = new ThreadStart(this.ReadLoop);
		this.readerThread = new Thread(readStart);
		// A background thread does not keep the process alive once all foreground threads end.
		this.readerThread.IsBackground = true;
		// From here ReadLoop runs concurrently with the rest of this constructor, including the
		// record-list and serialPort assignments below.
		this.readerThread.Start();

		this.Log(ResourceStrings.GetString(23425672), false);
		this.InitializeBuffers(true);

		this.primaryRecords = new List<ZipEntryHeader>();
		this.setupRecords = new List<ChannelOffset>();
		this.secondaryRecords = new List<ZipEntryHeader>();
		this.allRecords = new List<ZipEntryHeader>();

		// True only when the named environment variable exists with a non-empty value; an unset or
		// empty variable gives false.
		this.isTestEnvironment = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(ResourceStrings.GetString(23437137)));

		// If creating the port throws, the error is logged, serialPort stays null and construction
		// still completes.
		try
		{
			this.serialPort = new SerialPort();
		}
		catch (Exception x)
		{
			this.Log(ResourceStrings.GetString(23425617) + x.ToString(), false);
		}
	}

	/// <summary>
	/// The first matching branch wins, in this order: generator, sub-giga, WSUB1G_PLUS, RF module,
	/// then the default text. A WSUB3G with an RF module fails IsSubGigaModel and reaches the
	/// RF-module branch.
	/// </summary>
	public string GetStatusText()
	{
		if (this.IsRfGenerator(false))
		{
			return ResourceStrings.GetString(23425572);
		}
		if (this.IsSubGigaModel())
		{
			return ResourceStrings.GetString(23425576);
		}
		if (this.GetDeviceModel() == DeviceModel.MODEL_WSUB1G_PLUS)
		{
			return ResourceStrings.GetString(23425564);
		}
		if (this.IsRfModuleInstalled())
		{
			return ResourceStrings.GetString(23425536);
		}
		return ResourceStrings.GetString(23426036);
	}

	public bool IsMonitoring()
	{
		return this.isMonitoring;
	}

	public void SetMonitoring(bool value)
	{
		this.isMonitoring = value;
	}

	/// <summary>
	/// Read-and-clear: the first call returns whatever DeviceName holds (null if it was never set),
	/// and later calls return an empty string until it is set again.
	/// </summary>
	public string TakeMessage()
	{
		string result = this.DeviceName;
		this.DeviceName = string.Empty;
		return result;
	}

	public string GetLastMessage()
	{
		return this.DeviceVersion;
	}

	public bool IsConnected()
	{
		return this.IsIdentified;
	}

	public byte[] GetRawData()
	{
		return this.rawData;
	}

	public ushort GetChannelNumber()
	{
		return this.stepIndex;
	}

	public void SetChannelNumber(ushort value)
	{
		this.stepIndex = value;
	}

	public LevelUnit GetPowerUnit()
	{
		return this.powerUnit;
	}

	public void SetPowerUnit(LevelUnit value)
	{
		this.powerUnit = value;
	}

	public bool IsWirelessModel()
	{
		// Tests primaryModel directly for WSUB1G_PLUS, unlike SupportsAdvancedSettings, which
		// tests DetectedModel.
		return this.primaryModel == DeviceModel.MODEL_WSUB1G_PLUS || this.IsRfModuleInstalled() || this.IsWideBandModel() || this.IsSixGigaModel();
	}

	public bool IsWideBandModel()
	{
		return this.primaryModel == DeviceModel.MODEL_W5G3G || this.primaryModel == DeviceModel.MODEL_W5G4G || this.primaryModel == DeviceModel.MODEL_W5G5G;
	}

	public bool IsSubGigaModel()
	{
		// True only for a WSUB3G main unit with no expansion and no RF module.
		return this.primaryModel == DeviceModel.MODEL_WSUB3G && this.secondaryModel == DeviceModel.MODEL_NONE && !this.HasBufferedSample;
	}

	public bool IsSixGigaModel()
	{
		// True only when there is no main model and the expansion is 6G_PLUS.
		return this.primaryModel == DeviceModel.MODEL_NONE && this.secondaryModel == DeviceModel.MODEL_6G_PLUS;
	}

	public bool IsRadioModel()
	{
		return this.IsSubGigaModel() || this.IsWideBandModel();
	}

	public bool IsUpperBandChannel()
	{
		// stepIndex is promoted to int before the addition, so 65535 + 1 gives 65536 rather than
		// wrapping to 0; only stepIndex 27 matches.
		return this.IsHighBandActive() && this.stepIndex + 1 == 28;
	}

	public bool IsMidBandChannel()
	{
		return this.IsHighBandActive() && this.stepIndex + 1 == 13;
	}

	public bool IsHighBandActive()
	{
		// Requires both one of three in-use models and a StartDistance of 5160.0 or more, so the
		// band-channel checks are false below that value.
		return (this.DetectedModel == DeviceModel.MODEL_6G || this.DetectedModel == DeviceModel.MODEL_6G_PLUS || this.DetectedModel == DeviceModel.MODEL_RFETABPRO) && this.StartDistance >= 5160.0;
	}

	public bool IsRfModuleInstalled()
	{
		return this.HasBufferedSample;
	}

	public bool HasHighBandExpansion()
	{
		return this.secondaryModel == DeviceModel.MODEL_4G_PLUS || this.secondaryModel == DeviceModel.MODEL_6G_PLUS;
	}

	public bool HasPlusExpansion()
	{
		return this.secondaryModel == DeviceModel.MODEL_2400_PLUS || this.HasHighBandExpansion();
	}

	public bool IsHighBandPlusModel()
	{
		return this.DetectedModel == DeviceModel.MODEL_4G_PLUS || this.DetectedModel == DeviceModel.MODEL_6G_PLUS;
	}

	public bool IsTabletModel()
	{
		return this.DetectedModel == DeviceModel.MODEL_RFETABPRO;
	}

	public bool HasGeneratorExpansion()
	{
		// Requires a generator, any expansion model, and the alternate protocol all at once.
		return this.IsRfGenerator(false) && this.secondaryModel != DeviceModel.MODEL_NONE && this.IsAlternateProtocol;
	}

	public bool IsAttenuatorSearch()
	{
		return this.GetOutputMode() == OperatingState.QUICKSEARCH_ATTENUATOR;
	}

	public bool IsQuickSearch()
	{
		return this.GetOutputMode() == OperatingState.QUICKSEARCH_QUICK;
	}

	public bool IsStandardSweep()
	{
		// True for every output mode except HYPERSWEEP, including the attenuator and quick modes.
		return this.GetOutputMode() != OperatingState.QUICKSEARCH_HYPERSWEEP;
	}

	public bool SupportsAdvancedSettings()
	{
		// Any of the listed models qualifies, but the result is always false while operatingMode
		// is the Wi-Fi analyzer mode.
		return (this.DetectedModel == DeviceModel.MODEL_WSUB1G_PLUS || this.IsHighBandPlusModel() || this.IsRfModuleInstalled() || this.IsSubGigaModel() || this.IsWideBandModel() || this.IsTabletModel()) && this.operatingMode != OperatingMode.MODE_WIFI_ANALYZER;
	}

	public bool SupportsGainSetting()
	{
		return this.DetectedModel == DeviceModel.MODEL_WSUB1G_PLUS || this.DetectedModel == DeviceModel.MODEL_2400_PLUS || this.IsRfModuleInstalled() || this.IsSubGigaModel() || this.IsHighBandPlusModel() || this.IsTabletModel();
	}

	public bool SupportsExtendedMode()
	{
		// Requires both the 2400_PLUS model and firmware 3.15 or later.
		return this.DetectedModel == DeviceModel.MODEL_2400_PLUS && this.IsFirmwareAtLeast(3.15);
	}

	public bool SupportsHighResolution()
	{
		// An in-use WSUB3G counts only when IsSubGigaModel is false, for example when an expansion
		// or RF module is present.
		return this.DetectedModel == DeviceModel.MODEL_RFETABPRO || this.DetectedModel == DeviceModel.MODEL_2400 || this.DetectedModel == DeviceModel.MODEL_2400_PLUS || (this.DetectedModel == DeviceModel.MODEL_WSUB3G && !this.IsSubGigaModel()) || this.DetectedModel == DeviceModel.MODEL_4G_PLUS || this.DetectedModel == DeviceModel.MODEL_6G || this.DetectedModel == DeviceModel.MODEL_6G_PLUS || this.IsWideBandModel();
	}

	public bool IsSensorModel()
	{
		// False whenever the port is closed, whatever the model.
		return this.IsPortOpen && (this.DetectedModel == DeviceModel.MODEL_WSUB1G_PLUS || this.DetectedModel == DeviceModel.MODEL_WSUB1G || this.DetectedModel == DeviceModel.MODEL_WSUB3G);
	}

	public ChannelId GetChannel()
	{
		return this.channel;
	}

	public void SelectChannel(ChannelId value)
	{
		// Sends a command string followed by the enum's numeric value in decimal. Convert.ToByte
		// throws OverflowException for values outside 0–255. The channel field that GetChannel
		// returns is not changed here.
		this.SendRaw(ResourceStrings.GetString(23426040) + System.Convert.ToByte(value).ToString());
	}

	public uint GetSampleCount()
	{
		return this.receivedSamples;
	}

	public void ResetSampleCount()
	{
		this.receivedSamples = 0u;
	}

	public float GetGainOffset()
	{
		// Returns 0 for 2400_PLUS and for out-of-range modes. For example, a ConnectionMode byte
		// of 1 gives 30; a byte of 5 is past the four entries and gives 0.
		if (this.DetectedModel != DeviceModel.MODEL_2400_PLUS && (int)System.Convert.ToByte(this.ConnectionMode) < this.gainOffsets.Length)
		{
			return this.gainOffsets[(int)System.Convert.ToByte(this.ConnectionMode)];
		}
		return 0f;
	}

	public ConnectionKind GetGainSetting()
	{
		return this.ConnectionMode;
	}

	public void SetGainSetting(ConnectionKind value)
	{
		// Does nothing when the model does not support gain. On 2400_PLUS a request for LNA_12dB
		// sends the LNA_25dB code instead. ConnectionMode itself is not updated here.
		if (this.SupportsGainSetting())
		{
			byte b = System.Convert.ToByte(value);
			if (this.DetectedModel == DeviceModel.MODEL_2400_PLUS && value == ConnectionKind.LNA_12dB)
			{
				b = System.Convert.ToByte(ConnectionKind.LNA_25dB);
			}
			this.SendRaw(ResourceStrings.GetString(23426031) + ((int)b).ToString());
		}
	}

	public double GetThreshold()
	{
		return this.threshold;
	}

	public bool IsCalibrated()
	{
		return this.isCalibrated;
	}

	public void SetCalibrated(bool value)
	{
		this.isCalibrated = value;
	}

	public float GetMinimumAmplitude()
	{
		// Shifts a fixed floor by the gain offset. With an offset of 30 the result is -90; with
		// -25 it is -145. GetMaximumAmplitude shifts 35 the same way.
		return -120f + this.GetGainOffset();
	}

	public float GetMaximumAmplitude()
	{
		return 35f + this.GetGainOffset();
	}

	public ChannelMode GetCalibration()
	{
		return this.channelMode;
	}

	private void InitializeModelNames()
	{
		// Fills all 256 slots with a filler string first, so every byte-sized model value has
		// text; only the listed indices are then overwritten.
		modelNames = new string[256];
		for (int i = 0; i < modelNames.Length; i++)
		{
			modelNames[i] = ResourceStrings.GetString(23426007);
		}
		modelNames[0] = ResourceStrings.GetString(23426011);
		modelNames[1] = ResourceStrings.GetString(23425984);
		modelNames[2] = ResourceStrings.GetString(23425973);
		modelNames[3] = ResourceStrings.GetString(23425978);
		modelNames[4] = ResourceStrings.GetString(23425965);
		modelNames[5] = ResourceStrings.GetString(23425938);
		modelNames[16] = ResourceStrings.GetString(23425925);
		modelNames[17] = ResourceStrings.GetString(23425909);
		modelNames[18] = ResourceStrings.GetString(23425893);
		modelNames[6] = ResourceStrings.GetString(23425877);
		modelNames[10] = ResourceStrings.GetString(23425884);
		modelNames[11] = ResourceStrings.GetString(23425866);
		modelNames[12] = ResourceStrings.GetString(23425851);
		modelNames[13] = ResourceStrings.GetString(23425835);
		modelNames[14] = ResourceStrings.GetString(23425821);
		modelNames[60] = ResourceStrings.GetString(23425807);
		modelNames[61] = ResourceStrings.GetString(23425265);
		modelNames[20] = ResourceStrings.GetString(23425262);
		modelNames[255] = ResourceStrings.GetString(23335228);
	}

	public static string GetModelName(DeviceModel model)
	{
		// Casts the enum to an index; a value above 255 or below 0 throws
		// IndexOutOfRangeException.
		return modelNames[(int)model];
	}

	public string GetPrimaryModelText()
	{
		return FormatModelText(this.primaryModel, this.IsRfModuleInstalled(), this.IsRadioModel(), this.IsPortOpen);
	}

	public string GetSecondaryModelText()
	{
		return FormatModelText(this.secondaryModel, this.IsRfModuleInstalled(), this.IsRadioModel(), this.IsPortOpen);
	}

	/// <summary>
	/// Returns the same text stored at modelNames[255] when the port is closed or the model is not
	/// listed in the switch.
	/// </summary>
	public static string FormatModelText(DeviceModel model, bool hasRfModule, bool isRadio, bool isOpen)
	{
		string text = ResourceStrings.GetString(23335228);
		if (isOpen)
		{
			switch (model)
			{
				case DeviceModel.MODEL_433:
					text = ResourceStrings.GetString(23425245);
					break;
				case DeviceModel.MODEL_868:
					text = ResourceStrings.GetString(23425219);
					break;
				case DeviceModel.MODEL_915:
					text = ResourceStrings.GetString(23425225);
					break;
				case DeviceModel.MODEL_WSUB1G:
					text = ResourceStrings.GetString(23425215);
					break;
				case DeviceModel.MODEL_2400:
					text = ResourceStrings.GetString(23425190);
					break;
				case DeviceModel.MODEL_WSUB3G:
					text = ResourceStrings.GetString(23425196);
					// The RF-module text takes priority over the radio text when both flags are
					// true.
					if (hasRfModule)
					{
						text = ResourceStrings.GetString(23425171);
					}
					else if (isRadio)
					{
						text = ResourceStrings.GetString(23425156);
					}
					break;
				case DeviceModel.MODEL_6G:
					text = ResourceStrings.GetString(23425877);
					break;
				case DeviceModel.MODEL_WSUB1G_PLUS:
					text = ResourceStrings.GetString(23425142);
					break;
				case DeviceModel.MODEL_AUDIOPRO:
					text = ResourceStrings.GetString(23425866);
					break;
				case DeviceModel.MODEL_2400_PLUS:
					text = ResourceStrings.GetString(23425148);
					break;
				case DeviceModel.MODEL_4G_PLUS:
					text = ResourceStrings.GetString(23425121);
					break;
				case DeviceModel.MODEL_6G_PLUS:
					text = ResourceStrings.GetString(23425111);
					break;
				case DeviceModel.MODEL_RFGEN:
					text = ResourceStrings.GetString(23425117);
					break;
				case DeviceModel.MODEL_RFGEN_EXPANSION:
					text = ResourceStrings.GetString(23425089);
					break;
				case DeviceModel.MODEL_W5G3G:
					text = ResourceStrings.GetString(23425072);
					break;
				case DeviceModel.MODEL_W5G4G:
					text = ResourceStrings.GetString(23425058);
					break;
				case DeviceModel.MODEL_W5G5G:
					text = ResourceStrings.GetString(23425044);
					break;
				case DeviceModel.MODEL_RFETABPRO:
					text = ResourceStrings.GetString(23434998);
					break;
			}
		}
		return text;
	}

	/// <summary>
	/// Uppercases the name (culture-sensitive) and returns the first index whose text matches
	/// exactly, or MODEL_NONE if nothing matches. A name equal to the filler text resolves to the
	/// lowest unassigned index. A null name throws.
	/// </summary>
	public DeviceModel ParseModel(string name)
	{
		DeviceModel result = DeviceModel.MODEL_NONE;
		for (int i = 0; i < modelNames.Length; i++)
		{
			if (name.ToUpper() == modelNames[i])
			{
				result = (DeviceModel)i;
				break;
			}
		}
		return result;
	}

	public string GetModelDescription()
	{
		return FormatModelDescription(this.primaryModel, this.secondaryModel, this.IsRfModuleInstalled());
	}

	/// <summary>
	/// Joins the main and expansion enum names with a separator, strips a fixed substring, turns
	/// underscores into spaces, then maps the result through a chain of exact comparisons.
	/// Unmatched text gets a fallback. Some branches return their comparison text unchanged.
	/// </summary>
	public static string FormatModelDescription(DeviceModel mainModel, DeviceModel expansionModel, bool hasRfModule)
	{
		string result;
		string text = mainModel.ToString();
		if (expansionModel != DeviceModel.MODEL_NONE)
		{
			text = text + ResourceStrings.GetString(23366184) + expansionModel.ToString();
		}
		text = text.Replace(ResourceStrings.GetString(23382334), string.Empty);
		// Runs after the substring removal, so every comparison string below must be written with
		// spaces, not underscores.
		text = text.Replace('_', ' ');
		if (text == ResourceStrings.GetString(23425030))
		{
			result = ResourceStrings.GetString(23424730);
		}
		else if (text == ResourceStrings.GetString(23425524))
		{
			result = ResourceStrings.GetString(23424667);
		}
		else if (text == ResourceStrings.GetString(23425506))
		{
			result = ResourceStrings.GetString(23425506);
		}
		else if (text == ResourceStrings.GetString(23425484))
		{
			result = ResourceStrings.GetString(23424699);
		}
		else if (text == ResourceStrings.GetString(23434998))
		{
			result = ResourceStrings.GetString(23434998);
		}
		else if (text == ResourceStrings.GetString(23425978))
		{
			result = ResourceStrings.GetString(23425978);
		}
		else if (text == ResourceStrings.GetString(23425938))
		{
			// The one combination whose result depends on the RF-module flag rather than on the
			// model names alone.
			result = hasRfModule ? ResourceStrings.GetString(23425171) : ResourceStrings.GetString(23425156);
		}
		else if (text == ResourceStrings.GetString(23425245))
		{
			result = ResourceStrings.GetString(23424631);
		}
		else if (text == ResourceStrings.GetString(23425219))
		{
			result = ResourceStrings.GetString(23424634);
		}
		else if (text == ResourceStrings.GetString(23425225))
		{
			result = ResourceStrings.GetString(23424622);
		}
		else if (text == ResourceStrings.GetString(23425454))
		{
			result = ResourceStrings.GetString(23424566);
		}
		else if (text == ResourceStrings.GetString(23425410))
		{
			result = ResourceStrings.GetString(23425017);
		}
		else if (text == ResourceStrings.GetString(23425297))
		{
			result = ResourceStrings.GetString(23424980);
		}
		else if (text == ResourceStrings.GetString(23424759))
		{
			result = ResourceStrings.GetString(23424960);
		}
		else if (text == ResourceStrings.GetString(23425488))
		{
			result = ResourceStrings.GetString(23424714);
		}
		else if (text == ResourceStrings.GetString(23425468))
		{
			result = ResourceStrings.GetString(23424684);
		}
		else if (text == ResourceStrings.GetString(23425877))
		{
			result = ResourceStrings.GetString(23425877);
		}
		else if (text == ResourceStrings.GetString(23346627))
		{
			result = ResourceStrings.GetString(23424593);
		}
		else if (text == ResourceStrings.GetString(23425117))
		{
			result = ResourceStrings.GetString(23424581);
		}
		else if (text == ResourceStrings.GetString(23425382))
		{
			result = ResourceStrings.GetString(23424566);
		}
		else if (text == ResourceStrings.GetString(23425360))
		{
			result = ResourceStrings.GetString(23425171);
		}
		else if (text == ResourceStrings.GetString(23425345))
		{
			result = ResourceStrings.GetString(23424546);
		}
		else if (text == ResourceStrings.GetString(23425338))
		{
			result = ResourceStrings.GetString(23424517);
		}
		else if (text == ResourceStrings.GetString(23424749))
		{
			result = ResourceStrings.GetString(23424956);
		}
		else
		{
			result = ResourceStrings.GetString(23424939);
		}
		return result;
	}

	public string GetGainName()
	{
		return FormatGainSetting(this.ConnectionMode);
	}

	public static string FormatGainSetting(ConnectionKind value)
	{
		// Any ConnectionKind not listed, including out-of-range values, takes the default text.
		string result = string.Empty;
		switch (value)
		{
			case ConnectionKind.Attenuator_30dB:
				result = ResourceStrings.GetString(23424920);
				break;
			case ConnectionKind.Attenuator_60dB:
				result = ResourceStrings.GetString(23424905);
				break;
			case ConnectionKind.Direct:
				result = ResourceStrings.GetString(23424890);
				break;
			case ConnectionKind.LNA_12dB:
				result = ResourceStrings.GetString(23398841);
				break;
			case ConnectionKind.LNA_25dB:
				result = ResourceStrings.GetString(23398856);
				break;
			default:
				result = ResourceStrings.GetString(23340955);
				break;
		}
		return result;
	}

	public bool HasReading()
	{
		return this.IsTrackingEnabled;
	}

	public float GetRawSample(int index)
	{
		// Returns 0 when the array is null; a non-null array with an out-of-range index throws.
		if (this.RawSamplesA != null)
		{
			return this.RawSamplesA[index];
		}
		return 0f;
	}

	public uint GetPacketCounter()
	{
		return this.packetCounter;
	}

	public bool IsLocked()
	{
		return this.ConnectInProgress;
	}

	public bool IsAwaitingResponse()
	{
		if (this.IsAlternateProtocol)
		{
			return this.AwaitingStop;
		}
		return this.AwaitingStart;
	}

	/// <summary>
	/// Needs at least 16 characters and uses only the first 16, in four groups of 4 joined by a
	/// separator. For example, an 18-character value loses its last 2 characters; null or shorter
	/// input gives an empty string.
	/// </summary>
	public static string FormatSerialNumber(string value)
	{
		if (!string.IsNullOrEmpty(value) && value.Length >= 16)
		{
			return value.Substring(0, 4) + ResourceStrings.GetString(23338428) + value.Substring(4, 4) + ResourceStrings.GetString(23338428) + value.Substring(8, 4) + ResourceStrings.GetString(23338428) + value.Substring(12, 4);
		}
		return string.Empty;
	}

	public string GetSerialNumber()
	{
		// A closed port erases the stored serial number itself, so it stays empty after the port
		// reopens until something sets it again.
		if (!this.IsPortOpen)
		{
			this.serialNumber = string.Empty;
		}
		return FormatSerialNumber(this.serialNumber);
	}

	/// <summary>
	/// Returns the last 5 characters of serialNumber, or of Tag when useMainSerial is false. It
	/// returns an empty string when the port is closed or the chosen string is shorter than 16
	/// characters.
	/// </summary>
	public string GetSerialSuffix(bool useMainSerial)
	{
		string result = string.Empty;
		if (this.IsPortOpen)
		{
			if (useMainSerial)
			{
				if (!string.IsNullOrEmpty(this.serialNumber) && this.serialNumber.Length >= 16)
				{
					result = this.serialNumber.Substring(this.serialNumber.Length - 5);
				}
			}
			else if (!string.IsNullOrEmpty(this.Tag) && this.Tag.Length >= 16)
			{
				result = this.Tag.Substring(this.Tag.Length - 5);
			}
		}
		return result;
	}

	public byte GetStatusByte()
	{
		return this.ChannelIndex;
	}

	public bool NeedsUpdate()
	{
		// The base mask 224 is 0xE0 (bits 5–7). On firmware 3.36 or later, a 4G_PLUS expansion
		// adds bit 4 and a 6G_PLUS expansion adds bit 3. The flag is true when any bit in the mask
		// is clear: a ChannelIndex of 0xE0 with 4G_PLUS gives mask 0xF0, 0xE0 & 0xF0 = 0xE0, which
		// is not 0xF0, so the result is true.
		if (!this.ChannelFlag && this.IsWirelessModel())
		{
			byte b = 224;
			if (this.secondaryModel == DeviceModel.MODEL_4G_PLUS && this.IsFirmwareAtLeast(3.36))
			{
				b |= 16;
			}
			else
			{
				if (this.secondaryModel == DeviceModel.MODEL_6G_PLUS && this.IsFirmwareAtLeast(3.36))
				{
					b |= 8;
				}
			}
			this.ChannelFlag = (((int)this.ChannelIndex & (int)b) != (int)b);
		}
		else
		{
			this.ChannelFlag = false;
		}
		return this.ChannelFlag;
	}

	/// <summary>
	/// Validates a 10-byte request, asks the device for challenge bytes, then hands off to the
	/// private overload. Any exception is logged and the method returns false.
	/// </summary>
	public bool TryHandshake(byte[] request, byte[] key)
	{
		bool flag = request.Length == 10 && key.Length == 8;
		int num = -1;

		byte[] array = new byte[8];
		try
		{
			if (flag)
			{
				// The mask is chosen so that XOR-ing request[1] with it yields 85. The whole array
				// is unmasked in place, which changes the caller's array.
				byte mask = (byte)(request[1] ^ 85);
				for (int i = 0; i < request.Length; i++)
				{
					request[i] ^= mask;
				}
				flag = (request[1] == 85);
				if (flag)
				{
					// The slot is the low 3 bits of the first byte, so it always lies between 0
					// and 7.
					num = ((int)request[0] & 7);
					flag = (num >= 0 && num <= 7);
				}
				if (flag)
				{
					Crc16 crc = new Crc16(CrcPolynomial.CRC_16_KERMIT);
					// The low byte of the CRC-16/KERMIT over all 10 unmasked bytes must equal the
					// mask.
					flag = ((crc.ComputeChecksum(request) & 255) == (int)mask);
				}
				if (flag)
				{
					// Bytes 2 through 9 become the 8-byte payload for the reply.
					for (int j = 2; j < request.Length; j++)
					{
						array[j - 2] = request[j];
					}
				}
			}
			if (flag)
			{
				// The request carries slot + 1 as a character, while the reply built by the
				// overload carries the slot itself.
				this.SendRaw(ResourceStrings.GetString(23424877) + System.Convert.ToChar(num + 1).ToString());
				this.challengeBytes = null;
				int num2 = 0;
				// Polls every 100 ms and gives up when the counter passes 50, which is after 51
				// polls, or about 5.1 seconds plus processing time.
				while (this.challengeBytes == null)
				{
					string text = string.Empty;
					Thread.Sleep(100);
					this.ProcessReceivedData(true, out text);
					num2++;
					if (num2 > 50)
					{
						flag = false;
						break;
					}
				}
			}
			if (flag)
			{
				flag = this.TryHandshake(num, array);
			}
		}
		catch (Exception ex)
		{
			this.Log(ex.ToString(), true);
			flag = false;
		}
		return flag;
	}

	/// <summary>
	/// Builds the reply from a random salt byte, the payload's CRC and the payload XOR-ed with
	/// challengeBytes, then sends it. It returns false when data is not exactly 8 bytes or when any
	/// step throws.
	/// </summary>
	private bool TryHandshake(int slot, byte[] data)
	{
		bool flag = true;

		try
		{
			flag = (data != null && data.Length == 8);
			if (flag)
			{
				byte[] array = new byte[1];
				using (RNGCryptoServiceProvider rNGCryptoServiceProvider = new RNGCryptoServiceProvider())
				{
					rNGCryptoServiceProvider.GetBytes(array);
				}
				// One byte from the cryptographic random generator, so the reply differs on every
				// attempt even when the inputs are the same.
				byte salt = array[0];
				byte slotByte = System.Convert.ToByte(slot);
				Crc16 crc = new Crc16(CrcPolynomial.CRC_16_KERMIT);
				ushort checksum = crc.ComputeChecksum(data);
				this.Log(string.Concat(new string[]
				{
					ResourceStrings.GetString(23424851),
					slotByte.ToString(),
					ResourceStrings.GetString(23424836),
					salt.ToString(ResourceStrings.GetString(23361005)),
					ResourceStrings.GetString(23424840),
					checksum.ToString(ResourceStrings.GetString(23359342))
				}), true);
				char c = System.Convert.ToChar(slotByte);
				string text = ResourceStrings.GetString(23424827) + c.ToString();
				// Each of the 8 payload bytes is XOR-ed with the matching challenge byte and
				// appended as a character.
				for (int i = 0; i < 8; i++)
				{
					byte challenge = this.challengeBytes[i];
					byte value = data[i];
					string str = text;
					c = System.Convert.ToChar((int)(value ^ challenge));
					text = str + c.ToString();
				}
				c = System.Convert.ToChar(255 & (int)checksum);
				string str2 = c.ToString();
				// Shift binds tighter than &, so this takes the CRC's high byte; the line before
				// takes its low byte.
				c = System.Convert.ToChar(255 & (int)checksum >> 8);
				// Carries the salt XOR 85, so a salt of 0x3C is sent as 0x69.
				string text2 = ResourceStrings.GetString(23424803) + str2 + c.ToString() + ((char)(salt ^ 85)).ToString();

				char[] array2 = text.ToCharArray();
				for (int j = 0; j < array2.Length; j++)
				{
					// Convert.ToByte throws OverflowException for any character above 255, which
					// the catch turns into a false result.
					byte b6 = System.Convert.ToByte(array2[j]);
					string str3 = text2;
					// Every character of the first message, including its prefix and slot
					// character, is XOR-ed with the salt.
					c = System.Convert.ToChar((int)(b6 ^ salt));
					text2 = str3 + c.ToString();
				}
				this.SendRaw(text2);
			}
		}
		catch (Exception ex2)
		{
			this.Log(ex2.ToString(), true);
			flag = false;
		}
		return flag;
	}

	public string GetSecondarySerialNumber()
	{
		// Like GetSerialNumber, a closed port erases Tag itself, not just the returned text.
		if (!this.IsPortOpen)
		{
			this.Tag = string.Empty;
		}
		return FormatSerialNumber(this.Tag);
	}

	/// <summary>
	/// True for the PLUS models, judged on the model in use (the expansion while it is active).
	/// </summary>
	public bool IsExtendedModel()
	{
		return this.DetectedModel == DeviceModel.MODEL_WSUB1G_PLUS || this.DetectedModel == DeviceModel.MODEL_2400_PLUS || this.IsHighBandPlusModel();
	}

	/// <summary>
	/// A stop is given longer to be acknowledged while a PLUS expansion is fitted.
	/// </summary>
	private bool NeedsLongerTimeout()
	{
		return this.HasPlusExpansion();
	}

	/// <summary>
	/// The generator takes no address below 101.
	/// </summary>
	private bool NeedsMinimumAddress()
	{
		return this.IsRfGenerator(false);
	}

	/// <summary>
	/// The current time in the format the sweep timestamps use.
	/// </summary>
	private string GetTimeText()
	{
		// Uses local time, not UTC.
		return DateTime.Now.ToString(ResourceStrings.GetString(23384004));
	}

	/// <summary>
	/// Moves the high threshold back so that its corrected value is the 23.438 returned in its
	/// place.
	/// </summary>
	private void ResetThresholdRange()
	{
		// For example, a correction of 3.0 sets thresholdHigh to 20.438.
		this.thresholdHigh = 23.438 - this.correction;
	}
}
