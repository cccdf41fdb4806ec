/*
 * Branches the middleware pipeline on the request path. MapOptions normalizes the configured
 * prefix and, when it holds {name} placeholders, compiles it to an anchored regex. InvokeAsync
 * rebuilds a path string from the request's segments and tests it against the prefix or the regex.
 * On a match it moves the matched part into PathBase, leaves the rest in Path and runs the Branch
 * application; a request that does not match continues down the chain unchanged.
 */
using Microsoft.AspNetCore.Routing;
using Welbelio.Glow.SDK.Firefly;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.AspAdapter.MiddlewareAdapters;

internal class AspMapMiddlewareAdapter : IMiddleware {

    public class MapOptions {
        public string PathMatch {
            get => this._PathMatch;
            set {
                // Example: api\v1\ becomes /api/v1/ with PathMatchEndsWithSlash set, while an
                // empty string becomes /; the trailing slash is kept only when the result is
                // longer than /.
                var endsWithSlash = (value?.EndsWith("/") ?? false) || (value?.EndsWith("\\") ?? false);
                var pathMatch
                    = "/" + string.Join('/',
                        value?.Replace('\\', '/')?.Split('/', StringSplitOptions.RemoveEmptyEntries)
                    );
                
                if(pathMatch.Length > 1 & endsWithSlash)
                    pathMatch += "/";

                this._PathMatch = pathMatch;
                this.PathMatchEndsWithSlash = endsWithSlash;

                // Only a value containing both braces is treated as a pattern; anything else uses
                // the plain prefix test.
                if(pathMatch.Contains('{') && pathMatch.Contains('}')) {
                    this.PathMatchRegEx = CompilePattern(pathMatch);
                }
                else {
                    this.PathMatchRegEx = null;
                }
            }
        }
        public bool PathMatchEndsWithSlash { get; private set; }
        public Regex? PathMatchRegEx { get; private set; }
        public IGlowApplication Branch { get; set; } = default!;

        internal string _PathMatch = String.Empty;

        private static Regex CompilePattern(string pattern) {
            var regexPattern = Regex.Escape(pattern)
                .Replace("\\{", "{")
                .Replace("\\}", "}");

            // Each {name} becomes a named group matching one segment, and the anchors require the
            // whole path to match, e.g. /users/{id} matches /users/42 with id 42 but not
            // /users/42/posts.
            regexPattern = Regex.Replace(regexPattern, @"\{(\w+)\}", 
                m => $"(?<{m.Groups[1].Value}>[^/]+)");

            regexPattern = "^" + regexPattern + "$";
            return new Regex(regexPattern, RegexOptions.Compiled);
        }
    }

    private readonly MapOptions _options;

    public AspMapMiddlewareAdapter(MapOptions options) {
        if(options == null) {
            throw new ArgumentNullException(nameof(options));
        }

        if(options.Branch == null) {
            throw new ArgumentException("Branch not set on options.", nameof(options));
        }

        this._options = options;
    }

    /// <summary>
    /// Example: [users, posts, 123] gives /users/posts/123. Blank segments add no text but may add
    /// a slash: ["", a] gives /a, [a, "", b] gives /a/b, and [a, ""] gives /a/.
    /// </summary>
    private static string buildPathFromSegments(Microsoft.Extensions.Primitives.StringValues pathSegments) {
        if(pathSegments.Count == 0)
            return "/";

        // Combine the strings using slashes: convert list of path segments to proper path string, eg: [users,posts,123]  => /users/posts/123 
        var sb = new StringBuilder(32);
        // Start with '/'
        var notNullOrWhiteSpaceFound = true; // initially true: skip payload prefix(s) at the start that could be empty
        foreach(var s in pathSegments) {
            if(notNullOrWhiteSpaceFound)
                sb.Append('/');

            notNullOrWhiteSpaceFound = false;

            if(string.IsNullOrWhiteSpace(s))
                continue;
            sb.Append(s);
            notNullOrWhiteSpaceFound = true; // after first non-empty segment we must add slash before each next segment
        }

        return sb.ToString();
    }

    public async ValueTask InvokeAsync(IMiddlewareChain chain, IActionContext context, IReadOnlyList<IMiddlewareMetadata> metadata) {
        var pathMatch = this._options._PathMatch;

        // An empty PathMatch, the initial value before the setter runs, turns the branch off.
        if(context?.Request is null || string.IsNullOrEmpty(pathMatch)) {
            await chain.InvokeNextAsync();
            return;
        }
        
        //validate path string for incoming request
        var pathSegments = context.Request.Path;
        var pathBase = context.Request.PathBase;

        var path = buildPathFromSegments(pathSegments);

        int matchLength = 0;

        if(this._options.PathMatchRegEx != null) {
            var match = this._options.PathMatchRegEx.Match(path);
            if(!match.Success) {
                await chain.InvokeNextAsync();
                return;
            }

            // Because the regex is anchored at both ends, a match covers the whole path and Path
            // ends up empty.
            matchLength = match.Length;

            var routeVals = context.GetHttpContext().Request.RouteValues = new ();

            // Every group is copied, including group 0, whose name is "0" and whose value is the
            // whole match.
            foreach(Group m in match.Groups) {
                routeVals.Add(m.Name, m.Value);
            }
        }
        else {
            // Prefix test on whole segments, so "/api" does not match "/apix".
            if(!path.StartsWith(this._options.PathMatch, StringComparison.OrdinalIgnoreCase)
                || (path.Length > pathMatch.Length && !pathMatch.EndsWith("/") && path[pathMatch.Length] != '/')) {
                await chain.InvokeNextAsync();
                return;
            }

            matchLength = pathMatch.Length;
        }

        // Example: PathMatch /api and path /api/users give matchLength 4, so /api is appended to
        // the existing base and Path becomes the segments of /users; Split keeps empty pieces,
        // such as the leading one.
        context.Request.PathBase = (buildPathFromSegments(pathBase) + path.Substring(0, matchLength)).Split('/', StringSplitOptions.None);
        if(!(matchLength < path.Length))
            context.Request.Path  = Microsoft.Extensions.Primitives.StringValues.Empty;
        else
            context.Request.Path = path.Substring(matchLength).Split('/', StringSplitOptions.None);

        await chain.InvokeGlowApplicationAsync(this._options.Branch);
    }
}
