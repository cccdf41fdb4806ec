/*
 * Sends all console output through one queue. Each public write method wraps its arguments in a
 * WriteRequest, enqueues it under a shared lock and blocks until the enqueue task completes; the
 * queue consumer then passes queued requests to writer in ArraySegment batches, and writer replays
 * them onto a Spectre IAnsiConsole. The static constructor builds the consumer, the lock and a
 * console with ANSI and color support detected, and hooks process exit so queued output is
 * flushed. GetControl and ReturnControl take and release the same lock the write methods use, so a
 * caller can keep several writes adjacent.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.ObjectRecycler;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace Welbelio.ConsoleLogger;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class ConsoleWriter
{
    /// <summary>
    /// Read by writer when a request is rendered, not when it is enqueued, so a SetOut call also
    /// redirects requests still waiting in the queue.
    /// </summary>
    private static IAnsiConsole console;
    private static readonly RequestQueueConsumer<WriteRequest> rqc;
    /// <summary>
    /// Guards enqueueing. Monitor locks are reentrant, so a thread holding this lock through
    /// GetControl can still call the write methods, which lock it again, while other threads wait.
    /// </summary>
    private static object locker;

    static ConsoleWriter()
    {
        rqc = new RequestQueueConsumer<WriteRequest>(writer);
        locker = new object();

        console = AnsiConsole.Create(new AnsiConsoleSettings
        {
            Ansi = AnsiSupport.Detect,
            ColorSystem = ColorSystemSupport.Detect,
        });

        AppDomain.CurrentDomain.ProcessExit += flushOnExit;
    }

    /// <summary>
    /// Writes what is still queued before the process ends, so lines written just before Main
    /// returns are not lost.
    /// </summary>
    private static void flushOnExit(object? sender, EventArgs e)
        => rqc.FlushAndDisposeAsync().Wait();

    /// <summary>
    /// Replaces the console with one that writes to textWriter and still detects ANSI and color
    /// support; Prompt and Status use the new console as well.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void SetOut(TextWriter textWriter)
    {
        console = AnsiConsole.Create(new AnsiConsoleSettings
        {
            Ansi = AnsiSupport.Detect,
            ColorSystem = ColorSystemSupport.Detect,

            Out = new AnsiConsoleOutput(textWriter),
        });
    }

    /// <summary>
    /// Checks each request's fields in a fixed order: a refresh context comes before a renderable,
    /// and a renderable comes before text. Text is written either inline or followed by a newline,
    /// and a missing style becomes Style.Plain. A request that sets both Renderable and Text
    /// therefore renders only the Renderable.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    private static ValueTask writer(ArraySegment<WriteRequest> reqs)
    {
        foreach (var req in reqs)
        {
            if (req.RefreshContext != null)
                req.RefreshContext.Refresh();
            else if (req.Renderable != null)
                console.Write(req.Renderable);
            else if (req.IsInline)
                console.Write(req.Text, req.Style ?? Style.Plain);
            else
                console.WriteLine(req.Text, req.Style ?? Style.Plain);
        }
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Prompt and Status use the console directly, bypassing both the queue and the lock.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static T Prompt<T>(IPrompt<T> prompt)
        => console.Prompt(prompt);

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static Status Status()
        => console.Status();

    /// <summary>
    /// Must be paired with ReturnControl on the same thread, because Monitor.Exit throws when the
    /// calling thread does not own the lock; Logger pairs the two calls with try/finally.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void GetControl()
        => Monitor.Enter(locker);

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void ReturnControl()
        => Monitor.Exit(locker);

    /// <summary>
    /// Each write method holds the lock while it waits on the enqueue task, so requests from one
    /// thread enter the queue in call order.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void Write(WriteRequest req)
    {
        lock (locker)
        {
            rqc.EnqueueAsync(req)
                .Wait();
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void Write(string text, Style style)
    {
        lock (locker)
        {
            rqc.EnqueueAsync(new()
            {
                Text = text,
                Style = style,
                IsInline = true,
            }).Wait();
        }
    }

    /// <summary>
    /// Without IsInline, writer ends the line after the text.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void WriteLine(string text, Style style)
    {
        lock (locker)
        {
            rqc.EnqueueAsync(new()
            {
                Text = text,
                Style = style,
            }).Wait();
        }
    }

    /// <summary>
    /// Style is given as Spectre markup style text, e.g. "cyan" or "bold yellow".
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void WriteLine(string text, string Style)
        => WriteLine(text, Spectre.Console.Style.Parse(Style));

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void Write(string text)
    {
        lock (locker)
        {
            rqc.EnqueueAsync(new()
            {
                Text = text,
                IsInline = true,
            })
            .Wait();
        }
    }

    /// <summary>
    /// Markup.FromInterpolated escapes the interpolated values, so only the literal parts of text
    /// are treated as markup.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void WriteMarkup(FormattableString text)
    {
        lock (locker)
        {
            rqc.EnqueueAsync(new()
            {
                Renderable = Markup.FromInterpolated(text),
            })
            .Wait();
        }
    }

    /// <summary>
    /// A request with empty text and no IsInline only ends the current line; Logger uses this to
    /// close inline output.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void WriteLine()
        => WriteLine(string.Empty);

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void WriteLine(string text)
    {
        lock (locker)
        {
            rqc.EnqueueAsync(new()
            {
                Text = text,
            })
            .Wait();
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void WriteLineMarkup(FormattableString text)
    {
        // Both requests are enqueued under one hold of the lock, so no other thread's output can
        // land between the markup and its line break.
        lock (locker)
        {
            rqc.EnqueueAsync(new()
            {
                Renderable = Markup.FromInterpolated(text),
            })
            .Wait();

            rqc.EnqueueAsync(new()
            {
                Text = string.Empty,
            })
            .Wait();
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void Write(IRenderable renderable)
    {
        lock (locker)
        {
            rqc.EnqueueAsync(new()
            {
                Renderable = renderable,
            })
            .Wait();
        }
    }

    /// <summary>
    /// The refresh takes its place in the queue and runs in writer, in order with the other
    /// requests.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void Refresh(StatusContext ctx)
    {
        lock (locker)
        {
            rqc.EnqueueAsync(new()
            {
                RefreshContext = ctx,
            })
            .Wait();
        }
    }
}
