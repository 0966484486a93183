/// <summary>
/// Callback that receives a path together with a stream for it.
/// </summary>
internal delegate void StreamConsumer(string path, System.IO.Stream stream);
