/*
 * Account info reply: status fields plus AuthKeys, a list of AuthKey entries. Each entry holds a
 * key name, the public key text, a fingerprint and a comment, all strings under string keys.
 */
#nullable enable

using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Account.Info;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[global::MessagePack.Key("IsSuccess")]
	public bool IsSuccess { get; set; } = default!;


	[global::MessagePack.Key("Message")]
	public string Message { get; set; } = default!;


	[global::MessagePack.Key("AuthKeys")]
	public List<Response.AuthKey> AuthKeys { get; set; } = default!;


	/// <summary>
	/// Sealed nested type, referenced as Response.AuthKey. Its fields are public key material and
	/// labels only; it declares no private-key field.
	/// </summary>
	[global::MessagePack.MessagePackObject]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public sealed class AuthKey
	{
		[global::MessagePack.Key("KeyName")]
		public string KeyName { get; set; } = default!;


		[global::MessagePack.Key("PublicKey")]
		public string PublicKey { get; set; } = default!;


		[global::MessagePack.Key("Fingerprint")]
		public string Fingerprint { get; set; } = default!;


		[global::MessagePack.Key("Comment")]
		public string Comment { get; set; } = default!;
	}

}
