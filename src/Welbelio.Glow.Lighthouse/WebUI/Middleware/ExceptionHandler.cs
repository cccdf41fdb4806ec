using System.Net;

namespace Welbelio.Glow.Lighthouse.WebUI.Middleware
{
    /// <summary>
    /// First in the web UI pipeline: an exception thrown further down is reported and answered
    /// with 500 (when the response has not started yet).
    /// </summary>
    public sealed class ExceptionHandler
    {
        private readonly RequestDelegate next;

        public ExceptionHandler(RequestDelegate next)
        {
            this.next = next;
        }

        public async Task InvokeAsync(HttpContext context)
        {
            try
            {
                await next(context);
            }
            catch (OperationCanceledException) when (context.RequestAborted.IsCancellationRequested)
            {
                // the client went away
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception in web UI request " + context.Request.Method + " " + context.Request.Path);
                if (!context.Response.HasStarted)
                {
                    context.Response.Clear();
                    context.Response.StatusCode = (int)HttpStatusCode.InternalServerError;
                    await context.Response.WriteAsync("Internal server error");
                }
            }
        }
    }
}
