/*
 * Request and response for reading general settings. The request is empty. The response carries
 * success and permission-denied flags and a message, then a lighthouse name and description and
 * the engine names for the main, app data, logging and metrics databases.
 */
using Welbelio.Glow.SDK;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.General.Get;

[MessagePack.MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
}

[MessagePack.MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[MessagePack.Key("IsSuccess")]
	public required bool IsSuccess { get; set; }
	[MessagePack.Key("IsPermissionDenied")]
	public required bool IsPermissionDenied { get; set; }
	[MessagePack.Key("Message")]
	public required string Message { get; set; }
	[MessagePack.Key("LighthouseName")]
	public required string LighthouseName { get; set; }
	[MessagePack.Key("LighthouseDescription")]
	public required string LighthouseDescription { get; set; }
	/// <summary>
	/// The database engines are plain strings, one for each store; nothing here limits them to
	/// known values.
	/// </summary>
	[MessagePack.Key("Main_DBEngine")]
	public required string Main_DBEngine { get; set; }
	[MessagePack.Key("AppData_DBEngine")]
	public required string AppData_DBEngine { get; set; }
	[MessagePack.Key("Logging_DBEngine")]
	public required string Logging_DBEngine { get; set; }
	[MessagePack.Key("Metrics_DBEngine")]
	public required string Metrics_DBEngine { get; set; }
}
