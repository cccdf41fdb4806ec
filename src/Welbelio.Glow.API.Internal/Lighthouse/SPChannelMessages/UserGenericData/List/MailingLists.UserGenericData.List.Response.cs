/*
 * List reply for user-generic-data records: status fields plus UserData, a list of cUserData
 * summaries. Each summary repeats the record fields of the single-record fetch except the Data
 * bytes. Like the outer Response, it uses string keys, so both are written as MessagePack maps.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserGenericData.List;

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


	/// <summary>
	/// default! leaves this list null when the sender does not set it, so code that iterates it has
	/// to allow for null.
	/// </summary>
	[global::MessagePack.Key("UserData")]
	public List<Response.cUserData> UserData { get; set; } = default!;


	[global::MessagePack.MessagePackObject]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public class cUserData
	{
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


		[global::MessagePack.Key("CreatedDate")]
		public DateTime CreatedDate { get; set; } = default!;


		[global::MessagePack.Key("EditDate")]
		public DateTime EditDate { get; set; } = default!;
	}
}
