using System.Collections.Generic;

/// <summary>
/// Event arguments carrying a label, a title and a list of values. This class can't be inherited.
/// </summary>
internal sealed class DetailedEventArgs : NamedEventArgs {
    /// <summary>
    /// The label.
    /// </summary>
    private string label;
    /// <summary>
    /// The title.
    /// </summary>
    private string title;
    /// <summary>
    /// The values.
    /// </summary>
    private System.Collections.Generic.IEnumerable<ErrorInfo> values;
    /// <summary>
    /// Initializes a new instance of the <see cref="DetailedEventArgs" /> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="title">The title.</param>
    /// <param name="label">The label.</param>
    /// <param name="items">The values.</param>
    public DetailedEventArgs(string name, string title, string label, System.Collections.Generic.IEnumerable<ErrorInfo> items) : base(name) {
        // Arguments are stored as given, without null checks. The setters are private, so the
        // references never change after construction.
        SetTitle(title);
        SetLabel(label);
        SetValues(items);
    }

    /// <summary>
    /// Provides the label.
    /// </summary>
    /// <returns>Returns the label.</returns>
    public string GetLabel() {
        return this.label;
    }

    /// <summary>
    /// Sets the label.
    /// </summary>
    /// <param name="value">The label to set.</param>
    private void SetLabel(string value) {
        this.label = value;
    }

    /// <summary>
    /// Provides the title.
    /// </summary>
    /// <returns>Returns the title.</returns>
    public string GetTitle() {
        return this.title;
    }

    /// <summary>
    /// Sets the title.
    /// </summary>
    /// <param name="value">The title to set.</param>
    private void SetTitle(string value) {
        this.title = value;
    }

    /// <summary>
    /// Provides the values.
    /// </summary>
    /// <returns>Returns the values.</returns>
    public System.Collections.Generic.IEnumerable<ErrorInfo> GetValues() {
        // Returns the same enumerable that was passed in. A lazy sequence is re-evaluated on every
        // enumeration.
        return this.values;
    }

    /// <summary>
    /// Sets the values.
    /// </summary>
    /// <param name="value">The values to set.</param>
    private void SetValues(System.Collections.Generic.IEnumerable<ErrorInfo> value) {
        this.values = value;
    }
}
