/*
 * MessagePack request with two optional lighthouse text fields, serialized as a map under the
 * string keys shown.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.General.Update;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public class Request : SafeType
{
	[Key( "LighthouseName" )]
	public string? LighthouseName { get; set; }

	[Key( "LighthouseDescription" )]
	public string? LighthouseDescription { get; set; }
}
