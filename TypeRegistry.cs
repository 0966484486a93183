internal sealed class TypeRegistry
{
    #region Fields
    private readonly RegistryEntry[] entries;
    private readonly bool[] enabled;
    #endregion Fields

    #region Static Fields
    /// <summary>
    /// FlagIndex runs 0 to 30, one per entry, which matches the 31 enabled flags. Codes go up to
    /// 100, which matches the 101 slots. Some codes repeat (60 three times, 31 twice), so only one
    /// entry per code can be registered at a time. Enabling a second entry for the same code
    /// throws.
    /// </summary>
    internal static readonly RegistryEntry[] KnownEntries = new RegistryEntry[]
				{
					new TypedEntry<KexInitPacket>(0, ResourceStrings.GetString(23518133), 20),
					new TypedEntry<NewKeysMessage>(1, ResourceStrings.GetString(23518127), 21),
					new TypedEntry<RequestFailureMessage>(2, ResourceStrings.GetString(23505921), 82),
					new TypedEntry<ChannelOpenFailureMessage>(3, ResourceStrings.GetString(23517987), 92),
					new TypedEntry<ChannelFailureMessage>(4, ResourceStrings.GetString(23517324), 100),
					new TypedEntry<ChannelExtendedDataMessage>(5, ResourceStrings.GetString(23517420), 95),
					new TypedEntry<ChannelDataMessage>(6, ResourceStrings.GetString(23517294), 94),
					new TypedEntry<ChannelRequestMessage>(7, ResourceStrings.GetString(23517384), 98),
					new TypedEntry<BannerMessage>(8, ResourceStrings.GetString(23509622), 53),
					new TypedEntry<UserAuthInfoResponse>(9, ResourceStrings.GetString(23513032), 61),
					new TypedEntry<UserAuthFailureMessage>(10, ResourceStrings.GetString(23509684), 51),
					new TypedEntry<DebugMessage>(11, ResourceStrings.GetString(23518182), 4),
					new TypedEntry<GlobalRequestMessage>(12, ResourceStrings.GetString(23518072), 80),
					new TypedEntry<ChannelOpenMessage>(13, ResourceStrings.GetString(23506373), 90),
					new TypedEntry<ConnectionOpenedMessage>(14, ResourceStrings.GetString(23518043), 91),
					new TypedEntry<UserAuthInfoRequestMessage>(15, ResourceStrings.GetString(23506182), 60),
					new TypedEntry<UnimplementedMessage>(16, ResourceStrings.GetString(23517698), 3),
					new TypedEntry<RequestSuccessMessage>(17, ResourceStrings.GetString(23506403), 81),
					new TypedEntry<ChannelSuccessMessage>(18, ResourceStrings.GetString(23517354), 99),
					new TypedEntry<PasswordChangeRequestPacket>(19, ResourceStrings.GetString(23504403), 60),
					new TypedEntry<DisconnectMessage>(20, ResourceStrings.GetString(23517744), 1),
					new TypedEntry<UserAuthSuccessMessage>(21, ResourceStrings.GetString(23509653), 52),
					new TypedEntry<UserAuthPkOkMessage>(22, ResourceStrings.GetString(23504864), 60),
					new TypedEntry<IgnoreMessage>(23, ResourceStrings.GetString(23517719), 2),
					new TypedEntry<WindowAdjustPacket>(24, ResourceStrings.GetString(23517952), 93),
					new TypedEntry<ChannelEofMessage>(25, ResourceStrings.GetString(23517251), 96),
					new TypedEntry<ChannelCloseMessage>(26, ResourceStrings.GetString(23517241), 97),
					new TypedEntry<ServiceAcceptPacket>(27, ResourceStrings.GetString(23518162), 6),
					new TypedEntry<GroupExchangeGroupMessage>(28, ResourceStrings.GetString(23518228), 31),
					new TypedEntry<KeyExchangeReplyMessage>(29, ResourceStrings.GetString(23518678), 31),
					new TypedEntry<GroupExchangeReplyMessage>(30, ResourceStrings.GetString(23518709), 33)
				};

    private static readonly System.Collections.Generic.IDictionary<string, RegistryEntry> entriesByName;
    #endregion Static Fields

    #region Constructors
    public TypeRegistry()
    {
        this.enabled = new bool[31];
        // Indexed directly by code, so valid codes are 0 to 100.
        this.entries = new RegistryEntry[101];
    }
    #endregion Constructors

    #region Methods

    /// <summary>
    ///   Clears all registered entries and enabled flags.
    /// </summary>
    public void ResetAll()
    {
        System.Array.Clear(this.enabled, 0, this.enabled.Length);
        System.Array.Clear(this.entries, 0, this.entries.Length);
    }

    /// <summary>
    ///   Creates a new item for the specified code.
    /// </summary>
    /// <param name="code">Code.</param>
    /// <returns>New item.</returns>
    public SshMessageBase CreateItem(byte code)
    {
        // Codes above 100 would fall outside the slot array.
        if (code > 100)
            throw UnsupportedCode(code);
        // Try to get the entry, and if successful create an instance of the item.
        var factory = this.entries[code];
        if (factory != null)
            return factory.Create();
        // Check if there is a known entry with this code.
        RegistryEntry known = null;
        for (int i = 0; i < TypeRegistry.KnownEntries.Length; i++)
        {
            var f = TypeRegistry.KnownEntries[i];
            if (f.Code == code)
            {
                known = f;
                break;
            }
        }
        // A code with no known entry at all gets a different error from a known code that is not
        // registered.
        if (known == null)
            throw UnsupportedCode(code);
        throw new ActivationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, ResourceStrings.GetString(23512979), new object[] { code }));
    }

    /// <summary>
    ///   Clears the registered entries outside the reserved code ranges.
    /// </summary>
    public void ClearReserved()
    {
        for (int i = 0; i < TypeRegistry.KnownEntries.Length; i++)
        {
            byte code = TypeRegistry.KnownEntries[i].Code;
            // Clears codes 3 to 19 and codes above 30. Codes 1, 2 and 20 to 30 keep their
            // registration.
            if (code > 2 && code < 20 || code > 30)
            {
                this.entries[code] = null;
            }
        }
    }

    /// <summary>
    ///   Registers the enabled entries.
    /// </summary>
    public void ActivateEnabled()
    {
        for (int i = 0; i < TypeRegistry.KnownEntries.Length; i++)
        {
            RegistryEntry factory = TypeRegistry.KnownEntries[i];
            // Check if this entry is enabled.
            if (this.enabled[factory.FlagIndex])
            {
                RegistryEntry registered = this.entries[factory.Code];
                // Check if the code has been taken by another entry.
                if (registered != null && (object)registered != (object)factory)
                {
                    throw AlreadyOverridden(factory.Code, factory.Name, registered.Name);
                }
                this.entries[factory.Code] = factory;
            }
        }
    }

    /// <summary>
    ///   Enables the entry with the specified name.
    /// </summary>
    /// <param name="name">Entry name.</param>
    public void Enable(string name)
    {
        if (name == null)
            throw new System.ArgumentNullException(ResourceStrings.GetString(23512919));
        // Enable and Disable hold the instance lock while they read and write both arrays.
        lock (this)
        {
            RegistryEntry factory;
            if (!TypeRegistry.entriesByName.TryGetValue(name, out factory))
                throw UnknownName(name);
            RegistryEntry registered = this.entries[factory.Code];
            if (registered != null && (object)registered != (object)factory)
            {
                throw AlreadyOverridden(factory.Code, factory.Name, registered.Name);
            }
            this.entries[factory.Code] = factory;
            this.enabled[factory.FlagIndex] = true;
        }
    }

    /// <summary>
    ///   Disables an entry by name.
    /// </summary>
    /// <param name="name">Entry name.</param>
    public void Disable(string name)
    {
        if (name == null)
            throw new System.ArgumentNullException(ResourceStrings.GetString(23512924));
        lock (this)
        {
            RegistryEntry factory;
            if (!TypeRegistry.entriesByName.TryGetValue(name, out factory))
                throw UnknownName(name);
            RegistryEntry registered = this.entries[factory.Code];
            // Disabling fails when a different entry holds the code, and in that case neither
            // array changes.
            if (registered != null && (object)registered != (object)factory)
                throw AlreadyOverridden(factory.Code, factory.Name, registered.Name);
            this.enabled[factory.FlagIndex] = false;
            this.entries[factory.Code] = null;
        }
    }

    /// <summary>
    ///   Raises a new <see cref="ActivationException"/> for unsupported codes.
    /// </summary>
    /// <param name="code">Code</param>
    /// <returns>No return value.</returns>
    private static ActivationException UnsupportedCode(byte code)
    {
        throw new ActivationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, ResourceStrings.GetString(23512897), new object[] { code }));
    }

    /// <summary>
    ///   Raises a new <see cref="ActivationException"/> for unrecognized entry names.
    /// </summary>
    /// <param name="name">Name of the entry.</param>
    /// <returns>No return value.</returns>
    private static ActivationException UnknownName(string name)
    {
        throw new ActivationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, ResourceStrings.GetString(23512872), new object[] { name }));
    }

    /// <summary>
    ///  Raises a new <see cref="ActivationException"/> for codes already taken by another entry.
    /// </summary>
    /// <param name="code">Code</param>
    /// <param name="name">Entry name</param>
    /// <param name="overridingName">Name of the entry holding the code</param>
    /// <returns>No return value.</returns>
    private static ActivationException AlreadyOverridden(byte code, string name, string overridingName)
    {
        throw new ActivationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, ResourceStrings.GetString(23512306), new object[] { name, code, overridingName }));
    }
    #endregion Methods

    #region Static Constructor
    static TypeRegistry()
    {
        // Field initializers run before this body, so KnownEntries is filled. Duplicate names
        // would make Add throw and break type initialization. Name lookups are case-sensitive.
        entriesByName = new System.Collections.Generic.Dictionary<string, RegistryEntry>(KnownEntries.Length);
        for (int i = 0; i < KnownEntries.Length; i++)
        {
            var f = KnownEntries[i];
            entriesByName.Add(f.Name, f);
        }
    }
    #endregion Static Constructor

    #region Nested Types

    internal sealed class TypedEntry<T0> : RegistryEntry where T0 : SshMessageBase, new()
    {
        #region Constructors
        public TypedEntry(byte flagIndex, string name, byte code)
            : base(flagIndex, name, code)
        {
        }
        #endregion Constructors

        #region Methods
        public override SshMessageBase Create()
        {
            return new T0();
        }
        #endregion Methods
    }

    internal abstract class RegistryEntry
    {
        #region Fields
        public readonly byte FlagIndex;
        public readonly string Name;
        public readonly byte Code;
        #endregion Fields

        #region Constructors
        protected RegistryEntry(byte flagIndex, string name, byte code)
        {
            this.FlagIndex = flagIndex;
            this.Name = name;
            this.Code = code;
        }
        #endregion Constructors

        #region Methods
        public abstract SshMessageBase Create();
        #endregion Methods
    }
    #endregion Nested Types
}
