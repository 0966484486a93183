using System;
using System.Collections.Generic;

/// <summary>
/// Defines a series of parameters stored as one item group.
/// </summary>
internal sealed class SeriesDefinition : CaptureFileBase, System.IDisposable {
    /// <summary>
    /// Holds the parameters of the series.
    /// </summary>
    private ICollection<Parameter> items;
    /// <summary>
    /// To determine whether our object had been disposed.
    /// </summary>
    private bool disposed;
    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesDefinition" /> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="groupName">The name of the item group.</param>
    /// <param name="parameters">The parameters of the series.</param>
    public SeriesDefinition(string name, string groupName, params Parameter[] parameters) : this(name, CaptureFileBase.DefaultPort, groupName, ItemFlags.None, string.Empty, 0, string.Empty, string.Empty, parameters) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesDefinition" /> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="version">The version.</param>
    /// <param name="groupName">The name of the item group.</param>
    /// <param name="parameters">The parameters of the series.</param>
    public SeriesDefinition(string name, int version, string groupName, params Parameter[] parameters) : this(name, version, groupName, ItemFlags.None, string.Empty, 0, string.Empty, string.Empty, parameters) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesDefinition" /> class.
    /// </summary>
    public SeriesDefinition(string name, int version, string groupName, ItemFlags flags, string extraName, int extraVersion, params Parameter[] parameters) : this(name, version, groupName, flags, extraName, extraVersion, string.Empty, string.Empty, parameters) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesDefinition" /> class.
    /// </summary>
    public SeriesDefinition(string name, int version, string groupName, ItemFlags flags, string extraName, int extraVersion, string description, params Parameter[] parameters) : this(name, version, groupName, flags, extraName, extraVersion, description, string.Empty, parameters) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesDefinition" /> class.
    /// </summary>
    public SeriesDefinition(string name, string groupName, ItemFlags flags, string extraName, int extraVersion, params Parameter[] parameters) : this(name, CaptureFileBase.DefaultPort, groupName, flags, extraName, extraVersion, string.Empty, string.Empty, parameters) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesDefinition" /> class.
    /// </summary>
    public SeriesDefinition(string name, string groupName, ItemFlags flags, string extraName, int extraVersion, string description, params Parameter[] parameters) : this(name, CaptureFileBase.DefaultPort, groupName, flags, extraName, extraVersion, description, string.Empty, parameters) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesDefinition" /> class.
    /// </summary>
    public SeriesDefinition(string name, string groupName, ItemFlags flags, string extraName, int extraVersion, string description, string comment, params Parameter[] parameters) : this(name, CaptureFileBase.DefaultPort, groupName, flags, extraName, extraVersion, description, comment, parameters) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SeriesDefinition" /> class with all values.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="version">The version.</param>
    /// <param name="groupName">The name of the item group.</param>
    /// <param name="flags">The item flags.</param>
    /// <param name="extraName">The additional name.</param>
    /// <param name="extraVersion">The additional version.</param>
    /// <param name="description">The description.</param>
    /// <param name="comment">The comment.</param>
    /// <param name="parameters">The parameters of the series.</param>
    public SeriesDefinition(string name, int version, string groupName, ItemFlags flags, string extraName, int extraVersion, string description, string comment, params Parameter[] parameters) : base(name, version, groupName, flags, extraName, extraVersion, description, comment, new NamedPacket[] { new ItemGroup(groupName, parameters) }) {
        // Every shorter constructor lands here, filling omitted values with DefaultPort,
        // ItemFlags.None, empty strings and 0. The same parameters array goes both into the single
        // ItemGroup handed to the base and into items. Collection<T> wraps the array rather than
        // copying it. Later changes to the caller's array therefore show through, and adding or
        // removing items throws NotSupportedException.
        SetItems(new System.Collections.ObjectModel.Collection<Parameter>(parameters));
    }

    /// <summary>
    /// Gets the parameters of the series.
    /// </summary>
    /// <returns>Returns the parameters.</returns>
    public ICollection<Parameter> GetItems() {
        // Returns the live wrapper, not a copy.
        return this.items;
    }

    /// <summary>
    /// Sets the parameters of the series.
    /// </summary>
    /// <param name="value">The parameters.</param>
    private void SetItems(ICollection<Parameter> value) {
        this.items = value;
    }

    /// <summary>
    /// Disposes the object of resources.
    /// </summary>
    public void Dispose() {
        Dispose4(true);
        // The packets are already released, so the finalizer is not needed.
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases the packets held by this object.
    /// </summary>
    /// <param name="disposing">True when called from <see cref="Dispose()"/>.</param>
    protected void Dispose4(bool disposing) {
        // Ensure subsequent calls are ignored.
        if (this.disposed) {
            // Repeated calls do nothing.
            return;
        }
        // Only the explicit path touches the packets, because during finalization they may already
        // have been finalized. The finalizer path neither releases them nor sets the flag.
        if (disposing) {
            // Dispose managed resources.
            if ((GetPackets() != null)) {
                foreach (NamedPacket packet in GetPackets()) {
                    // Packets that do not implement IDisposable are skipped.
                    System.IDisposable disposable = (packet as System.IDisposable);
                    if ((disposable != null)) {
                        disposable.Dispose();
                    }
                }
            }
            this.disposed = true;
        }
    }

    /// <summary>
    /// Finalizes the object.
    /// </summary>
    ~SeriesDefinition() {
        Dispose4(false);
    }
}
