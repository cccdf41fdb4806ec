/*
 * Logs the output of one service in one quantum space. Callers enqueue entries into logWriterRQC,
 * whose worker formats each entry and echoes it to the console with a space/service prefix. The
 * worker then appends it to the current log file, pushes it into a 512-entry ring buffer and, when
 * blaze tunnels exist for this space, forwards the lines to a second queue. That queue hands
 * batches to blazeLogConsumerHandler, which sends them as NewLogMsg. The log file is opened lazily
 * under lock(this) and closed by ReOpenLogFile. GetLogsArchive zips the same folder.
 */
using Welbelio.Glow.API.Internal.Common;
using Welbelio.SPChannel.Channels;
using BlazeMessages = Welbelio.Glow.API.Internal.Common.BlazeMessages;

using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.Firefly
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class ServiceLogger
    {
        public const string LogsDirName = "logs";


        public readonly QuantumSpaceInfo QuantumSpace;
        public readonly string ServiceName;

        public readonly CircularBufferTS<String> CurrentLog = new CircularBufferTS<String>(512);
        private readonly RequestQueueConsumer<string> blazeLogConsumer;

        public ServiceLogger(QuantumSpaceInfo QuantumSpace, string ServiceName) : base()
        {
            this.QuantumSpace = QuantumSpace;
            // A null service name shows as "** SYSTEM **" in console prefixes, blaze messages and
            // the %Service% parts of the log folder path.
            this.ServiceName = ServiceName ?? "** SYSTEM **";

            // blazeLogConsumer receives lines as ArraySegment batches rather than one at a time.
            // Both queues are created before ReOpenLogFile so that any enqueue after construction
            // has a worker.
            blazeLogConsumer = new RequestQueueConsumer<string>(blazeLogConsumerHandler, int.MaxValue, RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer, false, 64, false);
            logWriterRQC = new RequestQueueConsumer<(LogLevel loglevel, string category, string text)>(logWriterRQCWorker, 8192, RequestQueueConsumer.FloodingProtectionMethods.DropRequest, false, false);

            // Only clears logFile; no file or folder is created until the first line is written.
            ReOpenLogFile();
        }

        public void WriteLine(string text)
        {
            // The returned ValueTask is discarded. LogLevel.None marks a raw line written with no
            // timestamp or category header.
            logWriterRQC.EnqueueAsync((LogLevel.None, null, text));
        }
        public ValueTask WriteLogAsync(LogLevel loglevel, string category, string text)
        {
            return logWriterRQC.EnqueueAsync((loglevel, category, text));
        }

        /// <summary>Log file being written (Configs.ServiceLogFilesDir); null until the next line opens one.</summary>
        StreamWriter logFile;

        /// <summary>The service's log folder: Configs.ServiceLogFilesDir with this space and service.</summary>
        string getLogsDir() => Registry.GetFilePathWithMacros(Registry.Configs.ServiceLogFilesDir, QuantumSpace.Id, QuantumSpace.Name, ServiceName);

        /// <summary>Closes the current log file; the next line starts a new one.</summary>
        void ReOpenLogFile()
        {
            lock (this)
            {
                logFile?.Dispose();
                logFile = null;
            }
        }

        /// <summary>
        /// Starts a new log file named by its UTC start time, keeping the newest Configs.LogFiles
        /// files of the folder (this one included).
        /// </summary>
        void openLogFile()
        {
            var dir = getLogsDir();
            Directory.CreateDirectory(dir);
            // Sorting by name is sorting by start time, given the timestamp file names. With
            // LogFiles = 5, the four newest files survive and the new file makes five. With
            // LogFiles of 0 or 1, every old file is deleted. Failed deletes are ignored.
            foreach (var old in new DirectoryInfo(dir).GetFiles("*.log").OrderByDescending(f => f.Name).Skip(Math.Max(Registry.Configs.LogFiles - 1, 0)))
            {
                try { old.Delete(); } catch { }
            }
            // Append mode means a name repeated within the same millisecond continues the existing
            // file rather than truncating it.
            var path = Path.Combine(dir, DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture) + ".log");
            // AutoFlush puts each line on disk as it is written. The share flags let
            // GetLogsArchive read this file and a later rotation delete it while it is still open.
            logFile = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete)) { AutoFlush = true };
        }


        private readonly RequestQueueConsumer<(LogLevel loglevel, string category, string text)> logWriterRQC;
        private async ValueTask logWriterRQCWorker((LogLevel loglevel, string category, string text) logEntry)
        {
            string categoryLine, textLine;

            if (logEntry.loglevel == LogLevel.None)
            {
                categoryLine = null;
                textLine = logEntry.text;
            }
            else
            {
                // A leveled entry becomes two lines, e.g. "<ISO-8601 UTC time> warn: Db" followed
                // by a tab-indented "\tconnection lost".
                categoryLine = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture) + " " + getLogLevelString(logEntry.loglevel) + ": " + logEntry.category;
                textLine = "\t" + logEntry.text;
            }

            ConsoleEx.WriteLine($"[{QuantumSpace.Name}/{ServiceName}] {(categoryLine != null ? categoryLine + Environment.NewLine : null)}{textLine}");

            // the log file, which GetLogsArchive packs
            try
            {
                // Shares the lock with ReOpenLogFile, so a rotation cannot dispose the writer in
                // the middle of an entry.
                lock (this)
                {
                    if (logFile is null)
                        openLogFile();
                    if (categoryLine is not null)
                        logFile.WriteLine(categoryLine);
                    logFile.WriteLine(textLine);
                }
            }
            catch (Exception ex)
            {
                // A file failure is only reported, and the entry still goes to the ring buffer and
                // the blazes.
                DebugEx.Assert(ex, $"Could not write the log file of {QuantumSpace.Name}/{ServiceName}");
            }

            if (CurrentLog is CircularBufferTS<String> logCircular)
            {
                lock (logCircular)
                {
                    // The category line goes in before the text line, and PushFront keeps the
                    // newest entries at the front.
                    logCircular.PushFront(categoryLine);
                    logCircular.PushFront(textLine);
                }
            }

            //send to blazes
            var _blazesConnections = Program.BlazeTunnels?.TryGetOrDefault(QuantumSpace, null);
            // The lines are queued only while this space has at least one tunnel. The awaits make
            // the worker wait on the blaze queue before taking its next entry.
            if (_blazesConnections is not null && _blazesConnections.Count > 0)
            {
                if (categoryLine is not null)
                {
                    await blazeLogConsumer.EnqueueAsync(categoryLine);
                }
                await blazeLogConsumer.EnqueueAsync(textLine);
            }
        }

        async ValueTask blazeLogConsumerHandler(ArraySegment<string> lines)
        {
            // The tunnels are checked again because they can close between the enqueue and this
            // send.
            if (Program.BlazeTunnels.Count == 0 || lines == null || lines.Count == 0) return;
            var _blazesConnections = Program.BlazeTunnels?.TryGetOrDefault(QuantumSpace, null);
            if (_blazesConnections is null)
            {
                return;
            }

            var msg = new BlazeMessages.NewLogMsg()
            {
                Service = this.ServiceName,
                Lines = lines.ToList()
            };

            // Sends the same message to every open tunnel concurrently. A tunnel without a main
            // channel contributes TaskEx.False instead of a send.
            var _waits = _blazesConnections
                .Where(t => t is not null && t.IsOpen)
                .Select(t => t?.MainChannel?.SendMessageAsync(msg).AsTask() ?? TaskEx.False)
                .ToArrayOrNull();

            if (_waits != null)
            {
                await Task.WhenAll(_waits).ConfigureAwait(false);
            }

            // Each batch's handler call takes at least one second longer than its sends.
            await Task.Delay(TimeSpan.FromSeconds(1));
        }

        /// <summary>Writes a zip of the service's log files (oldest first) to onStream, which stays open.</summary>
        public async Task GetLogsArchive(Stream onStream)
        {
            var dir = getLogsDir();
            // With no log folder, nothing is written to the stream, not even an empty zip.
            if (!Directory.Exists(dir))
                return;
            // leaveOpen keeps the caller's stream open, and the zip's central directory is written
            // when it is disposed at method end.
            using var zip = new ZipArchive(onStream, ZipArchiveMode.Create, leaveOpen: true);
            // Ordinal order of the timestamp names puts the oldest file first.
            foreach (var file in Directory.GetFiles(dir, "*.log").Order(StringComparer.Ordinal))
            {
                var entry = zip.CreateEntry(Path.GetFileName(file), CompressionLevel.Optimal);
                // ReadWrite sharing lets the file still being written be copied without blocking
                // the writer.
                await using var src = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                await using var dst = entry.Open();
                await src.CopyToAsync(dst);
            }
        }


        /// <summary>
        /// Gives short tags for the known levels; None and any other value fall back to the enum
        /// name.
        /// </summary>
        static string getLogLevelString(LogLevel loglevel)
        {
            switch (loglevel)
            {
                case LogLevel.Debug:
                    return "dbg";
                case LogLevel.Trace:
                    return "trace";
                case LogLevel.Information:
                    return "info";
                case LogLevel.Warning:
                    return "warn";
                case LogLevel.Error:
                    return "err";
                case LogLevel.Critical:
                    return "critical";
                default:
                    return loglevel.ToString();
            }
        }
    }
}
