/*
 * Provides return-value wrappers that pair content with HTTP response metadata. StreamWithMetadata
 * carries a stream with content type, length and headers set through fluent setters.
 * StringWithContentType and its XML, HTML, JavaScript and JSON subclasses carry text with a fixed
 * content type, and conversion operators let strings, streams and tuples stand in for the
 * wrappers. ValidateAntiForgeryTokenAttribute is middleware metadata for anti-forgery checks, and
 * AntiForgeryTokenValidationException reports their failures as 400 Bad Request.
 */
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Pipelines;
using System.Linq.Expressions;
using System.Net;
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Security.Claims;
using System.Threading.RateLimiting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Photons;
namespace Welbelio.Glow.SDK.Firefly {
  public class StreamWithMetadata : IHasContentType, IHasHeaders
  {
    public string ContentType{get;set;}=("application/octet-stream");
    public System.Nullable<long> ContentLength{get;set;}
    /// <summary>
    /// The default Dictionary comparer is ordinal and case-sensitive, so "cache-control" and
    /// "Cache-Control" would be separate entries.
    /// </summary>
    public System.Collections.Generic.Dictionary<string,Microsoft.Extensions.Primitives.StringValues> Headers{get;}=(new System.Collections.Generic.Dictionary<string,Microsoft.Extensions.Primitives.StringValues>());
    /// <summary>
    /// Explicit interface member that returns the same dictionary, so writes through IHasHeaders
    /// and through Headers land in one place.
    /// </summary>
    System.Collections.Generic.IDictionary<string,Microsoft.Extensions.Primitives.StringValues> IHasHeaders.Headers=>(this.Headers);
    public virtual System.IO.Stream Stream{get;}
    public StreamWithMetadata(System.IO.Stream stream)
    :this(stream,null)
    {}
    public StreamWithMetadata(System.IO.Stream stream,string contentType)
    :this(stream,contentType,null)
    {}
    /// <summary>
    /// Every constructor, every conversion into this type and FromStream end up here. A null stream
    /// throws ArgumentNullException, and a non-blank fileName marks the content as an attachment
    /// through AsAttachment.
    /// </summary>
    public StreamWithMetadata(System.IO.Stream stream,string contentType,string fileName)
    {
      (this.Stream)=(((stream)) ?? throw (new System.ArgumentNullException(("stream"))));
      (this.ContentType)=(contentType);
      if(!(string.IsNullOrWhiteSpace(fileName)))
      {
        this.AsAttachment(fileName);
      }
    }
    /// <summary>
    /// Unwraps to the inner stream; a null wrapper gives null instead of throwing.
    /// </summary>
    public static explicit operator System.IO.Stream(Welbelio.Glow.SDK.Firefly.StreamWithMetadata stream)
    {
      if(((stream)==(null)))
      {
        return null;
      }
      return (stream.Stream);
    }
    public static explicit operator Welbelio.Glow.SDK.Firefly.StreamWithMetadata(System.IO.Stream stream)
    {
      return new StreamWithMetadata(stream,null);
    }
    public static explicit operator Welbelio.Glow.SDK.Firefly.StreamWithMetadata((System.IO.Stream,string)tuple)
    {
      return new StreamWithMetadata((tuple).Item1,(tuple).Item2);
    }
    public static explicit operator Welbelio.Glow.SDK.Firefly.StreamWithMetadata((System.IO.Stream,string,string)tuple)
    {
      return new StreamWithMetadata((tuple).Item1,(tuple).Item2,(tuple).Item3);
    }
    public static Welbelio.Glow.SDK.Firefly.StreamWithMetadata FromStream(System.IO.Stream stream)
    {
      return new StreamWithMetadata(stream,null);
    }
    public static Welbelio.Glow.SDK.Firefly.StreamWithMetadata FromStream(System.IO.Stream stream,string contentType)
    {
      return new StreamWithMetadata(stream,contentType);
    }
    /// <summary>
    /// Overwrites any existing Content-Disposition. The name is trimmed and quoted, so " report.pdf
    /// " gives attachment; filename="report.pdf", and a blank name gives just attachment.
    /// </summary>
    public Welbelio.Glow.SDK.Firefly.StreamWithMetadata AsAttachment(string fileName=null)
    {
      System.String value="attachment";
      if(!(string.IsNullOrWhiteSpace(fileName)))
      {
        (value)+=(("; filename=\"")+((fileName.Trim()))+("\""));
      }
      ((this.Headers)[("Content-Disposition")])=(value);
      return this;
    }
    public Welbelio.Glow.SDK.Firefly.StreamWithMetadata WithContentType(string contentType)
    {
      (this.ContentType)=(contentType);
      return this;
    }
    public Welbelio.Glow.SDK.Firefly.StreamWithMetadata WithContentLength(System.Nullable<long> length)
    {
      (this.ContentLength)=(length);
      return this;
    }
    /// <summary>
    /// Replaces any values already stored under key rather than appending to them.
    /// </summary>
    public Welbelio.Glow.SDK.Firefly.StreamWithMetadata WithHeader(string key,Microsoft.Extensions.Primitives.StringValues values)
    {
      (((((IHasHeaders)(this))).Headers)[key])=(values);
      return this;
    }
    /// <summary>
    /// A null dictionary is ignored; otherwise entries are copied one by one, each overwriting any
    /// header with the same key.
    /// </summary>
    public Welbelio.Glow.SDK.Firefly.StreamWithMetadata WithHeaders(System.Collections.Generic.IDictionary<string,Microsoft.Extensions.Primitives.StringValues> headers)
    {
      if(!(((headers)==(null))))
      {
        foreach (var header in headers)
        {
          (((((IHasHeaders)(this))).Headers)[(header).Key])=((header).Value);
        }
      }
      return this;
    }
    /// <summary>
    /// Only whole seconds are kept, because the long cast drops fractions. 90 minutes gives
    /// "public, max-age=5400", and null uses 365 days, giving "public, max-age=31536000".
    /// </summary>
    public Welbelio.Glow.SDK.Firefly.StreamWithMetadata WithCacheControl(System.Nullable<System.TimeSpan> maxAge)
    {
      (this.Headers[("Cache-Control")])=(("public, max-age=") + ((long)((maxAge ?? System.TimeSpan.FromDays(365)).TotalSeconds)));
      return this;
    }
  }
  /// <summary>
  /// Base class for text results. Each subclass fixes ContentType and adds an implicit conversion
  /// from string, so HtmlString page = "&lt;p&gt;hi&lt;/p&gt;"; compiles.
  /// </summary>
  public class StringWithContentType : IHasContentType
  {
    public string ContentType{get;set;}=("text/html; charset=utf-8");
    public string Content{get;set;}
    public StringWithContentType(string contentType)
    :this(null,contentType)
    {}
    public StringWithContentType(string content,string contentType)
    {
      (this.ContentType)=(contentType);
      (this.Content)=(content);
    }
    /// <summary>
    /// A null wrapper converts to null.
    /// </summary>
    public static explicit operator string(Welbelio.Glow.SDK.Firefly.StringWithContentType str)
    {
      return str?.Content;
    }
    /// <summary>
    /// The tuple order is (content, contentType): ("a,b", "text/csv") gives Content "a,b" with
    /// ContentType "text/csv".
    /// </summary>
    public static implicit operator Welbelio.Glow.SDK.Firefly.StringWithContentType((string,string)tuple)
    {
      return new StringWithContentType((tuple).Item1,(tuple).Item2);
    }
  }
  public sealed class XmlString : Welbelio.Glow.SDK.Firefly.StringWithContentType
  {
    public XmlString(string content)
    :base(content,"application/xml")
    {}
    public static implicit operator Welbelio.Glow.SDK.Firefly.XmlString(System.String str)
    {
      return new XmlString(str);
    }
    public static explicit operator string(Welbelio.Glow.SDK.Firefly.XmlString str)
    {
      return str?.Content;
    }
  }
  public sealed class HtmlString : Welbelio.Glow.SDK.Firefly.StringWithContentType
  {
    public HtmlString(string content)
    :base(content,"text/html; charset=utf-8")
    {}
    public static implicit operator Welbelio.Glow.SDK.Firefly.HtmlString(System.String str)
    {
      return new HtmlString(str);
    }
    public static explicit operator string(Welbelio.Glow.SDK.Firefly.HtmlString str)
    {
      return str?.Content;
    }
  }
  public sealed class JavascriptString : Welbelio.Glow.SDK.Firefly.StringWithContentType
  {
    public JavascriptString(string content)
    :base(content,"text/javascript; charset=utf-8")
    {}
    public static implicit operator Welbelio.Glow.SDK.Firefly.JavascriptString(System.String str)
    {
      return new JavascriptString(str);
    }
    public static explicit operator string(Welbelio.Glow.SDK.Firefly.JavascriptString str)
    {
      return str?.Content;
    }
  }
  public sealed class JsonString : Welbelio.Glow.SDK.Firefly.StringWithContentType
  {
    public JsonString(string content)
    :base(content,"application/json; charset=utf-8")
    {}
    public static implicit operator Welbelio.Glow.SDK.Firefly.JsonString(System.String str)
    {
      return new JsonString(str);
    }
    public static explicit operator string(Welbelio.Glow.SDK.Firefly.JsonString str)
    {
      return str?.Content;
    }
  }
  /// <summary>
  /// Can be placed on a class or a method, is not inherited by derived classes or overriding
  /// methods, and is read as IMiddlewareMetadata, the list type a middleware receives.
  /// </summary>
  [AttributeUsage((AttributeTargets.Class|AttributeTargets.Method),Inherited=(false))]
  public class ValidateAntiForgeryTokenAttribute : Attribute, IMiddlewareMetadata
  {
    /// <summary>
    /// FromHeader starts false and FromCookie starts true. Methods starts as POST, PUT, PATCH and
    /// DELETE combined with |, so GET is not in the default set.
    /// </summary>
    public bool FromHeader;
    public bool FromCookie=(true);
    public Methods Methods=(Methods.POST|Methods.PUT|Methods.PATCH|Methods.DELETE);
  }
  [SafeType]
  [System.Serializable]
  public sealed class AntiForgeryTokenValidationException : PhotonException<ModelValidationResults>
  {
    /// <summary>
    /// Reasons a check can fail; the chosen value is kept in the readonly Error field.
    /// </summary>
    public enum Errors
    {
      InternalError=(0),
      NoFormTokenFound=(1),
      NoCookieHeaderTokenFound=(2),
      TokenMismatch=(3)
    }
    public readonly Welbelio.Glow.SDK.Firefly.AntiForgeryTokenValidationException.Errors Error;
    /// <summary>
    /// Always reported with HttpStatusCode.BadRequest (400); only the message and the Error value
    /// vary.
    /// </summary>
    public AntiForgeryTokenValidationException(Welbelio.Glow.SDK.Firefly.AntiForgeryTokenValidationException.Errors error,string Message)
    :base(HttpStatusCode.BadRequest,Message)
    {
      (this.Error)=(error);
    }
  }
}
