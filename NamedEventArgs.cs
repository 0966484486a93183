using System;

/// <summary>
/// Represents a base class for event data carrying a name.
/// </summary>
internal abstract class NamedEventArgs : System.EventArgs {
    /// <summary>
    /// The name.
    /// </summary>
    private string name;
    /// <summary>
    /// Initializes a new instance of the <see cref="NamedEventArgs"/> class.
    /// </summary>
    /// <param name="value">The name to set.</param>
    protected NamedEventArgs(string value) {
        // The name is set once here and stored as given, null included; the setter is private.
        this.SetName(value);
    }

    /// <summary>
    /// Returns the current name.
    /// </summary>
    /// <returns>Returns the current name.</returns>
    public string GetName() {
        return this.name;
    }

    /// <summary>
    /// Sets the current name.
    /// </summary>
    /// <param name="value">The name to set.</param>
    private void SetName(string value) {
        this.name = value;
    }
}
