#nullable enable

using System.Windows.Forms;

internal sealed class SettingsWatcher
{
    public SettingsWatcher()
    {
    }

    /// <summary>
    /// Neither handler touches its event args, so changes and saves go ahead.
    /// </summary>
    private void OnSettingChanging(object? sender, System.Configuration.SettingChangingEventArgs e)
    {
    }

    private void OnSettingsSaving(object? sender, System.ComponentModel.CancelEventArgs e)
    {
    }
}
