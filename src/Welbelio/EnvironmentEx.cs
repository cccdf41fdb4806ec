using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Welbelio;

/// <summary>
/// Facts about the machine and process, path helpers and command-line parsing.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class EnvironmentEx
{
	public static readonly bool IsRunningOnWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
	public static readonly bool IsRunningOnUnix = !IsRunningOnWindows;

	private static Process? _currentProcess;
	public static Process CurrentProcess => _currentProcess ??= Process.GetCurrentProcess();

	public static string UserHomePath => Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

	#region memory
	/// <summary>Physical memory of the machine (or the container limit), in bytes.</summary>
	public static ulong TotalPhysicalMemory
	{
		get
		{
			var fromProc = readMemInfo("MemTotal:");
			var fromGC = (ulong)Math.Max(0L, GC.GetGCMemoryInfo().TotalAvailableMemoryBytes);
			// The GC figure honours container limits; /proc/meminfo shows the whole host.
			if (fromProc is ulong p && p > 0)
				return fromGC > 0 ? Math.Min(p, fromGC) : p;
			return fromGC;
		}
	}

	public static ulong TotalPhysicalMemoryMB => TotalPhysicalMemory / (1024 * 1024);

	/// <summary>Memory still available for new allocations on the machine, in bytes.</summary>
	public static ulong TotalAvailableMemory
	{
		get
		{
			if (readMemInfo("MemAvailable:") is ulong avail)
				return Math.Min(avail, TotalPhysicalMemory);
			var info = GC.GetGCMemoryInfo();
			return (ulong)Math.Max(0L, info.TotalAvailableMemoryBytes - info.MemoryLoadBytes);
		}
	}

	/// <summary>Working set of this process, in bytes.</summary>
	public static Task<long> GetProcessMemoryUsageAsync()
	{
		return Task.Run(() =>
		{
			var p = CurrentProcess;
			p.Refresh();
			return p.WorkingSet64;
		});
	}

	/// <summary>Value of a /proc/meminfo line in bytes, or null where there is no such file.</summary>
	private static ulong? readMemInfo(string key)
	{
		try
		{
			if (!File.Exists("/proc/meminfo")) return null;
			foreach (var line in File.ReadLines("/proc/meminfo"))
			{
				if (!line.StartsWith(key, StringComparison.Ordinal)) continue;
				var parts = line.Substring(key.Length).Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length > 0 && ulong.TryParse(parts[0], out var kb))
					return kb * 1024;
			}
		}
		catch { }
		return null;
	}
	#endregion

	#region paths
	/// <summary>Turns every '/' and '\' into this platform's directory separator.</summary>
	public static string FixDirectorySeparator(string path)
	{
		if (string.IsNullOrEmpty(path)) return path;
		return path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
	}

	/// <summary>
	/// Path.Combine that skips null or empty parts and never lets a later part that starts with a
	/// separator replace what came before it; separators are fixed for this platform.
	/// </summary>
	public static string PathCombineSafe(params string?[] paths)
	{
		var parts = new List<string>(paths?.Length ?? 0);
		if (paths is not null)
		{
			foreach (var p in paths)
			{
				if (string.IsNullOrEmpty(p)) continue;
				var fixedPart = FixDirectorySeparator(p);
				if (parts.Count > 0)
					fixedPart = fixedPart.TrimStart(Path.DirectorySeparatorChar);
				if (fixedPart.Length > 0)
					parts.Add(fixedPart);
			}
		}
		return parts.Count == 0 ? string.Empty : Path.Combine(parts.ToArray());
	}
	#endregion

	/// <summary>
	/// Splits command-line arguments into named parameters (prefix + name [+ separator + value],
	/// e.g. -mode:server) and the remaining positional arguments. With ignoreCase the parameter
	/// names are matched without regard to case. A parameter without value maps to an empty string.
	/// </summary>
	public static (Dictionary<string, string> Parameters, List<string> Arguments) ParseCommandLineArgumentsToParameterDictionary(
		this string[] args, string prefix = "-", string separator = ":", bool ignoreCase = true, Dictionary<string, string>? parameters = null)
	{
		parameters ??= new Dictionary<string, string>(ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
		var arguments = new List<string>();
		if (args is null)
			return (parameters, arguments);

		foreach (var arg in args)
		{
			if (arg is null) continue;
			if (!string.IsNullOrEmpty(prefix) && arg.StartsWith(prefix, StringComparison.Ordinal) && arg.Length > prefix.Length)
			{
				var body = arg.Substring(prefix.Length);
				var idx = string.IsNullOrEmpty(separator) ? -1 : body.IndexOf(separator, StringComparison.Ordinal);
				if (idx < 0)
					parameters[body] = string.Empty;
				else
					parameters[body.Substring(0, idx)] = body.Substring(idx + separator.Length);
			}
			else
				arguments.Add(arg);
		}
		return (parameters, arguments);
	}
}
