/*
 * MessagePack request for the service list, whose only field is a bit-flag set chosen from the
 * nested enum.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetServices;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request(): SafeType{

	[Key("Flags")]
	public eFlags Flags {get;set;}

	/// <summary>
	/// Flags enum: values combine with bitwise OR, and None (0) sets no bit.
	/// </summary>
	[Flags]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum eFlags{
		None					=0,
		ListRuntimeService		=0x00000001
	}
}
