/*
 * A MessagePack reply holding a success flag, false by default, and a message that defaults to
 * empty rather than null.
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Common.BlazeMessages;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class GenericResponse : SafeType
	{
	[Key("IsSuccess")]
	public bool IsSuccess { get; set; } = false;

	[Key("Message")]
	public string Message { get; set; } = "";
	}
