/*
 * Defines the update exchange for the WebUI settings, whose request keys match the Get response
 * minus AvailableCertificates; the response holds only status fields.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.WebUI.Update;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public class Request : SafeType
{
	[Key( "IsEnabled" )]
	public bool IsEnabled { get; set; }

	/// <summary>
	/// Lists of ints, so more than one port per scheme can be carried; null is allowed.
	/// </summary>
	[Key( "HttpPort" )]
	public List<int>? HttpPort { get; set; }

	[Key( "HttpsPort" )]
	public List<int>? HttpsPort { get; set; }

	[Key( "AllowedIPs" )]
	public HashSet<string>? AllowedIPs { get; set; }

	[Key( "RedirectToHTTPS" )]
	public bool RedirectToHTTPS { get; set; }

	[Key( "SystemCertificateName" )]
	public string? SystemCertificateName { get; set; }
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
