namespace Welbelio.Glow.Lighthouse.WebUI.Middleware
{
    /// <summary>
    /// Answers ACME http-01 challenges (GET /.well-known/acme-challenge/{token}) from
    /// Registry.LetsEncrypt_challenges, keyed by (lower-case host, token), while the entry has not
    /// expired. Every other request goes on.
    /// </summary>
    public sealed class AcmeChallengeAnswerer
    {
        public const string PathPrefix = "/.well-known/acme-challenge/";

        private readonly RequestDelegate next;

        public AcmeChallengeAnswerer(RequestDelegate next)
        {
            this.next = next;
        }

        public async Task InvokeAsync(HttpContext context)
        {
            var path = context.Request.Path.Value;
            if (path != null && path.StartsWith(PathPrefix, StringComparison.Ordinal))
            {
                var token = path.Substring(PathPrefix.Length);
                var domain = context.Request.Host.Host?.ToLowerInvariant() ?? string.Empty;
                if (Registry.LetsEncrypt_challenges.TryGetValue((domain, token), out var challenge) && challenge.Item2 > DateTime.UtcNow)
                {
                    context.Response.StatusCode = StatusCodes.Status200OK;
                    context.Response.ContentType = "text/plain";
                    await context.Response.WriteAsync(challenge.Item1);
                }
                else
                    context.Response.StatusCode = StatusCodes.Status404NotFound;
                return;
            }
            await next(context);
        }
    }
}
