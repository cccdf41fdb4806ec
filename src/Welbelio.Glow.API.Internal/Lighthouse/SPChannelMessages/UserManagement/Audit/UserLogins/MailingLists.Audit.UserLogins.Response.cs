/*
 * Login audit reply: status fields, a Metadata_DeviceInfo string list, and a list of LoginInfo
 * entries that each carry an int DeviceInfoMetadataId. The outer Response uses string keys and is
 * written as a map. LoginInfo uses integer keys and is written as an array.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Audit.UserLogins;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[global::MessagePack.Key("IsSuccess")]
	public bool IsSuccess { get; set; } = default!;


	[global::MessagePack.Key("Message")]
	public string Message { get; set; } = default!;


	[global::MessagePack.Key("Metadata_DeviceInfo")]
	public List<string> Metadata_DeviceInfo { get; set; } = default!;


	[global::MessagePack.Key("Logins")]
	public List<Response.LoginInfo> Logins { get; set; } = default!;


	[global::MessagePack.MessagePackObject]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public class LoginInfo
	{
		/// <summary>
		/// Integer keys start at 1, so array position 0 carries no field. Renumbering any key
		/// shifts the fields and breaks readers that expect the current positions.
		/// </summary>
		[global::MessagePack.Key(1)]
		public DateTime Timestamp { get; set; } = default!;


		[global::MessagePack.Key(2)]
		public string IP { get; set; } = default!;


		[global::MessagePack.Key(3)]
		public int DeviceInfoMetadataId { get; set; } = default!;


		[global::MessagePack.Key(4)]
		public DeviceTypes DeviceType { get; set; } = default!;


		[global::MessagePack.Key(5)]
		public AuthMethods AuthMethod { get; set; } = default!;
	}

}
