/*
 * Endpoint listing request for one Service and Module, with flags that select endpoint kinds.
 */
#nullable enable

using System;
using System.ComponentModel;



namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.ListEndpoints;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	[global::MessagePack.Key("Service")]
	public string Service { get; set; } = default!;


	[global::MessagePack.Key("Module")]
	public string Module { get; set; } = default!;


	[global::MessagePack.Key("Flags")]
	public Request.eFlags Flags { get; set; } = default!;


	[global::System.Flags]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public enum eFlags
	{
		None = 0,
		/// <summary>
		/// Both bits can be set together: IncludeActionEndpoints | IncludeInteropEndpoints is 1 | 2
		/// = 3, and None is 0.
		/// </summary>
		IncludeActionEndpoints = 1,
		IncludeInteropEndpoints = 1 << 1,
	}
}
