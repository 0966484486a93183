using System;

#region FileHeader
/// <summary>
/// Header information of a native sample file
/// </summary>
public partial class FileHeader
{
	#region Private variables
	FormatKind        mFormatKind;
	internal uint     flags;
	bool              bLoaListoaded;
	/// <summary>
	/// -1 means no version was set; GetNextVersion then returns 0.
	/// </summary>
	int               mMaxStepAchieved = -1;
	#endregion

	#region FileHeader creation / destructor
	#region Public properties/methods
	/// <summary>
	/// Constructor of this class
	/// </summary>
	public FileHeader()
	{
	}

	/// <summary>
	/// Format kind of the file handled by this instance
	/// </summary>
	/// <returns>format kind</returns>
	public FormatKind GetFormatKind()
	{
		return mFormatKind;
	}

	/// <summary>
	/// Assign a new format kind for this instance
	/// </summary>
	/// <param name="newKind">New format kind</param>
	public void SetFormatKind(FormatKind newKind)
	{
		mFormatKind = newKind;
	}

	/// <summary>
	/// Version number of this instance
	/// </summary>
	/// <returns>int data</returns>
	public int GetVersionNumber()
	{
		return mMaxStepAchieved;
	}

	/// <summary>
	/// Assign the version number of this instance
	/// </summary>
	public void SetVersionNumber(int newValue)
	{
		mMaxStepAchieved = newValue;
	}

	/// <summary>
	/// Indicates if this instance was modified
	/// </summary>
	public bool IsModified()
	{
		return bLoaListoaded;
	}

	/// <summary>
	/// Sets the modified state of this instance
	/// </summary>
	public void SetModified(bool bModified)
	{
		bLoaListoaded = bModified;
	}

	/// <summary>
	/// Version number following the current one
	/// </summary>
	/// <returns></returns>
	public uint GetNextVersion()
	{
		// Values below -1 wrap in the uint cast: -2 gives 4294967295.
		return (uint)(mMaxStepAchieved + 1);
	}


	/// <summary>
	/// True when the version number reached its limit
	/// </summary>
	public bool IsLimitReached()
	{
		// The limit is inclusive, so 10000000 itself counts as reached.
		return (mMaxStepAchieved >= 10000000);
	}
	/// <summary>
	/// Read header from specified file
	/// </summary>
	/// <param name="sFilename">name of the file to be opened</param>
	/// <returns>header text of the native file opened</returns>
	public string ReadHeader(string sFilename)
	{
		System.IO.FileStream FileToLoad = null;
		string sRetunNAtiveFile = String.Empty;
		try
		{
            // This block guarantees that resources are freed when operations are complete or when exceptions are thrown.
            using (FileToLoad = new System.IO.FileStream(sFilename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                System.IO.BinaryReader Reader = new System.IO.BinaryReader(FileToLoad);
                using (Reader)
                {
                    // The reader now owns the stream and closes it when disposed; nulling
                    // FileToLoad keeps the finally block from disposing it again.
                    FileToLoad = null;

                    // The header is a length-prefixed string; from version 6 a 16-bit format kind
                    // follows, and older files are treated as Legacy.
                    sRetunNAtiveFile = Reader.ReadString();
                    // Text that is not a number once the prefix is removed makes ParseVersion
                    // throw, and the exception leaves this method.
                    if (ParseVersion(sRetunNAtiveFile) >= 6)
                        mFormatKind = (FormatKind)Reader.ReadUInt16();
                    else
                        mFormatKind = FormatKind.Legacy;
                }
            }
		}
		finally
		{
			if (FileToLoad != null) FileToLoad.Dispose();
		}

		return sRetunNAtiveFile;
	}

	/// <summary>
	/// Test passed header text and signal if it has a supported version
	/// </summary>
	/// <param name="sHeader">header text to be tested</param>
	/// <returns>true if the version is supported</returns>
	public bool IsSupportedVersion(string sHeader)
	{
		uint appId = ParseVersion(sHeader);
		// Versions 1 through 9 are accepted; 0 is rejected.
		return (appId > 0 && appId <= 9);
	}

	#endregion

	#region Static methods
	/// <summary>
	/// Returns the raw text corresponding to the current native file format
	/// </summary>
	/// <returns>text with version info</returns>
	public static string GetCurrentVersion()
	{
		//-- DO NOT TOUCH THIS SEGMENT FOR CURRENT VERSIONS --
		byte nVersion = 9;
		// The text built here must parse back through ParseVersion to 9.
		return ResourceStrings.GetString(23495710) + nVersion.ToString(ResourceStrings.GetString(23382286));
	}

	/// <summary>
	/// Extracts the version number from a native file header text
	/// </summary>
	/// <param name="sFileString">header text</param>
	/// <returns>version number</returns>
	internal static ushort ParseVersion(string sFileString)
	{
		// Every occurrence of the prefix is removed, not only a leading one; the rest must parse
		// as 0..65535, or Convert throws.
		sFileString = sFileString.Replace(ResourceStrings.GetString(23495710), string.Empty);
		return Convert.ToUInt16(sFileString);
	}
    #endregion
	#endregion
}
#endregion
