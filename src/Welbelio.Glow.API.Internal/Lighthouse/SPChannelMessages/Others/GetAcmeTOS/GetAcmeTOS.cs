/*
 * An empty MessagePack request answered by a success flag, a message and a terms-of-service
 * address carried as a plain string.
 */
using Welbelio.Glow.API.Internal;
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Others.GetAcmeTOS;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
}

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[Key("IsSuccess")]
	public bool IsSuccess { get; set; }
	[Key("Message")]
	public string Message { get; set; } = null!;
	/// <summary>
	/// A string, not a Uri, so nothing here checks that the value is well formed.
	/// </summary>
	[Key("TOS_Uri")]
	public string TOS_Uri { get; set; } = null!;
}
