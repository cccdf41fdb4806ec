/*
 * Asks for a dump of the named service's process. DumpType defaults to Normal, and ServiceName
 * defaults to null.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Common.BlazeMessages.GetServiceDump;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
	{
	[Key("ServiceName")]
	public string ServiceName { get; set; } = default;

	[Key("DumpType")]
	public CoreDumpTypes DumpType { get; set; } = CoreDumpTypes.Normal;
	}
