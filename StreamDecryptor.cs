using System.IO;

/// <summary>
/// Opens the encrypted script resources that ResourceLoader runs.
/// </summary>
internal static class StreamDecryptor
{
	/// <summary>
	/// Returns the decrypted script stream, or null when there is no resource. The scripts and their
	/// scheme are not part of the source, so nothing is decrypted here.
	/// </summary>
	public static Stream dbb(Stream source, byte[] salt, string key)
	{
		return null;
	}
}
