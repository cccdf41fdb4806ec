/*
 * Reply to the single-record fetch. It has the status fields followed by the full record: the same
 * fields as the add-or-update request, but with a non-nullable Id. All are keyed by property name.
 */
#nullable enable

using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.Get;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[global::MessagePack.Key("IsSuccess")]
	public bool IsSuccess { get; set; } = default!;


	[global::MessagePack.Key("IsPermissionDenied")]
	public bool IsPermissionDenied { get; set; } = default!;


	[global::MessagePack.Key("Message")]
	public string Message { get; set; } = default!;


	[global::MessagePack.Key("Id")]
	public long Id { get; set; } = default!;


	[global::MessagePack.Key("Name")]
	public string Name { get; set; } = default!;


	[global::MessagePack.Key("Description")]
	public string Description { get; set; } = default!;


	[global::MessagePack.Key("DataType")]
	public UserGenericDataTypes DataType { get; set; } = default!;


	[global::MessagePack.Key("SubDataType")]
	public int SubDataType { get; set; } = default!;


	[global::MessagePack.Key("Flags")]
	public int Flags { get; set; } = default!;


	[global::MessagePack.Key("IsPublic")]
	public bool IsPublic { get; set; } = default!;


	/// <summary>
	/// The entries in the list reply have no Data field, so among these messages only this reply
	/// returns a record's bytes.
	/// </summary>
	[global::MessagePack.Key("Data")]
	public byte[] Data { get; set; } = default!;


	[global::MessagePack.Key("CreatedDate")]
	public DateTime CreatedDate { get; set; } = default!;


	[global::MessagePack.Key("EditDate")]
	public DateTime EditDate { get; set; } = default!;
}
