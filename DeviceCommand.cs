/// <summary>
/// Client to Daemon : synchronous commands to make RFControl action like UI button do.
/// </summary>
internal enum AnalyticsEvent
{
    /// <summary>
    /// Set the mode of device to Realtime Spectrum Analyzer mode.
    /// </summary>
    SA_MODE = 0,
    /// <summary>
    /// Real-Time and Peak power details. Peaks are captured within same packet
    /// </summary>
    PWCH_MODE = 1,
    /// <summary>
    /// Real-Time WiFi capture.
    /// </summary>
    WIFI_MODE = 2,
    /// <summary>
    /// Waterfall history capture.
    /// </summary>
    WATTERFALL_MODE = 3,
    /// <summary>
    /// These values run without gaps up to HELP = 65. Append new commands after HELP so existing
    /// numbers keep their meaning.
    /// </summary>
    SAVE_RFE = 4,
    SAVE_CSV = 5,
    LOAD_RFE = 6,
    GRAPH_ON = 7,
    GRAPH_OFF = 8,
    DARK_THEME_OFF = 9,
    DARK_THEME_ON = 10,
    ADD_RS = 11,
    ADD_LIMIT = 12,
    GET_RECORD = 13,
    DEL_RECORD = 14,
    GET_ABOUT = 15,
    SET_AMP_UNIT = 16,
    RESET_BUFFER = 17,
    SET_AMP = 18,
    SET_AMP_OFFSET = 19,
    SET_FREQ_OFFSET = 20,
    ADD_PRESET = 21,
    DEL_PRESET = 22,
    ADD_MARKER = 23,
    DEL_MARKER = 24,
    UPDATE_SW = 25,
    UPDATE_FW = 26,
    HEATMAP_MODE = 27,
    FREQCOORD_MODE = 28,
    ALPHA_KEYPAD_ON = 29,
    ALPHA_KEYPAD_OFF = 30,
    NUM_KEYPAD_ON = 31,
    NUM_KEYPAD_OFF = 32,
    GET_SUPPORT = 33,
    FULLSCREEN = 34,
    CLICK_LBL = 35,
    TOUCH_GEST = 36,
    PLAY_SWEEP = 37,
    HOLD_MODE = 38,
    REMOTE_SCREEN_MODE = 39,
    REPORT_MODE = 40,
    SIGNAL_GEN_MODE = 41,
    SNIFFER_MODE = 42,
    CONFIG_MODE = 43,
    SET_GEN_POWER = 44,
    REMOTE_SCREEN_CAPTURE = 45,
    INCLUDE_WATERFALL = 46,
    SAVE_CSV_CUM = 47,
    GET_SYS_CHECK = 48,
    SET_ICON_CONNECTION = 49,
    GET_PRESET_MGR = 50,
    /// <summary>
    /// The small and large increment commands come in pairs: click, frequency, then power.
    /// </summary>
    CLICK_SMALL_INC = 51,
    CLICK_LARGE_INC = 52,
    CLICK_SLIDE_BAR = 53,
    SET_FREQ_SMALL_INC = 54,
    SET_FREQ_LARGE_INC = 55,
    SET_PW_SMALL_INC = 56,
    SET_PW_LARGE_INC = 57,
    UNCAL_LVL = 58,
    LOAD_PRESET_FROM_DEVICE = 59,
    LOAD_PRESET_TO_DEVICE = 60,
    EXPORT_PRESET = 61,
    IMPORT_PRESET = 62,
    RESET_PRESET = 63,
    RESET_ALL_PRESET = 64,
    HELP = 65,
    CONFIG_PRESETS = 66,
    LOAD_PRESETS = 67
}
