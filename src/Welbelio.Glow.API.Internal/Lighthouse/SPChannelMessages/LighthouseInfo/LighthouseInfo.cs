/*
 * MessagePack shapes for an info query: an empty request answered by a success flag, a message, a
 * version string, a bit set of flags and two incident counters.
 */
using Welbelio.Glow.API.Internal;
using System;
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.LighthouseInfo;

/// <summary>
/// Has no members, but an instance still serializes because of the MessagePackObject attribute.
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
}

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	/// <summary>
	/// Flags is a bit set. Test it with a mask: (Flags &amp; eFlags.IsRunningInReactor) != 0 holds
	/// whenever bit 3 (value 8) is set, whatever other bits arrive with it.
	/// </summary>
	[Flags]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum eFlags
	{
		None = 0,
		IsRunningInReactor = 0b00000000_00001000,
	}

	[Key("IsSuccess")]
	public bool IsSuccess { get; set; }
	[Key("Message")]
	public string Message { get; set; } = null!;
	[Key("Version")]
	public string Version { get; set; } = null!;
	[Key("Flags")]
	public eFlags Flags { get; set; }
	[Key("AdminIncidents")]
	public int AdminIncidents { get; set; }
	[Key("UserIncidents")]
	public int UserIncidents { get; set; }
}
