/// <summary>
/// Holds an error record whose constructor stores iNumInputs as the code, bRFEMode as the fatal
/// flag and sMacAddress as the message, each through a private setter, so only the details text can
/// change after construction.
/// </summary>
internal sealed class ErrorInfo
{
	private int code;

	private bool fatal;

	private string message;

	private string details;

	public ErrorInfo(int iNumInputs, bool bRFEMode, string sMacAddress)
	{
		this.SetCode(iNumInputs);
		this.SetFatal(bRFEMode);
		this.SetMessage(sMacAddress);
	}

	public int GetCode()
	{
		return this.code;
	}

	private void SetCode(int value)
	{
		this.code = value;
	}

	public bool IsFatal()
	{
		return this.fatal;
	}

	private void SetFatal(bool value)
	{
		this.fatal = value;
	}

	public string GetMessage()
	{
		return this.message;
	}

	private void SetMessage(string value)
	{
		this.message = value;
	}

	public string GetDetails()
	{
		return this.details;
	}

	public void SetDetails(string value)
	{
		this.details = value;
	}
}
