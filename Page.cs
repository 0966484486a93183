using System;

/// <summary>
/// One screen dump of the device: a memory map of 8 rows of 128 bytes, the time it was taken and
/// the model that sent it.
/// </summary>
public sealed class Page
{
	public byte[] m_ucMemMap;

	private DateTime date;

	private DeviceController.DeviceModel flags = DeviceController.DeviceModel.MODEL_NONE;

	public Page(int width, int rows)
	{
		m_ucMemMap = new byte[width * rows];
		date = DateTime.Now;
	}

	public DateTime GetDate()
	{
		return date;
	}

	public void SetDate(DateTime value)
	{
		date = value;
	}

	public DeviceController.DeviceModel GetFlags()
	{
		return flags;
	}

	public void SetFlags(DeviceController.DeviceModel value)
	{
		flags = value;
	}

	public byte GetMemMapValue(int index)
	{
		return m_ucMemMap[index];
	}

	/// <summary>
	/// Reads a screen dump: the screen data text, then one character per memory map byte. False
	/// when the text is not a screen dump or holds fewer bytes than the map.
	/// </summary>
	public bool Parse(string text)
	{
		string prefix = ResourceStrings.GetString(23423581);
		if (string.IsNullOrEmpty(text) || !text.StartsWith(prefix, StringComparison.Ordinal) || text.Length < prefix.Length + m_ucMemMap.Length)
		{
			return false;
		}
		for (int i = 0; i < m_ucMemMap.Length; i++)
		{
			m_ucMemMap[i] = Convert.ToByte(text[prefix.Length + i]);
		}
		date = DateTime.Now;
		return true;
	}
}
