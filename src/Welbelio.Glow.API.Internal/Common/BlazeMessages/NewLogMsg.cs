/*
 * Carries new log lines for one service. Service and Lines both default to null, so a sender must
 * set them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Common.BlazeMessages;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class NewLogMsg : SafeType
	{
	[Key("Service")]
	public string Service { get; set; } = default;

	[Key("Lines")]
	public List<string> Lines { get; set; } = default;
	}
