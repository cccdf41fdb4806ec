/*
 * Request and response for updating email settings. The request repeats the fields of the read
 * response (sender address, SendGrid API key, SMTP host, port, username and password). The
 * response reports only success, permission denial and a message.
 */
using Welbelio.Glow.SDK;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Configure.Email.Update;

[MessagePack.MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public class Request : SafeType
{
	/// <summary>
	/// Every field is required, so an update must supply all six, not just the changed ones.
	/// </summary>
	[MessagePack.Key("Sender_Email")]
	public required string Sender_Email { get; set; }
	[MessagePack.Key("Sendgrid_ApiKey")]
	public required string Sendgrid_ApiKey { get; set; }
	[MessagePack.Key("Email_SMTP_Host")]
	public required string Email_SMTP_Host { get; set; }
	/// <summary>
	/// As in the read response, the port is a string and is not parsed here.
	/// </summary>
	[MessagePack.Key("Email_SMTP_Port")]
	public required string Email_SMTP_Port { get; set; }
	[MessagePack.Key("Email_SMTP_Username")]
	public required string Email_SMTP_Username { get; set; }
	[MessagePack.Key("Email_SMTP_Password")]
	public required string Email_SMTP_Password { get; set; }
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
}
