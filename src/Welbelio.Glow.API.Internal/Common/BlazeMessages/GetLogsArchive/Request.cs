/*
 * Asks for the logs archive of the service named in ServiceName, which defaults to null.
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Common.BlazeMessages.GetLogsArchive;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
	{
	[Key("ServiceName")]
	public string ServiceName { get; set; } = default;
	}
