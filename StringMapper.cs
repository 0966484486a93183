/// <summary>
/// Callback that maps a key and value pair to a StringMapResult.
/// </summary>
internal delegate StringMapResult StringMapper(string key, string value);
