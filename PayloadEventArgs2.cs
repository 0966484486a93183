using System;

/// <summary>
/// EventArgs carrying a received payload, either as raw bytes or as a string.
/// </summary>
internal sealed class PayloadEventArgs2 : EventArgs
{
    #region Definitions
    /// <summary>
    /// Only one of the two fields is set, by whichever constructor was used. The other one stays
    /// null.
    /// </summary>
    private byte[] mbhRawBytesReceived;
	/// <summary>
	/// String recevied
	/// </summary>
	private string mshReceivedString;
    #endregion

    #region Constructors
    /// <summary>
    /// Create a custom object with the given bytes just received
    /// </summary>
    public PayloadEventArgs2(byte[] aiInputBuffer)
	{
		SetBytes(aiInputBuffer);
    }

	/// <summary>
	/// Create a custom object with the given string just received
	/// </summary>
	public PayloadEventArgs2(string aiInputString)
	{
		SetText(aiInputString);
	}
    #endregion

	#region Public properties and Methods
	/// <summary>
	/// Returns raw bytes received for bytes oriented processing
	/// </summary>
	public byte[ ] GetBytes( )
	{
		// This is null when the object was built from a string.
		return mbhRawBytesReceived;
	}
   
	/// <summary>
	/// Stores a reference to the given input buffer
	/// </summary>
	private void SetBytes(byte[] aiInputBuffer)
	{
		// The array is kept by reference, so later changes the sender makes to it show through
		// GetBytes.
		mbhRawBytesReceived = aiInputBuffer;
	}

	/// <summary>
	/// Returns incoming data as a string for processing
	/// </summary>
	public string GetText( )
	{
		// This is null when the object was built from bytes.
		return mshReceivedString;
	}

	/// <summary>
	/// Method that initializes the object with the string received
	/// </summary>
	private void SetText(string aiInputString)
	{
		mshReceivedString = aiInputString;
	}
	#endregion
}
