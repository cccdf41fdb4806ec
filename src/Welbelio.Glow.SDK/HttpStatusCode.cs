namespace Welbelio.Glow.SDK;

/// <summary>
/// HTTP status code carried by photon responses and PhotonException. The numbers are the HTTP
/// ones (the same as System.Net.HttpStatusCode), so a cast between the two keeps the code; any
/// other code can still be held by casting its number. Serialized as Int32.
/// </summary>
public enum HttpStatusCode
{
    OK = 200,
    Accepted = 202,
    NoContent = 204,
    MovedPermanently = 301,
    SeeOther = 303,
    TemporaryRedirect = 307,
    BadRequest = 400,
    Unauthorized = 401,
    Forbidden = 403,
    NotFound = 404,
    MethodNotAllowed = 405,
    NotAcceptable = 406,
    RequestTimeout = 408,
    ExpectationFailed = 417,
    TooManyRequests = 429,
    InternalServerError = 500,
    NotImplemented = 501,
    BadGateway = 502,
    ServiceUnavailable = 503,
}
