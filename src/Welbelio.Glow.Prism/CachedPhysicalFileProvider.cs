/*
 * Wraps a PhysicalFileProvider and keeps file metadata per subpath, so repeated GetFileInfo calls
 * for the same path skip the disk lookup. Directory listings and change watching pass straight
 * through to the inner provider. Entries are never evicted or refreshed, so metadata stays as
 * captured at the first lookup until disposal. Dispose runs once, releasing the inner provider and
 * emptying the cache, and the finalizer reports a missed Dispose before performing it.
 */
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.FileProviders.Physical;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.Prism.REST;
using System.IO;
using System.Threading.RateLimiting;

namespace Welbelio.Glow.Prism
{
    internal sealed class CachedPhysicalFileProvider : IFileProvider, IDisposable
    {
        readonly PhysicalFileProvider provider;
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Keyed by the exact subpath string, so "a/b.txt" and "/a/b.txt" are cached as separate
        /// entries.
        /// </summary>
        readonly DictionaryTS<string, cachedFileInfo> cache = new(true);
        private static readonly DummyFileInfo s_DummyFileInfo = new DummyFileInfo();

        public CachedPhysicalFileProvider(string root)
        {
            provider = new PhysicalFileProvider(root);
        }

        public CachedPhysicalFileProvider(string root, ExclusionFilters filters)
        {
            provider = new PhysicalFileProvider(root, filters);
        }

        public IDirectoryContents GetDirectoryContents(string subpath)
            => provider.GetDirectoryContents(subpath);
        

        public IChangeToken Watch(string filter)
            => provider.Watch(filter);

        public IFileInfo GetFileInfo(string subpath)
        {
            // A null path gets a shared non-existent entry instead of reaching the inner provider
            // or being used as a dictionary key.
            if(subpath == null) return s_DummyFileInfo;

            // fast path (no lock)
            if (cache.TryGetValue(subpath, out var cached))
                return cached!;

            // The lock keeps two threads that miss at the same time from both querying the inner
            // provider; the second one finds the first one's entry on the re-check.
            lock (cache)
            {
                // double-check inside lock
                if (cache.TryGetValue(subpath, out cached))
                    return cached!;

                var info = provider.GetFileInfo(subpath);
                var wrapped = new cachedFileInfo(info);

                cache[subpath] = wrapped;
                return info;
            }
        }

        public void Dispose()
        {
            // Only the first caller to set IsDisposed goes on; later or concurrent calls return
            // here, so the inner provider is disposed once.
            lock (this)
            {
                if (IsDisposed)
                    return;
                IsDisposed = true;
            }
            GC.SuppressFinalize(this);
            // Failures while releasing are swallowed so that Dispose, which the finalizer also
            // calls, does not throw.
            try { provider.Dispose(); } catch { }
            try { cache.Clear(); } catch { }
        }

        ~CachedPhysicalFileProvider()
        {
            try
            {
                if (!IsDisposed)
                {
                    DebugEx.Assert("Should have been disposed!");
                    Dispose();
                }
            }
            catch { }
        }

        /// <summary>
        /// Stands for a file that does not exist: zero length, empty names and an empty read
        /// stream.
        /// </summary>
        sealed class DummyFileInfo : IFileInfo
        {
            public bool Exists => false;
            public bool IsDirectory => false;
            public DateTimeOffset LastModified => default(DateTimeOffset);
            public long Length => 0;
            public string Name => string.Empty;
            public string PhysicalPath => string.Empty;

            public Stream CreateReadStream() => Stream.Null;
        }

        sealed class cachedFileInfo : IFileInfo
        {
            readonly IFileInfo info;
            public bool Exists { get; private set; }
            public bool IsDirectory { get; private set; }
            public DateTimeOffset LastModified { get; private set; }
            public long Length { get; private set; }
            public string Name { get; private set; }
            public string PhysicalPath { get; private set; }

            public Stream CreateReadStream()
                => info.CreateReadStream();

            /// <summary>
            /// Copies every metadata property once, at construction; only CreateReadStream still
            /// goes to the wrapped info, so reads see the file's current bytes even when Length or
            /// LastModified are stale.
            /// </summary>
            public cachedFileInfo(IFileInfo info)
            {
                this.info = info;
                Exists = info.Exists;
                IsDirectory = info.IsDirectory;
                LastModified = info.LastModified;
                Length = info.Length;
                Name = info.Name;
                PhysicalPath = info.PhysicalPath;
            }
        }
    }
}
