using System;
using System.Text;

/// <summary>
/// Holds a topic and a payload as bytes, encoded once at construction; the getters decode them with
/// the same encoding.
/// </summary>
internal sealed class NameValueRecord : ExtendedRequestMessage
{
    private byte[] topicBytes;

    private byte[] payloadBytes;

    private Encoding textEncoding;

	/// <param name="qOwner">Owner of this message object</param>
	/// <param name="qSeqId">Sequence number of a message, used for generating a unique tag for the message at the endpoint</param>
	/// <param name="lpszTopic">A tag to mark the queue where we need to publish this message to.</param>
	/// <param name="lPayload">The actual message content</param>
	/// <param name="Encoding">Text encoding to be used for this string on the opposite side, needs to be matched on both sides</param>
	/// <param name="qTrackCompleteHandler"> A lambda function triggered when message is sent </param>
	public NameValueRecord(uint qOwner, uint qSeqId, string lpszTopic, string lPayload, Encoding Encoding, Action<ConnectionInfo> qTrackCompleteHandler)
		: base(qOwner, qSeqId, qTrackCompleteHandler, ResourceStrings.GetString(23515952))
	{
		// The encoding must be set first, because SetTopic and SetPayload read it through
		// GetEncoding.
		SetEncoding(Encoding);
		SetTopic(lpszTopic);
		SetPayload(lPayload);
	}

	/// <summary>
	/// Return current topic as String
	/// </summary>
	/// <returns>topic as string</returns>
	public string GetName2()
	{
		return GetEncoding().GetString(topicBytes, 0, topicBytes.Length);
	}

	private void SetTopic(string lpszTopic)
	{
		topicBytes = GetEncoding().GetBytes(lpszTopic);
	}

	/// <summary>
	/// Return current payload as String
	/// </summary>
	/// <returns>payload as string</returns>
	public string GetValue()
	{
		return GetEncoding().GetString(payloadBytes, 0, payloadBytes.Length);
	}

	private void SetPayload(string lPayload)
	{
		payloadBytes = GetEncoding().GetBytes(lPayload);
	}

	/// <returns>The text encoding to be used for string parameters</returns>
	public Encoding GetEncoding()
	{
		return textEncoding;
	}

	private void SetEncoding(Encoding Encoding)
	{
		textEncoding = Encoding;
	}

	protected override int GetInitialCapacity()
	{
		// Reserves 4 extra bytes next to each blob written in WriteFields. For a 5-byte topic and
		// 12-byte payload this is base + 25.
		return base.GetInitialCapacity() + 4 + topicBytes.Length + 4 + payloadBytes.Length;
	}

	/// <inheritdoc />
	/// <remarks>Topic and Payload are user created content so they have user specified text encoding</remarks>
	protected override void WriteFields()
	{
		base.WriteFields();
		// Topic goes before payload, matching the order counted in GetInitialCapacity.
		WriteBlob(topicBytes);
		WriteBlob(payloadBytes);
	}
}
