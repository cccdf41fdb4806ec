/*
 * Represents a URL split into scheme, host, port, path and query, interning the strings so
 * instances are shared. GetUrlFromHttpRequest normalizes an ASP.NET Core request's path and host
 * into one URL string. It caches the resulting Uri2 in a ConditionalWeakTable keyed by the
 * interned string, so repeat requests for the same URL get the same object. The five-argument
 * constructor rebuilds the URL string from its parts, and WithAbsolutePath relies on it.
 */
using Cysharp.Text;
using Microsoft.AspNetCore.Http;
using System.Runtime.CompilerServices;

namespace Welbelio.Glow.Prism
{
    public sealed class Uri2
    {
        public readonly string Uri;
        public readonly string Scheme;
        public readonly string Host;
        public readonly int Port;
        public readonly string? AbsolutePath;
        public readonly string? Query;

        public bool IsValid => Uri != null;

        public Uri2(string uri, string scheme, string host, int port, string? absolutePath, string? query)
        {
            this.Uri = uri;
            this.Scheme = scheme;
            this.Host = host;
            this.Port = port;
            this.AbsolutePath = absolutePath;
            this.Query = query;
        }

        public Uri2(string scheme, string host, int port, string? absolutePath, string? queryString)
        {
            this.Scheme = scheme == "http" ? "http" : scheme == "https" ? "https" : Helpers.WeakInternSafe(scheme);
            this.Host = Helpers.WeakInternSafe(host);
            this.Port = port;
            this.AbsolutePath = absolutePath == "/" ? "/" : Helpers.WeakInternSafe(absolutePath);
            this.Query = Helpers.WeakInternSafe(queryString);
            this.Uri = Helpers.WeakInternSafe((scheme + "://" + host + (port == 80 || port == 443 ? null : (":" + port)) + "/" + absolutePath?.TrimStart('\\', '/'))) + (string.IsNullOrEmpty(queryString) ? null : ("?" + queryString.TrimStart('?')));
        }

        public Uri2 WithAbsolutePath(string newPath)
        {
            return new Uri2(Scheme, Host, Port, newPath, Query);
        }

        public override string ToString() => Uri;

        static readonly ConditionalWeakTable<string, Uri2> uriCache = new();

        const char Comma = ',';
        const string DefaultHostName = "Default";

        public static Uri2? GetUrlFromHttpRequest(HttpRequest Request)
        {

            string? scheme = Request?.Scheme;
            if (string.IsNullOrEmpty(scheme)) return null;

            using var str = ZString.CreateStringBuilder(true);

            ReadOnlySpan<char> path;
            if (!Request!.Path.HasValue)
            {
                path = "/";
            }
            else
            {
                path = Request!.Path.Value;

                // Leading runs of slashes shrink to one, so "///a" becomes "/a".
                for (; path.Length > 1 && path[0] == '/' && path[1] == '/'; path = path.Slice(1)) ;

                var path2 = path;
                var si = path2.Length;
                // The path is rewritten when it does not start with '/', contains "//" further in,
                // or has a backslash. Backslashes become '/', and runs of separators collapse to
                // one, so "/a\\b//c" becomes "/a/b/c" and a trailing separator stays single.
                if ((path2.Length == 0 || path2[0] != '/') || path2.IndexOf("//") > 0 || path2.IndexOf('\\') > 0)
                {
                    str.Append('/');
                    bool go = true;
                    for (int i = 0; i < si; i++)
                    {
                        char c = path2[i];
                        if (c == '\\' || c == '/')
                        {
                            if (!go)
                            {
                                str.Append('/');
                                go = true;
                            }
                            continue;
                        }
                        str.Append(c);
                        go = false;
                    }
                    path = str.ToString();
                }

            }

            // The builder is reused for the full URL once the path has been turned into its own
            // string.
            str.Clear();
            str.Append(scheme);
            str.Append("://");

            ReadOnlySpan<char> h = DefaultHostName;
            int port = (scheme == "https") ? 443 : 80;
            if (Request.Host.HasValue)
            {
                var hostValue = Request!.Host.Value!.AsSpan();

                // A host with no ':' or ',' is used as is. Otherwise the host name before the
                // first comma is used, with the request's port, or the scheme default if none is
                // given. For example, "example:8443" gives host "example" and port 8443.
                if (hostValue.IndexOf(':') == -1 && hostValue.IndexOf(Comma) == -1)
                {
                    h = hostValue;
                }
                else
                {
                    h = Request.Host.Host.AsSpan().LeftOf(Comma);
                    port = Request.Host.Port ?? port;
                }
            }

            str.Append(h);
            switch (port)
            {
                case 80: break;
                case 443: break;
                default:
                    str.Append(':'); str.Append(port);
                    break;
            }
            str.Append(path);

            string queryString = "";

            if (Request!.QueryString.HasValue)
            {
                // QueryString.Value already begins with '?', so it is appended directly.
                str.Append(queryString = Request!.QueryString.Value!);
            }


            string requestUrlStr = Helpers.WeakInternSafe(str!.ToString())!;

            // A cache hit returns the existing instance, so equal URLs share one object while the
            // interned string stays alive.
            if (uriCache.TryGetValue(requestUrlStr, out Uri2? requestUrl)) return requestUrl;

            var requestUrl2 = new Uri2(requestUrlStr,
                scheme == "http" ? "http" : scheme == "https" ? "https" : Helpers.WeakInternSafe(scheme)!,
                Helpers.WeakInternSafe(h)!,
                port,
                path.IsEqual("/") ? "/" : Helpers.WeakInternSafe(path.ToString())!,
                Helpers.WeakInternSafe(queryString)!);

            uriCache.AddOrUpdate(requestUrlStr, requestUrl2);

            return requestUrl2;
        }
    }
}
