#nullable enable

using System.Windows.Forms;

namespace ObvaNiaClient.Properties {

internal sealed partial class Settings
{
    public Settings()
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

}
