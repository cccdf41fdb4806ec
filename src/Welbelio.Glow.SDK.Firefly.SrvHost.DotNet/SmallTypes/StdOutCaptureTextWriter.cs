/*
 * Wraps a console TextWriter so that everything written still reaches the wrapped writer, while
 * text is also sent to a FireflyLogger at Debug level along with the current console colour.
 * Partial writes build up in a buffer capped near 16 KB. The buffer is pushed as one message when
 * a write ends in a newline, when the cap is reached, or when WriteLine is called. Until
 * Registry.EntityLoggingService is set, messages are held in a startup queue. The first message
 * after the service appears replays that queue in order and then turns the queue off.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Entities;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.SmallTypes;

internal class StdOutCaptureTextWriter : TextWriter
{
    private readonly FireflyLogger logger;
    public readonly TextWriter _out;
    private Queue<(int consoleColor, string originalValue)> startupQueue = new ();
    private StringBuilder partialStringBuilder = new ();
    internal StdOutCaptureTextWriter(TextWriter t) : base(t.FormatProvider)
    {
        _out = t;
        this.logger = new FireflyLogger("Firefly.ConsoleLogger", true);
        // The buffer starts with two line breaks, so the first message logged is prefixed by two
        // blank lines.
        this.partialStringBuilder.Append("\r\n\r\n");
    }
    public override Encoding Encoding => _out.Encoding;
    public override IFormatProvider FormatProvider => _out.FormatProvider;
    public override string NewLine
    {
        get => _out.NewLine;
        set => _out.NewLine = value;
    }
    public override void Write(char value)
    {
        Write(new[] { value }, 0, 1);
    }
    public override void Write(char[] buffer, int index, int count)
    {
        lock (this)
        {
            // The cap is checked before appending, so one append can pass it. For example, a
            // 2,000-char write onto 16,000 buffered chars leaves 18,000. Later writes are then
            // left out of the log until the next push.
            if (partialStringBuilder.Length < 16 * 1024) // don't fill too much memory
                partialStringBuilder.Append(buffer.AsSpan(index, count));
        }
        if ((count > 0 && buffer.Length > 0 && buffer[index + count - 1] == '\n') || partialStringBuilder.Length >= 16 * 1024)
            pushMessage(string.Empty);
        _out.Write(buffer, index, count);
    }
    public override void Write(string value)
    {
        lock (this)
        {
            if (partialStringBuilder.Length < 16 * 1024) // don't fill too much memory
                partialStringBuilder.Append(value);
        }
        if ((value is not null && value.EndsWith('\n')) || partialStringBuilder.Length >= 16 * 1024)
            this.pushMessage(string.Empty);
        _out.Write(value);
    }
    public override void WriteLine(string value)
    {
        this.pushMessage(value);
        _out.WriteLine(value);
    }
    public override void WriteLine()
    {
        this.pushMessage("\r\n");
        _out.WriteLine();
    }
    private void pushMessage(string msg)
    {
        lock (this)
        {
            string actualMsg = msg;
            if (partialStringBuilder.Length > 0)
            {
                // Buffered partial text comes before msg, so WriteLine logs any pending partial
                // output plus its own line as one message.
                actualMsg = partialStringBuilder.ToString() + msg;
                partialStringBuilder.Clear();
            }

            int consoleColor = (int)Console.ForegroundColor;
            if (Registry.EntityLoggingService is null)
            {
                startupQueue?.Enqueue((consoleColor, actualMsg));
                return;
            }
            if (startupQueue is not null)
            {
                if (startupQueue.Count > 0)
                {
                    foreach (var v in startupQueue)
                    {
                        try
                        {
                            logger.Log(LogLevel.Debug, v.consoleColor, v.originalValue);
                        }
                        catch {}
                    }
                    startupQueue.Clear();
                }
                // Once set to null the queue is never recreated, so if the logging service is
                // later null again, messages are dropped by the null-conditional enqueue.
                startupQueue = null;
            }
            try
            {
                logger.Log(LogLevel.Debug, (int)Console.ForegroundColor, actualMsg);
            }
            catch {}
        }
    }
    /// <summary>
    /// Objects written this way reach only the wrapped writer and are not logged.
    /// </summary>
    public override void WriteLine(object value)
    {
        _out.WriteLine(value);
    }
    public override void Flush()
    {
        _out.Flush();
    }
    public override Task FlushAsync()
    {
        return _out.FlushAsync();
    }
    public override void Close()
    {
        _out.Close();
    }
    protected override void Dispose(bool disposing)
    {
        _out.Dispose();
    }
}
