/// <summary>
/// Callback that opens and returns a stream for the given path.
/// </summary>
internal delegate System.IO.Stream StreamOpener(string path);
