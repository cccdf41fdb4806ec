/*
 * List request for user-generic-data records of one DataType, with an optional SubDataType and an
 * IncludePublic switch.
 */
#nullable enable

using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.List;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	[global::MessagePack.Key("DataType")]
	public UserGenericDataTypes DataType { get; set; } = default!;


	/// <summary>
	/// Nullable, unlike the int SubDataType on the records, so the sender can send nil instead of a
	/// concrete value.
	/// </summary>
	[global::MessagePack.Key("SubDataType")]
	public int? SubDataType { get; set; } = default!;


	[global::MessagePack.Key("IncludePublic")]
	public bool IncludePublic { get; set; } = default!;
}
