namespace Welbelio.Glow.SDK;

/// <summary>
/// Status a redirect is sent with: Permanent is 301, Temporary is 307 and SeeOther is 303.
/// </summary>
public enum HttpRedirectType
{
    Temporary,
    Permanent,
    SeeOther,
}
