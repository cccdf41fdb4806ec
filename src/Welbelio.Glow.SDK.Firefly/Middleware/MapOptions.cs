/*
 * Configures MapMiddleware: the path to match, the application to branch to, and whether the
 * matched part stays in Path. Setting PathMatch normalizes the value. If the result contains both
 * '{' and '}', it is compiled into PathMatchRegEx; otherwise the regex is cleared and prefix
 * matching applies.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipelines;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using MessagePack;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Text.RegularExpressions;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Photons;
namespace Welbelio.Glow.SDK.Firefly.Middleware {
  public class MapOptions {
    internal string _PathMatch=((string.Empty));
    public string PathMatch{get{
      return (this._PathMatch);
    }set{
      bool endsWithSlashes=((((((value)?.EndsWith(("/"))))==(true))||(((((value)?.EndsWith(("\\"))))??(false)))));
      // Backslashes count as separators. "api\v1/" is rewritten, split with empty entries dropped,
      // and joined after a leading slash; one trailing slash is added back, giving "/api/v1/". An
      // empty value becomes "/". A null value reaches string.Join as a null array, which throws.
      System.String val=(("/")+(string.Join(("/"),(((((((value)?.Replace(('\\'),('/'))))?.Split(['/'],System.StringSplitOptions.RemoveEmptyEntries))))??(((null))!)))));
      {
        if((((val.Length)>((1)))&(endsWithSlashes))){
          (val)+=("/");
        }
      };
      (this._PathMatch)=(val);
      PathMatchEndsWithSlash=((endsWithSlashes));
      {
        if((((val.Contains<char>(('{'))))&(val.Contains<char>(('}'))))){
          (this.PathMatchRegEx)=(CompilePattern(val));
        }else {
          (this.PathMatchRegEx)=(null!);
        }
      };
    }}
    public bool PathMatchEndsWithSlash{get;private set;}=(false);
    public Regex? PathMatchRegEx{get;private set;}=(null!);
    public IGlowApplication Branch{get;set;}
    public bool PreserveMatchedPathSegment{get;set;}=(false);
    /// <summary>
    /// Escapes the text, turns each {name} into a named group matching one segment,
    /// (?&lt;name&gt;[^/]+), and anchors both ends: "/users/{id}" becomes
    /// ^/users/(?&lt;id&gt;[^/]+)$.
    /// </summary>
    private static Regex CompilePattern(string pattern){
      System.String regexPattern=((Regex.Replace((Regex.Escape((pattern)).Replace(("\\{"),("{")).Replace(("\\}"),("}"))),("\\{(\\w+)\\}"),delegate (Match m) {
        return ((("(?<")+(m.Groups[1].Value))+(">[^/]+)"));
      }
      )));
      (regexPattern)=((("^")+(regexPattern))+("$"));
      return new Regex(regexPattern,RegexOptions.Compiled);
    }
  }
}
