/*
 * Request and response shapes for MessagePack that carry a license key string and a license file's
 * raw bytes, answered by a success flag and a text message.
 */
using Welbelio.Glow.API.Internal;
using MessagePack;
using System.ComponentModel.DataAnnotations;
using KeyAttribute = MessagePack.KeyAttribute;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Licensing.SetLicense;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	/// <summary>
	/// MaxLength(512) is a DataAnnotations rule that MessagePack ignores, so it only limits the key
	/// where validation runs.
	/// </summary>
	[Key("LicenseKey")]
	[MaxLength(512)]
	public string LicenseKey { get; set; } = null!;
	[Key("LicenseFile")]
	public byte[] LicenseFile { get; set; } = null!;
}

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[Key("IsSuccess")]
	public bool IsSuccess { get; set; }
	[Key("Message")]
	public string Message { get; set; } = null!;
}
