/*
 * Defines the get exchange for the security setting: an empty request, and a response with the
 * shared status fields plus one boolean.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.Security.Get;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Request : SafeType
{
	public Request() { }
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

	/// <summary>
	/// Key text matches the Security Update request.
	/// </summary>
	[Key( "AcceptOnlyLocalhostPrism" )]
	public bool AcceptOnlyLocalhostPrism { get; set; }
}
