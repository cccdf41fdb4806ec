/*
 * Defines the get exchange for the WebUI settings: an empty request, and a response with status
 * fields, the settings the Update request can send back, and a list of certificate names that only
 * this response carries.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.WebUI.Get;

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

	[Key( "IsEnabled" )]
	public bool IsEnabled { get; set; }

	[Key( "HttpPort" )]
	public List<int>? HttpPort { get; set; }

	[Key( "HttpsPort" )]
	public List<int>? HttpsPort { get; set; }

	/// <summary>
	/// A HashSet, so duplicate addresses in the payload collapse to one entry when deserialized.
	/// </summary>
	[Key( "AllowedIPs" )]
	public HashSet<string>? AllowedIPs { get; set; }

	[Key( "RedirectToHTTPS" )]
	public bool RedirectToHTTPS { get; set; }

	[Key( "SystemCertificateName" )]
	public string? SystemCertificateName { get; set; }

	[Key( "AvailableCertificates" )]
	public List<string>? AvailableCertificates { get; set; }
}
