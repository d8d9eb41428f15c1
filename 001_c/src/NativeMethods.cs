using System.IO;

#nullable disable

internal static class NativeMethods
{
    // Clears the read-only attribute of a folder, its sub-folders and their files, which would stop a
    // recursive delete.
    internal static void PrepareDirectoryForDelete(string dir)
    {
        DirectoryInfo directory = new DirectoryInfo(dir);
        directory.Attributes &= ~FileAttributes.ReadOnly;
        foreach (FileSystemInfo entry in directory.GetFileSystemInfos("*", SearchOption.AllDirectories))
            entry.Attributes &= ~FileAttributes.ReadOnly;
    }
}
