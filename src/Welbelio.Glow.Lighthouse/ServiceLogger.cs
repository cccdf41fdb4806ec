/*
 * Formats log entries for one quantum space and service, echoes them to the console, keeps the
 * recent lines in memory, and forwards them to any open Blaze tunnels. WriteLogAsync only
 * enqueues; logWriterRQCWorker does the formatting and, when tunnels exist for this quantum space,
 * enqueues the lines into a second consumer. blazeLogConsumerHandler drains that second consumer,
 * receiving lines as batches. Each batch is sent as one NewLogMsg to every open connection,
 * followed by a one-second pause, so tunnel traffic is batched and paced separately from console
 * output.
 */
using Welbelio.Glow.API.Internal.Common.BlazeMessages;
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.Lighthouse
{
	internal sealed class ServiceLogger
	{
		// ------
		public const string LogsDirName = "logs";
		// ------
		public readonly QuantumSpaceInfo QuantumSpace;
		public readonly string ServiceName;
		/// <summary>
		/// Holds the last 512 formatted lines; each entry adds two, a header and an indented text
		/// line.
		/// </summary>
		public readonly CircularBufferTS<string> CurrentLog = new CircularBufferTS<string>(512);
		private readonly RequestQueueConsumer<string> blazeLogConsumer;
		private int logFileWriteLength;
		private readonly RequestQueueConsumer<(LogLevel, string, string)> logWriterRQC;
		// ------
		public ServiceLogger(QuantumSpaceInfo QuantumSpace, string? ServiceName)
		{
			this.QuantumSpace = QuantumSpace;
			// A null service name is logged under "** SYSTEM **".
			this.ServiceName = ServiceName ?? "** SYSTEM **";

			this.blazeLogConsumer = new RequestQueueConsumer<string>(blazeLogConsumerHandler, int.MaxValue, RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer, false, 64, false);
			this.logWriterRQC = new RequestQueueConsumer<(LogLevel, string, string)>(logWriterRQCWorker, 8192, RequestQueueConsumer.FloodingProtectionMethods.BlockConsumer, false, false);

			ReOpenLogFile();
		}
		// ------
		public ValueTask WriteLogAsync(LogLevel loglevel, string category, string text) => this.logWriterRQC.EnqueueAsync((loglevel, category, text));
		// ------
		private void ReOpenLogFile()
		{
		}
		// ------
		private async ValueTask logWriterRQCWorker((LogLevel, string, string) logEntry)
		{
			// Header is an ISO 8601 "o" UTC timestamp, the short level and the category. For
			// example, a warning in category "Net" becomes "<timestamp> warn: Net".
			string line1 = DateTime.UtcNow.ToString("o", System.Globalization.CultureInfo.InvariantCulture) + " " + getLogLevelString(logEntry.Item1) + ": " + logEntry.Item2;
			string line2 = "\t" + logEntry.Item3;

			ConsoleEx.WriteLine("[" + this.QuantumSpace.Id.ToString() + "/" + this.ServiceName + "] " + line1 + Environment.NewLine + line2);
			// Both lines are pushed under one lock so another writer cannot slip a line between a
			// header and its text.
			lock (this.CurrentLog)
			{
				this.CurrentLog.PushFront(line1);
				this.CurrentLog.PushFront(line2);
			}

			if (logFileWriteLength > 1048576)
				ReOpenLogFile();
			// Lines are only queued for forwarding when this quantum space has at least one
			// registered tunnel connection.
			if ((Program.BlazeTunnels?.TryGetOrDefault(QuantumSpace) is HashSetTS<SPChannel.IConnection> lst) && lst.Count > 0)
			{
				await blazeLogConsumer.EnqueueAsync(line1);
				await blazeLogConsumer.EnqueueAsync(line2);
			}
		}
		// ------
		private async ValueTask blazeLogConsumerHandler(ArraySegment<string> lines)
		{
			if (Program.BlazeTunnels.Count == 0 || lines == null || lines.Count == 0) return;

			var lst = Program.BlazeTunnels?.TryGetOrDefault(QuantumSpace);
			if (lst == null) return;

			var msg = new NewLogMsg
			{
				Service = ServiceName,
				Lines = lines.ToList()
			};
			// Closed or null connections are skipped, and a connection without MainChannel
			// contributes TaskEx.False.
			var tasks = lst.Where(t => t != null && t.IsOpen).Select(t => t.MainChannel?.SendMessageAsync(msg, SPChannel.MessagePriority.NormalPriority).AsTask() ?? TaskEx.False).ToArrayOrNull();
			if (tasks != null) await Task.WhenAll(tasks).ConfigureAwait(false); // minimize asynchronous calls
			await Task.Delay(TimeSpan.FromSeconds(1)); // wait 1 second before attempting to send more lines
		}
		// ------
		public async Task GetLogsArchive(Stream onStream)
		{
		}
		// ------
		private static string getLogLevelString(LogLevel loglevel)
		{
			// Unlisted levels, such as None, fall back to the enum name.
			return loglevel switch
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
		// ------
	}
}
