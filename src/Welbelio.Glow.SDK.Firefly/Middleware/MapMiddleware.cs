/*
 * Sends a request to a separate Glow application when its path matches a configured prefix or
 * pattern. InvokeAsync rebuilds the request path from its segments and tests it against
 * MapOptions: the compiled pattern when one exists, otherwise a case-insensitive prefix. With no
 * match it calls the next middleware. With a match it can move the matched part from Path into
 * PathBase, runs Branch through the chain, and restores both values afterwards.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Pipelines;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Threading.Tasks;
using MessagePack;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using System.Text.RegularExpressions;
using System.Text;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.Middleware;
using Welbelio.Glow.SDK.Photons;
namespace Welbelio.Glow.SDK.Firefly.Middleware {
  internal class MapMiddleware : IMiddleware {
    public MapMiddleware(MapOptions options){
      {
        if(((options)==(null))){
          throw (new ArgumentNullException(("options")));
        }
      };
      {
        if(((options.Branch)==(null))){
          throw (new ArgumentException(("Branch not set on options."),("options")));
        }
      };
      (this._options)=(options);
    }

    readonly MapOptions _options;
    /// <summary>
    /// Joins segments into a path that starts with a slash, skips blank segments and never adds two
    /// slashes in a row. ["", "api", "v1"] and ["api", "v1"] both give "/api/v1", ["api", ""] gives
    /// "/api/", and no segments gives "/".
    /// </summary>
    static string buildPathFromSegments(StringValues pathSegments){
      {
        if(((pathSegments.Count)==((0)))){
          return ("/");
        }
      };
      System.Text.StringBuilder builder=(new StringBuilder(32));
      bool prevIsEmpty=((true));
      foreach (System.String segment in pathSegments){
        {
          if(((prevIsEmpty))){
            builder.Append('/');
            (prevIsEmpty)=((false));
          }
        };
        if(!(string.IsNullOrWhiteSpace(segment))){
          builder.Append(segment);
          (prevIsEmpty)=((true));
        }
      }
      return ((builder).ToString());
    }
    public async ValueTask InvokeAsync(IMiddlewareChain chain,IActionContext context,IReadOnlyList<IMiddlewareMetadata> metadata){
      string pathMatch=((this._options)._PathMatch);
      {
        // Without a request, or with PathMatch still at its empty default, there is nothing to
        // match, so the request passes on.
        if((((context!=null?context.Request:default!))==(null))||(string.IsNullOrEmpty((pathMatch)))){
          await ((chain).InvokeNextAsync());
          return;
        }
      };
      StringValues originalPath=((context.Request).Path);
      StringValues originalPathBase=((context.Request).PathBase);
      string requestPath=((buildPathFromSegments((originalPath))));
      int matchLength=((0));
      // The compiled pattern is anchored at both ends, so a successful match covers the whole
      // rebuilt path.
      if(!((((this._options)).PathMatchRegEx)==(null))){
        Match match=(((this._options.PathMatchRegEx)).Match((requestPath)));
        {
          if((!((match).Success))){
            await ((chain).InvokeNextAsync());
            return;
          }
        };
        (matchLength)=(((match).Length));
      }else {
        {
          // Prefix matching ignores case, while the compiled pattern does not. The prefix must end
          // on a segment boundary, so "/api" does not match "/apix".
          if((!((requestPath).StartsWith((this._options.PathMatch),StringComparison.OrdinalIgnoreCase)))||(((requestPath.Length)>(pathMatch.Length))&&(!(pathMatch.EndsWith(("/"))))&&((requestPath[pathMatch.Length])!=('/')))){
            // A PathMatch ending in '/', such as "/api/", fails StartsWith against "/api", so that
            // request is not mapped.
            await ((chain).InvokeNextAsync());
            return;
          }
        };
        (matchLength)=(((pathMatch).Length));
      }
      {
        // Example: empty PathBase, path "/api/v1/users" and PathMatch "/api". PathBase becomes "/"
        // + "/api" split on '/', giving ["", "", "api"], and Path becomes ["", "v1", "users"];
        // buildPathFromSegments rebuilds these as "/api" and "/v1/users". A match covering the
        // whole path leaves Path empty, which rebuilds as "/".
        if((((this._options.PreserveMatchedPathSegment))==(false))){
          ((context.Request).PathBase)=((buildPathFromSegments((originalPathBase))+(requestPath.Substring((0),(matchLength))))?.Split(('/'),StringSplitOptions.None));
          ((context.Request).Path)=((matchLength)<(requestPath.Length)?(StringValues)requestPath.Substring((matchLength)).Split(('/'),StringSplitOptions.None):StringValues.Empty);
        }
      };
      // On a match, Branch runs in place of the rest of this chain, because InvokeNextAsync is not
      // called. The finally block restores Path and PathBase even if the branch throws.
      try{
        await ((chain).InvokeGlowApplicationAsync(((this._options.Branch))));
      }finally{
        {
          if((((this._options.PreserveMatchedPathSegment))==(false))){
            ((context.Request).PathBase)=((originalPathBase));
            ((context.Request).Path)=((originalPath));
          }
        }
      }
    }
  }
}
