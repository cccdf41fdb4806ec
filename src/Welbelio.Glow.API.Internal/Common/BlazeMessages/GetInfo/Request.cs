/*
 * The GetInfo request is an empty MessagePack object with no fields, sent only to ask.
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Common.BlazeMessages.GetInfo;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
	{
	}
