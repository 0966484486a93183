/// <summary>
/// Builds FileEventArgs-derived records for a path through three factories, one per ErrorInfo2
/// kind. Error also stores an error code and ArchiveEntry metadata; the other two are None and
/// Skipped. The private two-argument constructor is reachable only through these factories, and the
/// internal parameterless one sets no path or kind.
/// </summary>
internal sealed class ChannelRequestFactory : FileEventArgs
{
    internal ChannelRequestFactory()
    {
    }
    private ChannelRequestFactory(string path, ErrorInfo2 kind) : base(path, kind)
    {
    }
    internal static ChannelRequestFactory CreateRequestWithArgs(string path, ArchiveEntry metadata, int errorCode)
    {
        ChannelRequestFactory request = new ChannelRequestFactory(path, ErrorInfo2.Error);
        request.SetErrorCode(errorCode);
        request.SetMetadata(metadata);
        return request;
    }

    internal static ChannelRequestFactory CreateRequestOfKindZero(string path)
    {
        return new ChannelRequestFactory(path, ErrorInfo2.None);
    }

    internal static ChannelRequestFactory CreateRequestOfKindTwo(string path)
    {
        return new ChannelRequestFactory(path, ErrorInfo2.Skipped);
    }
}
