/*
 * Add-or-update request for a user-generic-data record, sent as a string-keyed MessagePack map. It
 * carries the record's metadata, its raw Data bytes and its two timestamps.
 */
#nullable enable

using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.AddUpdate;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	/// <summary>
	/// Nullable, unlike the long Id in the Get messages, so a request can carry nil here.
	/// </summary>
	[global::MessagePack.Key("Id")]
	public long? Id { get; set; } = default!;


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
	/// Raw payload bytes, written as a MessagePack binary value; null unless the sender sets it.
	/// </summary>
	[global::MessagePack.Key("Data")]
	public byte[] Data { get; set; } = default!;


	[global::MessagePack.Key("CreatedDate")]
	public DateTime CreatedDate { get; set; } = default!;


	[global::MessagePack.Key("EditDate")]
	public DateTime EditDate { get; set; } = default!;
}
