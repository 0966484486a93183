/*
 * Keeps one process-wide text log in static fields. BeginSection records the current section and
 * appends a header line, and the two Append methods add one line per event with its details.
 * TakeLog returns the accumulated text and empties it.
 */
using System;

internal sealed class TraceLog
{
    private static string log = string.Empty;

    private static string currentSection = string.Empty;

    public TraceLog()
    {
    }

    public static string TakeLog()
    {
        string result = log;
        log = string.Empty;
        return result;
    }

    public static void SetLog(string text)
    {
        log = text;
    }

    public static string GetCurrentSection()
    {
        return currentSection;
    }

    public static void BeginSection(string section)
    {
        currentSection = section;
        log = log + ResourceStrings.GetString(23340292) + currentSection + Environment.NewLine;
    }

    public static void AppendRequest(AnalyticsEvent request, string details)
    {
        log = log + ResourceStrings.GetString(23340296) + request.ToString() + ResourceStrings.GetString(23366184) + details + Environment.NewLine;
    }

    public static void AppendResponse(AnalyticsEvent response, string details)
    {
        log = log + ResourceStrings.GetString(23339772) + response.ToString() + ResourceStrings.GetString(23366184) + details + Environment.NewLine;
    }

    /// <summary>
    /// True when the line starts with the name of either preset-load event. StartsWith here is
    /// culture-sensitive, and a null line throws.
    /// </summary>
    public static bool IsPresetLine(string line)
    {
        if (!line.StartsWith(AnalyticsEvent.LOAD_PRESET_FROM_DEVICE.ToString()))
        {
            return line.StartsWith(AnalyticsEvent.LOAD_PRESET_TO_DEVICE.ToString());
        }

        return true;
    }
}
