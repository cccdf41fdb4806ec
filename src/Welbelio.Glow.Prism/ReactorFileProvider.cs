/*
 * Serves a service's static files, listed in serviceInfo.Files, through the IFileProvider
 * interface, and defers to a fallback provider for anything not listed. Each listed file is
 * wrapped in an entry with fixed metadata. When a reactor debugger is attached for the service,
 * that entry fetches content over the system fiber message queue, and otherwise it streams from
 * the fallback's file. Keys are matched without a leading slash. Change watching is disabled, and
 * disposing releases the fallback when it is disposable.
 */
using Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.Prism.REST;

namespace Welbelio.Glow.Prism
{
    internal sealed class ReactorFileProvider(RESTRouter.ServiceInfo serviceInfo, IFileProvider fallback) : IFileProvider, IDisposable
    {
        readonly QuantumSpaceInfo qSpaceInfo = serviceInfo.qSpaceInfo;
        readonly IFileProvider fallback = fallback;
        public bool IsDisposed { get; private set; }
        public IDirectoryContents GetDirectoryContents(string subpath)
        {
            // Keys in Files carry no leading slash, so "/css" and "css" select the same entries.
            subpath = subpath.TrimStart('/');
            DirectoryContents c = new();
            // Matching is a plain prefix test: an empty subpath lists every file, and "app" also
            // matches "apple.js". The result is flat, with no directory entries.
            if (serviceInfo.Files != null)
            {
                // we simple search the file areas for the sub path. Going to level upper (for capturing cheap hack directory entries of the web ui like /directory/) is not my concern.
                foreach (var fileArea in serviceInfo.Files.Where(k=>k.Key.StartsWith(subpath)))
                    c.FIles.Add(new FileInfo(this, serviceInfo, fileArea.Value, fallback.GetFileInfo(fileArea.Key)));
            }
            // Exists is true only if at least one key matched, so an unknown directory reports as
            // missing.
            return c;
        }

        public IFileInfo GetFileInfo(string subpath)
        {
            subpath = subpath.TrimStart('/');
            // Only an exact key match is served as a reactor file. Its fallback info is looked up
            // too, so streaming and PhysicalPath can fall back to it.
            if (serviceInfo.Files != null && serviceInfo.Files.TryGetValue(subpath, out var f))
                return new FileInfo(this, serviceInfo, f, fallback.GetFileInfo(subpath));
            return fallback.GetFileInfo(subpath); // always the fallback
        }

        /// <summary>
        /// Returns a token that never fires, so nothing watching these files is told of changes.
        /// </summary>
        public IChangeToken Watch(string filter)
            => NoWatch.Null;

        sealed class FileInfo : IFileInfo
        {
            QuantumSpaceInfo qSpaceInfo;
            RESTRouter.ServiceInfo serviceInfo;
            ReactorFileProvider provider;
            RESTRouter.StaticFileInfo fInfo;
            readonly IFileInfo? fallbackFileInfo;

            /// <summary>
            /// Every entry claims to exist, even when neither the debugger nor the fallback can
            /// supply its bytes; that shows only when CreateReadStream throws.
            /// </summary>
            public bool Exists => true;
            public bool IsDirectory => false;

            public DateTimeOffset LastModified => DateTimeOffset.Now; // SHOULD use reactor debug however cost will affect performance.

            public long Length => fInfo.FileSize; // SHOLD use reactor debug however cost will affect performance.

            /// <summary>
            /// Takes the last segment of the recorded physical path, e.g. "wwwroot/js/app.js" gives
            /// "app.js".
            /// </summary>
            public string Name => Path.GetFileName(fInfo.PhysicalFilepath);

            // if using reactor debug, the physacl path will be i guess the file name. so no, do not use reactor debugger when debugging this.
            public string? PhysicalPath => (fallbackFileInfo == null || !fallbackFileInfo.Exists) ? null : fallbackFileInfo.PhysicalPath;

            public FileInfo(ReactorFileProvider provider, RESTRouter.ServiceInfo serviceInfo, RESTRouter.StaticFileInfo fInfo, IFileInfo? fallbackFileInfo)
            {
                this.qSpaceInfo = provider.qSpaceInfo;
                this.serviceInfo = serviceInfo;
                this.provider = provider;
                this.fInfo = fInfo;

                this.fallbackFileInfo = fallbackFileInfo;
            }

            public bool IsDebuggerAttached
            {
                // True only when the quantum space lists an attached debugger under this service's
                // name and that debugger is a reactor debugger.
                get { return qSpaceInfo.HasAttachedDebuggerServices && qSpaceInfo.AttachedDebuggerServices.TryGetValue(serviceInfo.Name, out var info) && info.IsReactorDebugger; }
            }

            /// <summary>
            /// Tries the debugger first, then the fallback. A non-200 reply, a reply of another
            /// type or a null opened stream all drop through to the fallback.
            /// </summary>
            public Stream CreateReadStream()
            {
                if (IsDebuggerAttached)
                {
                    var req = new GetFileRequest()
                    {
                        QuantumSpaceId = provider.qSpaceInfo.Id,
                        DeploymentId = 0,
                        ServiceName = serviceInfo.Name,
                        Filename = fInfo.FileKey,
                        FileHash = fInfo.FileHash,
                        Build = Glow.SDK.HologramDescriptors.Firefly.ServiceBuilds.AnyCpu,
                    };
                    var fiberMQ = Registry.SystemFiberMQ;
                    // The request goes to the reactor debugger exchange with a routing key built
                    // from the lower-case service name and a 40-second timeout. Task.Run with
                    // .Result blocks the caller, since this method must hand back a Stream
                    // synchronously.
                    var task = Task.Run(() => fiberMQ.CallAsync(Welbelio.Glow.API.Internal.Fiber.FileBus.Constants.ReactorDebuggerExchangeName, fiberMQ.BuildRoutingKey(API.Internal.Fiber.Common.Constants.TopicSharedToken, serviceInfo.NameLower, true), req, CancellationToken.None, TimespanEx.FromSeconds(40)).AsTask()).Result;
                    if (task is GetFileResponse rsp && (rsp.StatusCode == 200))
                    {
                        // Inline bytes win over a stream description. When a 200 reply carries
                        // neither, the file is reported missing without trying the fallback.
                        if (rsp.FileData != null)
                            return new MemoryStream(rsp.FileData); // data are actual bytes. 
                        else if (rsp.StreamInfo != null)
                        {
                            var outStream = Task.Run(() => fiberMQ.CreateStream(rsp.StreamInfo, Glow.SDK.Fiber.StreamingDirection.In, CancellationToken.None)).Result;
                            if (outStream != null)
                                return outStream;
                        }
                        else
                            throw new FileNotFoundException("Could not retrieve file '" + fInfo.PhysicalFilepath + "' from reactor debugger");
                    }
                }
                // The fallback stream is used only if the fallback info reports that the file
                // exists.
                if (fallbackFileInfo != null && fallbackFileInfo.Exists)
                    return fallbackFileInfo.CreateReadStream();
                throw new FileNotFoundException("Could not open stream for file '" + fInfo.PhysicalFilepath + "'");
            }
        }

        sealed class DirectoryContents : IDirectoryContents
        {
            public bool Exists => FIles.Count > 0;
            public List<IFileInfo> FIles = [];
            public IEnumerator<IFileInfo> GetEnumerator() => FIles.GetEnumerator();
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => FIles.GetEnumerator();
        }

        public void Dispose()
        {
            if (fallback is IDisposable disposable)
                disposable.Dispose();
        }

        /// <summary>
        /// Change token that never reports a change and does not keep registered callbacks; each
        /// registration gets a shared no-op disposable.
        /// </summary>
        sealed class NoWatch : IChangeToken
        {
            public static readonly NoWatch Null = new NoWatch();

            public bool HasChanged => false;
            public bool ActiveChangeCallbacks => false;

            public IDisposable RegisterChangeCallback(Action<object?> callback, object? state)
                => NoopDisposable.Null;
        }

        sealed class NoopDisposable : IDisposable
        {
            public static readonly NoopDisposable Null = new NoopDisposable();
            public void Dispose() { }
        }

    }
}
