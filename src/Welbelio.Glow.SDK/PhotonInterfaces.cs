using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK;

/// <summary>
/// Header map of a photon or a form file; keys compare case-insensitively.
/// </summary>
public interface IHeaderDictionary : IDictionary<string, StringValues>
{
}

/// <summary>
/// Query-string parameters of an action request.
/// </summary>
public interface IRequestQuery : IDictionary<string, StringValues>
{
}

/// <summary>
/// Form fields of an action request.
/// </summary>
public interface IFormDictionary : IDictionary<string, StringValues>
{
}

/// <summary>
/// Cookies of an action request or response, by name.
/// </summary>
public interface ICookieDictionary : IDictionary<string, ICookie>
{
}

/// <summary>
/// Uploaded files of an action request, by form field name.
/// </summary>
public interface IFormFilesDictionary : IDictionary<string, IFormFile>
{
}

public interface ICookie
{
    string? Domain { get; set; }
    string? Path { get; set; }
    DateTimeOffset? Expires { get; set; }
    bool HttpOnly { get; set; }
    bool Secure { get; set; }
    string? SameSite { get; set; }
    TimeSpan? MaxAge { get; set; }
    bool IsEssential { get; set; }
    string? Value { get; set; }
}

public interface IFormFile
{
    string? ContentType { get; }
    string? ContentDisposition { get; }
    IHeaderDictionary Headers { get; }
    long Length { get; }
    string? Name { get; }
    string? FileName { get; }
    Task CopyToAsync(Stream target, CancellationToken cancellationToken = default);
    Task<Stream> GetReaderAsync();
}

/// <summary>
/// Addresses of the calling client's connection.
/// </summary>
public interface IClientConnectionInfo
{
    string? LocalIpAddress { get; }
    ushort LocalPort { get; }
    string? RemoteIpAddress { get; }
    ushort RemotePort { get; }
    string? ClientId { get; }
}

public interface IRestClientConnectionInfo : IClientConnectionInfo
{
}

public interface IgRPCClientConnectionInfo : IClientConnectionInfo
{
}

public interface ISignalRClientConnectionInfo : IClientConnectionInfo
{
}

/// <summary>
/// A message of one ray (request chain): its ids as text, its headers and the services of the
/// action it belongs to.
/// </summary>
public interface IPhoton
{
    string RayId { get; }
    string PhotonId { get; }
    IHeaderDictionary Headers { get; }
    IServiceProvider GetServices();
    bool RemoveHeader(string key);
}

public interface IPhotonRequest : IPhoton
{
}

public interface IPhotonResponse : IPhoton
{
    HttpStatusCode StatusCode { get; set; }
}

/// <summary>
/// A web-style (REST) call to an action.
/// </summary>
public interface IPhotonActionRequest : IPhotonRequest
{
    ClientConnectionTypes ConnectionType { get; }
    IClientConnectionInfo ConnectionInfo { get; }
    Methods Method { get; set; }
    string FullUrl { get; set; }
    Uri Url { get; set; }
    string Protocol { get; set; }
    long? ContentLength { get; set; }
    string ContentType { get; set; }
    StringValues PathBase { get; set; }
    StringValues Params { get; set; }
    StringValues Path { get; set; }
    string Host { get; set; }
    string Scheme { get; }
    IRequestQuery Query { get; }
    ICookieDictionary Cookies { get; }
    IFormDictionary Form { get; }
    IFormFilesDictionary Files { get; }
    bool IsOnlyBodyZeroPayload { get; }
    Task<Stream> GetBodyStreamAsync();
    Task<Stream> GetBodyStreamAsync(CancellationToken cancellationToken);
    void SetBodyStream(Stream stream);
    Task<byte[]> ReadBodyAsync(long maxLength = 30 * 1024 * 1024, CancellationToken cancellationToken = default);
    Task<string> ReadBodyAsUTF8Async(long maxLength = 30 * 1024 * 1024, CancellationToken cancellationToken = default);
}

/// <summary>
/// The answer to a web-style call: status, content type, cookies and a body held either as bytes
/// or as a stream.
/// </summary>
public interface IPhotonActionResponse : IPhotonResponse
{
    string ContentType { get; set; }
    string RedirectUri { get; set; }
    ICookieDictionary Cookies { get; }
    byte[] Body { get; set; }
    Stream BodyStream { get; set; }
    IPhotonSocket Socket { get; }
    void SetBody(byte[] payload);
    void SetBody(string bodyText);
    void SetBody(Stream stream);
}

/// <summary>
/// The connection of an action request, for upgrading it (for example to a WebSocket).
/// </summary>
public interface IPhotonSocket
{
    /// <summary>
    /// The upgraded two-way stream of the connection; null when it cannot be upgraded.
    /// </summary>
    Task<Stream?> UpgradeSocket();
}

/// <summary>
/// A service-to-service (interop) call.
/// </summary>
public interface IPhotonInteropRequest : IPhotonRequest
{
}

public interface IPhotonInteropResponse : IPhotonResponse
{
    Type MsgType { get; set; }
    byte[] Payload { get; set; }
    object PayloadStreamId { get; set; }
    IPhotonInteropResponse WithHeader(string key, StringValues values);
    IPhotonInteropResponse WithHeaders(IDictionary<string, StringValues> headers);
}
