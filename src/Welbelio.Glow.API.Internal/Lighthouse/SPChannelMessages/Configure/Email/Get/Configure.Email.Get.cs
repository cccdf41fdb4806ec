/*
 * Request and response for reading email settings. The request is empty. The response carries
 * success and permission-denied flags and a message, then the sender address, a SendGrid API key,
 * and SMTP host, port, username and password.
 */
using Welbelio.Glow.SDK;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.Email.Get;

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
	/// <summary>
	/// Each setting is a plain required string, so a sender must supply every one of them.
	/// </summary>
	[MessagePack.Key("Sender_Email")]
	public required string Sender_Email { get; set; }
	[MessagePack.Key("Sendgrid_ApiKey")]
	public required string Sendgrid_ApiKey { get; set; }
	[MessagePack.Key("Email_SMTP_Host")]
	public required string Email_SMTP_Host { get; set; }
	/// <summary>
	/// The port travels as a string, so nothing here checks that it is a valid number.
	/// </summary>
	[MessagePack.Key("Email_SMTP_Port")]
	public required string Email_SMTP_Port { get; set; }
	[MessagePack.Key("Email_SMTP_Username")]
	public required string Email_SMTP_Username { get; set; }
	[MessagePack.Key("Email_SMTP_Password")]
	public required string Email_SMTP_Password { get; set; }
}
