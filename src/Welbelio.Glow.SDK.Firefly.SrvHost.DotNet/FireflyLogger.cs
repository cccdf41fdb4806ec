// The host's logger: sends each entry to the entity logging service (Lighthouse) under the
// current request's logging context (ray, photon, module, action, app user), and keeps that
// context for the async flow of a request or operation.
using System;
using System.Threading;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.SmallTypes;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

/// <summary>
/// One logger per category. Entries from the console capture (isConsoleCapture) are only sent to
/// the logging service; entries of other loggers are also written to the real console (not the
/// capture, so they are not sent twice). Entries of the capture are marked console logs (their event
/// id is the console colour), entries outside a request orphans (no ray of a request).
/// </summary>
internal sealed class FireflyLogger : ILogger
{
    private static readonly AsyncLocal<FireflyLoggerContext?> currentContext = new();

    private readonly string category;
    private readonly bool isConsoleCapture;

    public FireflyLogger(string category, bool isConsoleCapture)
    {
        this.category = category;
        this.isConsoleCapture = isConsoleCapture;
    }

    /// <summary>
    /// The logging context of the current async flow, or null outside a request or operation.
    /// </summary>
    public static FireflyLoggerContext? GetCurrentContext() => currentContext.Value;

    /// <summary>
    /// Makes ctx the current context of this async flow; disposing the result restores the one
    /// that was current before.
    /// </summary>
    public static IDisposable SetFireflyLoggerContext(FireflyLoggerContext? ctx)
    {
        var previous = currentContext.Value;
        currentContext.Value = ctx;
        return new ContextScope(previous);
    }

    public IDisposable? BeginScope<TState>(TState state) where TState : notnull
        => state is FireflyLoggerContext ctx ? SetFireflyLoggerContext(ctx) : null;

    public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;

    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
    {
        if (!IsEnabled(logLevel))
            return;

        var message = formatter(state, exception);

        if (!isConsoleCapture)
        {
            var console = Program.StdOutCaptureTextWriter?._out ?? Console.Out;
            console.WriteLine($"{logLevel}: {category}: {message}{(exception is null ? null : Environment.NewLine + exception)}");
        }

        var els = Registry.EntityLoggingService;
        if (els is null)
            return;

        var ctx = currentContext.Value;
        els.SubmitLog(logLevel, Program.QuantumSpaceId, Program.ServiceName, ctx?._PhotonId ?? PhotonId.Generate(), category, message,
            exception: exception, eventId: new() { Id = eventId.Id, Name = eventId.Name },
            moduleName: ctx?.ModuleName, actionName: ctx?.ActionName,
            app_userid: ctx?.AppUserId, app_username: ctx?.AppUserName, app_useremail: ctx?.AppUserEmail,
            isConsoleLog: isConsoleCapture, isOrphan: ctx is null);
    }

    private sealed class ContextScope(FireflyLoggerContext? previous) : IDisposable
    {
        public void Dispose() => currentContext.Value = previous;
    }
}

/// <summary>
/// Gives every ILogger the host creates (ILogger&lt;T&gt;, ILoggerFactory) a FireflyLogger.
/// </summary>
internal sealed class FireflyLoggerProvider : ILoggerProvider
{
    public ILogger CreateLogger(string categoryName) => new FireflyLogger(categoryName, false);

    public void Dispose() { }
}

internal static class FireflyLoggerExtensions
{
    /// <summary>
    /// Logs message at level with the exception attached.
    /// </summary>
    public static void Log2(this ILogger logger, LogLevel level, Exception exception, string message)
        => logger.Log(level, exception, message);
}
