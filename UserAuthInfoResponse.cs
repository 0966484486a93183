/*
 * Client-side keyboard-interactive response whose strings callers add through GetItems before
 * sending. The message can be written but not read back.
 */
using System.Collections.Generic;

[MessageType("SSH_MSG_USERAUTH_INFO_RESPONSE", 61)]
internal sealed class UserAuthInfoResponse: SshMessageBase
{
	private IList<string> items;

	public UserAuthInfoResponse()
	{
		SetItems(new List<string>());
	}

	public IList<string> GetItems()
	{
		return items;
	}

	private void SetItems(IList<string> value)
	{
		items=value;
	}

	protected override int GetInitialCapacity()
	{
		return -1;
	}

	/// <summary>
	/// Only the client sends this message, so there is nothing to read.
	/// </summary>
	protected override void ReadFields()
	{
		throw new System.InvalidOperationException();
	}

	internal override void Accept(IMessageVisitor visitor)
	{
		visitor.Visit(this);
	}

	protected override void WriteFields()
	{
		// The count goes first as a uint, then each string in list order. For example, two items
		// write 2 followed by both strings.
		Write((uint)GetItems().Count);
		foreach (string item in GetItems())
		{
			Write(item);
		}
	}
}
