/*
 * Extensions that decorate and record exceptions: a message override applied only in development,
 * incident reporting whose own failures are swallowed, and per-level logging shortcuts. Every
 * shortcut routes through Log and returns the exception, so a call such as throw
 * ex.LogWarning(logger) logs and throws in one expression.
 */
using Microsoft.Extensions.Logging;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK;

public static partial class FireflyAbstractionsExtensions
{
    /// <summary>
    /// The message changes only when context.Module.QuantumSpace.Type is Development; a null
    /// anywhere along that path, or any other type, returns ex untouched. With append, the new text
    /// follows two newlines.
    /// </summary>
    public static PhotonException WithDebugMessage(this PhotonException ex,
        IActionContext context,
        string message,
        bool append = false)
    {
        if (context != null)
        {
            if (context.Module?.QuantumSpace?.Type == QuantumSpaceTypes.Development)
            {
#pragma warning disable ASP0019
                if (append)
                    return ex.WithMessage(ex.Message + Environment.NewLine + Environment.NewLine + message);
                return ex.WithMessage(message);
#pragma warning restore ASP0019
            }
        }

        return ex;
    }

    public static TException ReportIncident<TException>(this TException ex,
        IActionContext context,
        IncidentTypes type = IncidentTypes.Default,
        string title = null,
        string description = null
    )
        where TException : Exception
    {
        if (ex is null)
            throw new NullReferenceException(nameof(ex));

        // Trimming means a whitespace-only title falls back to the generated one, e.g. Throwing
        // exception (InvalidOperationException). A null description uses the exception message,
        // but an empty one is sent as empty.
        title = title?.Trim();
        description = description?.Trim();

        // A null context skips reporting, and any reporter failure is swallowed so the exception
        // being raised is never replaced.
        try
        {
            context?.ReportIncident(type,
                    !string.IsNullOrWhiteSpace(title) ? title : "Throwing exception (" + ex.GetType().Name + ")",
                    description ?? ex.Message, data: ex
                );
        }
        catch
        {
            // ignored
        }

        return ex;
    }


    public static PhotonException LogTrace(this PhotonException ex, ILogger logger) =>
        ex.Log(logger, LogLevel.Trace, null);


    public static PhotonException LogTrace(this PhotonException ex, ILogger logger, string msg) =>
        ex.Log(logger, LogLevel.Trace, msg);


    public static PhotonException LogDebug(this PhotonException ex, ILogger logger) =>
        ex.Log(logger, LogLevel.Debug, null);


    public static PhotonException LogDebug(this PhotonException ex, ILogger logger, string msg) =>
        ex.Log(logger, LogLevel.Debug, msg);


    public static PhotonException LogInformation(this PhotonException ex, ILogger logger) =>
        ex.Log(logger, LogLevel.Information, null);


    public static PhotonException LogInformation(this PhotonException ex, ILogger logger, string msg) =>
        ex.Log(logger, LogLevel.Information, msg);


    public static PhotonException LogWarning(this PhotonException ex, ILogger logger) =>
        ex.Log(logger, LogLevel.Warning, null);


    public static PhotonException LogWarning(this PhotonException ex, ILogger logger, string msg) =>
        ex.Log(logger, LogLevel.Warning, msg);


    public static PhotonException LogError(this PhotonException ex, ILogger logger) =>
        ex.Log(logger, LogLevel.Error, null);


    public static PhotonException LogError(this PhotonException ex, ILogger logger, string msg) =>
        ex.Log(logger, LogLevel.Error, msg);


    public static PhotonException LogCritical(this PhotonException ex, ILogger logger) =>
        ex.Log(logger, LogLevel.Critical, null);


    public static PhotonException LogCritical(this PhotonException ex, ILogger logger, string msg) =>
        ex.Log(logger, LogLevel.Critical, msg);



    /// <summary>
    /// Logs msg, or the exception message when msg is null, or [no msg] when both are missing; only
    /// the text is logged, not the exception object. A null logger skips logging. The null check on
    /// ex runs after logging, so a null ex is still logged before ArgumentNullException is thrown.
    /// </summary>
    public static PhotonException Log(this PhotonException ex, ILogger logger, LogLevel logLevel, string msg)
    {
        logger?.Log(logLevel, msg ?? ex?.Message ?? "[no msg]");
        return ex ?? throw new ArgumentNullException(nameof(ex));
    }
}
