using System;

/// <summary>
/// Event data of IConfigurationSource's changed event. Nothing in the tree raises it; only the
/// type the interface names is here.
/// </summary>
internal sealed class ConfigChangedEventArgs : EventArgs
{
}
