/*
 * Abstract base for a named item that requires a non-empty name and holds an optional alias array.
 * It bridges IResourceLocator resolution to a visitor-based Resolve.
 */
using System;
using System.Text;

internal abstract class NamedPacket : IResourceLocator {
	private string name;
	private String[] aliases;

	protected NamedPacket(String name) {
		if (ArgumentGuard.IsNullOrEmpty(name)) {
			throw new ArgumentException(ResourceStrings.GetString(23510109));
		}
		this.SetName(name);
	}

	public string GetName() {
		return this.name;
	}

	private void SetName(string value) {
		this.name = value;
	}

	public string[] GetNames() {
		return this.aliases;
	}

	protected void SetAliases(String[] value) {
		this.aliases = value;
	}

	public abstract String GetDisplayName();

	public abstract ResolveState Resolve(IMessageVisitor visitor);

	/// <summary>
	/// The session is cast to IMessageVisitor, so a session that does not implement it raises
	/// InvalidCastException.
	/// </summary>
	ResolveState IResourceLocator.Resolve(IAsyncSession session) {
		return Resolve((IMessageVisitor)session);
	}
}
