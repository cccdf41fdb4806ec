/*
 * Service health request that names the services to check. Its flags enum defines only None, so 0
 * is the only flag value with a name.
 */
#nullable enable

using System;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetServiceHealth;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	[global::MessagePack.Key("Services")]
	public string[] Services { get; set; } = default!;


	[global::MessagePack.Key("Flags")]
	public Request.eFlags Flags { get; set; } = default!;


	/// <summary>
	/// [Flags] lets values be combined with bitwise OR, so each new member needs its own power of
	/// two.
	/// </summary>
	[global::System.Flags]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public enum eFlags
	{
		None = 0,
	}
}
