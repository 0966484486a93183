using System;
using System.Collections.Generic;
using System.Threading;
using System.Data;
using System.Text;
using System.IO;
using System.Xml;
using System.Globalization;

/// <summary>
/// Data repository for decoded records, with direct access to the stored array.
/// 
/// This class has methods to save and load XML serialized data and to export
/// to a delimited text file.
/// 
/// We also expose raw manipulation methods over the internal array
/// making it easy to add records, reset the repository for new data and check
/// when we are reaching the limits of the stored data.
/// </summary>
public sealed class RecordStore
{
    #region Private Members
    // Event variable
    private EventHandler mvhSweepNotification;

    /// <summary>
    /// Internal repository of records
    /// </summary>
    private CodeRecord[] moRecords = new CodeRecord[10240];

    /// <summary>
    /// Dataset to load and save XML data
    /// </summary>
    private DataSet moDataSet = new DataSet(ResourceStrings.GetString(23426945));

    /// <summary>
    /// Index of the last stored record, -1 when empty
    /// </summary>
    private int miLastIndex = -1;
    #endregion

    #region Constructors
    /// <summary>
    /// Default constructor
    /// </summary>
    public RecordStore()
    {
        CodeRecord.Initialize(this);
    }
    #endregion

    #region Public Methods
    public void AddLogHandler(EventHandler krkKeyEventHandler)
    {
        // This adds the handler without a lock. The code combines with the delegate it last read
        // and publishes only if no other thread changed the field meanwhile. On a race,
        // CompareExchange returns the newer delegate and the loop retries with it.
        EventHandler krkLocalEvent = mvhSweepNotification;
        EventHandler krkComparedLocalEvent;

        do
        {
            krkComparedLocalEvent = krkLocalEvent;
            EventHandler krkHandlerCombination = (EventHandler)Delegate.Combine(krkComparedLocalEvent, krkKeyEventHandler);
            krkLocalEvent = Interlocked.CompareExchange(ref mvhSweepNotification, krkHandlerCombination, krkComparedLocalEvent);
        }
        while (krkLocalEvent != krkComparedLocalEvent);
    }

    public void RemoveLogHandler(EventHandler lcaeAnalysisDataEventHandler)
    {
        // This uses the same compare-and-swap loop as AddLogHandler. Removing a handler that was
        // never added leaves the delegate unchanged and ends after one pass.
        EventHandler lynLocalEvent = mvhSweepNotification;
        EventHandler lynComparedLocalEvent;
        do
        {
            lynComparedLocalEvent = lynLocalEvent;
            EventHandler lynHandlerCombination = (EventHandler)Delegate.Remove(lynComparedLocalEvent, lcaeAnalysisDataEventHandler);
            lynLocalEvent = Interlocked.CompareExchange(ref mvhSweepNotification, lynHandlerCombination, lynComparedLocalEvent);
        }
        while (lynLocalEvent != lynComparedLocalEvent);
    }

    /// <summary>
    /// Perform an event notification with a text message.  This
    /// allows clients to be notified about errors if they are interested.
    /// </summary>
    private void OnLog(TextEventArgs wgmNotificationData)
    {
        if (mvhSweepNotification != null)
            mvhSweepNotification(this, wgmNotificationData);
    }

    /// <summary>
    /// Return the next index number available for storage
    /// </summary>
    /// <returns></returns>
    public ushort GetCount()
    {
        // miLastIndex is -1 when the store is empty, so the first index handed out is 0.
        return (ushort)(miLastIndex + 1);
    }

    /// <summary>
    /// Accepts a new index value; the current implementation does not change anything
    /// </summary>
    public void ResetIndex(ushort aiIndex)
    {
    }

    /// <summary>
    /// Return the text written after the first line header of exported files
    /// </summary>
    /// <returns></returns>
    internal static string GetHeaderTag()
    {
        return ResourceStrings.GetString(23427171);
    }

    /// <summary>
    /// Return the tag stored in each XML record row to validate it
    /// </summary>
    /// <returns></returns>
    internal static string GetRowTag()
    {
        return ResourceStrings.GetString(23426920);
    }

    /// <summary>
    /// Creates the DataSet tables used to save and load XML data.
    /// </summary>
    private void CreateTables()
    {
        // Define Data Table
        DataTable lhbSweepData = moDataSet.Tables.Add(ResourceStrings.GetString(23384496));
        // These column names are the keys SaveToXml writes and LoadFromXml reads, so all three
        // places must change together.
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23452751), System.Type.GetType(ResourceStrings.GetString(23360258))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426869), System.Type.GetType(ResourceStrings.GetString(23360258))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426873), System.Type.GetType(ResourceStrings.GetString(23359651))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426839), System.Type.GetType(ResourceStrings.GetString(23450922))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426820), System.Type.GetType(ResourceStrings.GetString(23450353))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426289), System.Type.GetType(ResourceStrings.GetString(23450353))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426276), System.Type.GetType(ResourceStrings.GetString(23397669))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426259), System.Type.GetType(ResourceStrings.GetString(23426240))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426236), System.Type.GetType(ResourceStrings.GetString(23360258))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426198), System.Type.GetType(ResourceStrings.GetString(23360258))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426181), System.Type.GetType(ResourceStrings.GetString(23360258))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426163), System.Type.GetType(ResourceStrings.GetString(23360258))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426157), System.Type.GetType(ResourceStrings.GetString(23360258))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426139), System.Type.GetType(ResourceStrings.GetString(23360258))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426102), System.Type.GetType(ResourceStrings.GetString(23360258))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426083), System.Type.GetType(ResourceStrings.GetString(23360258))));
        lhbSweepData.Columns.Add(new DataColumn(ResourceStrings.GetString(23426077), System.Type.GetType(ResourceStrings.GetString(23360258))));
        // The record table above is added without a check, so callers call this only when
        // Tables.Count is 0. Adding a table name that already exists throws
        // DuplicateNameException.
        if (!moDataSet.Tables.Contains(ResourceStrings.GetString(23426062)))
        {
            DataTable lhbPointDataTable = moDataSet.Tables.Add(ResourceStrings.GetString(23426062));
            lhbPointDataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23426555), System.Type.GetType(ResourceStrings.GetString(23450922))));
            lhbPointDataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23426540), System.Type.GetType(ResourceStrings.GetString(23360258))));
            lhbPointDataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23355478), System.Type.GetType(ResourceStrings.GetString(23426240))));
            lhbPointDataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23426523), System.Type.GetType(ResourceStrings.GetString(23426240))));
            lhbPointDataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23426499), System.Type.GetType(ResourceStrings.GetString(23360258))));
            lhbPointDataTable.Columns.Add(new DataColumn(ResourceStrings.GetString(23426504), System.Type.GetType(ResourceStrings.GetString(23360258))));
        }
    }

    /// <summary>
    /// Dump all record information to the given file using the given separator so it can be opened
    /// easily using a spreadsheet.
    /// </summary>
    /// <param name="lsFileName"></param>
    public bool ExportDelimited(string lsFileName, char chSeparator)
    {
        StreamWriter writerFile;
        string liPeakMax;
        ushort liSweepCounter;
        bool lbResult = true;

        if (miLastIndex < 0)
            return false;

        try
        {
            // Passing false overwrites an existing file instead of appending to it.
            using (writerFile = new StreamWriter(lsFileName, false))
            {
                writerFile.WriteLine(ResourceStrings.GetString(23426491) + RecordStore.GetHeaderTag());
                writerFile.WriteLine(ResourceStrings.GetString(23359678) + chSeparator.ToString() + ResourceStrings.GetString(23426457) + chSeparator.ToString() + ResourceStrings.GetString(23426446) + chSeparator.ToString() + ResourceStrings.GetString(23426276) + chSeparator.ToString() + ResourceStrings.GetString(23426430) + chSeparator.ToString() + ResourceStrings.GetString(23426415));
                // Records sit without gaps from slot 0, since Add only appends and Clear resets,
                // so the first null marks the end of the data.
                foreach (CodeRecord sweepEntryObj in moRecords)
                {
                    if (sweepEntryObj == null)
                        break;
                    // Numbers use InvariantCulture so they do not depend on regional settings. The
                    // date from ToShortDateString still does.
                    writerFile.WriteLine(sweepEntryObj.GetTimestamp().ToShortDateString() + chSeparator.ToString() + sweepEntryObj.GetTimestamp().ToString(ResourceStrings.GetString(23427103)) + chSeparator.ToString() + sweepEntryObj.GetStartFrequencyMHz().ToString(ResourceStrings.GetString(23383947), CultureInfo.InvariantCulture) + chSeparator.ToString() + sweepEntryObj.GetSampleRate().ToString() + chSeparator.ToString() + sweepEntryObj.GetStepFrequencyMHz().ToString(ResourceStrings.GetString(23383947), CultureInfo.InvariantCulture) + chSeparator.ToString() + sweepEntryObj.GetAmplitudeOffsetDB().ToString(ResourceStrings.GetString(23394367), CultureInfo.InvariantCulture));

                    // Write all values of the record in a single line
                    liPeakMax = String.Empty;
                    // Each record takes two lines: the summary above, then its GetChannelCount() values joined
                    // by the separator, with none before the first value.
                    for (liSweepCounter = 0; liSweepCounter < sweepEntryObj.GetChannelCount(); liSweepCounter++)
                    {
                        if (liSweepCounter != 0)
                            liPeakMax = liPeakMax + chSeparator.ToString();
                        liPeakMax = liPeakMax + sweepEntryObj.GetChannel(liSweepCounter).ToString();
                    }
                    writerFile.WriteLine(liPeakMax);
                }
            }
        }
        catch (Exception ex)
        {
            // Failures are sent to the log event and turned into a false result instead of being
            // thrown to the caller.
            ReportError(ex.Message.ToString());
            lbResult = false;
        }
        return lbResult;
    }

    /// <summary>
    /// Joins the given values using the list separator, skipping the separator while the result is empty
    /// </summary>
    private static string JoinValues<T>(T[] aoValues)
    {
        // aoValues must not be null, since Length is read directly. The separator is skipped while
        // the result is still empty, so { "", "a" } gives "a" with no separator.
        string lsResult = string.Empty;
        for (int liIndex = 0; liIndex < aoValues.Length; liIndex++)
        {
            if (!string.IsNullOrEmpty(lsResult))
                lsResult = lsResult + ResourceStrings.GetString(23382792) + aoValues[liIndex];
            else
                lsResult += aoValues[liIndex];
        }
        return lsResult;
    }

    /// <summary>
    /// Saves all internal record data into the given XML file name, including its schema
    /// </summary>
    /// <param name="lsFileName"></param>
    /// <returns></returns>
    public bool SaveToXml(string lsFileName)
    {
        string lsValues;
        int liRecord;
        DataRow locRecordRow;
        DataRow locPointRow;
        int liPoint;
        bool lbResult = true;

        // Clear empties every table but keeps the schema, so CreateTables runs only while the
        // DataSet has no tables.
        moDataSet.Clear();
        if (moDataSet.Tables.Count == 0)
            CreateTables();

        try
        {
            // Both counters count point rows across all records. They advance in step, so the
            // index list written for a record matches the Id column of the point rows added after
            // it.
            int liPointRowIndex = 0;
            int liPointCounter = 0;
            int liPointRef;
            CodeRecord loRecord;

            // The loop stops at the first empty slot, since records are stored without gaps.
            for (liRecord = 0; liRecord < moRecords.Length && moRecords[liRecord] != null; liRecord++)
            {
                loRecord = moRecords[liRecord];
                lsValues = string.Empty;
                locRecordRow = moDataSet.Tables[ResourceStrings.GetString(23384496)].NewRow();
                locRecordRow[ResourceStrings.GetString(23452751)] = GetRowTag();
                // A null GetDescription() is stored as an empty string instead of being left DBNull.
                if (loRecord.GetDescription() != null)
                    locRecordRow[ResourceStrings.GetString(23426869)] = loRecord.GetDescription();
                else
                    locRecordRow[ResourceStrings.GetString(23426869)] = string.Empty;
                locRecordRow[ResourceStrings.GetString(23426873)] = loRecord.GetTimestamp();
                locRecordRow[ResourceStrings.GetString(23426839)] = loRecord.GetChannelCount();
                locRecordRow[ResourceStrings.GetString(23426820)] = loRecord.GetStartFrequencyMHz();
                locRecordRow[ResourceStrings.GetString(23426289)] = loRecord.GetStepFrequencyMHz();
                locRecordRow[ResourceStrings.GetString(23426276)] = loRecord.GetSampleRate();
                locRecordRow[ResourceStrings.GetString(23426259)] = loRecord.GetAmplitudeOffsetDB();

                // Indexes of the point rows that belong to this record
                if (loRecord.GetPointCount() > 0)
                {
                    // If the first record has 3 points, it lists 0, 1 and 2. A second record with
                    // 2 points then lists 3 and 4.
                    for (liPointRef = 0; liPointRef < loRecord.GetPointCount(); liPointRef++)
                    {
                        if (!string.IsNullOrEmpty(lsValues))
                            lsValues = lsValues + ResourceStrings.GetString(23382792) + liPointCounter.ToString();
                        else
                            lsValues += liPointCounter.ToString();
                        liPointCounter++;
                    }
                    // A record with no points leaves this column DBNull, which LoadFromXml reads
                    // as having no points.
                    locRecordRow[ResourceStrings.GetString(23426236)] = lsValues;
                }

                locRecordRow[ResourceStrings.GetString(23426198)] = JoinValues(loRecord.ChannelsControl0);
                if (loRecord.Connected != null)
                    locRecordRow[ResourceStrings.GetString(23426181)] = JoinValues(loRecord.Connected);
                if (loRecord.ChannelsControl1 != null)
                    locRecordRow[ResourceStrings.GetString(23426163)] = JoinValues(loRecord.ChannelsControl1);
                if (loRecord.ChannelsControl2 != null)
                    locRecordRow[ResourceStrings.GetString(23426157)] = JoinValues(loRecord.ChannelsControl2);
                if (loRecord.FixedMaskValues != null)
                    locRecordRow[ResourceStrings.GetString(23426139)] = JoinValues(loRecord.FixedMaskValues);
                if (loRecord.BitStrings != null)
                    locRecordRow[ResourceStrings.GetString(23426102)] = JoinValues(loRecord.BitStrings);
                if (loRecord.Addresses != null)
                    locRecordRow[ResourceStrings.GetString(23426083)] = JoinValues(loRecord.Addresses);

                // Only these four CodeType values are written. Any other value leaves the column
                // DBNull, and loading then falls back to its default name.
                if (CodeRecord.CodeType.PT2264 == loRecord.GetCodeType())
                    locRecordRow[ResourceStrings.GetString(23426077)] = CodeRecord.CodeType.PT2264.ToString();
                else if (CodeRecord.CodeType.HT12 == loRecord.GetCodeType())
                    locRecordRow[ResourceStrings.GetString(23426077)] = CodeRecord.CodeType.HT12.ToString();
                else if (CodeRecord.CodeType.EXTERNAL == loRecord.GetCodeType())
                    locRecordRow[ResourceStrings.GetString(23426077)] = CodeRecord.CodeType.EXTERNAL.ToString();
                else if (CodeRecord.CodeType.NONE == loRecord.GetCodeType())
                    locRecordRow[ResourceStrings.GetString(23426077)] = CodeRecord.CodeType.NONE.ToString();

                // The record row goes in before its point rows. The running index, not a key, is
                // what links the two tables.
                moDataSet.Tables[ResourceStrings.GetString(23384496)].Rows.Add(locRecordRow);

                if (loRecord.GetPointCount() > 0)
                {
                    for (liPoint = 0; liPoint < loRecord.GetPointCount(); liPoint++)
                    {
                        locPointRow = moDataSet.Tables[ResourceStrings.GetString(23426062)].NewRow();
                        locPointRow[ResourceStrings.GetString(23426555)] = liPointRowIndex;
                        locPointRow[ResourceStrings.GetString(23426540)] = ResourceStrings.GetString(23426394);
                        locPointRow[ResourceStrings.GetString(23355478)] = loRecord.Points[liPoint].GetX();
                        locPointRow[ResourceStrings.GetString(23426523)] = loRecord.Points[liPoint].GetY();
                        locPointRow[ResourceStrings.GetString(23426499)] = loRecord.Points[liPoint].GetLabel();
                        locPointRow[ResourceStrings.GetString(23426504)] = string.Empty;
                        moDataSet.Tables[ResourceStrings.GetString(23426062)].Rows.Add(locPointRow);
                        liPointRowIndex++;
                    }
                }
            }
            // WriteSchema stores the column types, so ReadXml gives back typed values and the
            // direct casts in LoadFromXml succeed.
            moDataSet.WriteXml(lsFileName, XmlWriteMode.WriteSchema);
        }
        catch (XmlException ex)
        {
            // This handler must stay ahead of the general catch. It adds its own prefix to the
            // message.
            ReportError(ResourceStrings.GetString(23426380) + ex.Message.ToString());
            lbResult = false;
        }
        catch (Exception ex)
        {
            ReportError(ex.Message.ToString());
            lbResult = false;
        }
        return lbResult;
    }

    /// <summary>
    /// Loads all internal record data using the given XML file name
    /// </summary>
    /// <param name="lsFileName"></param>
    /// <returns></returns>
    public bool LoadFromXml(string lsFileName)
    {
        DataRow locCurrentDataRow;
        string lsValue;
        CodeRecord locSweepData;
        bool lbCorrectXMLFormat;
        string lsCalculatorModule;
        int liSweepArray;
        List<ushort[]> lcxPeaksArray;
        List<int> lcxPeaksOwner;
        int liRowCounter;
        int liPeakArray;
        bool lbResult = true;
        DataRow[] locDataRowArray;
        ushort[] lyPeakIndexes;
        CodeRecord.CodeType locCodeType;
        DataRow[] locPointDataRows;
        ushort liStartStep = 0;
        double lfStartFrequency = 0;
        double lfEndFrequency = 0;
        uint liRBWkHz = 0;
        float lfAmplitudeOffset = 0;
        byte[] lyActiveRadioModule = null;
        lsValue = null;
        lsCalculatorModule = null;
        string lsRecordText = null;

        try
        {
            // Existing records are discarded before the file is read. If an error occurs, the
            // records added up to that point remain.
            Clear();

            lcxPeaksArray = new List<ushort[]>();
            lcxPeaksOwner = new List<int>();

            // A fresh DataSet keeps tables from an earlier save or load from mixing with the
            // file's schema.
            moDataSet = new DataSet(ResourceStrings.GetString(23426945));
            // A missing file gets empty tables. That makes Tables.Count non-zero, so ReadXml is
            // skipped, both row loops find nothing, and the result is true.
            if (File.Exists(lsFileName) == false)
                CreateTables();

            if (moDataSet.Tables.Count == 0)
                moDataSet.ReadXml(lsFileName);

            // Tables are looked up by name. In a file without this table the lookup gives null,
            // Select throws, and the load returns false.
            locDataRowArray = moDataSet.Tables[ResourceStrings.GetString(23384496)].Select();
            byte[] lyActualRadioModule;
            byte[] lyInactivveRadioModule;
            uint[] lyFrequencyKHzArray;
            string[] lysAmplitudeDBMArray;
            uint[] lyTrackingFrequencyKHzArray;
            if (locDataRowArray.Length != 0)
            {
                for (liRowCounter = 0; liRowCounter < locDataRowArray.Length; liRowCounter++)
                {
                    locCurrentDataRow = locDataRowArray[liRowCounter];

                    // Initialize row variables
                    lyPeakIndexes = null;
                    lyActualRadioModule = null;
                    lyInactivveRadioModule = null;
                    lyFrequencyKHzArray = null;
                    lysAmplitudeDBMArray = null;
                    lyTrackingFrequencyKHzArray = null;

                    // Obtain DateTime
                    DateTime ltLocalDate = (DateTime)locCurrentDataRow[ResourceStrings.GetString(23426873)];

                    // These direct casts need the types from the saved schema. A file without that
                    // schema yields strings, and the casts throw InvalidCastException.
                    liStartStep = (ushort)locCurrentDataRow[ResourceStrings.GetString(23426839)];
                    lfStartFrequency = (double)locCurrentDataRow[ResourceStrings.GetString(23426820)];
                    lfEndFrequency = (double)locCurrentDataRow[ResourceStrings.GetString(23426289)];
                    liRBWkHz = (uint)locCurrentDataRow[ResourceStrings.GetString(23426276)];
                    lfAmplitudeOffset = (float)locCurrentDataRow[ResourceStrings.GetString(23426259)];

                    lsValue = null;
                    if (locCurrentDataRow[ResourceStrings.GetString(23426181)] != DBNull.Value)
                    {
                        lsValue = (string)locCurrentDataRow[ResourceStrings.GetString(23426181)];
                        // Lists are split on ';', so the separator JoinValues uses when saving
                        // must be that character.
                        lyPeakIndexes = Array.ConvertAll(lsValue.Split(new Char[] { ';' }), ushort.Parse);
                    }

                    lsValue = (string)locCurrentDataRow[ResourceStrings.GetString(23426198)];
                    // This column is read without a DBNull check, so every row must carry it.
                    lyActiveRadioModule = Array.ConvertAll(lsValue.Split(new Char[] { ';' }), byte.Parse);

                    if (locCurrentDataRow[ResourceStrings.GetString(23426163)] != DBNull.Value)
                    {
                        lsValue = (string)locCurrentDataRow[ResourceStrings.GetString(23426163)];
                        lyActualRadioModule = Array.ConvertAll(lsValue.Split(new Char[] { ';' }), byte.Parse);
                    }

                    if (locCurrentDataRow[ResourceStrings.GetString(23426157)] != DBNull.Value)
                    {
                        lsValue = (string)locCurrentDataRow[ResourceStrings.GetString(23426157)];
                        lyInactivveRadioModule = Array.ConvertAll(lsValue.Split(new Char[] { ';' }), byte.Parse);
                    }

                    if (locCurrentDataRow[ResourceStrings.GetString(23426236)] != DBNull.Value)
                    {
                        lsValue = (string)locCurrentDataRow[ResourceStrings.GetString(23426236)];
                        ushort[] lyPointIndexes = Array.ConvertAll(lsValue.Split(new Char[] { ';' }), ushort.Parse);
                        // Point index lists are kept with the row number that owns them and
                        // resolved after all rows are read, because the point table is walked
                        // separately.
                        lcxPeaksArray.Add(lyPointIndexes);
                        lcxPeaksOwner.Add(liRowCounter);
                    }

                    lsCalculatorModule = ResourceStrings.GetString(23335228);
                    if (locCurrentDataRow[ResourceStrings.GetString(23426077)] != DBNull.Value)
                    {
                        lsCalculatorModule = (string)locCurrentDataRow[ResourceStrings.GetString(23426077)];
                    }

                    // Only rows with valid information are considered correct
                    lbCorrectXMLFormat = true;

                    // Obtain row header
                    if (locCurrentDataRow[ResourceStrings.GetString(23452751)] != DBNull.Value)
                    {
                        // If the tag is DBNull, lsValue still holds the last list read for this
                        // row, so the check below fails and that text is what gets reported.
                        lsValue = (string)locCurrentDataRow[ResourceStrings.GetString(23452751)];
                    }

                    // Valid XML file
                    if (lsValue == RecordStore.GetRowTag())
                    {
                        if (locCurrentDataRow[ResourceStrings.GetString(23426869)] != DBNull.Value)
                        {
                            lsRecordText = (string)locCurrentDataRow[ResourceStrings.GetString(23426869)];
                        }
                        // A non-default code type requires the column tested here. The default
                        // type must not have it, which is checked just below.
                        if ((lsCalculatorModule != ResourceStrings.GetString(23335228)) && (locCurrentDataRow[ResourceStrings.GetString(23426139)] == DBNull.Value))
                        {
                            lbCorrectXMLFormat = false;
                        }

                        if ((lbCorrectXMLFormat == true) && (locCurrentDataRow[ResourceStrings.GetString(23426139)] != DBNull.Value))
                        {
                            if (lsCalculatorModule == ResourceStrings.GetString(23335228))
                            {
                                lbCorrectXMLFormat = false;
                            }

                            if (lbCorrectXMLFormat == true)
                            {
                                lsValue = (string)locCurrentDataRow[ResourceStrings.GetString(23426139)];
                                lyFrequencyKHzArray = Array.ConvertAll(lsValue.Split(new Char[] { ';' }), uint.Parse);
                            }
                            // Once that column is present, the next two columns are both required.
                            // The amplitude list is kept as strings.
                            if ((lbCorrectXMLFormat == true) && (locCurrentDataRow[ResourceStrings.GetString(23426102)] != DBNull.Value))
                            {
                                lsValue = (string)locCurrentDataRow[ResourceStrings.GetString(23426102)];
                                lysAmplitudeDBMArray = lsValue.Split(new Char[] { ';' });
                            }
                            else
                            {
                                lbCorrectXMLFormat = false;
                            }
                            if ((lbCorrectXMLFormat == true) && (locCurrentDataRow[ResourceStrings.GetString(23426083)] != DBNull.Value))
                            {
                                lsValue = (string)locCurrentDataRow[ResourceStrings.GetString(23426083)];
                                lyTrackingFrequencyKHzArray = Array.ConvertAll(lsValue.Split(new Char[] { ';' }), uint.Parse);
                            }
                            else
                            {
                                lbCorrectXMLFormat = false;
                            }
                        }
                    }
                    else
                    {
                        // Invalid  XML file header
                        lbCorrectXMLFormat = false;
                    }

                    if (lbCorrectXMLFormat == false)
                    {
                        // A malformed row is only reported. It is still built and added below with
                        // the values already read.
                        ReportError(ResourceStrings.GetString(23426351) + Environment.NewLine + lsValue);
                    }

                    locSweepData = new CodeRecord(lfStartFrequency, lfEndFrequency, liStartStep, liRBWkHz, lfAmplitudeOffset);
                    locSweepData.Timestamp = ltLocalDate;

                    // A name matching none of the four leaves rhs uncalled.
                    if (lsCalculatorModule == CodeRecord.CodeType.PT2264.ToString())
                        locSweepData.SetCodeType(CodeRecord.CodeType.PT2264);
                    else if (lsCalculatorModule == CodeRecord.CodeType.HT12.ToString())
                        locSweepData.SetCodeType(CodeRecord.CodeType.HT12);
                    else if (lsCalculatorModule == CodeRecord.CodeType.EXTERNAL.ToString())
                        locSweepData.SetCodeType(CodeRecord.CodeType.EXTERNAL);
                    else if (lsCalculatorModule == CodeRecord.CodeType.NONE.ToString())
                        locSweepData.SetCodeType(CodeRecord.CodeType.NONE);

                    // rgm is set only when the file had a value, while the other arrays are
                    // assigned even when null.
                    if (lyPeakIndexes != null)
                        locSweepData.Connected = lyPeakIndexes;
                    locSweepData.ChannelsControl0 = lyActiveRadioModule;
                    locSweepData.ChannelsControl1 = lyActualRadioModule;
                    locSweepData.ChannelsControl2 = lyInactivveRadioModule;
                    locSweepData.FixedMaskValues = lyFrequencyKHzArray;
                    locSweepData.BitStrings = lysAmplitudeDBMArray;
                    locSweepData.Addresses = lyTrackingFrequencyKHzArray;
                    locSweepData.SetDescription(lsRecordText);

                    // Rows are added in file order, so each row number also serves as the record
                    // index used when attaching points below.
                    Add(locSweepData);
                } // For all lines in DataSet
            }

            // Load corresponding points attached to each record
            locPointDataRows = moDataSet.Tables[ResourceStrings.GetString(23426062)].Select();
            if (locPointDataRows.Length != 0)
            {
                for (liSweepArray = 0; liSweepArray < lcxPeaksArray.Count; liSweepArray++)
                {
                    for (liPeakArray = 0; liPeakArray < lcxPeaksArray[liSweepArray].Length; liPeakArray++)
                    {
                        // The stored indexes are positions in the point table's row order,
                        // matching the running index SaveToXml wrote. An index past the last row
                        // throws, and the load returns false.
                        locCurrentDataRow = locPointDataRows[lcxPeaksArray[liSweepArray][liPeakArray]];
                        // lcxPeaksOwner maps each list back to its record, which holds because
                        // records were added in row order.
                        moRecords[lcxPeaksOwner[liSweepArray]].AddPoint((float)locCurrentDataRow[ResourceStrings.GetString(23355478)], (float)locCurrentDataRow[ResourceStrings.GetString(23426523)], (string)locCurrentDataRow[ResourceStrings.GetString(23426499)]);
                    }
                }
            }
        } // try
        catch (XmlException ex)
        {
            // XML parse errors get a prefix. Any other failure is reported with its message only.
            ReportError(ResourceStrings.GetString(23425747) + ex.Message.ToString());
            lbResult = false;
        }
        catch (Exception ex)
        {
            ReportError(ex.Message.ToString());
            lbResult = false;
        }

        return lbResult;
    }

    /// <summary>
    /// Returns the record stored at the given index, or null if there is none.
    /// <param name="aiSweepIndex">
    /// Zero based index to query.
    /// </param>
    /// </summary>
    public CodeRecord GetRecord(ushort aiSweepIndex)
    {
        // miLastIndex is -1 when the store is empty, so every index returns null then.
        if (aiSweepIndex <= miLastIndex)
        {
            return moRecords[aiSweepIndex];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Check if we already reached the max allowed records.
    /// </summary>
    public bool IsFull()
    {
        return (miLastIndex >= 10240);
    }

    /// <summary>
    /// Triggers a reset of the data repository.  This uses Array.Clear method
    /// and the internal index counter is reset.  Finally the internal
    /// array is initialized again as a new object.
    /// </summary>
    public void Clear()
    {
        if (moRecords != null)
            Array.Clear(moRecords, 0, moRecords.Length);

        // Capacity is fixed at 10240 slots. The array is never grown.
        moRecords = new CodeRecord[10240];
        miLastIndex = -1;
    }

    /// <summary>
    /// Add given record at the end of the internal store.  The index is controlled
    /// internally since it is auto-incremental.
    /// If the max number of records is reached, it will return FALSE.
    /// </summary>
    public bool Add(CodeRecord aoNewSweepData)
    {
        try
        {
            // A full store refuses the record instead of growing.
            if (IsFull() == true)
                return false;

            miLastIndex++;
            moRecords[miLastIndex] = aoNewSweepData;
        }
        catch
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Notify an error message to the registered handlers
    /// </summary>
    /// <param name="lsMessage"></param>
    public void ReportError(string lsMessage)
    {
        // The message reaches only handlers registered through AddLogHandler. With none
        // registered, it is dropped.
        OnLog(new TextEventArgs(lsMessage));
    }
    #endregion
}
