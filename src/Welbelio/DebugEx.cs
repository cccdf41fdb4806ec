using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Welbelio;

/// <summary>
/// Process-wide tracing: every line passing LogLevel goes to the console (ConsoleEx) and to the
/// TraceLine subscribers. Not to Debug/Trace as well: the programs hand Trace to the console
/// (a TextWriterTraceListener on Console.Out), which would print each line twice.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class DebugEx
{
	[Flags]
	public enum eTraceType
	{
		None = 0,
		Debug = 1 << 0,
		Log = 1 << 1,
		Warning = 1 << 2,
		Error = 1 << 3,
		Critical = 1 << 4,
		Assert = 1 << 5,
		All = Debug | Log | Warning | Error | Critical | Assert,
	}

	/// <summary>Types of trace lines that are written out.</summary>
	public static eTraceType LogLevel = eTraceType.All & ~eTraceType.Debug;

	/// <summary>Raised for every line written out.</summary>
	public static event Action<eTraceType, string>? TraceLine;

	/// <summary>Raised for every line written out that asks to be reported (reportIt).</summary>
	public static event Action<eTraceType, string>? ReportLine;

	#region Assert
	/// <summary>Reports a caught exception that should not have happened.</summary>
	public static void Assert(Exception ex, string? desc = null, bool reportIt = true)
		=> write(eTraceType.Assert, desc is null ? format(ex) : desc + Environment.NewLine + format(ex), reportIt);

	public static void Assert(Exception ex, bool reportIt)
		=> Assert(ex, null, reportIt);

	/// <summary>Reports a state that should not have been reached.</summary>
	public static void Assert(string message, bool withStackTrace = false, bool reportIt = true)
		=> write(eTraceType.Assert, withStackTrace ? message + Environment.NewLine + new StackTrace(1, true) : message, reportIt);

	/// <summary>Reports when condition does not hold.</summary>
	public static void Assert(bool condition, string? message = null)
	{
		if (!condition)
			write(eTraceType.Assert, "Assertion failed" + (message is null ? string.Empty : ": " + message), true);
	}
	#endregion

	#region Trace
	public static void Trace(string message) => write(eTraceType.Debug, message, false);

	public static void TraceLog(string message, bool reportIt = false) => write(eTraceType.Log, message, reportIt);

	public static void TraceLog(Exception ex, string? message = null) => write(eTraceType.Log, (message is null ? string.Empty : message + Environment.NewLine) + format(ex), false);

	public static void TraceWarning(string message, bool reportIt = false) => write(eTraceType.Warning, message, reportIt);

	public static void TraceWarning(Exception ex, string? message = null) => write(eTraceType.Warning, (message is null ? string.Empty : message + Environment.NewLine) + format(ex), false);

	public static void TraceError(string message, bool reportIt = true) => write(eTraceType.Error, message, reportIt);

	public static void TraceError(Exception ex, string? message = null) => write(eTraceType.Error, (message is null ? string.Empty : message + Environment.NewLine) + format(ex), true);

	public static void TraceErrorException(Exception ex, string? message = null) => TraceError(ex, message);
	#endregion

	/// <summary>Traces the exception and hands it back, so callers can write <c>throw DebugEx.Exception(ex)</c>.</summary>
	public static Exception Exception(Exception ex)
	{
		TraceError(ex);
		return ex;
	}

	private static string format(Exception? ex) => ex?.ToString() ?? "(null exception)";

	private static void write(eTraceType type, string message, bool reportIt)
	{
		if ((LogLevel & type) == 0)
			return;

		var line = $"{DateTime.Now:HH:mm:ss.fff} [{type}] {message}";
		try
		{
			ConsoleEx.WriteLine(line);
		}
		catch { }

		var handlers = TraceLine;
		if (handlers is not null)
		{
			try
			{
				handlers(type, line);
			}
			catch { }
		}

		if (reportIt)
			report(type, line);
	}

	private static void report(eTraceType type, string line)
	{
		try
		{
			ReportLine?.Invoke(type, line);
		}
		catch { }
	}
}
