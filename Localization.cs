/// <summary>
/// Looks up the user's language version of a program text. The program carries one language,
/// whose texts come from ResourceStrings, so every text is its own translation.
/// </summary>
internal static class Localization
{
    public static string Translate(string text)
    {
        return text;
    }
}
