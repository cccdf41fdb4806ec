/*
 * Extension methods on ILogger that open a logging scope whose state is a FireflyLoggerContext.
 * The context is either freshly created or built from a given RayId, and some overloads hand the
 * context, its ray id or its photon id back through an out parameter. Every overload passes
 * through _CreateRayScope, and disposing the returned object ends the scope. Short aliases for the
 * error, information and debug log calls follow.
 */
using System;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;

namespace Microsoft.Extensions.Logging;

public static class FireflyLoggingExtensions
{
    public static IDisposable CreateRayScope(this ILogger logger)
    {
        FireflyLoggerContext context = FireflyLoggerContext.Create();

        return _CreateRayScope(logger, context);
    }

    public static IDisposable CreateRayScope(this ILogger logger, RayId rayId)
    {
        FireflyLoggerContext context = FireflyLoggerContext.Create(rayId);

        return _CreateRayScope(logger, context);
    }

    public static IDisposable CreateRayScope(this ILogger logger, RayId? rayId)
    {
        // A null ray id opens no scope at all, and the caller gets a shared do-nothing disposable
        // so a using block still works.
        if (rayId is null)
            return NoopDisposable.Instance;

        FireflyLoggerContext context = FireflyLoggerContext.Create(rayId.Value);

        return _CreateRayScope(logger, context);
    }

    public static IDisposable CreateRayScope(this ILogger logger, out FireflyLoggerContext context)
    {
        context = FireflyLoggerContext.Create();

        return _CreateRayScope(logger, context);
    }

    public static IDisposable CreateRayScope(this ILogger logger, out RayId rayId)
    {
        FireflyLoggerContext context = FireflyLoggerContext.Create();
        // The ray id is read from the new context's photon id, so the returned value is the one
        // carried by the scope.
        rayId = context._PhotonId.RayId;

        return _CreateRayScope(logger, context);
    }

    public static IDisposable CreateRayScope(this ILogger logger, out PhotonId photonId)
    {
        FireflyLoggerContext context = FireflyLoggerContext.Create();
        photonId = context._PhotonId;

        return _CreateRayScope(logger, context);
    }

    public static IDisposable CreateRayScope(this ILogger logger, FireflyLoggerContext context)
    {
        // A null context throws here, before BeginScope is ever called.
        return _CreateRayScope(logger, context ?? throw new NullReferenceException(nameof(context)));
    }

    private static IDisposable _CreateRayScope(ILogger logger, FireflyLoggerContext context)
    {
        // The context object itself becomes the scope state seen by logger providers for entries
        // written inside the scope.
        return logger.BeginScope(context);
    }

    /// <summary>
    /// Short forms of LogError, LogInformation and LogDebug, with the same message template and
    /// arguments.
    /// </summary>
    public static void Error(this ILogger logger, Exception? exception, string? message, params object?[] args)
        => logger.LogError(exception, message, args);

    public static void Information(this ILogger logger, string? message, params object?[] args)
        => logger.LogInformation(message, args);

    public static void Debug(this ILogger logger, string? message, params object?[] args)
        => logger.LogDebug(message, args);

    /// <summary>
    /// This object is stateless, so one shared instance serves every call.
    /// </summary>
    private sealed class NoopDisposable : IDisposable
    {
        public static readonly NoopDisposable Instance = new();

        public void Dispose()
        {
        }
    }
}
