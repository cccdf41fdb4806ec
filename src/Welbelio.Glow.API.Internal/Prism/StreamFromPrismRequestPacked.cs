/*
 * MessagePack-serializable pairing of a request URI with its headers, each header name mapping to
 * a StringValues that can hold several values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Microsoft.Extensions.Primitives;


// ReSharper disable once CheckNamespace
namespace Welbelio.Glow.API.Internal.Prism;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public class StreamFromPrismRequestPacked
{
    [Key("Headers")]
    public Dictionary<string, StringValues> Headers { get; set; }
    [Key("Uri")]
    public Uri Uri { get; set; }
}
