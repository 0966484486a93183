using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Globalization;
using Microsoft.CSharp.RuntimeBinder;


/// <summary>
/// Holds the collection of remote devices in memory.
/// It can save the collection as an XML file including its DataSet schema, load it back, and export it as text.
/// </summary>
public sealed class DeviceStore
{
    /// <summary>
    /// Maximum number of remote devices that can be stored
    /// </summary>
    private const int MaxDevices = 10240;

    //CONSTRUCTOR
    //Generates a new instance of this class.
    public DeviceStore()
    {
        // Passes this store to CodeRecord before any device is added.
        CodeRecord.Initialize(this);
    }
    /// <summary>
    /// Event to update any progress to user
    /// </summary>
    private EventHandler changeHandler;

    /// <summary>
    /// Add event 
    /// </summary>
    /// <param name="handler"></param>
    public void AddChangeHandler(EventHandler handler)
    {
        // Delegates are immutable, so the combined list is built aside and swapped in only if no
        // other thread changed the field meanwhile. Otherwise the loop retries with the newer
        // value, so concurrent adds never drop each other.
        EventHandler current;
        EventHandler updated;
        do
        {
            current = this.changeHandler;
            updated = (EventHandler)Delegate.Combine(current, handler);
        }
        while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.changeHandler, updated, current) != current);
    }

    /// <summary>
    /// Remove event
    /// </summary>
    /// <param name="handler"></param>
    public void RemoveChangeHandler(EventHandler handler)
    {
        // Same retry scheme as AddChangeHandler. Removing a handler that was never added leaves
        // the list as it is.
        EventHandler current;
        EventHandler updated;
        do
        {
            current = this.changeHandler;
            updated = (EventHandler)Delegate.Remove(current, handler);
        }
        while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.changeHandler, updated, current) != current);
    }
    /// <summary>
    /// We will simulate the full list of remote controls for maximum expected numbers of remotes on the field, 
    /// in case all bit combinations are needed
    /// </summary>
    private CodeRecord[] devices = new CodeRecord[MaxDevices];


    /// <summary>
    /// Local datatset where we will store all RemoteControl data
    /// </summary>
    private DataSet dataSet = new DataSet(ResourceStrings.GetString(2078455380));

    /// <summary>
    /// Internal record for total number of items loaded
    /// </summary>
    private int lastIndex = -1;


    /// <summary>
    /// Raise event back to user
    /// </summary>
    /// <param name="args"></param>
    private void RaiseEvent(TextEventArgs args)
    {
        // With no handlers registered the message is dropped. Handlers run synchronously on the
        // reporting thread.
        if (this.changeHandler != null)
            this.changeHandler(this, args);
    }


    /// <summary>
    /// Expected record handle to be used next
    /// </summary>
    /// <returns></returns>
    public ushort GetCount()
    {
        // Devices occupy slots 0..lastIndex, so this is both the stored count and the handle the
        // next Add assigns. An empty store has lastIndex -1, which gives 0. MaxDevices of 10240
        // keeps the cast within ushort.
        return ((ushort)(this.lastIndex + 1));
    }


    /// <summary>
    /// Intentionally has no effect.
    /// </summary>
    /// <param name="count"></param>
    public void SetCount(ushort count)
    {
        //Does not modify record handle 
    }


    /// <summary>
    /// Title text written at the top of exported text files
    /// </summary>
    internal static string GetExportTitle()
    {
        return ResourceStrings.GetString(2078455133);
    }

    /// <summary>
    /// Record type name stored with each device row and checked on load
    /// </summary>
    internal static string GetRecordKind()
    {
        return ResourceStrings.GetString(2078456235);
    }

    /// <summary>
    /// Internal execution. Function that creates all dataset tables.
    /// It can be lengthy, however it is internal.
    /// All remotes will be saved as a single dataset table, with several datarows, one for each RemoteControl data
    /// </summary>
    private void CreateTables()
    {
        // Only called on a DataSet with no tables, since adding this table a second time would
        // throw. Column types here must match the unboxing casts in LoadFromXml, because the
        // schema written with the file restores them on read.
        System.Data.DataTable MainTable = dataSet.Tables.Add(ResourceStrings.GetString(2078456200));
        //Create new DataColumn, set DataType, ColumnName and add to DataTable.   
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456311), Type.GetType(ResourceStrings.GetString(2078434573))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456297), Type.GetType(ResourceStrings.GetString(2078434573))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456285), Type.GetType(ResourceStrings.GetString(2078434490))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456267), Type.GetType(ResourceStrings.GetString(2078456120))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456100), Type.GetType(ResourceStrings.GetString(2078456081))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456189), Type.GetType(ResourceStrings.GetString(2078456081))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456176), Type.GetType(ResourceStrings.GetString(2078456159))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456139), Type.GetType(ResourceStrings.GetString(2078455992))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078455972), Type.GetType(ResourceStrings.GetString(2078434573))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078455950), Type.GetType(ResourceStrings.GetString(2078434573))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456061), Type.GetType(ResourceStrings.GetString(2078434573))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456043), Type.GetType(ResourceStrings.GetString(2078434573))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456021), Type.GetType(ResourceStrings.GetString(2078434573))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456003), Type.GetType(ResourceStrings.GetString(2078434573))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078455854), Type.GetType(ResourceStrings.GetString(2078434573))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078455835), Type.GetType(ResourceStrings.GetString(2078434573))));
        MainTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078455813), Type.GetType(ResourceStrings.GetString(2078434573))));

        //protocol by separate as it might have a non-deterministic number 
        //of records depending on the detected protocol.
        if (!dataSet.Tables.Contains(ResourceStrings.GetString(2078455926)))
        {
            // One row per point of every device. Rows from all devices share this table and are
            // addressed by their position.
            System.Data.DataTable ConnectedTable = dataSet.Tables.Add(ResourceStrings.GetString(2078455926));
            //Create new DataColumn, set DataType, ColumnName and add to DataTable.   
            ConnectedTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078455907), Type.GetType(ResourceStrings.GetString(2078456120))));
            ConnectedTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078455892), Type.GetType(ResourceStrings.GetString(2078434573))));
            ConnectedTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078455875), Type.GetType(ResourceStrings.GetString(2078455992))));
            ConnectedTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456763), Type.GetType(ResourceStrings.GetString(2078455992))));
            ConnectedTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456755), Type.GetType(ResourceStrings.GetString(2078434573))));
            ConnectedTable.Columns.Add(new System.Data.DataColumn(ResourceStrings.GetString(2078456744), Type.GetType(ResourceStrings.GetString(2078434573))));
        }
    }


    /// <summary>
    /// Export to CSV text file
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="separator"></param>
    /// <returns></returns>
    public bool ExportToText(string fileName, char separator)
    {
        bool success = true;

        // An empty store writes no file and returns false.
        if (lastIndex < 0)
            return false;

        try
        {
            StreamWriter writer;
            // Overwrites any existing file.
            using (writer = new StreamWriter(fileName, false))
            {
                writer.WriteLine(ResourceStrings.GetString(2078456731) + DeviceStore.GetExportTitle());
                writer.WriteLine(ResourceStrings.GetString(2078434629) + separator.ToString() + ResourceStrings.GetString(2078456825) + separator.ToString() + ResourceStrings.GetString(2078456814) + separator.ToString() + ResourceStrings.GetString(2078456176) + separator.ToString() + ResourceStrings.GetString(2078456798) + separator.ToString() + ResourceStrings.GetString(2078456783));
                foreach (CodeRecord RemoteControl in devices)
                {
                    // Add fills slots contiguously, so the first null marks the end of the list.
                    if (RemoteControl == null) break;
                    // Each device takes two lines: this value line and the channel line below.
                    // Frequencies and offset use the invariant culture so the decimal point does
                    // not depend on locale.
                    writer.WriteLine(RemoteControl.GetTimestamp().ToShortDateString() + separator.ToString() +
                                 RemoteControl.GetTimestamp().ToString(ResourceStrings.GetString(2078455036)) + separator.ToString() +
                                 RemoteControl.GetStartFrequencyMHz().ToString(ResourceStrings.GetString(2078455004), CultureInfo.InvariantCulture) + separator.ToString() +
                                 RemoteControl.GetSampleRate().ToString() + separator.ToString() +
                                 RemoteControl.GetStepFrequencyMHz().ToString(ResourceStrings.GetString(2078455004), CultureInfo.InvariantCulture) + separator.ToString() +
                                 RemoteControl.GetAmplitudeOffsetDB().ToString(ResourceStrings.GetString(2078454807), CultureInfo.InvariantCulture)
                                 );
                    //Write aggregated list of channel bits
                    String stringChannels = string.Empty;
                    // Channels are joined by the separator, e.g. channels 4, 9 and 12 with ';'
                    // give "4;9;12". A device with no channels writes an empty line.
                    for (UInt16 iIndex = 0; iIndex < RemoteControl.GetChannelCount(); iIndex++)
                    {
                        if (iIndex != 0)
                            stringChannels += separator.ToString();
                        stringChannels += RemoteControl.GetChannel(iIndex).ToString();
                    }
                    writer.WriteLine(stringChannels);
                }//foreach
            }
        }
        catch (Exception e)
        {
            // Failures are reported through the change handlers rather than thrown. The file may
            // be left partly written.
            this.ReportError(e.Message.ToString());
            success = false;
        }
        return success;
    }


    /// <summary>
    /// Save data to XML file and its corresponding schema
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public bool SaveToXml(string fileName)
    {
        bool bSuccess = true;

        //Clear all previous data
        dataSet.Clear();

        //Make sure dataset tables are even available
        if (dataSet.Tables.Count == 0)
            this.CreateTables();

        // The Clear above drops rows but keeps tables, so the schema from an earlier CreateTables
        // or LoadFromXml is reused.
        try
        {
            //Create a dataset from scratch and save as XML 
            DataTable table;
            DataRow RowLocal;

            // j numbers points across all devices and becomes each point's row position in the
            // second table. iRemote counts the same way and is stored in that row. Example: two
            // points on device 0 and three on device 1 give "0;1" and "2;3;4".
            int j = 0;
            int iRemote = 0;

            for (int iIndex = 0; iIndex < devices.Length; iIndex++)
            {
                CodeRecord RemoteControlLocal = devices[iIndex];
                // Stops at the first empty slot; later slots are never visited.
                if (RemoteControlLocal == null)
                    break;
                //Total channels vector
                String stringChannels = string.Empty;

                //First dataset table by definition is our handle
                //Add new line to our unique remote controls table
                table = dataSet.Tables[ResourceStrings.GetString(2078456200)];
                RowLocal = table.NewRow();

                // LoadFromXml flags rows whose kind differs from this value.
                RowLocal[ResourceStrings.GetString(2078456311)] = DeviceStore.GetRecordKind();
                // A null description is stored as an empty string rather than DBNull.
                if (RemoteControlLocal.GetDescription() != null)
                    RowLocal[ResourceStrings.GetString(2078456297)] = RemoteControlLocal.GetDescription();
                else
                    RowLocal[ResourceStrings.GetString(2078456297)] = string.Empty;
                RowLocal[ResourceStrings.GetString(2078456285)] = RemoteControlLocal.GetTimestamp();
                RowLocal[ResourceStrings.GetString(2078456267)] = RemoteControlLocal.GetChannelCount();
                RowLocal[ResourceStrings.GetString(2078456100)] = RemoteControlLocal.GetStartFrequencyMHz();
                RowLocal[ResourceStrings.GetString(2078456189)] = RemoteControlLocal.GetStepFrequencyMHz();
                RowLocal[ResourceStrings.GetString(2078456176)] = RemoteControlLocal.GetSampleRate();
                RowLocal[ResourceStrings.GetString(2078456139)] = RemoteControlLocal.GetAmplitudeOffsetDB();
                //Add number of connected remote controls
                if (RemoteControlLocal.GetPointCount() > 0)
                {
                    for (int nbIndex = 0; nbIndex < RemoteControlLocal.GetPointCount(); nbIndex++)
                    {
                        // LoadFromXml splits every joined field on ';', so the separator string
                        // used here must match it.
                        if (!String.IsNullOrEmpty(stringChannels))
                            stringChannels = stringChannels + ResourceStrings.GetString(2078456634) + j;
                        else
                            stringChannels = stringChannels + j;
                        j++;
                    }
                    // Left DBNull when the device has no points.
                    RowLocal[ResourceStrings.GetString(2078455972)] = stringChannels;
                }
                stringChannels = string.Empty;
                // ChannelsControl0 is read without a null check here and is required on load, so
                // it must never be null.
                for (int nb = 0; nb < RemoteControlLocal.ChannelsControl0.Length; nb++)
                {
                    if (!String.IsNullOrEmpty(stringChannels))
                        stringChannels = stringChannels + ResourceStrings.GetString(2078456634) + RemoteControlLocal.ChannelsControl0[nb];
                    else
                        stringChannels = stringChannels + RemoteControlLocal.ChannelsControl0[nb];
                }
                RowLocal[ResourceStrings.GetString(2078455950)] = stringChannels;
                stringChannels = string.Empty;
                // Optional arrays: null leaves the column DBNull, which LoadFromXml turns back
                // into null.
                if (RemoteControlLocal.Connected != null)
                {
                    for (int ib = 0; ib < RemoteControlLocal.Connected.Length; ib++)
                    {
                        if (!String.IsNullOrEmpty(stringChannels))
                            stringChannels = stringChannels + ResourceStrings.GetString(2078456634) + RemoteControlLocal.Connected[ib];
                        else
                            stringChannels = stringChannels + RemoteControlLocal.Connected[ib];
                    }
                    RowLocal[ResourceStrings.GetString(2078456061)] = stringChannels;
                }
                stringChannels = string.Empty;
                if (RemoteControlLocal.ChannelsControl1 != null)
                {
                    for (int k = 0; k < RemoteControlLocal.ChannelsControl1.Length; k++)
                    {
                        if (!String.IsNullOrEmpty(stringChannels))
                            stringChannels = stringChannels + ResourceStrings.GetString(2078456634) + RemoteControlLocal.ChannelsControl1[k];
                        else
                            stringChannels = stringChannels + RemoteControlLocal.ChannelsControl1[k];
                    }
                    RowLocal[ResourceStrings.GetString(2078456043)] = stringChannels;
                }
                stringChannels = string.Empty;
                if (RemoteControlLocal.ChannelsControl2 != null)
                {
                    for (int i = 0; i < RemoteControlLocal.ChannelsControl2.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(stringChannels))
                            stringChannels = stringChannels + ResourceStrings.GetString(2078456634) + RemoteControlLocal.ChannelsControl2[i];
                        else
                            stringChannels = stringChannels + RemoteControlLocal.ChannelsControl2[i];
                    }
                    RowLocal[ResourceStrings.GetString(2078456021)] = stringChannels;
                }
                stringChannels = string.Empty;
                // On load, the presence of this column decides whether bit strings and addresses
                // are required.
                if (RemoteControlLocal.FixedMaskValues != null)
                {
                    for (int ii = 0; ii < RemoteControlLocal.FixedMaskValues.Length; ii++)
                    {
                        if (!String.IsNullOrEmpty(stringChannels))
                            stringChannels = stringChannels + ResourceStrings.GetString(2078456634) + RemoteControlLocal.FixedMaskValues[ii];
                        else
                            stringChannels = stringChannels + RemoteControlLocal.FixedMaskValues[ii];
                    }
                    RowLocal[ResourceStrings.GetString(2078456003)] = stringChannels;
                }
                stringChannels = string.Empty;
                if (RemoteControlLocal.BitStrings != null)
                {
                    for (int ix = 0; ix < RemoteControlLocal.BitStrings.Length; ix++)
                    {
                        if (!String.IsNullOrEmpty(stringChannels))
                            stringChannels = stringChannels + ResourceStrings.GetString(2078456634) + RemoteControlLocal.BitStrings[ix];
                        else
                            stringChannels = stringChannels + RemoteControlLocal.BitStrings[ix];
                    }
                    RowLocal[ResourceStrings.GetString(2078455854)] = stringChannels;
                }
                stringChannels = string.Empty;
                if (RemoteControlLocal.Addresses != null)
                {
                    for (int ix = 0; ix < RemoteControlLocal.Addresses.Length; ix++)
                    {
                        if (!String.IsNullOrEmpty(stringChannels))
                            stringChannels = stringChannels + ResourceStrings.GetString(2078456634) + RemoteControlLocal.Addresses[ix];
                        else
                            stringChannels = stringChannels + RemoteControlLocal.Addresses[ix];
                    }
                    RowLocal[ResourceStrings.GetString(2078455835)] = stringChannels;
                }
                //Add Encoder type
                if (RemoteControlLocal.GetCodeType() == CodeRecord.CodeType.PT2264)
                    RowLocal[ResourceStrings.GetString(2078455813)] = CodeRecord.CodeType.PT2264.ToString();
                else
                    if (CodeRecord.CodeType.HT12 == RemoteControlLocal.GetCodeType())
                        RowLocal[ResourceStrings.GetString(2078455813)] = CodeRecord.CodeType.HT12.ToString();
                    else
                        if (CodeRecord.CodeType.EXTERNAL == RemoteControlLocal.GetCodeType())
                            RowLocal[ResourceStrings.GetString(2078455813)] = CodeRecord.CodeType.EXTERNAL.ToString();
                        else
                            if (CodeRecord.CodeType.NONE == RemoteControlLocal.GetCodeType())
                                RowLocal[ResourceStrings.GetString(2078455813)] = CodeRecord.CodeType.NONE.ToString();

                // The row is added only after all of its columns are set.
                dataSet.Tables[ResourceStrings.GetString(2078456200)].Rows.Add(RowLocal);

                // Point rows must be added in the same order j was assigned, because load looks
                // them up by position.
                if (RemoteControlLocal.GetPointCount() > 0)
                {
                    for (int iProtocol = 0; iProtocol < RemoteControlLocal.GetPointCount(); iProtocol++)
                    {
                        DataTable tbProtocol = dataSet.Tables[ResourceStrings.GetString(2078455926)];
                        DataRow RowProtocol = tbProtocol.NewRow();
                        RowProtocol[ResourceStrings.GetString(2078455907)] = iRemote;
                        RowProtocol[ResourceStrings.GetString(2078455892)] = ResourceStrings.GetString(2078456626);
                        RowProtocol[ResourceStrings.GetString(2078455875)] = RemoteControlLocal.Points[iProtocol].GetX();
                        RowProtocol[ResourceStrings.GetString(2078456763)] = RemoteControlLocal.Points[iProtocol].GetY();
                        RowProtocol[ResourceStrings.GetString(2078456755)] = RemoteControlLocal.Points[iProtocol].GetLabel();
                        RowProtocol[ResourceStrings.GetString(2078456744)] = string.Empty;
                        dataSet.Tables[ResourceStrings.GetString(2078455926)].Rows.Add(RowProtocol);
                        iRemote++;
                    }
                }
            }
            // Writing the schema keeps the column types, which the direct casts in LoadFromXml
            // depend on.
            dataSet.WriteXml(fileName, XmlWriteMode.WriteSchema);

        }
        catch (XmlException e)
        {
            // XmlException is caught first so its message gets the XML-specific prefix.
            this.ReportError(ResourceStrings.GetString(2078456612) + e.Message.ToString());
            bSuccess = false;
        }
        catch (Exception e)
        {

            this.ReportError(e.Message.ToString());
            bSuccess = false;
        }
        return bSuccess;
    }//	Save

    /// <summary>
    /// Access to dataset and re generate all internal structures from XML file
    /// </summary>
    /// <param name="XMLFilename">Name of XML file with our internal schema</param>
    /// <returns>True if successful</returns>
    public bool LoadFromXml(string XMLFilename)
    {
        bool success = true;

        try
        {
            // Existing devices are dropped first. If parsing fails later, devices added before the
            // failure stay in the store.
            Clear();

            // Holds one entry per device row: the global point row numbers saved by SaveToXml,
            // or an empty array when the row has none.
            List<ushort[]> listConnected = new List<ushort[]>();

            //Clear all data in our dataset object
            dataSet = new DataSet(ResourceStrings.GetString(2078455380));

            //Read the dataset from an XML file, if necessary creating default dataset schema
            if (!File.Exists(XMLFilename))
                CreateTables();

            //Load the file into the dataset
            if (dataSet.Tables.Count == 0)
            {
                // Reached only when the file exists. A missing file gets empty tables from
                // CreateTables, and the method returns true with no devices.
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are rejected and no resolver is set, so a file with a DTD fails with an
                // XmlException and nothing external is fetched.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(XMLFilename, settings))
                    dataSet.ReadXml(reader);
            }

            //Process all controls one by one
            DataRow[] RowsRemote = dataSet.Tables[ResourceStrings.GetString(2078456200)].Select();

            string strDescription = null;

            //Check for previous success cases by using the result array count
            if (RowsRemote.Length > 0)
            {
                //Rows by rows...
                for (int iIndex = 0; iIndex < RowsRemote.Length; iIndex++)
                {
                    DataRow RowLocal = RowsRemote[iIndex];

                    //Get aggregated field per field and then convert back to array of typed elements
                    ushort[] arrayConnected = null;
                    byte[] arrayChannelsControl0 = null;
                    byte[] arrayChannelsControl1 = null;
                    byte[] arrayChannelsControl2 = null;
                    uint[] arrayAddress = null;
                    string[] arrayBitsString = null;
                    uint[] arrayFixedMaskValue = null;

                    //Load definitions, first let's look at the common elements
                    DateTime dtLast = (DateTime)RowLocal[ResourceStrings.GetString(2078456285)];
                    // These casts need the typed columns restored from the saved schema. A file
                    // without it yields strings, and an InvalidCastException ends the load.
                    ushort nChannelsOn = (ushort)RowLocal[ResourceStrings.GetString(2078456267)];
                    double dShowFrequencyMHzLow = (double)RowLocal[ResourceStrings.GetString(2078456100)];
                    double dStepFrequencyMHz = (double)RowLocal[ResourceStrings.GetString(2078456189)];
                    UInt32 nEndFrequencyKHz = (UInt32)RowLocal[ResourceStrings.GetString(2078456176)];
                    float fAmplitudeOffsetDB = (float)RowLocal[ResourceStrings.GetString(2078456139)];
                    string sEncoder;

                    string sLocal;

                    // Joined fields are split on ';' and parsed element by element, e.g. "3;7"
                    // gives {3, 7}. A value that does not parse or does not fit the type, such as
                    // 300 for byte, throws and ends the whole load.
                    if (RowLocal[ResourceStrings.GetString(2078456061)] != DBNull.Value)
                    {
                        sLocal = (string)RowLocal[ResourceStrings.GetString(2078456061)];
                        arrayConnected = Array.ConvertAll<string, ushort>(sLocal.Split(';'), ushort.Parse);
                    }

                    // Read without a DBNull check, so every row must carry this field.
                    sLocal = (string)RowLocal[ResourceStrings.GetString(2078455950)];
                    arrayChannelsControl0 = Array.ConvertAll<string, byte>(sLocal.Split(';'), byte.Parse);
                    if (RowLocal[ResourceStrings.GetString(2078456043)] != DBNull.Value)
                    {
                        sLocal = (string)RowLocal[ResourceStrings.GetString(2078456043)];
                        arrayChannelsControl1 = Array.ConvertAll<string, byte>(sLocal.Split(';'), byte.Parse);
                    }
                    if (RowLocal[ResourceStrings.GetString(2078456021)] != DBNull.Value)
                    {
                        sLocal = (string)RowLocal[ResourceStrings.GetString(2078456021)];
                        arrayChannelsControl2 = Array.ConvertAll<string, byte>(sLocal.Split(';'), byte.Parse);
                    }
                    if (RowLocal[ResourceStrings.GetString(2078455972)] != DBNull.Value)
                    {
                        // Rows without point indices add an empty entry to listConnected.
                        sLocal = (string)RowLocal[ResourceStrings.GetString(2078455972)];
                        ushort[] arrayLocal = Array.ConvertAll<string, ushort>(sLocal.Split(';'), ushort.Parse);
                        listConnected.Add(arrayLocal);
                    }
                    else
                        listConnected.Add(new ushort[0]);
                    // Default encoder name, used when the row has none.
                    sEncoder = ResourceStrings.GetString(2078456583);
                    if (RowLocal[ResourceStrings.GetString(2078455813)] != DBNull.Value)
                        sEncoder = (string)RowLocal[ResourceStrings.GetString(2078455813)];

                    // Now check depending on protocol, as it affects how we aggregate or disaggregate address
                    bool checkRowValid = true;
                    // Rows of another kind are reported as invalid below.
                    if (RowLocal[ResourceStrings.GetString(2078456311)] != DBNull.Value)
                        sLocal = (string)RowLocal[ResourceStrings.GetString(2078456311)];
                    if (sLocal == GetRecordKind())
                    {
                        if (RowLocal[ResourceStrings.GetString(2078456297)] != DBNull.Value)
                            strDescription = (string)RowLocal[ResourceStrings.GetString(2078456297)];

                        // A non-default encoder requires the fixed-mask field.
                        if ((sEncoder != ResourceStrings.GetString(2078456583)) && RowLocal[ResourceStrings.GetString(2078456003)] == DBNull.Value)
                        {
                            //We don't have encoder while we have a protocol requiring it
                            checkRowValid = false;
                        }

                        // With a fixed-mask field present, the encoder must not be the default,
                        // and bit strings and addresses become required. Without it, those three
                        // arrays stay null.
                        if (checkRowValid && RowLocal[ResourceStrings.GetString(2078456003)] != DBNull.Value)
                        {
                            if (sEncoder == ResourceStrings.GetString(2078456583))
                            {
                                //We have encoder while we have a protocol that doesn't allow it, we ignore.
                                checkRowValid = false;
                            }

                            if (checkRowValid)
                            {
                                sLocal = (string)RowLocal[ResourceStrings.GetString(2078456003)];
                                arrayFixedMaskValue = Array.ConvertAll<string, uint>(sLocal.Split(';'), uint.Parse);
                            }
                            if (checkRowValid && RowLocal[ResourceStrings.GetString(2078455854)] != DBNull.Value)
                            {
                                sLocal = (string)RowLocal[ResourceStrings.GetString(2078455854)];
                                arrayBitsString = sLocal.Split(';');
                            }
                            else
                            {
                                //Either Encoder or Protocol disagree on this code
                                checkRowValid = false;
                            }

                            if (checkRowValid && RowLocal[ResourceStrings.GetString(2078455835)] != DBNull.Value)
                            {
                                sLocal = (string)RowLocal[ResourceStrings.GetString(2078455835)];
                                arrayAddress = Array.ConvertAll<string, uint>(sLocal.Split(';'), uint.Parse);
                            }
                            else
                            {
                                //Either Encoder or Protocol disagree on this code
                                checkRowValid = false;
                            }
                        }
                    }
                    else
                    {
                        checkRowValid = false;
                    }


                    // Invalid rows are only reported; the device is still built and added below.
                    // The message ends with the last field text read into sLocal.
                    if (!checkRowValid)//Report data that is discontinued or incorrect
                        this.ReportError(ResourceStrings.GetString(2078456700) + Environment.NewLine + sLocal);

                    //Now instantiate a new remote control record, with parsed data
                    CodeRecord RemoteLocal = new CodeRecord(dShowFrequencyMHzLow,
                                                    dStepFrequencyMHz,
                                                    (ushort)nChannelsOn,
                                                    nEndFrequencyKHz,
                                                    fAmplitudeOffsetDB);
                    RemoteLocal.Timestamp = dtLast;
                    // An unrecognised encoder name leaves the encoder the constructor set.
                    if (sEncoder == CodeRecord.CodeType.PT2264.ToString())
                    {
                        RemoteLocal.SetCodeType(CodeRecord.CodeType.PT2264);
                    }
                    else
                        if (sEncoder == CodeRecord.CodeType.HT12.ToString())
                        {
                            RemoteLocal.SetCodeType(CodeRecord.CodeType.HT12);
                        }
                        else
                            if (sEncoder == CodeRecord.CodeType.EXTERNAL.ToString())
                            {
                                RemoteLocal.SetCodeType(CodeRecord.CodeType.EXTERNAL);
                            }
                            else
                                if (sEncoder == CodeRecord.CodeType.NONE.ToString())
                                {
                                    RemoteLocal.SetCodeType(CodeRecord.CodeType.NONE);
                                }

                    // Without the field, Connected keeps the value the constructor gave it.
                    if (arrayConnected != null)
                        RemoteLocal.Connected = arrayConnected;
                    RemoteLocal.ChannelsControl0 = arrayChannelsControl0;
                    RemoteLocal.ChannelsControl1 = arrayChannelsControl1;
                    RemoteLocal.ChannelsControl2 = arrayChannelsControl2;
                    RemoteLocal.FixedMaskValues = arrayFixedMaskValue;
                    RemoteLocal.BitStrings = arrayBitsString;
                    RemoteLocal.Addresses = arrayAddress;
                    RemoteLocal.SetDescription(strDescription);
                    // Add assigns handles in row order, starting from 0 after Clear.
                    this.Add(RemoteLocal);
                }
            }//if

            //Check for previous success cases by using the result array count
            DataRow[] connectedRows = dataSet.Tables[ResourceStrings.GetString(2078455926)].Select();
            //Check for previous success cases by using the result array count
            if (connectedRows.Length > 0)
            {
                //For each remote in the database, first remote index already created.
                for (int iRemote = 0; iRemote < listConnected.Count; iRemote++)
                {
                    //For each remote index inside the remote, load x y values 
                    for (int iConnected = 0; iConnected < listConnected[iRemote].Length; iConnected++)
                    {
                        // Saved indices address rows of the point table by position, so its order
                        // on disk must match the save order. For example, "2;3;4" picks rows 2, 3
                        // and 4. An index past the end throws and fails the load.
                        DataRow row = connectedRows[listConnected[iRemote][iConnected]];
                        // Point X and Y are unboxed as float, matching their schema type.
                        devices[iRemote].AddPoint((float)row[ResourceStrings.GetString(2078455875)], (float)row[ResourceStrings.GetString(2078456763)], (string)row[ResourceStrings.GetString(2078456755)]);
                    }
                }
            }

        }
        catch (XmlException e)
        {
            this.ReportError(ResourceStrings.GetString(2078456496) + e.Message.ToString());
            success = false;
        }
        catch (Exception e)
        {

            this.ReportError(e.Message.ToString());
            success = false;
        }
        return success;
    }//Load
    /// <summary>
    /// Returns a RemoteControl given its used handle. Do not modify it.
    /// </summary>
    /// <param name="handle"></param>
    /// <returns></returns>
    public CodeRecord GetDevice(ushort handle)
    {
        // The handle is compared as int. With an empty store lastIndex is -1, so even handle 0
        // returns null. The stored reference itself is returned.
        if (handle <= lastIndex)
            return devices[handle];
        return null;
    }
    /// <summary>
    /// Return wether we have reached maximum allowed remote control count
    /// </summary>
    /// <returns></returns>
    public bool IsFull()
    {
        return (lastIndex >= MaxDevices);
    }

    /// <summary>
    /// Clear all already collected data for remote control collection
    /// </summary>
    public void Clear()
    {
        // Clears and replaces the array. Resetting lastIndex to -1 makes GetCount return 0.
        if (devices != null)
            Array.Clear(devices, 0, devices.Length);
        //Set to new instance
        devices = new CodeRecord[MaxDevices];

        this.lastIndex = -1;
    }
    /// <summary>
    /// Add a new remote control to our list
    /// </summary>
    /// <param name="RemoteControl"></param>
    public bool Add(CodeRecord RemoteControl)
    {
        try
        {
            if (this.IsFull())
                return false;

            // Fills slot lastIndex+1, keeping devices contiguous from index 0.
            this.lastIndex++;
            devices[this.lastIndex] = RemoteControl;
        }
        catch
        {
            // Any exception while storing becomes a false return instead of propagating.
            return false;
        }

        return true;
    }

    /// <summary>
    /// Process textual message with all incoming class messages
    /// </summary>
    /// <param name="message"></param>
    public void ReportError(string message)
    {
        this.RaiseEvent(new TextEventArgs(message));
    }
}//DeviceStore
