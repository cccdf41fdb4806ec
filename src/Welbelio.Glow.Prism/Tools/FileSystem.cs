namespace Welbelio.Glow.Prism.Tools;

/// <summary>
/// File-system helpers of the deployment file sync.
/// </summary>
internal static class FileSystem
{
    /// <summary>
    /// Deletes every directory under root that holds no files (deepest first, so a parent left
    /// empty by its children goes too). root itself stays.
    /// </summary>
    public static void DeleteEmptySubdirectories(string root)
    {
        if (!Directory.Exists(root)) return;
        foreach (var dir in Directory.GetDirectories(root))
        {
            DeleteEmptySubdirectories(dir);
            if (!Directory.EnumerateFileSystemEntries(dir).Any())
                Directory.Delete(dir);
        }
    }
}
