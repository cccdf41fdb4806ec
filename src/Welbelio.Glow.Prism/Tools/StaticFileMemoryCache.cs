/*
 * Caches the bytes of small files in memory, keyed by path. TryGet records each path's existence
 * and length once in a metadata dictionary. Files of up to 64 KB are then read through a
 * size-limited MemoryCache with a five-minute sliding expiry. Missing or larger files yield null.
 * Metadata is never refreshed until ClearCache empties both stores.
 */
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using System.Collections.Concurrent;

namespace Welbelio.Glow.Prism.Tools;

internal static class StaticFileMemoryCache
{
    static readonly MemoryCache memoryCache = new MemoryCache(
     new MemoryCacheOptions()
     {
         SizeLimit = (long)(EnvironmentEx.TotalPhysicalMemoryMB / 20).Clamp(10UL,100UL) * 1024 * 1024 // 10-100 MB

     });

    static readonly ConcurrentDictionary<string, FileMetadata> fileMetadata = new();

    readonly struct FileMetadata
    {
        public readonly bool IsValid;
        public readonly long FileSize;
        public FileMetadata(bool IsValid, long FileSize)
        {
            this.IsValid = IsValid;
            this.FileSize = FileSize;
        }
    }

    public const int cacheCutOff = 64 * 1024;



    public static void ClearCache()
    {
        try { memoryCache.Clear(); } catch { }
        try { fileMetadata.Clear(); } catch { }
    }
    public static Task<byte[]?> TryGet(string filePath)
    {
        // Caching is bypassed entirely when running in the reactor.
        if (Registry.IsRunningInReactor) return TaskEx.Null<byte[]>.TaskResult;
        if (filePath == null) return TaskEx.Null<byte[]>.TaskResult;

        if (!fileMetadata.TryGetValue(filePath, out var meta))
        {
            lock (fileMetadata)
            {
                if (!fileMetadata.TryGetValue(filePath, out meta))
                {
                    if (!File.Exists(filePath))
                    {
                        meta = new(false, 0);
                    }
                    else
                    {
                        var fi = new FileInfo(filePath);
                        meta = new(true, fi.Length);
                    }
                    fileMetadata[filePath] = meta;
                }
            }
        }

        if (!meta.IsValid || meta.FileSize > cacheCutOff) return TaskEx.Null<byte[]>.TaskResult;

        // The entry size is the length recorded in the metadata, not the length actually read.
        return memoryCache.GetOrCreateAsync(filePath, e =>
        {
            e.SlidingExpiration = TimeSpan.FromMinutes(5);
            e.Size = meta.FileSize;
            return File.ReadAllBytesAsync(filePath);
        });
    }


}
