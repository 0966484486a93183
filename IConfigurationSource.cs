/*
 * Supplies settings as a name-to-TaskBase map, an encoding, a retry count and a timeout, and lets
 * callers subscribe to change notifications.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal interface IConfigurationSource
{
    IDictionary<string, TaskBase> GetSettingsMap();

    Encoding GetEncoding();

    int GetMaxRetries();

    TimeSpan GetTimeout();

    void AddChangedListener(EventHandler<ConfigChangedEventArgs> handler);

    void RemoveChangedListener(EventHandler<ConfigChangedEventArgs> handler);
}
