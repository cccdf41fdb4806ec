using System.Collections.Generic;
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// An action result that carries extra response headers; the host copies them onto the response.
/// </summary>
public interface IHasHeaders
{
    IDictionary<string, StringValues> Headers { get; }
}

/// <summary>
/// An action result that carries its own content type; the host sets it on the response.
/// </summary>
public interface IHasContentType
{
    string ContentType { get; set; }
}

/// <summary>
/// Marks an attribute whose instances are handed to middleware as metadata of the module or action
/// they are applied to.
/// </summary>
public interface IMiddlewareMetadata
{
}
