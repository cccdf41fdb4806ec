/*
 * Purge settings for logs: a level range, optional age and count limits, and optional text filters
 * on tag, service, module, action, category and message.
 */
using Microsoft.Extensions.Logging;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.Jobs.Logs.Purge;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Metadata
{
	/// <summary>
	/// Unset, so it takes LogLevel's default, Trace (0). With MaxLogLevel at Critical, the default
	/// range covers every level except None.
	/// </summary>
	public LogLevel MinLogLevel { get; set; }
	public LogLevel MaxLogLevel { get; set; } = LogLevel.Critical;
	public bool ByDate { get; set; } = false;
	public int Date_OlderThan { get; set; } = 180;
	public bool ByVolume { get; set; } = false;
	public int Volume_KeepLatest { get; set; } = 10000;
	/// <summary>
	/// Each text filter defaults to null, meaning it is unset.
	/// </summary>
	public string? RayTag { get; set; } = null;
	public string? ServiceName { get; set; } = null;
	public string? ModuleName { get; set; } = null;
	public string? ActionName { get; set; } = null;
	public string? Category { get; set; } = null;
	public string? LogMessage { get; set; } = null;
}
