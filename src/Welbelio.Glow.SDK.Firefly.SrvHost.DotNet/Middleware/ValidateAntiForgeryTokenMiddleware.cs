/*
 * Checks request verification tokens for actions that carry ValidateAntiForgeryToken metadata. The
 * form token must be present and must equal the token taken from the cookie or the header;
 * otherwise an AntiForgeryTokenValidationException is thrown with a specific error code. Requests
 * with no request object, or whose method is not among the attribute's Methods flags, pass through
 * unchecked.
 */
namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Middleware;

internal sealed class ValidateAntiForgeryTokenMiddleware : IMiddleware
{
  public ValueTask InvokeAsync(IMiddlewareChain chain, IActionContext context, IReadOnlyList<IMiddlewareMetadata> metadata)
  {
    var request = context.Request;

    if (request == null)
      return chain.InvokeNextAsync();

    var attr = metadata?.OfType<ValidateAntiForgeryTokenAttribute>()?.FirstOrDefault();

    // When the attribute is absent, this is reported as an internal error rather than passed
    // through.
    if (attr == null)
      throw new AntiForgeryTokenValidationException(AntiForgeryTokenValidationException.Errors.InternalError, "Could not find [ValidateAntiForgeryToken] metadata");

    if (!attr.Methods.HasFlag(context.Request.Method))
      return chain.InvokeNextAsync();

    var cookie = !attr.FromCookie ? null : request.Cookies["__RequestVerificationToken"]?.Value?.Trim();
    var header = !attr.FromHeader ? null : request.Headers["__RequestVerificationToken"].ToString()?.Trim();
    var form = request.Form["__RequestVerificationToken"].ToString()?.Trim();
    // The cookie value takes precedence. The header is used only when the cookie source is
    // disabled or yields null. The form token is read whatever the attribute's flags are.
    var token = cookie ?? header;

    if (string.IsNullOrEmpty(form))
      throw new AntiForgeryTokenValidationException(AntiForgeryTokenValidationException.Errors.NoFormTokenFound, "Request Verification Token not found in form data");

    if (string.IsNullOrEmpty(token))
      throw new AntiForgeryTokenValidationException(AntiForgeryTokenValidationException.Errors.NoCookieHeaderTokenFound, "Request Verification Token not found in cookies or headers");

    if (form != token)
      throw new AntiForgeryTokenValidationException(AntiForgeryTokenValidationException.Errors.TokenMismatch, "Request Verification Token mismatch (Please go back and refresh the page)");

    return chain.InvokeNextAsync();
  }
}
