using System;
using System.Globalization;

/// <summary>
/// Wraps one remote entry's metadata and path. Setters change only the in-memory metadata until
/// Commit sends it to the client; SetPermissions is the only setter that commits at once.
/// </summary>
internal sealed class RemoteEntry
{
    private readonly ISftpClient client;

    private EntryMetadata item;

    private string path;

    private string name;

    internal RemoteEntry(ISftpClient client, string path, EntryMetadata metadata)
    {
        if (client == null)
        {
            throw new CodedException(ResourceStrings.GetString(23506714));
        }
        if (metadata == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(23515311));
        }
        if (path == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(23515284));
        }
        this.client = client;
        SetItem(metadata);
        // The name is the text after the last '/', e.g. "a/b/c.txt" gives "c.txt". A path with no
        // '/' gives the whole path, and a path ending in '/' gives an empty name.
        SetName(path.Substring(path.LastIndexOf('/') + 1));
        SetPath(path);
    }

    public EntryMetadata GetItem()
    {
        return item;
    }

    private void SetItem(EntryMetadata value)
    {
        item = value;
    }

    public string GetPath()
    {
        return path;
    }

    private void SetPath(string value)
    {
        path = value;
    }

    public string GetName()
    {
        return name;
    }

    private void SetName(string value)
    {
        name = value;
    }

    public DateTime GetWriteTime()
    {
        return GetItem().GetModifiedTime();
    }

    public void SetWriteTime(DateTime value)
    {
        GetItem().SetModifiedTime(value);
    }

    public DateTime GetCreateTime()
    {
        return GetItem().GetAccessTime();
    }

    public void SetCreateTime(DateTime value)
    {
        GetItem().SetAccessTime(value);
    }

    public DateTime GetWriteTimeUtc()
    {
        return GetItem().GetModifiedTime().ToUniversalTime();
    }

    /// <summary>
    /// The metadata holds local time, so a UTC value is converted before it is stored. The getter
    /// converts it back.
    /// </summary>
    public void SetWriteTimeUtc(DateTime value)
    {
        GetItem().SetModifiedTime(value.ToLocalTime());
    }

    public DateTime GetCreateTimeUtc()
    {
        return GetItem().GetAccessTime().ToUniversalTime();
    }

    public void SetCreateTimeUtc(DateTime value)
    {
        GetItem().SetAccessTime(value.ToLocalTime());
    }

    public long GetSize()
    {
        return GetItem().GetSize();
    }

    public int GetMode()
    {
        return GetItem().GetUserId();
    }

    public void SetMode(int value)
    {
        GetItem().SetUserId(value);
    }

    public int GetOwner()
    {
        return GetItem().GetGroupId();
    }

    public void SetOwner(int value)
    {
        GetItem().SetGroupId(value);
    }

    public bool IsHidden()
    {
        return GetItem().IsSocket();
    }

    public bool IsReadOnly()
    {
        return GetItem().IsSymlink();
    }

    public bool IsArchived()
    {
        return GetItem().IsRegularFile();
    }

    public bool IsSystem()
    {
        return GetItem().IsBlockDevice();
    }

    public bool IsFolder()
    {
        return GetItem().IsDirectory();
    }

    public bool IsLink()
    {
        return GetItem().IsCharacterDevice();
    }

    public bool IsExecutable()
    {
        return GetItem().IsFifo();
    }

    public bool IsTemporary()
    {
        return GetItem().IsOwnerRead();
    }

    public void SetTemporary(bool value)
    {
        GetItem().SetOwnerRead(value);
    }

    public bool IsCompressed()
    {
        return GetItem().IsOwnerWrite();
    }

    public void SetCompressed(bool value)
    {
        GetItem().SetOwnerWrite(value);
    }

    public bool IsEncrypted()
    {
        return GetItem().IsOwnerExecute();
    }

    public void SetEncrypted(bool value)
    {
        GetItem().SetOwnerExecute(value);
    }

    public bool IsSparse()
    {
        return GetItem().IsGroupRead();
    }

    public void SetSparse(bool value)
    {
        GetItem().SetGroupRead(value);
    }

    public bool IsOffline()
    {
        return GetItem().IsGroupWrite();
    }

    public void SetOffline(bool value)
    {
        GetItem().SetGroupWrite(value);
    }

    public bool IsIndexed()
    {
        return GetItem().IsGroupExecute();
    }

    public void SetIndexed(bool value)
    {
        GetItem().SetGroupExecute(value);
    }

    public bool IsAppendOnly()
    {
        return GetItem().IsOtherRead();
    }

    public void SetAppendOnly(bool value)
    {
        GetItem().SetOtherRead(value);
    }

    public bool IsVirtual()
    {
        return GetItem().IsOtherWrite();
    }

    public void SetVirtual(bool value)
    {
        GetItem().SetOtherWrite(value);
    }

    public bool IsDirty()
    {
        return GetItem().IsOtherExecute();
    }

    public void SetDirty(bool value)
    {
        GetItem().SetOtherExecute(value);
    }

    public void SetPermissions(short mode)
    {
        GetItem().SetModeFromOctal(mode);
        Commit();
    }

    public void Delete()
    {
        // Directory or file is decided from the cached metadata, not by asking the client again.
        if (IsFolder())
        {
            client.RemoveDirectory(GetPath());
            return;
        }
        client.RemoveFile(GetPath());
    }

    public void Rename(string newPath)
    {
        if (newPath == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(23515289));
        }
        // Name and path change only after the rename call returns. If it throws, this entry keeps
        // its old path.
        client.RenameFile(GetPath(), newPath);
        // The stored path is the client's full form of the new path, so it can differ from the
        // string passed in.
        string fullPath = client.GetFullPath(newPath);
        SetName(fullPath.Substring(fullPath.LastIndexOf('/') + 1));
        SetPath(fullPath);
    }

    public void Commit()
    {
        client.SetAttributes(GetPath(), GetItem());
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(23515278), GetName(), GetSize(), GetMode(), GetOwner(), GetWriteTime(), GetCreateTime());
    }
}
