/*
 * Defines the update exchange for the security setting: the request carries the single boolean,
 * and the response reports only success, permission denial and a message.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Update;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public class Request : SafeType
{
	[Key( "AcceptOnlyLocalhostPrism" )]
	public bool AcceptOnlyLocalhostPrism { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Response : SafeType
{
	[Key( "IsSuccess" )]
	public bool IsSuccess { get; set; }

	[Key( "IsPermissionDenied" )]
	public bool IsPermissionDenied { get; set; }

	[Key( "Message" )]
	public string? Message { get; set; }
}
