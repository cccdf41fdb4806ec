/*
 * Formats each service log entry, echoes it to the console, keeps recent lines in memory and
 * forwards them to open Blaze tunnels of the same quantum space. WriteLogAsync only queues an
 * entry. The queue worker formats it and, when tunnels exist, hands both lines to a second queue
 * whose handler sends them in batches.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

using Welbelio.Glow.API.Internal.Common.BlazeMessages;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Kaleidoscope;


sealed class ServiceLogger
{
    public const string LogsDirName = "logs";

    public readonly QuantumSpaceInfo QuantumSpace;
    public readonly string ServiceName;

    /// <summary>
    /// Holds 512 lines, which is 256 entries of two lines each.
    /// </summary>
    public readonly CircularBufferTS<string> CurrentLog = new (512); 
    readonly RequestQueueConsumer<string> blazeLogConsumer;
    readonly RequestQueueConsumer<(LogLevel loglevel, string category, string text)> logWriterRQC;
    int logFileWriteLength = default;

    public ServiceLogger(QuantumSpaceInfo QuantumSpace, string ServiceName)
    {
        this.QuantumSpace = QuantumSpace;
        this.ServiceName = ServiceName ?? "** SYSTEM **";

        this.blazeLogConsumer = new(this.blazeLogConsumerHandler, int.MaxValue);

        // 8192 and BlockConsumer set the queue size and its flooding protection method.
        this.logWriterRQC = new(this.logWriterRQCWorker, 8192, RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer);
        this.ReOpenLogFile();
    }

    public ValueTask WriteLogAsync(LogLevel loglevel, string category, string text) => logWriterRQC.EnqueueAsync((loglevel, category, text));

    void ReOpenLogFile()
    {
    }

    async ValueTask logWriterRQCWorker((LogLevel loglevel, string category, string text) logEntry)
    {
        var now = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);

        var logline1 = $"{now} {ServiceLogger.getLogLevelString(logEntry.loglevel)}: {logEntry.category}";
        var logline2 = $"\t{logEntry.text}";

        ConsoleEx.WriteLine($"[{QuantumSpace.Id}/{ServiceName}] {logline1}{Environment.NewLine}{logline2}");

        // Both lines are pushed under one lock so the pair stays together. Because PushFront puts
        // the text line ahead of its header, reading from the front gives the text first, then the
        // header.
        var CurrentLog = this.CurrentLog;
        if(CurrentLog != null)
        {
            lock(CurrentLog)
            {
                CurrentLog.PushFront(logline1);
                CurrentLog.PushFront(logline2);
            }
        }

        if(logFileWriteLength > 1_048_576) // 1 MB log file size
        {
            this.ReOpenLogFile();
        }

        // Lines go to the Blaze queue only when this space has at least one tunnel, so spaces
        // without tunnels build up no backlog.
        if(Program.BlazeTunnels?.TryGetOrDefault(QuantumSpace, null) is {Count: >0} spt)
        {
            await this.blazeLogConsumer.EnqueueAsync(logline1);
            await this.blazeLogConsumer.EnqueueAsync(logline2);
        }
    }

    private async ValueTask blazeLogConsumerHandler(ArraySegment<string> lines)
    {
        if(Program.BlazeTunnels.Count == 0 || lines == null || lines.Count == 0)
        {
            return;
        }

        var spt = Program.BlazeTunnels?.TryGetOrDefault(QuantumSpace, null);

        if(spt == null)
        {
            return;
        }

        var msg = new NewLogMsg()
        {
            Service = ServiceName,
            Lines = lines.ToList()
        };

        // A tunnel with no main channel adds an already finished false task, so WhenAll still gets
        // one entry per open tunnel.
        var sendTasks = spt
            .Where(t => t != null && t.IsOpen)
            .Select(t => t.MainChannel?.SendMessageAsync(msg, MessagePriority.HighPriority).AsTask() ?? TaskEx.False)
            .ToArrayOrNull();

        if(sendTasks != null)
        {
            await Task.WhenAll(sendTasks).ConfigureAwait(false);
        }

        // The one-second pause after each batch spaces out sends, and lines logged in the meantime
        // wait in the queue.
        await Task.Delay(TimeSpan.FromSeconds(1));
    }

    public async Task GetLogsArchive(Stream onStream)
    {
    }

    /// <summary>
    /// Levels not listed, such as None, fall back to the enum name.
    /// </summary>
    static string getLogLevelString(LogLevel loglevel) => loglevel switch
    {
        LogLevel.Debug => "dbg",
        LogLevel.Trace => "trace",
        LogLevel.Information => "info",
        LogLevel.Warning => "warn",
        LogLevel.Error => "err",
        LogLevel.Critical => "critical",
        _ => loglevel.ToString(),
    };
}
