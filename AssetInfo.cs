internal class AssetInfo
{
    #region Methods

    /// <summary>
    /// Output is the runtime type name, then the separator string, then Name, so a subclass shows
    /// its own type name.
    /// </summary>
    public override string ToString()
    {
        // A null Name adds nothing after the separator.
        return this.GetType().Name + ResourceStrings.GetString(23385967) + this.Name;
    }
    #endregion Methods

    #region Properties

    [System.ComponentModel.Description("The unique ID of the Asset.")]
    [System.ComponentModel.Category("Asset")]
    public int Id { get; set; }

    [System.ComponentModel.Description("The name of the Asset.")]
    [System.ComponentModel.Category("Material")]
    public string Name { get; set; }

    #endregion Properties
}
