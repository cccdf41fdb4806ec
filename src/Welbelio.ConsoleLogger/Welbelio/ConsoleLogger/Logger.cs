/*
 * Formats each log entry as a colored header line showing level, category and timestamp, followed
 * by the message and any exception, and sends the result through ConsoleWriter. When the state is
 * a recognised structured type, or a string dictionary carrying {OriginalFormat},
 * compileMessageParts splits the template into text parts and value parts and colors each value by
 * its key name and content. Otherwise the formatter's text is printed in a single style. Each
 * structured entry is written between ConsoleWriter.GetControl and ReturnControl.
 * ForceSimpleformating switches to a plainer layout that also prints the full inner-exception
 * chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Extensions.Logging;
using Welbelio.ObjectRecycler;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace Welbelio.ConsoleLogger;

[EditorBrowsable(EditorBrowsableState.Never)]
internal sealed class Logger : ILogger
{
    /// <summary>
    /// Static, so it applies to every Logger at once; it is read on each Log call.
    /// </summary>
    public static bool ForceSimpleformating = false;

    /// <summary>
    /// Three-space indent placed before message lines; padmsg uses the same width for continuation
    /// lines.
    /// </summary>
    const string paddRight = $"   ";

    /// <summary>
    /// Pool of part lists; Log takes one for each structured entry and returns it after clearing
    /// it.
    /// </summary>
    private static readonly ObjectRecycler.SimpleStrongObjectRecyclerCaches.Constructor0_Disposable0_Resetter0<List<WriteRequest>> messagePartsCache = new
    (
        maxItems: 24
    );

    /// <summary>
    /// One shared instance returned by BeginScope, so scopes are neither recorded nor printed.
    /// </summary>
    private static readonly NoopScope NoopScopeInstance = new NoopScope();

    private readonly string _name;


    [EditorBrowsable(EditorBrowsableState.Never)]
    private sealed class NoopScope : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public Logger(string name)
    {
        _name = name;

        // The exceptionSettings field initializer has already run when the constructor body
        // executes, so its Style can be set here.
        exceptionSettings.Style.LineNumber = new Style(foreground: Color.Lime);
        exceptionSettings.Style.ParameterType = new Style(foreground: Color.LightSkyBlue3);
    }

    private readonly ExceptionSettings exceptionSettings
        = new()
    ;

    /// <summary>
    /// Every level except None is enabled; this logger does no other filtering.
    /// </summary>
    public bool IsEnabled(LogLevel logLevel)
        => logLevel switch
        {
            LogLevel.None => false,
            _ => true,
        };

    public IDisposable BeginScope<TState>(TState state) => NoopScopeInstance;

    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
    {
        if (!IsEnabled(logLevel))return;
        var levelString = GetLevelString(logLevel);
        var levelStyle = GetLevelStyle(logLevel);
        // Local time with seven fractional-second digits and the UTC offset, placed in brackets
        // after two spaces; it follows the category on the header line.
        var time = DateTime.Now.ToString("  [yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffffffzzz]");

        IRenderable renderableException = null;
        // Spectre's exception rendering can throw. If it does, renderableException stays null and
        // the structured path falls back to the plain message and stack trace text.
        try
        {
            renderableException = exception == null ? null : exception.GetRenderable(exceptionSettings);
        }
        catch
        {
        }

        // Simple layout: a level and category line, then the indented message in white, then, for
        // each exception down the InnerException chain, its type, message, stack trace and a blank
        // line.
        if (ForceSimpleformating)
        {
            ConsoleWriter.WriteLine(levelString + ": " + _name);
            ConsoleWriter.WriteLine(paddRight + padmsg(formatter?.Invoke(state, exception))
                , style_Text);
            if (exception != null)
            {
                for (Exception ex = exception; ex != null; ex = ex.InnerException)
                {
                    ConsoleWriter.WriteLine($"{ex.GetType().Name}: {ex.Message}", style_Error);
                    ConsoleWriter.WriteLine("StackTrace : " + ex.StackTrace);
                    ConsoleWriter.WriteLine();
                }
            }
        }
        else
        {
            // Type name of the state, used to recognise state types that already carry the
            // template and its arguments as key/value pairs.
            var message = state?.GetType()?.AssemblyQualifiedName_Portable();
            string originalFormat = null;
            Dictionary<string, string> keyvalues = null;

            //figure out if our structured logger has not already forwatted the values and properties by itself
            if (
                message != null
                && (
                    message == "Microsoft.Extensions.Logging.FormattedLogValues, Microsoft.Extensions.Logging.Abstractions"
                    || message.StartsWith("Microsoft.Extensions.Logging.LoggerMessage+LogValues")
                    || message == "Serilog.Extensions.Logging.SerilogLogValues, Serilog.Extensions.Logging"
                )
                && (state as IReadOnlyList<KeyValuePair<string, object>>) is IReadOnlyList<KeyValuePair<string, object>> prameters
            )
            {
                keyvalues = new(prameters.Count);


                // Entries with a null or empty key are dropped, a later duplicate key overwrites
                // an earlier one, and a null value is kept as null.
                foreach (var kvp in prameters)
                {
                    if (!string.IsNullOrEmpty(kvp.Key))
                    {
                        var k = kvp.Key;
                        
                        var v = (kvp.Value as string) 
                            ?? kvp.Value?.ToString()
                        ;

                        // Objects other than strings, primitives, dates, Guid and TimeSpan are
                        // shown as single-line JSON. The key keeps its '@' either way, as the
                        // template's placeholder has it.
                        if (k[0] == '@' && kvp.Value is not null)
                        {
                            var valueType = kvp.Value.GetType();
                            if (!(valueType == typeof(string) || valueType.IsPrimitive || valueType == typeof(DateTime) || valueType == typeof(Guid) || valueType == typeof(DateOnly) || valueType == typeof(TimeOnly) || valueType == typeof(TimeSpan)))
                            {
                                v = kvp.Value.ToJSON(
                                    indent: false
                                );
                            }
                        }
                        keyvalues[k] = v;
                    }

                }
                // The template is removed from the map so that compileMessageParts does not search
                // for it as a placeholder.
                if (keyvalues.TryGetValue("{OriginalFormat}", out originalFormat))
                {
                    keyvalues.Remove("{OriginalFormat}");
                }
            }
            else if(
                state as Dictionary<string, string> is Dictionary<string, string> keyvalues_dict
                && keyvalues_dict.TryGetValue("{OriginalFormat}", out originalFormat)
            )
            {
                // keyvalues is the caller's own dictionary, so removing {OriginalFormat} changes
                // the state object that was passed in.
                keyvalues = keyvalues_dict;
                keyvalues.Remove("{OriginalFormat}");
            }
            else
            {
                // With no key/value map, compileMessageParts adds nothing and the formatted text
                // is printed as one line in textStyle.
                originalFormat = formatter?.Invoke(state, exception);
            }

            var textStyle = logLevel switch
            {
                LogLevel.Error => style_Text_Error,
                LogLevel.Critical => style_Text_Error,
                _ => style_Text
            }
            ;

            var messageParts = messagePartsCache.GetRawObject();

            // The parts are built before control is taken, so only the enqueueing happens while
            // the lock is held.
            compileMessageParts(messageParts, originalFormat, keyvalues, textStyle);

            // Holds the ConsoleWriter lock across the whole entry. The nested write calls re-enter
            // the lock, and other threads' entries wait until ReturnControl.
            ConsoleWriter.GetControl();
            try
            {
                ConsoleWriter.Write(levelString, levelStyle);
                ConsoleWriter.Write(": ");
                ConsoleWriter.Write(_name, style_Category);
                // The header reads level, ": ", category, then the bracketed time, each in its own
                // style; this request ends the header line.
                ConsoleWriter.WriteLine(time, style_Time);

                // An empty list means compileMessageParts found nothing to split, so the whole
                // text is printed, with continuation lines indented by padmsg.
                if(messageParts == null || messageParts.Count == 0)
                {
                    ConsoleWriter.WriteLine(paddRight + padmsg(originalFormat), textStyle);
                }
                else
                {
                    ConsoleWriter.Write(paddRight);
                    // The last part is not inline, so it ends the message line.
                    foreach (var part in messageParts)
                    {
                        ConsoleWriter.Write(part);
                    }
                }

                if (exception != null)
                {
                    // The fallback text is written inline, and the following WriteLine ends its
                    // line.
                    if (renderableException != null)
                        ConsoleWriter.Write(renderableException);
                    else
                        ConsoleWriter.Write($"Exception: {exception.Message}{Environment.NewLine}{exception.StackTrace}");
                    ConsoleWriter.WriteLine();
                }
            }
            finally
            {
                ConsoleWriter.ReturnControl();
            }

            // The list must be emptied before it goes back to the pool, or its old parts would
            // print with the next entry.
            messageParts.Clear();
            messagePartsCache.Recycle(messageParts);
        }
    }

    /// <summary>
    /// Indents every line after the first by three spaces to match paddRight; for example "a\nb"
    /// becomes "a\n   b", and null stays null.
    /// </summary>
    private static string padmsg(string msg)
        => msg?.Replace("\n", "\n   ");

    /// <summary>
    /// Log calls this for every level except None, so an undefined LogLevel value makes Log throw.
    /// </summary>
    private static string GetLevelString(LogLevel level)
        => level switch
        {
            LogLevel.None => ""
            , LogLevel.Trace => "trce"
            , LogLevel.Debug => "dbug"
            , LogLevel.Information => "info"
            , LogLevel.Warning => "warn"
            , LogLevel.Error => "fail"
            , LogLevel.Critical => "crit"
            , _ => throw new ArgumentOutOfRangeException(nameof(level))
        };

    private static Style GetLevelStyle(LogLevel level)
        => level switch
        {
            LogLevel.None => Style.Plain
            , LogLevel.Trace => style_Trace
            , LogLevel.Debug => style_Debug
            , LogLevel.Information => style_Information
            , LogLevel.Warning => style_Warning
            , LogLevel.Error => style_Error
            , LogLevel.Critical => style_Critical
            , _ => throw new ArgumentOutOfRangeException(nameof(level))
        };

    static readonly Style style_Text = new(Color.White);
    static readonly Style style_Text_Error = new(Color.Red);
    static readonly Style style_Category = new(Color.Grey74, decoration: Decoration.Bold);
    static readonly Style style_Time = new(Color.Grey37);

    static readonly Style style_Trace = new(Color.Grey62, decoration: Decoration.Bold);
    static readonly Style style_Debug = new(Color.Silver);
    static readonly Style style_Information = new(Color.Green);
    static readonly Style style_Warning = new(Color.Orange1, decoration: Decoration.Underline);
    static readonly Style style_Error = new(Color.Red, decoration: Decoration.Underline);
    static readonly Style style_Critical = new(Color.White, Color.Red, Decoration.Bold | Decoration.Underline);

    /// <summary>
    /// Indices 0 to 3 (lime, yellow, red, sky blue) are chosen by the status rules in
    /// compileMessageParts. Indices 4 to 7 are pale colors written as hex strings and converted to
    /// Style implicitly; they are chosen by hash for ordinary values.
    /// </summary>
    static readonly Style[] KeyColors = new Style[]
    {
        new(Color.Lime),
        new(Color.Yellow),
        new(Color.Red),
        new(Color.SkyBlue1),

        "#f0cdff",
        "#d2d6ff",
        "#d2eeff",
        "#d2fff9"
    };

    /// <summary>
    /// Fills parts with alternating template text and placeholder values, walking the template from
    /// left to right. It leaves parts empty when message is blank or there are no values, which
    /// tells Log to print the text whole.
    /// </summary>
    private static void compileMessageParts(List<WriteRequest> parts, string message, Dictionary<string, string> __keyvalues, Style textStyle)
    {
        if (
            String.IsNullOrWhiteSpace(message)
            || __keyvalues == null || __keyvalues.Count == 0
        )
        {
            return;
        }

        var searchspace = message.AsSpan();


        // Keys are ordered by where their placeholder first appears, so the search span only ever
        // moves forward. Keys absent from the template sort first with index -1 and are then
        // skipped because the search fails. Only the exact "{Key}" text matches, so a placeholder
        // with a format suffix such as ":N0" stays in the output as written.
        foreach (var (k,v) in __keyvalues.ToList().OrderBy(kv=>message.IndexOf("{" +kv.Key+ "}")))
        {

            var keyvalue = "{" + k + "}";

            // Because only the remaining span is searched, a placeholder used twice is replaced
            // only at its first occurrence; the repeat stays literal in the later text.
            var indexofKvp = searchspace.IndexOf(keyvalue);

            if (indexofKvp != -1)
            {
                var before = searchspace.Slice(0, indexofKvp);
                searchspace = searchspace.Slice(indexofKvp + keyvalue.Length);

                parts.Add(new()
                {
                    Text = padmsg(before.ToString()),
                    Style = textStyle,
                    IsInline = true,
                });

                // A null value removes the placeholder without printing anything in its place.
                if (v is not null)
                {
                    // The default color: the low two bits of the hash plus 4 always give an index
                    // from 4 to 7.
                    uint styleIndex = (keyvalue.ComputeSimpleUHash() & 0b11U) + 4;

                    if(k == "Url" || k == "Method")
                    {
                        styleIndex = 1;
                    }else if (k == "StatusCode" && v.Length > 1)
                    {
                        if(v[0] == '2')
                        {
                            styleIndex = 0;
                        }else if (v[0] == '5')
                        {
                            styleIndex = 2;
                        }else if (v[0] == '3')
                        {
                            styleIndex = 3;
                        }else
                        {
                            styleIndex = 1;
                        }
                    }
                    // This if is separate from the chain above, so its else-if also covers Url,
                    // Method and StatusCode: any of them whose value contains "error" turns red.
                    // For Status, OK is lime, InternalServerError red, NotFound, BadRequest or
                    // BadGateWay yellow, and any other value sky blue.
                    if (k == "Status")
                    {
                        if (v == "OK")
                        {
                            styleIndex = 0;
                        }
                        else if (v == "InternalServerError")
                        {
                            styleIndex = 2;
                        }
                        else if(v == "NotFound" || v == "BadRequest" || v == "BadGateWay")
                        {
                            styleIndex = 1;
                        }
                        else
                        {
                            styleIndex = 3;
                        }
                    } else if (v.Contains("error", false))
                    {
                        styleIndex = 2;
                    }
                    parts.Add(new()
                    {
                        Text = padmsg(v),
                        Style = KeyColors[styleIndex],
                        IsInline = true,
                    });
                }
            }
        }
        {
            // The remaining template text is always added, even when empty, and it is not inline,
            // so it ends the message line.
            parts.Add(new()
            {
                Text = padmsg(searchspace.ToString()),
                Style = textStyle,
            });
        }
    }

}
