/*
 * Exposes archive checks to COM clients through an auto-dispatch class interface, with each method
 * forwarding straight to ArchiveEntries and returning its result unchanged.
 */
using System;
using System.Runtime.InteropServices;

[Guid("ebc25cf6-9120-4283-b972-0e5520d0000F")]
[ComVisible(true)]
[global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
sealed class ComFileBridge
{
    public bool ValidatePath(string path)
    {
        return ArchiveEntries.IsZipFile(path);
    }

    public bool ValidatePathStrict(string path)
    {
        // Same check as ValidatePath but passes true as the second argument to IsZipFile.
        return ArchiveEntries.IsZipFile(path, true);
    }

    public bool IsDirectoryPresent(string path)
    {
        return ArchiveEntries.CheckZip(path);
    }

    public bool RenameFile(string source, string destination)
    {
        return ArchiveEntries.CheckZipPassword(source, destination);
    }

    public void ClearPath(string path)
    {
        ArchiveEntries.FixZipDirectory(path);
    }

    public string GetVersionString()
    {
        // Converted to text so COM callers receive a plain string.
        return ArchiveEntries.GetLibraryVersion().ToString();
    }
}
